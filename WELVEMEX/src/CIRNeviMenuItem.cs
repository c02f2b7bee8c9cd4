/*
 * A menu item whose header shows a module's name and stays in step with it. Assigning a module
 * copies ModulName into ItemHeader and subscribes to ModulChanged. Later changes update the header
 * only when they are name-field changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using CIRData;


namespace WELVEMEX
{
    /// <summary>
    /// 仪器菜单
    /// </summary>
    public class CIRNeviMenuItem : WELVEMEX.CIRMenuItem
    {
        private CData_Modul mModul = null;

        public CData_Modul MModul
        {
            get { return mModul; }
            set
            {
                mModul = value;
                // A null module leaves the header unchanged and subscribes to nothing.
                if (null != mModul)
                {
                    ItemHeader = mModul.ModulName;
                    mModul.ModulChanged += mModul_ModulChanged;
                }
            }
        }

        /// <summary>
        /// Events that do not carry EventModulFieldValueChangeArgs are ignored, and so are changes
        /// to fields other than the name.
        /// </summary>
        void mModul_ModulChanged(object sender, EventArgs e)
        {
            EventModulFieldValueChangeArgs args = e as EventModulFieldValueChangeArgs;
            if (null == args)
            {
                return;
            }
            if (args.ModulFieldID == EModulFieldID.ModulName)
            {
                ItemHeader = args.NewValue.ToString();
            }
        }

        public CIRNeviMenuItem(CData_Modul modul)
        {
            this.Style = this.FindResource("MyMenuItemStyle") as Style;
            MModul = modul;
        }
    }
}
