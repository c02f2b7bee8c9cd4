/*
 * Property grid editor that opens a modal dialog for a job's spelling value. The dialog is shown
 * only when the job's ancestor chain is shorter than four levels, or when its fourth ancestor is
 * checked out. The dialog is read-only unless the value's flag is vfSelf, and only in the vfSelf
 * case does the edited text replace the grid value.
 */
using System;
using System;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing.Design;
using WELVEMEX;
using CIRData;
namespace Designer
{
    public class PropertyGridItemOstr : UITypeEditor
    {
        private OstrEdit Ostr;
        private OstrValueTran mOstrValueTran = new OstrValueTran();

        private SpellingOstr spllingOstr;

        /// <summary>
        /// Modal style makes the property grid show a button that calls EditValue.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService winEditorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (winEditorService != null)
            {
                spllingOstr = context.Instance as SpellingOstr;
                var job = spllingOstr.mJob;
                // Short-circuits from the nearest parent outward, so a missing ancestor at any
                // level ends the test before the next Parent is read.
                if (job.Parent == null || job.Parent.Parent == null || job.Parent.Parent.Parent == null || job.Parent.Parent.Parent.Parent == null || job.Parent.Parent.Parent.Parent.IsCheckOut)
                {
                    mOstrValueTran.OstrInfo = spllingOstr.Value;
                    mOstrValueTran.Job = spllingOstr.mJob;
                    Ostr = new OstrEdit(Global.CIRData, mOstrValueTran);
                    Ostr.Owner = Global.MainForm;
                    if (EValueFlag.vfSelf == spllingOstr.Flag)
                    {
                        Ostr.IsReadOnly = false;
                    }
                    else
                    {
                        Ostr.IsReadOnly = true;
                    }
                    Ostr.ShowDialog();
                    if (EValueFlag.vfSelf == spllingOstr.Flag)
                    {
                        value = mOstrValueTran.OstrInfo;
                    }
                }
            }
            return value;
        }
    }
}
