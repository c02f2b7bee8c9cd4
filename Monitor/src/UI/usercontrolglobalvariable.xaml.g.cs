namespace Monitor.UI {
    
    
    /// <summary>
    /// UserControlGlobtorsaNorble
    /// </summary>
    public partial class UserControlGlobtorsaNorble : System.Windows.Controls.UserControl {
        
        public UserControlGlobtorsaNorble() {
            InitializeComponent();
        }
        
        private void buttonQuery_Click(object sender, System.Windows.RoutedEventArgs e) {
        }
    }
}
