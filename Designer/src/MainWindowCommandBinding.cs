/*
 * Builds WPF routed commands for the main window's keyboard shortcuts and registers each one with
 * the main form's command bindings. Every shortcut property creates a KeyGesture and passes it to
 * CreateKeyCommand. That helper wraps the gesture in a RoutedUICommand owned by the main form's
 * runtime type, adds a new CommandBinding to Global.MainForm, and returns that binding so the
 * caller can attach Executed and CanExecute handlers. Common takes the same steps but has no
 * gesture. Global.MainForm must be set before any property is read, and nothing is cached, so each
 * read yields and registers a separate binding.
 */
using System;
using System.Windows.Input;

namespace Designer
{
    /// <summary>
    /// CommandBinding to connect Command 
    /// <remarks>
    /// 1、用于快捷键得Command命令
    /// </remarks>
    /// </summary>
    public static class MainWindowCommandBinding
    {
        #region Common
        /// <summary>
        /// 为解决WPF命令路由机制曲线救国的方法
        /// </summary>
        public static CommandBinding Common
        {
            // With no input gesture, no key press can raise this command; it runs only when code
            // executes it explicitly, for example through the Command of the returned binding.
            get
            {
                Type t = Global.MainForm.GetType();
                // "Common" is used as both Text and Name, and the owner is the form's actual
                // runtime class rather than a fixed type.
                RoutedUICommand cmd = new RoutedUICommand("Common", "Common", t);
                CommandBinding binding = new CommandBinding(cmd);
                // The command is registered on the main form, so its handlers run when the command
                // is routed through that window; reading Common a second time adds a second
                // binding for a different command instance.
                Global.MainForm.CommandBindings.Add(binding);
                return binding;
            }
        }
        #endregion

        #region ExecutedRoutedEventHandler

        /// <summary>
        /// Alt+=F =>
        ///  文件
        /// </summary>
        public static CommandBinding ALT_F
        {
            // The string passed to the helper becomes both the command's Text and its Name, so
            // reading either one on this command gives "Alt+F".
            get
            {
                KeyGesture keys = new KeyGesture(Key.F, ModifierKeys.Alt);
                return CreateKeyCommand(keys, "Alt+F");
            }
        }

        /// <summary>
        /// Alt+=L =>
        ///  功能块
        /// </summary>
        public static CommandBinding ALT_L
        {
            get
            {
                KeyGesture keys = new KeyGesture(Key.L, ModifierKeys.Alt);
                return CreateKeyCommand(keys, "Alt+L");
            }
        }

        /// <summary>
        /// Alt+=E =>
        ///  编辑
        /// </summary>
        public static CommandBinding ALT_E
        {
            get
            {
                KeyGesture keys = new KeyGesture(Key.E, ModifierKeys.Alt);
                return CreateKeyCommand(keys, "Alt+E");
            }
        }

        /// <summary>
        /// Alt+=V =>
        ///  视图
        /// </summary>
        public static CommandBinding ALT_V
        {
            get
            {
                KeyGesture keys = new KeyGesture(Key.V, ModifierKeys.Alt);
                return CreateKeyCommand(keys, "Alt+V");
            }
        }

        /// <summary>
        /// Alt+=W =>
        ///  开窗
        /// </summary>
        public static CommandBinding ALT_W
        {
            get
            {
                KeyGesture keys = new KeyGesture(Key.W, ModifierKeys.Alt);
                return CreateKeyCommand(keys, "Alt+W");
            }
        }

        /// <summary>
        /// Alt+=H =>
        ///  帮助
        /// </summary>
        public static CommandBinding ALT_H
        {
            get
            {
                KeyGesture keys = new KeyGesture(Key.H, ModifierKeys.Alt);
                return CreateKeyCommand(keys, "Alt+H");
            }
        }

        /// <summary>
        /// Alt+=F4 =>
        ///  退出 
        /// </summary>
        public static CommandBinding ALT_F4
        {
            get
            {
                // Alt+F4 is declared like the other Alt gestures; what happens on that key depends
                // on the handler attached to the returned binding.
                KeyGesture keys = new KeyGesture(Key.F4, ModifierKeys.Alt);
                return CreateKeyCommand(keys, "Alt+F4");
            }
        }

