/*
 * Code-behind for a WPF page whose constructor only runs InitializeComponent to load its XAML
 * content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Thumbnail;


namespace Designer
{
    /// <summary>
    /// Interaction logic for Page1.xaml
    /// </summary>
    public partial class Page1 : Page
    {
        public Page1()
        {
            InitializeComponent();
        }
    }
}
