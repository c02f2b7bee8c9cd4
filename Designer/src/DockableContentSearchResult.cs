/*
 * Dockable pane for query results that owns a search-result control and a white placeholder
 * control. Either constructor fills the placeholder with a rich text box holding a fixed message.
 * It then sets the pane's title and icon. Last, it assigns IsShowNull, whose setter picks which
 * control becomes Content. AddString forwards text straight to the search-result control.
 */
using AvalonDock;
using System.Windows.Controls;
using CIRResources;
using System.Windows.Media;
using System.Windows;

namespace Designer
{
    public class DockableContentSearchResult : DockableContent
    {
        public bool IsShowNull
        {
            get
            {
                return mIsShowNull;
            }
            set
            {
                mIsShowNull = false;
                if (mIsShowNull)
                {
                    this.Content = nullUserControl;
                }
                else
                {
                    this.Content = mUserControlSearchResult;
                }
            }
        }

        bool mIsShowNull = true;
        UserControl nullUserControl = new UserControl() { Background = Brushes.White };
        private UserControlSearchResult mUserControlSearchResult;

        public void Refresh()
        {
        }
       
        /// <summary>
        /// add string to docktar
        /// </summary>
        /// <param name="s"></param>
        public void AddString(string s)
        {
            // The text goes to the search-result control even when the pane is not currently
            // displaying it.
            this.mUserControlSearchResult.AddString(s);
        }

        public DockableContentSearchResult()
        {
            // Created first because the IsShowNull assignment at the end of the constructor can
            // place this control into Content.
            mUserControlSearchResult = new UserControlSearchResult();
            RichTextBox textBox = new RichTextBox();
            textBox.IsReadOnly = true;
            textBox.AppendText("       此状态无内容可现。");
            nullUserControl.Content = textBox;
            this.Title = "查询结果";
            this.Icon = CIRResources.SImageManager.ImageManager.CommonICON(ECommonICON.BMModulCodeSearchResultList).Source;
            this.IsShowNull = true;

     
        }

        public DockableContentSearchResult(CIRData.CIRData mCirData)
        {
            // Same setup as the parameterless constructor, except that this placeholder text box
            // is not made read-only.
            mUserControlSearchResult = new UserControlSearchResult();
            RichTextBox textBox = new RichTextBox();
            textBox.AppendText("       此状态无内容可现。");
            nullUserControl.Content = textBox;
            this.Title = "查询结果";
            this.Icon = CIRResources.SImageManager.ImageManager.CommonICON(ECommonICON.BMModulCodeSearchResultList).Source;
            this.IsShowNull = true;

   
        }
    }
}
