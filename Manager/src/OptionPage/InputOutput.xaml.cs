/*
 * Options page whose constructor puts a new output-control panel in the output tab and a new
 * input-control panel in the input tab.
 */
using WELVEMEX;
using CIRComm;
using System.Windows;
using System.Windows.Controls;
namespace Manager.OptionPage
{
    public partial class InputOutput : Page
    {
        //输出管制
        OutputUserControl mOutputUserControl = null;
        //输入管制
        private InputUserControl mInputUserControl=null;

        public InputOutput()
        {
            InitializeComponent();
            mOutputUserControl = new OutputUserControl();
            tabOutput.Content = mOutputUserControl;
            mInputUserControl = new InputUserControl();
            tabInput.Content = mInputUserControl;
        }

        /// <summary>
        /// Switching tabs runs no code here; each tab keeps the panel assigned in the constructor.
        /// </summary>
        private void CIRTabControlTop_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

    }
}