        /// <summary>
        /// Ctrl+=N =>
        ///   新建=》功能块
        /// </summary>
        public static CommandBinding CTRL_N
        {
            get
            {
                KeyGesture keys = new KeyGesture(Key.N, ModifierKeys.Control);
                return CreateKeyCommand(keys, "Ctrl+N");
            }
        }

        /// <summary>
        /// Ctrl+=L =>
        ///  新建=》数据类型
        /// </summary>
        public static CommandBinding CTRL_L
        {
            get
            {
                // Ctrl+L and Alt+L are separate gestures and separate commands, because the
                // modifier is part of what a KeyGesture matches.
                KeyGesture keys = new KeyGesture(Key.L, ModifierKeys.Control);
                return CreateKeyCommand(keys, "Ctrl+L");
            }
        }

        /// <summary>
        /// Ctrl+=M =>
        ///  新建 =》模块
        /// </summary>
        public static CommandBinding CTRL_M
        {
            get
            {
                KeyGesture keys = new KeyGesture(Key.M, ModifierKeys.Control);
                return CreateKeyCommand(keys, "Ctrl+M");
            }
        }

        /// <summary>
        /// Ctrl+=Z =>
        ///  撤销操作
        /// </summary>
        public static CommandBinding CTRL_Z
        {
            get
            {
                KeyGesture keys = new KeyGesture(Key.Z, ModifierKeys.Control);
                return CreateKeyCommand(keys, "Ctrl+Z");
            }
        }

        /// <summary>
        /// Ctrl+=S =>
        ///  保存当前操作
        /// </summary>
        public static CommandBinding CTRL_S
        {
            get
            {
                KeyGesture keys = new KeyGesture(Key.S, ModifierKeys.Control);
                return CreateKeyCommand(keys, "Ctrl+S");
            }
        }

        /// <summary>
        /// CTRL+SHIFT+S =>
        ///  全部保存
        /// </summary>
        public static CommandBinding CTRL_SHIFT_S
        {
            get
            {
                // Modifiers are flags combined with |, so this gesture needs both Ctrl and Shift
                // held with S. Plain Ctrl+S goes to CTRL_S instead, because a KeyGesture compares
                // the full set of modifiers exactly.
                KeyGesture keys = new KeyGesture(Key.S, ModifierKeys.Control | ModifierKeys.Shift);
                return CreateKeyCommand(keys, "Ctrl+Shift+S");
            }
        }

        /// <summary>
        /// Ctrl+=F =>
        ///  查找
        /// </summary>
        public static CommandBinding CTRL_F
        {
            get
            {
                KeyGesture keys = new KeyGesture(Key.F, ModifierKeys.Control);
                return CreateKeyCommand(keys, "Ctrl+F");
            }
        }

        /// <summary>
        /// Ctrl+=O =>
        ///  打开
        /// </summary>
        public static CommandBinding CTRL_O
        {
            get
            {
                KeyGesture keys = new KeyGesture(Key.O, ModifierKeys.Control);
                return CreateKeyCommand(keys, "Ctrl+O");
            }
        }

        /// <summary>
        /// Ctrl+=R =>
        ///  替换
        /// </summary>
        public static CommandBinding CTRL_R
        {
            get
            {
                KeyGesture keys = new KeyGesture(Key.R, ModifierKeys.Control);
                return CreateKeyCommand(keys, "Ctrl+R");
            }
        }

        /// <summary>
        /// Ctrl+=W =>
        ///  关闭当前文档
        /// </summary>
        public static CommandBinding CTRL_W
        {
            get
            {
                KeyGesture keys = new KeyGesture(Key.W, ModifierKeys.Control);
                return CreateKeyCommand(keys, "Ctrl+W");
            }
        }

        /// <summary>
        /// Ctrl+=K =>
        ///  提交当前文档
        /// </summary>
        public static CommandBinding CTRL_K
        {
            get
            {
                KeyGesture keys = new KeyGesture(Key.K, ModifierKeys.Control);
                return CreateKeyCommand(keys, "Ctrl+K");
            }
        }

