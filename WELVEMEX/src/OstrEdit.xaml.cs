/*
 * Dialog for editing the exclusive resources ("互斥") a job uses. The left grid lists every resource
 * defined for the job's application. The middle grid lists the resources the job references,
 * parsed from the comma string in mOstrTran.OstrInfo. The right grid lists the users of the
 * resource selected in the middle grid. Quoting or removing a reference changes the resource
 * container's user entries at once. OK writes the comma string back and marks the dialog saved.
 * Closing without OK restores the user entries by comparing against the names captured at load.
 * Resources created or deleted in the dialog are not restored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Collections.ObjectModel;
using CIRData;
using CIRPub;

namespace WELVEMEX
{
    /// <summary>
    /// OstrEdit.xaml 的交互逻辑
    /// </summary>
    public partial class OstrEdit : Window
    {
        /// <summary>
        /// Supplies the job and its OstrInfo string. OstrInfo is read on load and overwritten only
        /// by btnOK_Click.
        /// </summary>
        private OstrValueTran mOstrTran = null;
        private CDataContainer_OstrInfo mCDataContainer_OstrInfo = null;
        private ObservableCollection<CData_OstrInfo> mShowList = new ObservableCollection<CData_OstrInfo>();
        private ObservableCollection<JobOstr> mShowCurrJobOstrList = new ObservableCollection<JobOstr>();
        private ObservableCollection<OstrUser> mShowOstrUserList = new ObservableCollection<OstrUser>();
        private bool mIsReadOnly = false;
        /// <summary>
        /// Reference names as loaded. OstrEdit_Closed compares against them to undo unsaved
        /// changes.
        /// </summary>
        private List<string> mOriginalOstrNames = new List<string>();
        private bool mSaved = false;

        /// <summary>
        /// Write-only property. True disables every edit control and hides OK. The data constructor
        /// does not set it, so the XAML defaults apply there.
        /// </summary>
        public bool IsReadOnly
        {
            set
            {
                mIsReadOnly = value;
                if(mIsReadOnly)
                {
                    this.Title = "互斥属性【只读】";
                    addText.IsReadOnly = true;
                    AddBtn.IsEnabled = false;
                    DelBtn.IsEnabled = false;
                    AppOstrGrid.IsEnabled = false;
                    btnOK.Visibility = Visibility.Hidden;
                    btnCancel.Content = "退出";
                }
                else
                {
                    this.Title = "互斥属性编辑器";
                    addText.IsReadOnly = false;
                    AddBtn.IsEnabled = true;
                    DelBtn.IsEnabled = true;
                    AppOstrGrid.IsEnabled = true;
                    btnOK.Visibility = Visibility.Visible;
                    btnCancel.Content = "取消";
                }
            }
        }

        public OstrEdit()
        {
            InitializeComponent();
            IsReadOnly = false;
        }
        public OstrEdit(CIRData.CIRData CIRData,OstrValueTran ostrtran)
        {
            InitializeComponent();
            this.Background = new SolidColorBrush(PubBase.base_SystemButtonColor());
            mOstrTran = ostrtran;
            CData_App app = CIRData.GetDataObject_App(mOstrTran.Job.AppName);
            // The container comes from the application data, so edits in this dialog act on that
            // data directly.
            mCDataContainer_OstrInfo = app.CtlNode.DataContainer_OstrInfo;
            InitGrid();
            Closed += OstrEdit_Closed;
        }

        /// <summary>
        /// Example: loaded "A,B", the user removed B and quoted C, then closed without OK. C's user
        /// entry for this job is deleted and B's is added back. Names whose resource no longer
        /// exists are skipped.
        /// </summary>
        private void OstrEdit_Closed(object sender, EventArgs e)
        {
            if (mSaved)
            {
                return;
            }
            foreach (JobOstr j in mShowCurrJobOstrList)
            {
                if (!mOriginalOstrNames.Contains(j.OstrName) && mCDataContainer_OstrInfo.GetByName(j.OstrName) != null)
                {
                    mCDataContainer_OstrInfo.DelUserOstr(j.OstrName, mOstrTran.Job.FlowName, mOstrTran.Job.Name);
                }
            }
            foreach (string name in mOriginalOstrNames)
            {
                if (!mShowCurrJobOstrList.Any(t => t.OstrName == name) && mCDataContainer_OstrInfo.GetByName(name) != null)
                {
                    mCDataContainer_OstrInfo.AddOstr(name, mOstrTran.Job.FlowName, mOstrTran.Job.Name);
                }
            }
        }

        private void InitGrid()
        {
            CopyToCollection(mShowList,mCDataContainer_OstrInfo.List);
            AppOstrGrid.DataContext = mShowList;
            // The references must be parsed before the snapshot of original names below.
            JobOstrConvertFrom();
            mOriginalOstrNames = mShowCurrJobOstrList.Select(t => t.OstrName).ToList();
            JobOstrGrid.DataContext = mShowCurrJobOstrList;
            OstrLeanJobGrid.DataContext = mShowOstrUserList;
            if (mShowCurrJobOstrList.Count > 0)
            {
                AppOstrGrid.SelectedIndex = 1;
            }


        }
        /// <summary>
        /// A null list leaves the collection untouched. The same objects are added, so the grid
        /// shows the container's own instances.
        /// </summary>
        private void CopyToCollection(ObservableCollection<CData_OstrInfo> collection, List<CData_OstrInfo> list)
        {
            if (list != null)
            {
                collection.Clear();
                foreach (CData_OstrInfo d in list)
                {
                    collection.Add(d);
                }
            }
        }

        /// <summary>
        /// Example: [A, B] gives "A,B," and then the trailing comma is trimmed to "A,B". An empty
        /// list gives "".
        /// </summary>
        private string JobOstrConvertTo()
        {
            string temp = "";
            for (int i = 0; i < mShowCurrJobOstrList.Count; i++)
            {
                temp = temp + mShowCurrJobOstrList[i].OstrName + ",";
            }
            if (temp.Length > 0)
            {
                return temp.Remove(temp.Length - 1);
            }
            return "";

        }

        private void JobOstrConvertFrom()
        {
            // A comma is appended before the fields are counted and split. Any field that comes
            // back empty is skipped, so blank entries are not listed.
            string temp = mOstrTran.OstrInfo + ",";
            int count = PubBase.base_CountOfStr(temp,",");
            mShowCurrJobOstrList.Clear();
            for (int i = 1; i <= count; i++)
            {
                string tempvalue = PubBase.base_GetValue(temp, ',', i);
                if (tempvalue.Length > 0)
                {
                    JobOstr jobostr = new JobOstr(tempvalue);
                    mShowCurrJobOstrList.Add(jobostr);

                }
            }
        }

        /// <summary>
        /// Ignores a blank name or one already defined. The new resource is created with null flow
        /// and job, so it has no user yet. The text box is cleared only on success.
        /// </summary>
        private void AddOstr()
        {
            string key = addText.Text.Trim();
            if (key.Length == 0)
            {
                return;
            }
            CData_OstrInfo ostr = mCDataContainer_OstrInfo.GetByName(key);
            if (ostr != null)
            {
                return;
            }

            ostr = mCDataContainer_OstrInfo.AddOstr(key, null, null);
            mShowList.Add(ostr);
            addText.Text = string.Empty;
            
        }
        /// <summary>
        /// A resource that any job still uses cannot be deleted. The container's instance is the
        /// one removed from the left list.
        /// </summary>
        private void DelOstr()
        {
            CData_OstrInfo ostr = AppOstrGrid.SelectedItem as CData_OstrInfo;
            if (ostr == null)
            {
                return;
            }
            CData_OstrInfo ostrdel = mCDataContainer_OstrInfo.GetByName(ostr.OstrName);
            if(ostrdel == null)
            {
                return;
            }

            if (ostrdel.OstrUserList.Count > 0)
            {
                CIRPub.CIRMessageBox.ShowAlert("该资源有任务使用,不能删除");
                return;
            }

           
                mCDataContainer_OstrInfo.DelOstr(ostr.OstrName);
                mShowList.Remove(ostrdel);
           
        }


        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Button bt = sender as Button;
          
            // The button's Tag chooses the action. Tags other than "add" and "del" do nothing.
            switch (bt.Tag.ToString())
            {
                case "add":
                    AddOstr();
                    break;
                case "del":
                    DelOstr();
                    break;
            }
        }

        private void Quote_Click(object sender, RoutedEventArgs e)
        {
            Hyperlink hypList = sender as Hyperlink;
            // The hyperlink's Tag holds the resource name. A name not found in the container is
            // ignored.
            CData_OstrInfo data = mCDataContainer_OstrInfo.GetByName(hypList.Tag.ToString());
            if (data == null)
            {
                return;
            }
            for (int i = 0; i < mShowCurrJobOstrList.Count; i++)
            {
                if (mShowCurrJobOstrList[i].OstrName == data.OstrName)
                {
                    CIRPub.CIRMessageBox.ShowInfo("该资源已经引用");
                    return;
                }
            }
            mShowCurrJobOstrList.Add(new JobOstr(data.OstrName));
            // Records this job as a user of the resource at once, though the job's own OstrInfo
            // string changes only when OK is pressed; closing without OK removes the user entry again.
            mCDataContainer_OstrInfo.AddOstr( data.OstrName, mOstrTran.Job.FlowName, mOstrTran.Job.Name);
            // Rebuilds the left list from the container after the user change.
            CopyToCollection(mShowList, mCDataContainer_OstrInfo.List);
        }

        private void Remove_Click(object sender, RoutedEventArgs e)
        {
            Hyperlink hypList = sender as Hyperlink;
            CData_OstrInfo data = mCDataContainer_OstrInfo.GetByName(hypList.Tag.ToString());
            // SingleOrDefault throws if the name appears twice in the list. When there is no
            // match, null is passed to Remove and nothing is removed.
            mShowCurrJobOstrList.Remove(mShowCurrJobOstrList.SingleOrDefault(t => t.OstrName == hypList.Tag.ToString()));
            if (data != null)
            {
                mCDataContainer_OstrInfo.DelUserOstr(data.OstrName, mOstrTran.Job.FlowName, mOstrTran.Job.Name);
            }
            // Drops this job from the users panel, whatever resource is shown there.
            mShowOstrUserList.Remove(mShowOstrUserList.SingleOrDefault(t => (t.JobName == mOstrTran.Job.Name && t.FlowName == mOstrTran.Job.FlowName && t.AppName == mOstrTran.Job.AppName)));
            CopyToCollection(mShowList, mCDataContainer_OstrInfo.List);
        }

        /// <summary>
        /// Refills the users panel with the selected resource's users. Clearing the selection
        /// leaves the panel as it was.
        /// </summary>
        private void JobOstrGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            object obj = JobOstrGrid.SelectedItem;
            if (obj == null)
            {
                return;
            }
            if (obj is JobOstr)
            {
                JobOstr data = obj as JobOstr;
                mShowOstrUserList.Clear();
                CData_OstrInfo ostr = mCDataContainer_OstrInfo.GetByName(data.OstrName);
                if (ostr != null)
                {
                    for (int i = 0; i < ostr.OstrUserList.Count; i++)
                    {
                        mShowOstrUserList.Add(ostr.OstrUserList[i]);
                    }
                }
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            mOstrTran.OstrInfo = JobOstrConvertTo();
            // Setting mSaved makes OstrEdit_Closed keep the reference changes.
            mSaved = true;
            Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closing here raises OstrEdit_Closed, which undoes the unsaved reference changes.
            Close();
        }

    }

}
