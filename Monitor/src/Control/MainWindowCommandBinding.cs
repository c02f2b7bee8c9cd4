/*
 * Builds WPF command bindings for the main window: one static property per key gesture, plus
 * Common, which has no gesture. Each getter creates a fresh RoutedUICommand with the main form's
 * type as owner and wraps it in a CommandBinding. It registers that binding in
 * Global.MainForm.CommandBindings before returning it. Nothing is cached, so every read of a
 * property yields a new command and adds another binding. Callers attach their Executed or
 * CanExecute handlers to the returned object. Global.MainForm must exist before any property is
 * read.
 */
using System.Windows.Input;

namespace Monitor.Control
{  
    public static class MainWindowCommandBinding
    {
        /// <summary>
        /// Common carries no input gesture, so it fires only when a source such as a button or menu
        /// item invokes it. The job toolbar passes it for each of its buttons and menu items.
        /// </summary>
        public static CommandBinding Common
        {
            get
            {
                // Name and text are both "Common". The owner type is the main form's runtime type.
                RoutedUICommand command = new RoutedUICommand(
                    "Common", "Common", Global.MainForm.GetType());

                CommandBinding commandBinding = new CommandBinding(command);
                // Registering here lets the binding handle the command when it routes to the main
                // window. The handlers still come from the caller.
                Global.MainForm.CommandBindings.Add(commandBinding);
                return commandBinding;
            }
        }

        /// <summary>
        /// ESC键
        /// </summary>
        public static CommandBinding ESC
        {
            get
            {
                // WPF's KeyGesture accepts Escape and function keys without modifiers, which is
                // why ESC, F1, F8 and F12 pass none.
                KeyGesture key = new KeyGesture(Key.Escape);
                return CreateKeyCommand(key, "Esc");
            }
        }

        public static CommandBinding CTRL_ALT_ENTER
        {
            get
            {
                // The two modifiers are combined as flags, so Ctrl and Alt must both be held with
                // Enter.
                KeyGesture key = new KeyGesture(Key.Return ,
                    ModifierKeys.Alt | ModifierKeys.Control );
                return CreateKeyCommand(key, "Ctrl+Alt+Enter");
            }
        }

        /// <summary>
        /// ALT+F
        /// </summary>
        public static CommandBinding ALT_F
        {
            get
            {
                // Letter gestures always pair the key with Alt or Ctrl, because the KeyGesture
                // constructor throws for a bare letter key.
                KeyGesture key = new KeyGesture(Key.F, ModifierKeys.Alt);
                return CreateKeyCommand(key, "Alt+F");
            }
        }

        /// <summary>
        /// ALT+H
        /// </summary>
        public static CommandBinding ALT_H
        {
            get
            {
                KeyGesture key = new KeyGesture(Key.H, ModifierKeys.Alt);
                return CreateKeyCommand(key, "Alt+H");
            }
        }

        /// <summary>
        /// ALT+J
        /// </summary>
        public static CommandBinding ALT_J
        {
            get
            {
                KeyGesture key = new KeyGesture(Key.J, ModifierKeys.Alt);
                return CreateKeyCommand(key, "Alt+J");
            }
        }

        /// <summary>
        /// ALT+M
        /// </summary>
        public static CommandBinding ALT_M
        {
            get
            {
                KeyGesture key = new KeyGesture(Key.M, ModifierKeys.Alt);
                return CreateKeyCommand(key, "Alt+M");
            }
        }

        /// <summary>
        /// ALT+Q
        /// </summary>
        public static CommandBinding ALT_Q
        {
            get
            {
                KeyGesture key = new KeyGesture(Key.Q, ModifierKeys.Alt);
                return CreateKeyCommand(key, "Alt+Q");
            }
        }

        /// <summary>
        /// ALT+V
        /// </summary>
        public static CommandBinding ALT_V
        {
            get
            {
                KeyGesture key = new KeyGesture(Key.V, ModifierKeys.Alt);
                return CreateKeyCommand(key, "Alt+V");
            }
        }

        /// <summary>
        /// ALT+W
        /// </summary>
        public static CommandBinding ALT_W
        {
            get
            {
                KeyGesture key = new KeyGesture(Key.W, ModifierKeys.Alt);
                return CreateKeyCommand(key, "Alt+W");
            }
        }

