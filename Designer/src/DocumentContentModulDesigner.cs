/*
 * Document tab that edits one module in a UserControlModulDesigner. It listens to the module's
 * change event and its parent's FlowChanged event to keep the title and tooltip up to date, and it
 * adds an asterisk to the title while the module XML has unsaved changes. The tab becomes
 * read-only when the IsCheckOut of the module's Parent.Parent is false. Dispose releases the
 * designer and removes both event handlers, so a closed tab stops reacting to data changes.
 */
using System;
using WELVEMEX;
using CIRPub;
using CIRData;
using CIRResources;
using static CIRResources.SImageManager;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Input;
using System.Windows.Controls;
using AvalonDock;
using System.Windows.Controls.Primitives;


namespace Designer
{
    public class DocumentContentModulDesigner : DocumentContent, IDisposable
    {
        private UserControlModulDesigner moduleDesigner;
        public UserControlModulDesigner ModulDesigner
        {
            get
            {
                return moduleDesigner;
            }
        }
        private CData_Modul moduleData;
        public CData_Modul MDataModul
        {
            get
            {
                return moduleData;
            }
        }
        /// <summary>
        /// Setting this locks or unlocks the tab, switches the XML editor's read-only state and
        /// sets whether the tree accepts drops. It needs ModulDesigner to exist, so the constructor
        /// sets it only after the designer has been built.
        /// </summary>
        private bool mIsReadOnly;
        public bool IsReadOnly
        {
            get
            {
                return mIsReadOnly;
            }
            set
            {
                mIsReadOnly = value;
                if(mIsReadOnly)
                {
                    base.IsLocked = true;
                    ModulDesigner.XMLEditor.MEditor.IsReadOnly = true;
                    ModulDesigner.TreeForm.IsAcceptDrag = false;
                    return;
                }
                base.IsLocked = false;
                ModulDesigner.XMLEditor.MEditor.IsReadOnly = false;
                ModulDesigner.TreeForm.IsAcceptDrag = true;

            }
        }

        /// <summary>
        /// The title is the module name, with an asterisk added when IsXMLChanged is true. The
        /// tooltip shows the app, flow and module names joined by arrows.
        /// </summary>
        public void SetTitleAndTooltip()
        {
            if (moduleData.IsXMLChanged)
            {
                base.Title = "【模块编辑器】 " + moduleData.ModulName + "*";
            }
            else
            {
                base.Title = "【模块编辑器】 " + moduleData.ModulName;
            }
            base.ToolTip = "CIR平台：" + moduleData.AppName + "->" + moduleData.FlowName + "->" + moduleData.ModulName;
        }

        public DocumentContentModulDesigner(CData_Modul module)
        {
            // A null module throws at once, before any event is hooked.
            if (module == null)
            {
                throw new Exception("模块数据为空!");
            }
            moduleData = module;

            
            moduleDesigner = new UserControlModulDesigner(moduleData);
            base.Icon = ImageManager.CommonICON(ECommonICON.BMModulDesigner).Source;
            this.Content = moduleDesigner;

            SetTitleAndTooltip();
            moduleData.ModulChanged += new EventHandler(moduleData_ModulChanged);
            // Parent.Parent is the object whose IsCheckOut decides the read-only state below. Its
            // FlowChanged event also refreshes the title.
            moduleData.Parent.Parent.FlowChanged += new EventHandler(Parent_FlowChanged);


            this.MouseDown +=DocumentContentModulDesigner_MouseDown;

            if (moduleData.Parent.Parent.IsCheckOut==false)
            {
                IsReadOnly = true;
            }
            else
            {
                IsReadOnly = false;
            }
        }

        private void DocumentContentModulDesigner_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Reacts only when the click lands on the tab itself rather than on a child. Focus
            // then goes to the toolbar combo box when the view is shown, or to the XML editor
            // otherwise.
            if (e.Source is DocumentContentModulDesigner)
            {

            if (ModulDesigner.IsShowView)
            { 
                ModulDesigner.MToolBar.MCIRToolBarComboBox.Focus();
            }
            else
            {
                ModulDesigner.XMLEditor.MEditor.Focus();
            }
            }
        }

        private void moduleData_ModulChanged(object sender, EventArgs e)
        {
            SetTitleAndTooltip();
        }

        private void Parent_FlowChanged(object sender, EventArgs e)
        {
            SetTitleAndTooltip();
        }


        public void Dispose()
        {
            moduleDesigner.Dispose();

            // Removing with a new delegate works because delegates compare equal by target and
            // method, so these lines undo the subscriptions made in the constructor.
            moduleData.Parent.Parent.FlowChanged -= new EventHandler(Parent_FlowChanged);
            moduleData.ModulChanged -= new EventHandler(moduleData_ModulChanged);

           
            moduleDesigner = null;
            moduleData = null;
        }
    }
}
