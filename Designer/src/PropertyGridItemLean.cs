/*
 * Property-grid editor for a lean value. It opens LeanEdit as a modal dialog, fed with the
 * SpellingLean being edited and that lean's job. The edited lean info is returned only when the
 * property's Flag is vfSelf. One LeanValueTran carries the current value and job into the dialog
 * and holds the edited result afterwards.
 */
using System;
using WELVEMEX;
using CIRData;
using CIRPub;
using CIRResources;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace Designer
{
    public class PropertyGridItemLean : UITypeEditor
    {
        #region 变量
        /// <summary>
        /// One instance serves every edit made through this editor. Its LeanInfo and Job are
        /// overwritten before each dialog is shown, and LeanInfo is read back after the dialog
        /// closes.
        /// </summary>
        LeanValueTran mLeanValueTran = new LeanValueTran();
        
        LeanEdit lean;
        SpellingLean spllingLean;
        #endregion

        #region 方法
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal style makes the property grid show a button that calls EditValue, instead of a
            // drop-down.
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(
            ITypeDescriptorContext context,
            IServiceProvider provider,
            object value)
        {
            IWindowsFormsEditorService svc =
                (IWindowsFormsEditorService)(
                    provider.GetService(
                        typeof(IWindowsFormsEditorService)));

            if (svc != null)
            {
                spllingLean = context.Instance as SpellingLean;
                CData_Job job = spllingLean.mJob;
                // The dialog opens when any of the job's first four ancestors is missing, or when
                // the fourth ancestor is checked out. If all four exist and the fourth is not
                // checked out, nothing is shown and the value comes back unchanged.
                if (job.Parent == null
                    || job.Parent.Parent == null
                    || job.Parent.Parent.Parent == null
                    || job.Parent.Parent.Parent.Parent == null
                    || job.Parent.Parent.Parent.Parent.IsCheckOut)
                {
                    mLeanValueTran.LeanInfo = spllingLean.Value;
                    mLeanValueTran.Job = spllingLean.mJob;
                    lean = new LeanEdit(Global.CIRData, mLeanValueTran);
                    lean.Owner = Global.MainForm;
                    // The dialog is editable only when Flag is vfSelf. In any other case it is
                    // shown read-only and its result is ignored.
                    if (spllingLean.Flag == EValueFlag.vfSelf)
                    {
                        lean.IsReadOnly = false;
                    }
                    else
                    {
                        lean.IsReadOnly = true;
                    }
                    // ShowDialog blocks until the dialog closes, so the read of LeanInfo below
                    // sees the dialog's final result.
                    lean.ShowDialog();

                    if (spllingLean.Flag == EValueFlag.vfSelf)
                    {
                        // The edited lean info is returned only for a vfSelf flag. Otherwise the
                        // original value is passed back, so nothing is changed.
                        value = mLeanValueTran.LeanInfo;
                    }
                }
            }
            // When the editor service is unavailable or the parent-chain test fails, the incoming
            // value is returned as it is.
            return value;
        }
        #endregion
    }
}
