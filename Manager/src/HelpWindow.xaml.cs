/*
 * Code-behind for a WPF help window that builds its XAML layout and closes on a button click.
 */
namespace Manager
{
	using System.Windows;
	using System.Windows.Controls;


	/// <summary>
	/// HelpWindow.xaml 的互動邏輯
	/// </summary>
    public partial class HelpWindow : Window
	{
        public HelpWindow()
		{
			this.InitializeComponent();
		}

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }


	}
}
