using System;
using CIRPub;

namespace CIRData
{
    /// <summary>
    /// Modul模块属性改变事件
    /// </summary>
    public class EventModulFieldValueChangeArgs : EventArgs
    {
        /// <summary>
        /// Values are carried as strings whatever the field's type.
        /// </summary>
        public EModulFieldID ModulFieldID { get; set; }
        public string NewValue { get; set; }
        public string OldValue { get; set; }
    }

    /// <summary>
    /// Modul模块数量改变事件
    /// </summary>
    public class EventModulCountChangedArgs : EventArgs
    {
        /// <summary>
        /// The module that was added or removed, with ModulChangeType telling which.
        /// </summary>
        public CData_Modul ChangeModul { get; set; }
        public EModulChangeType ModulChangeType { get; set; }
    }
}
