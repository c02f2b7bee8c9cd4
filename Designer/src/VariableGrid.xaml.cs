/*
 * Code-behind for a grid that edits a working list of parameters bound to VarialbeTableGrid. The
 * list is filled from a parameter container by copying each entry. Add, Modify and Delete then
 * change only these copies and reject any duplicate parameter name. ShowList gives the caller the
 * edited list.
 */
using System.Windows.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using CIRData;
using WELVEMEX;
using CIRResources;
namespace Designer
{
    /// <summary>
    /// Interaction logic for VariableGrid.xaml
    /// </summary>
    public partial class VariableGrid : UserControl
    {
        private ObservableCollection<CIRData.CData_Para> mShowList = new ObservableCollection<CIRData.CData_Para>();
        /// <summary>
        /// Linear search by exact, case-sensitive ParaName that returns the first match, or null.
        /// </summary>
        private CIRData.CData_Para GetByName(string name)
        {
            for (int i = 0; i < mShowList.Count; i++)
            {
                if (mShowList[i].ParaName == name)
                {
                    return mShowList[i];
                }
            }
            return null;
        }

        /*修改变量*/
        public bool Modify(CData_Para modiobject, StructPara para)
        {
            // Succeeds only for the instance currently listed under its name. A rename may not
            // take a name that another row already has, but keeping the same name is allowed.
            CData_Para modivar = GetByName(modiobject.ParaName);
            if (modivar != modiobject)
            {
                return false;
            }
            if (para.ParaName != modiobject.ParaName && GetByName(para.ParaName) != null)
            {
                return false;
            }
            int
                index = mShowList.IndexOf(modiobject);
            // Removing and reinserting at the same index raises collection change notifications,
            // so the bound grid shows the row's new values; the row is then reselected.
            mShowList.Remove(modiobject);

            modiobject.ParaName = para.ParaName;
            modiobject.ParaValue = para.ParaValue;
            modiobject.Type = para.ParaType;
            modiobject.IsEncryption = para.IsEncryption;

            mShowList.Insert(index, modiobject);

            this.VarialbeTableGrid.SelectedIndex = index;
            return true;
        }

        /*新增变量*/
        public bool Add(StructPara para)
        {
            if (GetByName(para.ParaName) != null)
            {
                return false;
            }
            // New entries are built with a null parent.
            CIRData.CData_Para item = new CIRData.CData_Para(null, para);
            mShowList.Add(item);
            return true;
        }

        /*删除变量*/
        public bool Delete(string paraname)
        {
            // Deleting reselects the old position, which now holds the next row. If SelectedIndex
            // is then -1, as after removing the last row, it moves to the previous index. Example:
            // with rows A, B and C and C selected at index 2, deleting C selects index 1, which is
            // B.
            int
                selectedIndex = this.VarialbeTableGrid.SelectedIndex;
            CData_Para delobject = GetByName(paraname);
            if (delobject == null)
            {
                return false;
            }
            mShowList.Remove(delobject);
            this.VarialbeTableGrid.SelectedIndex = selectedIndex;

            if (this.VarialbeTableGrid.SelectedIndex == -1)
                this.VarialbeTableGrid.SelectedIndex = selectedIndex - 1;

            return true;
        }

        public ObservableCollection<CIRData.CData_Para> ShowList
        {
            get
            {
                return mShowList;
            }
        }

        public CIRData.CDataContainer_Para DataContainer_Para
        {
            set
            {
                // Each source parameter is copied into a new CData_Para with a null parent and
                // ValueShowDesc as its value. Entries are appended to the current list, which is
                // not cleared first.
                for (int i = 0; i < value.List.Count; i++)
                {
                    CIRData.StructPara sp;
                    sp.IsEncryption = value.List[i].IsEncryption;
                    sp.ParaName = value.List[i].ParaName;
                    sp.ParaType = value.List[i].Type;
                    sp.ParaValue = value.List[i].ValueShowDesc;
                    CIRData.CData_Para newpara = new CIRData.CData_Para(null, sp);
                    mShowList.Add(newpara);
                }
            }
        }

        public VariableGrid()
        {
            InitializeComponent();

            // The grid binds to the same collection that Add, Modify and Delete change.
            VarialbeTableGrid.DataContext = mShowList;
        }
    }
}
