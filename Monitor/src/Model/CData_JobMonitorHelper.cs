/*
 * Holds a decode table for job return codes and builds job lists for the monitor views from
 * Global.CIRData. Lists are first narrowed by the narrowest selected scope (module, flow or app,
 * matched by name), then by run state, either keeping or excluding the given states.
 */
using System.Collections.Generic;
using System.Linq;
using CIRData;
using CIRPub;

namespace Monitor.Model
{
    public class CData_JobMonitorHelper
    {
        #region 任务解码

        //массив кодов возврата из ядра.
        public enum EJobRunStateDecode
        {
            /// <summary>
            /// Negative values are failures, 0 is busy and positive values are run states; no
            /// member carries -6 or 6 to 9, so such codes cast to this enum have no name.
            /// </summary>
            网络错误 = -1,//"网络错误",		//与内核通讯失败错误-->无定义

            通信文件不存在 = -2,//"通信文件不存在",		//收到的文件中求找SID失败错误--->无定义

            无执行插件 = -3,//"无执行插件",		//内核中无对应该任务的执行插件错误--->无定义

            控制接点错 = -4,//"控制接点错",		//传来的控制点信息错误--->无定义

            系统消息错 = -5,//"系统消息错",		//收到的内部消息错误--->无定义

            系统其它错 = -7,//"系统其它错",		//系统处理的其它未知错误--->无定义

            程序未发布 = -8,//"程序未发布",		//执行插件版本号不正确，如老的版本不再允许使用

            错误路由 = -9,//"错误路由",

            无网络配置信息 = -10,//"无网络配置信息",


            系统忙 = 0,

            未执行 = 1,//"未执行", //任务还从未开始执行，等待调度

            正在执行 = 2,    //"正在执行", //任务正在执行

            正在循环 = 3,    //"正在循环", //该任务属于循环执行启动

            错误需再次执行 = 4,    //"错误需再次执行", //该任务刚刚执行完毕，返回了错误的结果，等待下一次执行

            锁定 = 5,    //"锁定",     //该任务被管理员锁定了，等待解锁

            错误不再执行 = 10,    //"错误不再执行"

            成功执行 = 11,    //"成功执行", //系统返回status为0的结果，任务执行成功！

            因周期本期不执行通过 = 12,    //"因周期本期不执行通过"

            忽略错误通过 = 13,    //"忽略错误通过"

            该任务因为无效通过 = 14,    //"该任务因为无效通过"

        };

        #endregion

        #region 获取任务列表

        /// <summary>
        /// 获取任务列表
        /// </summary>
        /// <param name="selectedApp"></param>
        /// <returns></returns>
        public static List<CData_Job> GetJobList(CData_App selectedApp)
        {
            // Jobs are matched by AppName only; selectedApp must not be null, since the filter
            // reads its AppName for every job.
            return (Global.CIRData.GetAllCData_Job().Where(c => c.AppName == selectedApp.AppName)).ToList<CData_Job>();
        }

        /// <summary>
        /// 获取任务列表
        /// </summary>
        /// <param name="selectedApp"></param>
        /// <param name="selectedFlow"></param>
        /// <param name="selectedModul"></param>
        /// <param name="stateList"></param>
        /// <param name="isDenyState"></param>
        /// <returns></returns>
        public static List<CData_Job> GetJobList(CData_App selectedApp, CData_Flow selectedFlow, CData_Modul selectedModul,List<EJobRunState> stateList, bool isDenyState)
        {
            List<CData_Job> joblist = new List<CData_Job>();
            // The first non-null of module, flow and app sets the scope, matched by name alone;
            // with none set, every job is taken.
            if (selectedModul != null)
            {
                joblist = Global.CIRData.GetAllCData_Job().Where(c => c.ModulName == selectedModul.ModulName).ToList<CData_Job>();
            }
            else if (selectedFlow != null)
            {
                joblist = Global.CIRData.GetAllCData_Job().Where(c => c.FlowName == selectedFlow.FlowName).ToList<CData_Job>();
            }
            else if (selectedApp != null)
            {
                joblist = Global.CIRData.GetAllCData_Job().Where(c => c.AppName == selectedApp.AppName).ToList<CData_Job>();
            }
            else
            {
                joblist = Global.CIRData.GetAllCData_Job();
            }

            // Null jobs are dropped. With isDenyState true, jobs whose RunState is in stateList
            // are removed; otherwise only those jobs are kept. For example, an empty stateList
            // yields every job when denying and an empty list when not.
            return joblist.Where(j => j != null && ((isDenyState && !stateList.Exists(s => s == j.RunState))
                        || (!isDenyState && stateList.Exists(s => s == j.RunState)))).ToList();
        }
        #endregion
    }
}
