/*
 * Toolbar above a module designer. It has toggles for the relation diagram and job tree panes,
 * buttons to go to the flow's main and previous module, a description toggle, property and locate
 * buttons, and a job search box. The constructor stores the module used for searching and builds
 * every button. The owner must then assign Relation, RelationTree and Modul, because the pane
 * toggles resize those columns and the navigation and description handlers read modul. The pane
 * toggles disable each other's button while one pane is hidden, so at least one pane stays shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using CIRPub;
using WELVEMEX;
using AvalonDock;
using System.Windows;
using System.Windows.Controls;
using CIRData;

namespace Designer
{
    public class UserControlModulDesignerToolBar : CIRToolBar, System.IDisposable
    {
        /// <summary>
        /// Layout columns supplied through the Relation and RelationTree setters; this bar only
        /// changes their Width.
        /// </summary>
        ColumnDefinition relation;
        ColumnDefinition relationTree;


        /// <summary>
        /// Set through Modul and separate from mModul, which comes from the constructor. Navigation
        /// and the description toggle use this field; search and job selection use mModul.
        /// </summary>
        CData_Modul modul;
        //工具栏按钮（设置属性）
        UserContrlToolButton btnJobProperty;
        //工具栏按钮（显示上一个模块）
        UserContrlToolButton btnLastModul;
        //工具栏按钮（显示主模块）
        UserContrlToolButton btnMainModul;
        UserContrlToolButton btnShowDesc;
        //工具栏按钮（显示关系树）
        UserContrlToolButton btnShowRelation;
        UserContrlToolButton btnShowTree;
        //搜索框
        CIRToolBarComboBox comboBox;
        //模块数据

        CData_Modul mModul;
        TextBlock mTotalTextBlock;
        public CIRExpanderButton ExpanderButton = new CIRExpanderButton();
        //分隔线
        private UserControlSeparator
            Separator1 = new UserControlSeparator();
        private UserControlSeparator
            Separator2 = new UserControlSeparator();
        private UserControlSeparator
            Separator3 = new UserControlSeparator();
        /// <summary>
        /// Creates a tool button, appends it to the bar and returns it; with hasselect true, the
        /// click handlers read the button's IsSelect state.
        /// </summary>
        private UserContrlToolButton AddNewButton(bool hasselect, CIRResources.ECommonICON icon, string toolTip)
        {
            UserContrlToolButton btntoolbutton = new UserContrlToolButton(icon);
            btntoolbutton.ToolTip = toolTip;
            btntoolbutton.HasSelect = hasselect;
            AddChild(btntoolbutton);
            return btntoolbutton;
        }

        /// <summary>
        /// 排序搜索结果
        /// </summary>
        /// <param name="Pattern"></param>
        /// <returns></returns>
        private List<CData_Job> GetSearchResult(string Pattern)
        {
            // Case-insensitive substring match that lowers both the job name and the pattern,
            // keeping the container's list order. Example: pattern "Rec" matches jobs named "recv"
            // and "PreCheck".
            List<CData_Job> list = mModul.DataContainer_Job.ToListNode().FindAll(
                delegate(CData_Job c)
                {
                    return c.Name.ToLower().Contains(Pattern.ToLower());
                }
            );
            return list;
        }


        private void InitToolBar()
        {

            this.AddBlank(8);

            // Both pane toggles start with IsSelect true and with tooltips that offer to hide.
            btnShowRelation = AddNewButton(true, CIRResources.ECommonICON.BMRelationPictureForm, "隐藏关系图");
            btnShowRelation.IsSelect = true;
            btnShowTree = AddNewButton(true, CIRResources.ECommonICON.BMRelationTreeForm, "隐藏节点树");
            btnShowTree.IsSelect = true;
            AddChild(Separator1);
            btnMainModul = AddNewButton(false, CIRResources.ECommonICON.BMMainModule, "主模块");
            btnLastModul = AddNewButton(false, CIRResources.ECommonICON.BMLastModul, "上级模块");
            btnShowDesc = AddNewButton(false, CIRResources.ECommonICON.BMShowDesc, "显示备注");
            btnShowDesc.HasSelect = true;
            AddChild(Separator2);
            // The property button runs its own new ShowPropertyFormCommand, while the locate
            // button uses the shared Commands instance.
            btnJobProperty = base.AddCMDButton(new ShowPropertyFormCommand(),
                CIRResources.ECommonICON.BMProperty, "属性");
            base.AddCMDButton(Commands.CMDRelationAndTreeToSelected,
                CIRResources.ECommonICON.BMRelationCurrItem, "到当前选择项");
            base.AddChild(new UserControlSeparator());
            this.AddBlank(8);

            TextBlock tb = new TextBlock();
            tb.Text = "搜索任务：";
            tb.VerticalAlignment = VerticalAlignment.Center;
            tb.TextTrimming = TextTrimming.CharacterEllipsis;
            tb.TextWrapping = TextWrapping.NoWrap;
            tb.TextAlignment = TextAlignment.Left;
            this.AddBlank(10);
            AddChild(tb);

            comboBox = new CIRToolBarComboBox();
            // Suggestions show each job's Name.
            comboBox.DisplayMemberPath = "Name";
            comboBox.PatternChanged += CIRComboBox_PatternChanged;
            comboBox.Width = 220;
            comboBox.Height = 20;

            AddChild(comboBox);


            btnShowRelation.Click += btnShowRelation_Click;
            btnShowTree.Click += new EventHandler(btnShowTree_Click);
            btnMainModul.Click += new EventHandler(btnMainModul_Click);
            btnLastModul.Click += new EventHandler(btnLastModul_Click);
            btnShowDesc.Click += new EventHandler(btnShowDesc_Click);
            comboBox.DropDownClosed += new EventHandler(comboBox_DropDownClosed);

        }

        void btnShowDesc_Click(object sender, EventArgs e)
        {
            // Finds the open designer for modul and makes its drawing show descriptions in place
            // of names while the button is selected; the tooltip then offers the opposite view.
            var doc = Global.MainForm.MAvalonDockCtl.FindDocumentContentModulDesignerByModulObject(modul);
            doc.ModulDesigner.RelationForm.MDrawFlow.IsShowDescriptionToName = btnShowDesc.IsSelect;
            if (btnShowDesc.IsSelect)
            {
                this.btnShowDesc.ToolTip = "显示名称";
            }
            else
            {
                this.btnShowDesc.ToolTip = "显示备注";
            }
        }

        void comboBox_DropDownClosed(object sender, EventArgs e)
        {
            string curText = comboBox.Text;
            // Looks up the box text by exact job name; if no job has that name, the selection is
            // not changed.
            CData_Job job = mModul.DataContainer_Job.GetByName(curText);
            if(job!=null)
            {
                mModul.DataContainer_Job.SelectedJob = job;
                Commands.CMDRelationAndTreeToSelected.Run();
            }
        }

        protected void CIRComboBox_PatternChanged(object sender,
         CIRToolBarComboBox.AutoCompleteArgs args)
        {
            //没有输入内容
            if (string.IsNullOrEmpty(args.Pattern))
            {
                // An empty or null pattern cancels binding and supplies no data source.
                args.CancelBinding = true;
                return;
            }
            //设置数据源
            args.DataSource = GetSearchResult(args.Pattern);
        }


        //返回上一个选中的模块
        void btnLastModul_Click(object sender, EventArgs e)
        {
            if (modul.LastModul != null)
            {
                Global.MainForm.MAvalonDockCtl.ShowModulDesignerJobRelation(modul.LastModul);
            }
        }

        //返回主模块
        void btnMainModul_Click(object sender, EventArgs e)
        {
            var datacontainer = modul.Parent;
            //该流的主模块
            if (datacontainer.Parent.StartModul != null)
            {
                Global.MainForm.MAvalonDockCtl.ShowModulDesignerJobRelation(datacontainer.Parent.StartModul);
            }
        }

        //节点树
        void btnShowTree_Click(object sender, EventArgs e)
        {
            if (btnShowTree.IsSelect)
            {
                btnShowTree.ToolTip = "隐藏节点树";
                ShowJobTree(true);
                // Showing the tree re-enables the relation button. Hiding the tree disables the
                // relation button, so the diagram cannot also be hidden.
                if (btnShowRelation.IsEnabled == false)
                {
                    btnShowRelation.IsEnabled = true;
                }
            }
            else
            {
                btnShowTree.ToolTip = "显示节点树";
                ShowJobTree(false);
                btnShowRelation.IsEnabled = false;
            }
        }

        void btnShowRelation_Click(object sender, System.EventArgs e)
        {
            if (btnShowRelation.IsSelect)
            {
                btnShowRelation.ToolTip = "隐藏关系图";
                ShowJobRelation(true);

                // Mirror of the tree toggle: while the diagram is hidden, the tree button is
                // disabled, which keeps one pane shown.
                if (btnShowTree.IsEnabled == false)
                {
                    btnShowTree.IsEnabled = true;
                }
            }
            else
            {
                btnShowRelation.ToolTip = "显示关系图";
                ShowJobRelation(false);

                btnShowTree.IsEnabled = false;
            }
        }


        void ShowJobRelation(bool isshowrelation)
        {
            if (isshowrelation)
            {
                // Star widths share the space by ratio. With both panes shown, relation 300* and
                // tree 80* split it 300:80, so the diagram gets about 79%; a hidden pane gets 0
                // pixels.
                this.relation.Width = new GridLength(300, GridUnitType.Star);
            }
            else
            {
                this.relation.Width = new GridLength(0, GridUnitType.Pixel);
            }
        }

        void ShowJobTree(bool isshowtree)
        {
            if (isshowtree)
            {
                this.relationTree.Width = new GridLength(80, GridUnitType.Star);
            }
            else
            {
                this.relationTree.Width = new GridLength(0, GridUnitType.Pixel);
            }
        }

        public ColumnDefinition RelationTree
        {
            set { relationTree = value; }
        }

        public ColumnDefinition Relation
        {
            set { relation = value; }
        }

        public CData_Modul Modul
        {
            set { modul = value; }
        }

        public CIRToolBarComboBox MCIRToolBarComboBox
        {
            get { return comboBox; }
        }

        public UserControlModulDesignerToolBar(CData_Modul modul)
        {
            mModul = modul;
            InitToolBar();
        }

        /// <summary>
        /// Only clears field references; the controls stay in the bar and their handlers stay
        /// attached.
        /// </summary>
        public void Dispose()
        {
            this.relation = null;
            this.relationTree = null;
            this.modul = null;
            this.btnJobProperty = null;
            this.btnLastModul = null;
            this.btnMainModul = null;
            this.btnShowRelation = null;
            this.btnShowTree = null;
            this.Separator1 = null;
            this.Separator2 = null;
            this.Separator3 = null;
            this.mModul = null;
        }
    }
}
