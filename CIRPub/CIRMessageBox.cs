using System.Windows;

namespace CIRPub
{
    /// <summary>
    /// The programs' message boxes, on WPF's MessageBox.
    /// </summary>
    public static class CIRMessageBox
    {
        public static void ShowInfo(string msg)
        {
            MessageBox.Show(msg, "提示", MessageBoxButton.OK, MessageBoxImage.Information);
        }

        public static void ShowAlert(string msg)
        {
            MessageBox.Show(msg, "警告", MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        public static void ShowError(string msg)
        {
            MessageBox.Show(msg, "错误", MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <summary>
        /// Yes/No question; returns Yes or No.
        /// </summary>
        public static MessageBoxResult ShowConfirm(string msg)
        {
            return MessageBox.Show(msg, "确认", MessageBoxButton.YesNo, MessageBoxImage.Question);
        }

        /// <summary>
        /// Yes/No/Cancel question; returns Yes, No or Cancel.
        /// </summary>
        public static MessageBoxResult ShowQuestion(string msg)
        {
            return MessageBox.Show(msg, "询问", MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
        }
    }
}
