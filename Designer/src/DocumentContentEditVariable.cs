/*
 * Dock document that hosts the variable editor for one flow. The constructor builds the editor
 * control, subscribes to its grid-change event, sets the title, and then sets read-only mode
 * according to whether the flow is checked out. Every grid change rebuilds the title, which ends
 * with an asterisk while the editor reports unsaved changes.
 */
using System;
using System.CodeDom.Compiler;
using System.Data.SqlClient;
using System.Windows.Forms;
using AvalonDock;
using CIRComm;
using CIRData;
using CIRPub;
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Document;
using ICSharpCode.TextEditor.Util;
using ICSharpCode.TextEditor.Actions;
using WELVEMEX;
using System.Windows;
using System.Windows.Forms.Integration;
using static CIRResources.SImageManager;
using CIRResources;

namespace Designer
{
    public class DocumentContentEditVariable:DocumentContent
    {
        UserControlEditVariable mUserControlEditVariable;
        CData_Flow mFlow;

        public CData_Flow MDataFlow
        {
            get
            {
                return mFlow;
            }
        }

        public UserControlEditVariable EditVariable
        {
            get
            {
                return mUserControlEditVariable;
            }
        }

        /// <summary>
        /// Example: a flow named F1 with unsaved edits shows the title 【变量编辑器】 F1*. The tooltip
        /// names both the flow's app and the flow.
        /// </summary>
        public void SetTitleAndTooltip()
        {
            if (mUserControlEditVariable.IsChanged)
            {
                Title = "【变量编辑器】 " + mFlow.FlowName + "*";
            }
            else
            {
                Title = "【变量编辑器】 " + mFlow.FlowName;
            }
            ToolTip = "CIR平台：：工程-" + mFlow.AppName + "：流程-" + mFlow.FlowName + "：变量定义";
        }

        void FlowPrivateVariableEdit_GridChanged(object sender, EventArgs e)
        {
            SetTitleAndTooltip();
        }


        /// <summary>
        /// Starts as false, so setting IsReadOnly to false in the constructor changes nothing.
        /// Setting it to true locks the document and makes the grid read-only; setting it to false
        /// undoes both.
        /// </summary>
        bool mIsReadOnly;
        public bool IsReadOnly
        {
            get
            {
                return mIsReadOnly;
            }
            set
            {
                // Setting the same value again is ignored, so the document lock and the grid are
                // touched only on a real change.
                if (value != mIsReadOnly)
                {
                    mIsReadOnly = value;
                    if (value)
                    {
                        IsLocked = true;
                        mUserControlEditVariable.FlowPrivateVariableEdit.IsReadOnly = true;
                    }
                    else
                    {
                        IsLocked = false;
                        mUserControlEditVariable.FlowPrivateVariableEdit.IsReadOnly = false;
                    }
                }
            }
        }


        public DocumentContentEditVariable(CData_Flow flow)
        {
            mFlow = flow;

            mUserControlEditVariable = new UserControlEditVariable(mFlow);
            this.Content = mUserControlEditVariable;

            this.Icon = ImageManager.CommonICON(ECommonICON.BMResourceNodeFlowVariable).Source;

            // The handler is attached before the first title update, so every later grid edit
            // refreshes the asterisk.
            mUserControlEditVariable.FlowPrivateVariableEdit.GridChanged += new EventHandler(FlowPrivateVariableEdit_GridChanged);
            SetTitleAndTooltip();

            // A flow that is not checked out opens read-only and locked; a checked-out flow stays
            // editable.
            if (!mFlow.IsCheckOut)
            {                              
                IsReadOnly = true;
            }
            else
            {
                IsReadOnly = false;
            }
        }     
    }
}
