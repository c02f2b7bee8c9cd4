/*
 * A 36×36 image button that runs an attached command on Click and shows a grayscale image when
 * disabled. SetImageSource keeps the original image in mSource so that Enable can switch between
 * it and a gray copy. Only the constructors that take an image subscribe the click handler. That
 * handler wraps the command run in CIRApplication.SetWait and then picks a tooltip from the
 * selection state of UserControlButtonBase.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows.Documents;

namespace WELVEMEX
{
    public class UserContrlImageButton : UserControlButtonBase
    {
        #region 参数
        /// <summary>
        /// mEnable only records the last Enable value; mSource keeps the colored image that
        /// Enable(true) restores.
        /// </summary>
        private bool mEnable = true;
        private System.Windows.Media.ImageSource mSource;
        private System.Windows.Controls.Image mImage = new System.Windows.Controls.Image();

        /// <summary>
        /// Default icon size 32×32, read when an image source is applied.
        /// </summary>
        private int mICONWidth = 32;
        private int mICONHeight = 32;

        private ICommand mICommand;
        #endregion
        #region 私有方法
        private void SetImageSource(ImageSource source)
        {
            mImage.Height = mICONWidth;
            mImage.Width = mICONHeight;
            mSource = source;
            mImage.Source = source;
        }

        /// <summary>
        /// 36 pixels against a 32-pixel image leaves 2 pixels on each side inside a 1-pixel border.
        /// </summary>
        private void Init()
        {
            this.Child = mImage;
            this.Height = 36;
            this.Width = 36;
            this.CornerRadius = new CornerRadius(0);
            BorderWidth = 1;
        }
        private void UserContrlToolButton_Click(object sender, EventArgs e)
         {
             // Every call to SetWait(true) is matched by SetWait(false), even when Run throws.
             CIRPub.CIRApplication.SetWait(true, sender);
             try
             {
             // SetWait brackets the call even when no command is set; then only the wait state
             // toggles.
             if (mICommand != null)
             {
                 mICommand.Run();

                 // The tooltip is chosen after Run, so it reflects the selection state the command
                 // leaves behind. A null tooltip keeps the current one.
                 if(HasSelect)
                 {
                     if (IsSelect)
                     {
                         if (SelectedTooltip != null)
                             this.ToolTip = SelectedTooltip;
                     }
                     else
                     {
                         if (NoSelectedTooltip != null)
                             this.ToolTip = NoSelectedTooltip;
                     }
                 }
                 else
                 {
                     if (NoSelectedTooltip != null)
                         this.ToolTip = NoSelectedTooltip;
                 }
             }
             }
             finally
             {
             CIRPub.CIRApplication.SetWait(false, sender);
             }
         }
   
        #endregion
        #region 属性
        public int ICONWidth
        {
            get
            {
                return mICONWidth;
            }
            set
            {
                mICONWidth = value;
                mImage.Width = mICONWidth;
            }
        }
        public int ICONHeight
        {
            get
            {
                return mICONHeight;
            }
            set
            {
                mICONHeight = value;
                mImage.Height = mICONHeight;
            }
        }
        /// <summary>
        /// While disabled the getter returns the grayscale copy, not the image that was set.
        /// </summary>
        public ImageSource Source
        {
            set
            {
                SetImageSource(value);
            }
            get
            {
                return mImage.Source;
            }

        }
        public bool Enable
        {
            set
            {
                mEnable = value;
                if (value)
                {
                    mImage.Source = mSource;
                    this.IsEnabled = true;
                }
                else
                {
                    // Only a BitmapSource can be converted, so other image kinds, such as drawing
                    // images, stay in color and only the control is disabled.
                    if (!(mSource is BitmapSource))
                    {
                        mImage.Source = mSource;
                        this.IsEnabled = false;
                        return;
                    }
                    FormatConvertedBitmap myConvertedBitmap = new FormatConvertedBitmap();
                    myConvertedBitmap.BeginInit();
                    // The source is known to be a BitmapSource here.
                    myConvertedBitmap.Source = (BitmapSource)mSource;
                    // Gray32Float drops color; the copy is rebuilt from mSource on each disable,
                    // so repeated calls do not gray an already gray image.
                    myConvertedBitmap.DestinationFormat = PixelFormats.Gray32Float;
                    myConvertedBitmap.EndInit();
                    mImage.Source = myConvertedBitmap;
                    this.IsEnabled = false;
                }
            }
            get
            {
                return mEnable;
            }
        }
        /// <summary>
        /// Setting the command alone runs nothing on a button made with the parameterless
        /// constructor, because only the image constructors subscribe Click.
        /// </summary>
        public ICommand Command
        {
            set
            {
                mICommand = value;
            }
        }
        #endregion
        #region 事件
        #endregion
        #region construct
        public UserContrlImageButton()
        {
            Init();
        }
        public UserContrlImageButton(ImageSource source)
        {
            Init();
            SetImageSource(source);
            this.Click += new EventHandler(UserContrlToolButton_Click);
        }
        public UserContrlImageButton(ICommand cmd, ImageSource source)
        {
            // The command is stored before Init; the Click handler reads it only when clicked.
            this.mICommand = cmd;
            Init();
            SetImageSource(source);
            this.Click += new EventHandler(UserContrlToolButton_Click);
        }
        #endregion
    }
}
