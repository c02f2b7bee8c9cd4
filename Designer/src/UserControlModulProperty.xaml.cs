/*
 * Property pane for a module: a Windows Forms property grid hosted in WPF, which shows a new
 * ModulSettings wrapper for each selected module. The wrapper shows the app, flow and parent
 * module as read-only and lets the module name and description be edited. When the owning flow is
 * not checked out, those two properties are made read-only as well.
 */
using System;

using CIRPub;
using CIRData;
using static CIRResources.SImageManager;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Forms.Integration;

namespace Designer
{
    public class UserControlModulProperty : UserControl
    {
        private CIRPropertyForm pg;
        /// <summary>
        /// Write-only. Each assignment builds a new ModulSettings, so the read-only state is worked
        /// out again for the new module.
        /// </summary>
        public CData_Modul SelectedObject
        {
            set
            {
                mModulSettings = new ModulSettings(value);
                pg.SelectedObject = mModulSettings;
            }
        }
        private ModulSettings mModulSettings;


        public UserControlModulProperty()
        {
            WindowsFormsHost host = new WindowsFormsHost();
            pg = new CIRPropertyForm();
            host.Child = pg;
            this.Content = host;
        }
    }
    [DefaultProperty("模块名称")]
    public class ModulSettings
    {
        private CData_Modul mModul;
        /// <summary>
        /// The empty setters discard any edits to the read-only fields.
        /// </summary>
        [Description("【只读】"), ReadOnly(true)]
        public string 工程名称
        {
            get
            {
                return mModul.AppName;
            }
            set
            {

            }
        }

        [ReadOnly(true), Description("【只读】")]
        public string 流程名称
        {
            get
            {
                return this.mModul.FlowName;
            }
            set
            {
                
            }
        }

        [ReadOnly(true), Description("【只读】")]
        public string 上级模块
        {
            get
            {
                if (mModul.LastModul != null)
                {
                    return mModul.LastModul.ModulName;
                }
                return null;
            }
            set
            {
                
            }
        }

        [ReadOnly(false)]
        public string 模块名称
        {
            get
            {
               return mModul.ModulName;
            }
            set
            {
                mModul.ModulName = value;
            }
        }

        [ReadOnly(false)]
        public string 模块描述
        {
            get
            {
                return mModul.Desc;
            }
            set
            {
                mModul.Desc = value;
            }
        }

        /// <summary>
        /// Changes the private isReadOnly field of the ReadOnlyAttribute through reflection.
        /// TypeDescriptor caches attribute objects per type, so the change is seen by every
        /// ModulSettings; this is why the constructor sets the state explicitly in both branches.
        /// The named property must exist and carry a ReadOnly attribute, as both target properties
        /// here do.
        /// </summary>
        public void SetPropertyReadOnly(string propertyName, bool readOnly)
        {
            Type t = typeof(ReadOnlyAttribute);
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(this);
            AttributeCollection attributes = props[propertyName].Attributes;
            System.Reflection.FieldInfo fi = t.GetField("isReadOnly", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.CreateInstance);
            fi.SetValue(attributes[t], readOnly);

        }

        public ModulSettings(CData_Modul modul)
        {
            mModul = modul;
            // Name and description become read-only when IsCheckOut of the module's Parent.Parent
            // is false.
            if (modul.Parent.Parent.IsCheckOut == false)
            {
                SetPropertyReadOnly("模块名称", true);
                SetPropertyReadOnly("模块描述", true);

            }
            else
            {
                SetPropertyReadOnly("模块名称", false);
                SetPropertyReadOnly("模块描述", false);
            }
        }

    }
}
