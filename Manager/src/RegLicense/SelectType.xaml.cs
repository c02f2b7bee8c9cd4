/*
 * A page in the license navigation that keeps Next disabled until a radio button is checked. Next
 * then goes to the key page if getKey is checked, otherwise to the registration page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Manager.RegLicense
{
    /// <summary>
    /// SelectType.xaml 的交互逻辑
    /// </summary>
    public partial class SelectType : Page
    {
        public SelectType()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Any radio button enables Next, and nothing disables it again.
        /// </summary>
        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            next.IsEnabled = true;
        }

        private void next_Click(object sender, RoutedEventArgs e)
        {
            this.NavigationService.Source = getKey.IsChecked.Value ? new Uri("/RegLicense/GetLicenseKey.xaml", UriKind.Relative) : new Uri("/RegLicense/RegistLicense.xaml", UriKind.Relative);
        }
    }
}
