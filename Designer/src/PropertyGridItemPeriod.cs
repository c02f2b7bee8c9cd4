/*
 * Property grid editor for a job's period value, opening a modal dialog on the same terms as the
 * spelling editor. The dialog appears only when the job has fewer than four ancestors or its
 * fourth ancestor is checked out, and the result is taken back only when the flag is vfSelf.
 */
using System;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing.Design;
using WELVEMEX;
using CIRData;
namespace Designer
{
    public class PropertyGridItemPeriod : UITypeEditor
    {
        private FormPeriodEdit Period;
        /// <summary>
        /// One transfer object per editor instance, reused across edits; each edit overwrites its
        /// PeriodInfo and Job before the dialog opens.
        /// </summary>
        private PeriodValueTran mPeriodValueTran = new PeriodValueTran();

        private SpellingPeriod spllingPeriod;
       

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService winEditorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (winEditorService != null)
            {
                spllingPeriod = context.Instance as SpellingPeriod;
                var job = spllingPeriod.mJob;
                if (job.Parent == null || job.Parent.Parent == null || job.Parent.Parent.Parent == null || job.Parent.Parent.Parent.Parent == null || job.Parent.Parent.Parent.Parent.IsCheckOut)
                {
                    mPeriodValueTran.PeriodInfo = spllingPeriod.Value;
                    // A null value is passed to the dialog as an empty string.
                    if (mPeriodValueTran.PeriodInfo == null)
                    {
                        mPeriodValueTran.PeriodInfo = "";
                    }
                    mPeriodValueTran.Job = spllingPeriod.mJob;
                    Period = new FormPeriodEdit(mPeriodValueTran);
                    Period.Owner = Global.MainForm;
                    if (EValueFlag.vfSelf == spllingPeriod.Flag)
                    {
                        Period.IsReadOnly = false;
                    }
                    else
                    {
                        Period.IsReadOnly = true;
                    }
                    Period.ShowDialog();
                    // With any other flag the dialog was read-only, so the original value is
                    // returned unchanged; the same holds when no editor service is available.
                    if (EValueFlag.vfSelf == spllingPeriod.Flag)
                    {
                        value = mPeriodValueTran.PeriodInfo;
                    }
                }
            }
            return value; ;

        }
    }
}