        /// <summary>
        /// Ctrl+=P =>
        ///  项目属性
        /// </summary>
        public static CommandBinding CTRL_P
        {
            get
            {
                KeyGesture keys = new KeyGesture(Key.P, ModifierKeys.Control);
                return CreateKeyCommand(keys, "Ctrl+P");
            }
        }

        /// <summary>
        /// F12 =>
        ///  打开节点帮助文档
        /// </summary>
        public static CommandBinding F12
        {
            get
            {
                // Function keys use the key-only KeyGesture constructor. WPF accepts an unmodified
                // key here only because F-keys may stand alone; a bare letter would make the
                // constructor throw NotSupportedException.
                KeyGesture keys = new KeyGesture(Key.F12);
                return CreateKeyCommand(keys, "F12");
            }
        }
        /// <summary>
        /// F11 =>
        ///  隐藏/显示工具栏（二合一模式时）
        /// </summary>
        public static CommandBinding F11
        {
            get
            {
                KeyGesture keys = new KeyGesture(Key.F11);
                return CreateKeyCommand(keys, "F11");
            }
        }

        /// <summary>
        /// F10 =>
        ///  格式化流程内代码
        /// </summary>
        public static CommandBinding F10
        {
            get
            {
                KeyGesture keys = new KeyGesture(Key.F10);
                return CreateKeyCommand(keys, "F10");
            }
        }
        /// <summary>
        /// F9 =>
        ///  显示图形
        /// </summary>
        public static CommandBinding F9
        {
            get
            {
                KeyGesture keys = new KeyGesture(Key.F9);
                return CreateKeyCommand(keys, "F9");
            }
        }
        /// <summary>
        /// F8 =>
        ///  显示源码
        /// </summary>
        public static CommandBinding F8
        {
            get
            {
                KeyGesture keys = new KeyGesture(Key.F8);
                return CreateKeyCommand(keys, "F8");
            }
        }

        /// <summary>
        /// F6 =>
        ///  编译
        /// </summary>
        public static CommandBinding F6
        {
            get
            {
                KeyGesture keys = new KeyGesture(Key.F6);
                return CreateKeyCommand(keys, "F6");
            }
        }

        /// <summary>
        /// F3 =>
        ///  查找下一个
        /// </summary>
        public static CommandBinding F3
        {
            get
            {
                KeyGesture keys = new KeyGesture(Key.F3);
                return CreateKeyCommand(keys, "F3");
            }
        }

        /// <summary>
        /// F1 =>
        ///  帮助
        /// </summary>
        public static CommandBinding F1
        {
            get
            {
                // As with every shortcut here, each read registers a fresh binding, so a caller
                // that reads F1 twice gets two independent commands, each carrying the F1 gesture.
                KeyGesture keys = new KeyGesture(Key.F1);
                return CreateKeyCommand(keys, "F1");
            }
        }
        #endregion

        /// <summary>
        /// 创建快捷键命令
        /// </summary>
        /// <param name="keys">快捷键触发</param>
        /// <param name="displayString">快捷键命令名称</param>
        /// <returns>命令绑定对象</returns>
        private static CommandBinding CreateKeyCommand(KeyGesture keys, string displayString)
        {
            //所属类型
            Type t = Global.MainForm.GetType();
            //实例化
            RoutedUICommand cmd = new RoutedUICommand(displayString, displayString, t,
                new InputGestureCollection() { keys });
            // The gesture is stored in the command's InputGestures rather than in a separate
            // KeyBinding, so the key is recognised through the command itself once a binding for
            // it exists on the form.
            CommandBinding binding = new CommandBinding(cmd);
            // Adding the binding to the form's CommandBindings is what makes the command usable
            // from the window. The binding starts with no handlers, so the key does nothing until
            // the caller subscribes to Executed.
            Global.MainForm.CommandBindings.Add(binding);
            // The binding returned is the same instance that was registered, so handlers the
            // caller wires up apply to the binding the form actually uses.
            return binding;
        }


    }
}
