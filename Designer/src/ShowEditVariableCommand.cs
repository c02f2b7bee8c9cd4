/*
 * Command that opens the variable editor for the flow linked to the resource tree's current
 * selection.
 */
using System.Windows.Controls;
using CIRPub;
using CIRResources;
using static CIRResources.SImageManager;
using WELVEMEX;
using CIRData;
using System.Windows;

namespace Designer
{
    public class ShowEditVariableCommand : DesignerCommand
    {
        protected override void RunWithReport()
        {
            UserControlResourceTree ctlTree = Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.MUserControlResourceTree;
            WELVEMEX.CIRTreeView mTv = ctlTree.MTreeView;

            object currentData = ctlTree.SelectedItem;
            CData_Flow mDataFlow = null;
            // The flow is found in one of three ways: the selection is the flow itself, the
            // selection is a module node whose data is two Parent steps below the flow, or the
            // selection is a parameter container whose Parent is a flow.
            if (currentData is CData_Flow)
            {
                mDataFlow = currentData as CData_Flow;
            }
            else if(currentData is CTreeListNode<CData_Modul>)
            {
                mDataFlow = (currentData as CTreeListNode<CData_Modul>).Data.Parent.Parent;
            }
            else if (currentData is CDataContainer_Para &&(currentData as CDataContainer_Para).Parent is CData_Flow)
            {
                mDataFlow = (currentData as CDataContainer_Para).Parent as CData_Flow;
            }

            // Any other selection, or no selection, leaves mDataFlow null, and the command does
            // nothing.
            if (mDataFlow == null)
            {
                return;
            }

            Global.MainForm.MAvalonDockCtl.ShowFlowVarialbeDesigner(mDataFlow);
        }
    }
}
