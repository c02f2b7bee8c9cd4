/*
 * Handles code 1123 locally without reading any request data. run marks mRecvInfo1123 as
 * successful and fills filemsg with a fixed block of text.
 */
using CIRData;

namespace CIRComm
{
    public class LocalDeal1123 : ILocalDeal
    {
        public void run()
        {
            // Success is set unconditionally, since nothing in this method can fail.
            CommInfo.mRecvInfo1123.XYM = ERetCode.success;

            // Twelve lines joined by "\r\n" with no break after the last, so splitting on "\r\n"
            // gives exactly twelve entries. Each line has the same shape: flow, module and job
            // names followed by a status phrase.
            CommInfo.mRecvInfo1123.filemsg = "2012/5/7 20:36:59 流程: Flow_test 模块: [Flow_main] JOB: [Flow_rootnode] 开始运行" + "\r\n" + 
                "2012/5/7 20:36:59 流程: Flow_test 模块: [Flow_main] JOB: [Flow_beginjob] 开始运行" + "\r\n" +
                "2012/5/7 20:36:59 流程: Flow_test 模块: [Flow_main] JOB: [Flow_main_ParallelNode0] 开始运行" + "\r\n" +
                "2012/5/7 20:37:20 流程: Flow_test 模块: [Flow_main] JOB: [Flow_rootnode] 运行成功 启动时间为: 2012/5/7 20:36:59 结束时间为: 2012/5/7 20:37:20" + "\r\n" +
                "2012/5/7 20:37:20 流程: Flow_test 模块: [Flow_main] JOB: [Flow_beginjob] 运行成功 启动时间为: 2012/5/7 20:36:59 结束时间为: 2012/5/7 20:37:20" + "\r\n" +
                "2012/5/7 20:37:20 流程: Flow_test 模块: [Flow_main] JOB: [Flow_main_JobNode0] 开始运行" + "\r\n" +
                "2012/5/7 20:37:20 流程: Flow_test 模块: [Flow_main] JOB: [Flow_main_ParallelNode0] 运行成功 启动时间为: 2012/5/7 20:36:59 结束时间为: 2012/5/7 20:37:20" + "\r\n" +
                "2012/5/7 20:37:41 流程: Flow_test 模块: [Flow_main] JOB: [Flow_main_JobNode0] 运行成功 启动时间为: 2012/5/7 20:37:20 结束时间为: 2012/5/7 20:37:41" + "\r\n" +
                "2012/5/7 20:37:41 流程: Flow_test 模块: [Flow_main] JOB: [Flow_main_JobNode1] 开始运行" + "\r\n" +
                "2012/5/7 20:38:02 流程: Flow_test 模块: [Flow_main] JOB: [Flow_main_JobNode1] 运行成功 启动时间为: 2012/5/7 20:37:41 结束时间为: 2012/5/7 20:38:02" + "\r\n" +
                "2012/5/7 20:38:02 流程: Flow_test 模块: [Flow_main] JOB: [Flow_test_Modul0] 开始运行" + "\r\n" +
                "2012/5/7 20:38:02 流程: Flow_test 模块: [Flow_main] JOB: [Flow_test_Modul1] 开始运行";
        }
    }
}