        /// <summary>
        /// ALT+F4
        /// </summary>
        public static CommandBinding ALT_F4
        {
            get
            {
                KeyGesture key = new KeyGesture(Key.F4, ModifierKeys.Alt);
                return CreateKeyCommand(key, "Alt+F4");
            }
        }

        /// <summary>
        /// CTRL+N
        /// </summary>
        public static CommandBinding CTRL_N
        {
            get 
            {
                // Same pattern with Ctrl: a new command is created on every read, each carrying
                // this gesture.
                KeyGesture key = new KeyGesture(Key.N, ModifierKeys.Control);
                return CreateKeyCommand(key, "Ctrl+N");
            }
        }

        /// <summary>
        /// CTRL+F
        /// </summary>
        public static CommandBinding CTRL_F
        {
            get 
            {
                KeyGesture key = new KeyGesture(Key.F, ModifierKeys.Control);
                return CreateKeyCommand(key, "Ctrl+F");
            }
        }

        /// <summary>
        /// CTRL+P
        /// </summary>
        public static CommandBinding CTRL_P
        {
            get
            {
                KeyGesture key = new KeyGesture(Key.P, ModifierKeys.Control);
                return CreateKeyCommand(key, "Ctrl+P");
            }
        }

        /// <summary>
        /// CTRL+L
        /// </summary>
        public static CommandBinding CTRL_L
        {
            get 
            {
                KeyGesture key = new KeyGesture(Key.L, ModifierKeys.Control);
                return CreateKeyCommand(key, "Ctrl+L");
            }
        }

        /// <summary>
        /// CTRL+T
        /// </summary>
        public static CommandBinding CTRL_T
        {
            get 
            {
                KeyGesture key = new KeyGesture(Key.T, ModifierKeys.Control);
                return CreateKeyCommand(key, "Ctrl+T");
            }
        }

        /// <summary>
        /// CTRL+M
        /// </summary>
        public static CommandBinding CTRL_M
        {
            get 
            {
                KeyGesture key = new KeyGesture(Key.M, ModifierKeys.Control);
                return CreateKeyCommand(key, "Ctrl+M");
            }
        }

        /// <summary>
        /// CTRL+J
        /// </summary>
        public static CommandBinding CTRL_J
        {
            get 
            {
                KeyGesture key = new KeyGesture(Key.J, ModifierKeys.Control);
                return CreateKeyCommand(key, "Ctrl+J");
            }
        }

        /// <summary>
        /// CTRL+G
        /// </summary>
        public static CommandBinding CTRL_G
        {
            get 
            {
                KeyGesture key = new KeyGesture(Key.G, ModifierKeys.Control);
                return CreateKeyCommand(key, "Ctrl+G");
            }
        }

        /// <summary>
        /// F1
        /// </summary>
        public static CommandBinding F1
        {
            get
            {
                KeyGesture key = new KeyGesture(Key.F1);
                return CreateKeyCommand(key, "F1");
            }
        }

        /// <summary>
        /// F12
        /// </summary>
        public static CommandBinding F12
        {
            get
            {
                KeyGesture key = new KeyGesture(Key.F12);
                return CreateKeyCommand(key, "F12");
            }
        }

        /// <summary>
        /// F8
        /// </summary>
        public static CommandBinding F8
        {
            get
            {
                KeyGesture key = new KeyGesture(Key.F8);
                return CreateKeyCommand(key, "F8");
            }
        }

        /// <summary>
        /// Shared by every gesture property. The display string becomes both the command's text and
        /// its name, and the gesture goes into the command's InputGestures. Pressing the gesture
        /// where the main window gets keyboard input therefore raises the command. Calling this
        /// twice with the same keys registers two commands that carry the same gesture.
        /// </summary>
        private static CommandBinding CreateKeyCommand(KeyGesture keys, string displayString)
        {
            RoutedUICommand command = new RoutedUICommand(
                displayString, displayString, 
                Global.MainForm.GetType(),
                new InputGestureCollection() { keys });

            CommandBinding commandBinding = new CommandBinding(command);
            // Without a binding on the window, the routed command finds no handler there and stays
            // unable to execute.
            Global.MainForm.CommandBindings.Add(commandBinding);
            return commandBinding;
        }
    }
}
