/*
 * Converts between detailed job run states and the coarser monitor categories, the display label
 * for each category and the image state used to draw a job. The image conversion goes through
 * ConvertJobStateToMoniState, and the label conversion uses the same grouping, so the three stay
 * consistent only if their switches change together.
 */
using System;
using System.Collections.Generic;
using CIRResources;

namespace CIRData
{
    public static class MoniStateConvert
    {
        /// <summary>
        /// Appends to the caller's list and never clears it, so calling twice with Running adds
        /// jrsRUNNING and jrsCYCLE twice. A category with no case here, such as Lock, adds nothing.
        /// </summary>
        public static void ConvertMoniStateToJobStateList(EMoniJobStateType mEMoniJobStateType, List<EJobRunState> statelist)
        {
            switch (mEMoniJobStateType)
            {
                // The Norun list includes the control-node, message, network and system error
                // states, which ConvertJobStateToMoniState maps to Norun only through its default
                // branch, and it does not include jrsLOCK.
                case EMoniJobStateType.Norun:
                    statelist.Add(EJobRunState.jrsSYSBUSS);
                    statelist.Add(EJobRunState.jrsINIT);
                    statelist.Add(EJobRunState.jrsCTLNODEERR);
                    statelist.Add(EJobRunState.jrsMSGERR);
                    statelist.Add(EJobRunState.jrsNetErr);
                    statelist.Add(EJobRunState.jrsSYSOERR);
                    break;
                case EMoniJobStateType.Running:
                    statelist.Add(EJobRunState.jrsRUNNING);
                    statelist.Add(EJobRunState.jrsCYCLE);
                    break;
                case EMoniJobStateType.Error:
                    statelist.Add(EJobRunState.jrsERR);
                    break;
                case EMoniJobStateType.Fail:
                    statelist.Add(EJobRunState.jrsFAILED);
                    break;
                case EMoniJobStateType.Success:
                    statelist.Add(EJobRunState.jrsSUCCESS);
                    break;
                case EMoniJobStateType.Other:
                    statelist.Add(EJobRunState.jrsOKPERIOD);
                    statelist.Add(EJobRunState.jrsIGNOREERR);
                    statelist.Add(EJobRunState.jrsDISABLE);
                    break;
            }
        }

        /// <summary>
        /// Reduces a run state to its category. For example, jrsCYCLE gives Running and jrsDISABLE
        /// gives Other.
        /// </summary>
        public static EMoniJobStateType ConvertJobStateToMoniState(EJobRunState mjobRunState)
        {
            switch (mjobRunState)
            {
                case EJobRunState.jrsSYSBUSS:
                case EJobRunState.jrsINIT:
                case EJobRunState.jrsLOCK:
                    return EMoniJobStateType.Norun;
                case EJobRunState.jrsRUNNING:
                case EJobRunState.jrsCYCLE:
                    return EMoniJobStateType.Running;
                case EJobRunState.jrsERR:
                    return EMoniJobStateType.Error;
                case EJobRunState.jrsFAILED:
                    return EMoniJobStateType.Fail;
                case EJobRunState.jrsSUCCESS:
                    return EMoniJobStateType.Success;
                case EJobRunState.jrsOKPERIOD:
                case EJobRunState.jrsIGNOREERR:
                case EJobRunState.jrsDISABLE:
                    return EMoniJobStateType.Other;
                // Any state not listed, such as jrsNetErr or jrsMSGERR, is treated as Norun.
                default:
                    return EMoniJobStateType.Norun;
            }
        }
        /// <summary>
        /// Gives a category label for a run state. Its grouping matches ConvertJobStateToMoniState
        /// case by case, including the default to the not-running label.
        /// </summary>
        public static String ConvertJobStateToMoniStateMem(EJobRunState mjobRunState)
        {
            String ret = null;
            switch (mjobRunState)
            {
                case EJobRunState.jrsSYSBUSS:
                case EJobRunState.jrsINIT:
                case EJobRunState.jrsLOCK:
                    ret = "未运行";
                    break;
                case EJobRunState.jrsRUNNING:
                case EJobRunState.jrsCYCLE:
                    ret = "正运行";
                    break;
                case EJobRunState.jrsERR:
                    ret = "错误";
                    break;
                case EJobRunState.jrsFAILED:
                    ret = "失败";
                    break;
                case EJobRunState.jrsSUCCESS:
                    ret = "成功";
                    break;
                case EJobRunState.jrsOKPERIOD:
                case EJobRunState.jrsIGNOREERR:
                case EJobRunState.jrsDISABLE:
                    ret = "其它";
                    break;
                default:
                    ret = "未运行";
                    break;
            }
            return ret;
        }
        /// <summary>
        /// Two-step mapping. For example, jrsCYCLE becomes Running and then EJobImageState.Running,
        /// and an unlisted state becomes Norun and then Init.
        /// </summary>
        public static EJobImageState ConvertJobStateToImageState(EJobRunState mjobRunState)
        {
            EJobImageState ret = EJobImageState.Init;
            EMoniJobStateType mEMoniJobStateType = ConvertJobStateToMoniState(mjobRunState);
            switch (mEMoniJobStateType)
            {
                case EMoniJobStateType.Norun:
                    ret = EJobImageState.Init;
                    break;
                case EMoniJobStateType.Running:
                    ret = EJobImageState.Running;
                    break;
                case EMoniJobStateType.Error:
                    ret = EJobImageState.Error;
                    break;
                case EMoniJobStateType.Fail:
                    ret = EJobImageState.Failed;
                    break;
                case EMoniJobStateType.Success:
                    ret = EJobImageState.Success;
                    break;
                case EMoniJobStateType.Other:
                    ret = EJobImageState.Other;
                    break;
                case EMoniJobStateType.Lock:
                    ret = EJobImageState.Lock;
                    break;
                default:
                    ret = EJobImageState.Init;
                    break;
            }
            return ret;
        }
    }
}
