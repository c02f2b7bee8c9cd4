namespace Monitor.UI {
    
    
    /// <summary>
    /// UserControlGlobalVariable
    /// </summary>
    public partial class UserControlGlobalVariable : System.Windows.Controls.UserControl {
        
        public UserControlGlobalVariable() {
            InitializeComponent();
        }
        
        private void buttonQuery_Click(object sender, System.Windows.RoutedEventArgs e) {
        }
    }
}
