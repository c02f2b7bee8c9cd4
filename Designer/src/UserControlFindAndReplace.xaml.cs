/*
 * A find and replace panel that switches its layout between find mode and replace mode through
 * IsSearch. It exposes the search text, replace text, search scope and match options as
 * properties. The actual searching and replacing is done by the static commands
 * CMDTextEditorFindNext, CMDTextEditorReplaceNext and CMDTextEditorReplaceAll, which this control
 * only triggers. F3 inside the control triggers find next.
 */
using WELVEMEX;
using static Designer.Commands;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Designer
{
    /// <summary>
    /// UserControlFindAndReplace.xaml 的交互逻辑
    /// </summary>
    public partial class UserControlFindAndReplace : UserControl
    {
        /// <summary>
        /// The field starts as true without going through the IsSearch setter, so the constructor
        /// applies none of the mode's visibility or row-height changes.
        /// </summary>
        private bool mIsSearch = true;


        public UserControlFindAndReplace()
        {
            this.InitializeComponent();
            // The two tab-like buttons set IsSearch, and that one setter updates the selection
            // state, visibility and row heights together.
            this.findButton.Click += (sender, e) => { this.IsSearch = true; };
            this.replaceButton.Click += (sender, e) => { this.IsSearch = false; };

            // F3 is bound on this control's CommandBindings, so it takes effect only while focus
            // is within the control.
            CommandBinding findNextBinding = this.CreateKeyCommand(new KeyGesture(Key.F3), "F3");
            findNextBinding.Executed += new ExecutedRoutedEventHandler(F3_Executed);
            this.CommandBindings.Add(findNextBinding);
        }

        #region 快捷方法
        private void F3_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            CMDTextEditorFindNext.Run();
        }

        private CommandBinding CreateKeyCommand(KeyGesture keys, string displayString)
        {
            // Same pattern as the window's shortcuts: one RoutedUICommand holding the gesture,
            // with CanExecute always true.
            RoutedUICommand Custom = new RoutedUICommand(displayString, displayString, this.GetType(), new InputGestureCollection() { keys });
            CommandBinding b = new CommandBinding(Custom) { };
            b.CanExecute += new CanExecuteRoutedEventHandler((sender, e) => { e.CanExecute = true; });
            return b;
        }
        #endregion

        #region 查找、替换切换

        /// <summary>
        /// 是否为查找模式
        /// </summary>
        public bool IsSearch
        {
            get { return this.mIsSearch; }
            set
            {
                // Find mode collapses the replace controls and sets the two replace rows to zero
                // height. Replace mode shows them at 30 pixels each and swaps which scope combo
                // box is visible.
                if (value == true)
                {
                    this.findButton.IsSelect = true;
                    this.replaceButton.IsSelect = false;
                    this.searchGroup.Visibility = System.Windows.Visibility.Visible;
                    this.replaceGroup.Visibility = System.Windows.Visibility.Collapsed;
                    this.replace.Visibility = System.Windows.Visibility.Collapsed;
                    this.replaceAll.Visibility = System.Windows.Visibility.Collapsed;
                    this.replaceTitle.Height = new GridLength(0);
                    this.replaceContent.Height = new GridLength(0);
                }
                else
                {
                    this.findButton.IsSelect = false;
                    this.replaceButton.IsSelect = true;
                    this.searchGroup.Visibility = System.Windows.Visibility.Collapsed;
                    this.replaceGroup.Visibility = System.Windows.Visibility.Visible;
                    this.replace.Visibility = System.Windows.Visibility.Visible;
                    this.replaceAll.Visibility = System.Windows.Visibility.Visible;
                    this.replaceTitle.Height = new GridLength(30);
                    this.replaceContent.Height = new GridLength(30);
                }
                // The field is updated after the layout, and SearchGroup reads it to pick which
                // scope combo box to use.
                this.mIsSearch = value;
            }
        }
        #endregion

        #region 暴露参数

        /// <summary>
        /// 查找内容
        /// </summary>
        public String SearchContent
        {
            set { this.txtSearchContent.Text = value; }
            get { return this.txtSearchContent.Text; }
        }

        /// <summary>
        /// 替换内容
        /// </summary>
        public String ReplaceContent
        {
            get { return this.txtReplaceContent.Text; }
        }

        /// <summary>
        /// 查找范围
        /// </summary>
        public String SearchGroup
        {
            get
            {
                String searchGroup = String.Empty;
                if (mIsSearch == true)
                {
                    // Returns the Tag of the selected entry in the scope combo box for the current
                    // mode. It expects a CIRComboBoxItem to be selected there.
                    searchGroup = (this.searchGroup.SelectedItem as CIRComboBoxItem).Tag.ToString();
                }
                else
                {
                    searchGroup = (this.replaceGroup.SelectedItem as CIRComboBoxItem).Tag.ToString();
                }
                return searchGroup;
            }
        }

        /// <summary>
        /// 大小写匹配
        /// </summary>
        public bool MatchCase
        {
            get
            {
                bool? isChecked = this.cboMatchCase.IsChecked;
                // IsChecked is a nullable bool. An indeterminate (null) check box counts as false
                // here, as it does in MatchWholeWordOnly.
                if (isChecked.HasValue)
                {
                    return this.cboMatchCase.IsChecked.Value;
                }
                return false;
            }
        }

        /// <summary>
        /// 全字匹配
        /// </summary>
        public bool MatchWholeWordOnly
        {
            get
            {
                bool? isChecked = this.cboMatchWholeWordOnly.IsChecked;
                if (isChecked.HasValue)
                {
                    return this.cboMatchWholeWordOnly.IsChecked.Value;
                }
                return false;
            }
        }
        #endregion

        #region Find功能

        /// <summary>
        /// 查找下一个(或者上一个)
        /// </summary>
        private void FindNext(object sender, RoutedEventArgs e)
        {
            // This does the same as the F3 shortcut.
            CMDTextEditorFindNext.Run();
        }
        #endregion

        #region Replace功能
        /// <summary>
        /// 替换
        /// </summary>
        private void Replace(object sender, RoutedEventArgs e)
        {
            CMDTextEditorReplaceNext.Run();
        }

        /// <summary>
        /// 全部替换
        /// </summary>
        private void ReplaceAll(object sender, RoutedEventArgs e)
        {
           
            CMDTextEditorReplaceAll.Run();
        }
        #endregion
    }
}
