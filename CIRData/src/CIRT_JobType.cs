/*
 * Keeps the catalogue of job types and the data for each one. The container starts with five
 * built-in types (include, flow, nulljob, begin and end), placed directly with fixed IDs 51 to 55.
 * Later types go through Add, which rejects a duplicate name or positive ID and gives the smallest
 * free positive ID to a type without one. Each CData_JobType trims most text fields and checks
 * them against CIRJobTypeFieldLen limits, keeping the old value when the input is too long.
 * Setting the type name, or either picture name, recomputes both icon sources through
 * SImageManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CIRPub;
using CIRResources;
using System.Windows.Media;
using System.Xml.Linq;
using System.Windows.Controls;

namespace CIRData
{
    /// <summary>
    /// 容器类
    /// </summary>
    public class CDataContainer_JobType
    {
        /// <summary>
        /// 增加默认的节点类型
        /// </summary>
        private void AddDefaultJobType()
        {
            CData_JobType JobType;
            //基础节点类型
            JobType = new CData_JobType(this);
            // The built-ins go straight into mList, bypassing Add, so their fixed IDs are used as
            // given; the CData_JobType constructor with a parent has already set Parent.
            JobType.TypeName = "include";
            JobType.JX = "icd";
            JobType.TypeID = 53;
            mList.Add(JobType);
            //流程节点类型
            JobType = new CData_JobType(this);
            JobType.TypeName = "flow";
            JobType.TypeID = 52;
            JobType.JX = "flw";
            mList.Add(JobType);
            //空节点类型
            JobType = new CData_JobType(this);
            JobType.TypeName = "nulljob";
            JobType.TypeID = 51;
            JobType.JX = "njb";
            mList.Add(JobType);
            //开始节点类型
            JobType = new CData_JobType(this);
            JobType.TypeName = "begin";
            JobType.TypeID = 54;
            JobType.JX = "beg";
            mList.Add(JobType);
            //结束节点类型
            JobType = new CData_JobType(this);
            JobType.TypeName = "end";
            JobType.TypeID = 55;
            JobType.JX = "end";
            mList.Add(JobType);          
        }

        /// <summary>
        /// Returns the smallest positive ID not yet used; with only the built-ins present it
        /// returns 1, and once 1 to 50 are taken it jumps to 56 because 51 to 55 are occupied.
        /// </summary>
        private int GenTypeID()
        {
            int tmp = 1;
            while (true)
            {
                int Exist = 0;
                for (int i = 0; i < mList.Count; i++)
                {
                    if (mList[i].TypeID == tmp)
                    {
                        Exist = 1;
                        break;
                    }
                }
                if (Exist == 0)
                {
                    return tmp;
                }
                tmp++;
            }
        }

        /// <summary>
        /// 获取打开状态
        /// </summary>
        public EOptionState OptionState
        {
            get { return mOptionState; }
        }

        /// <summary>
        /// CIRData引用
        /// </summary>
        public CIRData Parent
        {
            get { return mParent; }
        }

        /// <summary>
        /// 容器列表
        /// </summary>
        public List<CData_JobType> List
        {
            get { return mList; }
        }

        /// <summary>
        /// 根据节点类型名字查找数据定义
        /// </summary>
        /// <param name="typename"></param>
        /// <returns></returns>
        public CData_JobType GetByName(string typename)
        {
            // Exact, case-sensitive comparison on the trimmed type name; returns null when no type
            // matches.
            return mList.FirstOrDefault(c => c.TypeName == typename);
        }

        /// <summary>
        /// 根据节点类型id查找节点数据定义
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public CData_JobType GetByID(int id)
        {
            return mList.FirstOrDefault(c => c.TypeID == id);
        }

        /// <summary>
        /// 添加节点数据定义
        /// </summary>
        /// <param name="jobtype"></param>
        public void Add(CData_JobType jobtype)
        {
            //其名称已存在
            if (GetByName(jobtype.TypeName) != null)
            {
                // A duplicate name drops the type silently; Add returns nothing, so the caller
                // cannot tell whether it was stored.
                return;
            }

            // Parent is set before the ID check, so a type rejected below for a duplicate ID still
            // points at this container.
            jobtype.Parent = this;

            //小于0,重新分配ID
            if (jobtype.TypeID <= 0)
            {
                // A new CData_JobType starts with TypeID -1, so unless an ID was assigned it lands
                // here and gets a generated one.
                jobtype.TypeID = GenTypeID();
            }
            //大于0,检查其是否已存在
            else if (GetByID(jobtype.TypeID) != null)
            {
                return;
            }

            mList.Add(jobtype);
        }

        /// <summary>
        /// 移除节点数据定义
        /// </summary>
        /// <param name="jobType"></param>
        public void Remove(CData_JobType jobType)
        {
            // The guard checks by name but the removal matches by reference; a different object
            // with the same name leaves the list unchanged, and built-in types can be removed like
            // any other.
            if (GetByName(jobType.TypeName) == null)
            {
                return;
            }
            mList.Remove(jobType);
            jobType = null;
        }

        /// <summary>
        /// 打开节点类型
        /// </summary>
        /// <returns></returns>
        public List<CData_JobType> Open()
        {
            // Open empties the list completely, built-ins included, so afterwards
            // GetByName("flow") returns null until types are added again.
            mList.Clear();
            mOptionState = EOptionState.ostOpen;
            return mList;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public CDataContainer_JobType(CIRData parent)
        {
            mParent = parent;
            // The built-ins exist from construction, so they are present before any call to Open.
            AddDefaultJobType();
        }

        //类私有变量
        private List<CData_JobType> mList = new List<CData_JobType>();
        private EOptionState mOptionState = EOptionState.ostOpen;
        private CIRData mParent;
    }
    /// <summary>
    /// 数据定义
    /// </summary>
    public class CData_JobType
    {
        /// <summary>
        /// Picks the tree icon. The five built-in names are matched first and case-sensitively, so
        /// they always get their fixed image and their TreePicName is never used. Any other type
        /// uses TreePicName, or the "default" image when that is null or empty.
        /// </summary>
        private Image GetTreeImageDefault()
        {
            if (mTypeName == "flow")
            {
                return SImageManager.ImageManager.GetJobTreeImageDefault(EJobNodeImageType.Flow);
            }
            if (mTypeName == "nulljob")
            {
                return SImageManager.ImageManager.GetJobTreeImageDefault(EJobNodeImageType.NullJob);
            }
            if (mTypeName == "begin")
            {
                return SImageManager.ImageManager.GetJobTreeImageDefault(EJobNodeImageType.Begin);
            }
            if (mTypeName == "end")
            {
                return SImageManager.ImageManager.GetJobTreeImageDefault(EJobNodeImageType.End);
            }
            if (mTypeName == "include")
            {
                return SImageManager.ImageManager.GetJobTreeImageDefault(EJobNodeImageType.Include);
            }
            if (!string.IsNullOrEmpty(TreePicName))
            {
                return SImageManager.ImageManager.GetJobTreeImageUserDefine(TreePicName);
            }
            return SImageManager.ImageManager.GetJobTreeImageUserDefine("default");
        }
        /// <summary>
        /// Same choice for the relation-diagram icon, using RelaPicName for types whose name is not
        /// one of the five built-ins.
        /// </summary>
        private Image GetRelationDefault()
        {
            if (mTypeName == "flow")
            {
                return SImageManager.ImageManager.GetJobRelationImageDefault(EJobNodeImageType.Flow);
            }
            if (mTypeName == "nulljob")
            {
                return SImageManager.ImageManager.GetJobRelationImageDefault(EJobNodeImageType.NullJob);
            }
            if (mTypeName == "begin")
            {
                return SImageManager.ImageManager.GetJobRelationImageDefault(EJobNodeImageType.Begin);
            }
            if (mTypeName == "end")
            {
                return SImageManager.ImageManager.GetJobRelationImageDefault(EJobNodeImageType.End);
            }
            if (mTypeName == "include")
            {
                return SImageManager.ImageManager.GetJobRelationImageDefault(EJobNodeImageType.Include);
            }
            if (!string.IsNullOrEmpty(RelaPicName))
            {
                return SImageManager.ImageManager.GetJobRelationImageUserDefine(RelaPicName);
            }
            return SImageManager.ImageManager.GetJobRelationImageUserDefine("default");
        }
        /// <summary>
        /// 节点描述
        /// </summary>
        public string Description
        {
            get { return mDescription; }
            // Unlike the other text fields, the trimmed copy is used only for the length check:
            // the stored value keeps its surrounding spaces, and null or empty input becomes
            // String.Empty.
            set
            {
                string tmpstr = String.Empty;
                if (!string.IsNullOrEmpty(value))
                {
                    tmpstr = value.Trim();
                    if (tmpstr.Length > CIRJobTypeFieldLen.M_FLEN_JOBTYPE_Description) return;
                    tmpstr = value;
                }
                mDescription = tmpstr;
            }
        }

        /// <summary>
        /// Stored exactly as given, with no trimming or length check.
        /// </summary>
        public string JX
        {
            get { return mJX; }
            set { mJX = value; }
        }

        /// <summary>
        /// 对应插件的名字
        /// </summary>
        public string PlugName 
        {
            get { return mPlugName; }
            set 
            {
                string tmpstr;
                if (!string.IsNullOrEmpty(value))
                {
                    tmpstr = value.Trim();
                    // Trimmed text longer than the limit is rejected and the old value kept; null
                    // and empty are stored as given. StopPlugin, DefaultPara, DefaultExpPara and
                    // the four return-value fields below follow the same rule.
                    if (tmpstr.Length > CIRJobTypeFieldLen.M_FLEN_JOBTYPE_PluginName) return;
                }
                else
                {
                    tmpstr = value;
                }
                mPlugName = tmpstr;
            }
        }
        /// <summary>
        /// 节点类型ID
        /// </summary>
        public int TypeID
        {
            get { return mTypeID; }
            // No uniqueness check here; only the container's Add compares IDs, so a TypeID changed
            // after adding is not checked against the other types.
            set { mTypeID = value; }
        }

        /// <summary>
        /// 中止该节点的插件
        /// </summary>
        public string StopPlugin 
        {
            get { return mStopPlugin; }
            set 
            {
                string tmpstr;
                if (!string.IsNullOrEmpty(value))
                {
                    tmpstr = value.Trim();
                    if (tmpstr.Length > CIRJobTypeFieldLen.M_FLEN_JOBTYPE_StopPlugin) return;
                }
                else
                {
                    tmpstr = value;
                }
                mStopPlugin = tmpstr;
            }
        }

        /// <summary>
        /// 默认参数
        /// </summary>
        public string DefaultPara 
        {
            get { return mDefaultPara; }
            set 
            {
                string tmpstr;
                if (!string.IsNullOrEmpty(value))
                {
                    tmpstr = value.Trim();
                    if (tmpstr.Length > CIRJobTypeFieldLen.M_FLEN_JOBTYPE_DefaultPara) return;
                }
                else
                {
                    tmpstr = value;
                }
                mDefaultPara = tmpstr;
            }
        }

        /// <summary>
        /// 默认任务扩展参数
        /// </summary>
        public string DefaultExpPara
        {
            get { return mDefaultExpPara; }
            set
            {
                string tmpstr;
                if (!string.IsNullOrEmpty(value))
                {
                    tmpstr = value.Trim();
                    if (tmpstr.Length > CIRJobTypeFieldLen.M_FLEN_JOBTYPE_DefaultExpPara) return;
                }
                else
                {
                    tmpstr = value;
                }
                mDefaultExpPara = tmpstr;
            }
        }

        /// <summary>
        /// 执行成功的返回值
        /// </summary>
        public string SuccessV 
        {
            get { return mSuccessV; }
            set 
            {
                string tmpstr;
                if (!string.IsNullOrEmpty(value))
                {
                    tmpstr = value.Trim();
                    if (tmpstr.Length > CIRJobTypeFieldLen.M_FLEN_JOBTYPE_SuccessV) return;
                }
                else
                {
                    tmpstr = value;
                }
                mSuccessV = tmpstr;
            }
        }

        /// <summary>
        /// 执行发生异常的返回值
        /// </summary>
        public string ErrorV 
        {
            get { return mErrorV; }
            set 
            {
                string tmpstr;
                if (!string.IsNullOrEmpty(value))
                {
                    tmpstr = value.Trim();
                    if (tmpstr.Length > CIRJobTypeFieldLen.M_FLEN_JOBTYPE_ErrorV) return;
                }
                else
                {
                    tmpstr = value;
                }
                mErrorV = tmpstr;
            }
        }

        /// <summary>
        /// 执行失败的返回值
        /// </summary>
        public string FailedV 
        {
            get { return mFailedV; }
            set 
            {
                string tmpstr;
                if (!string.IsNullOrEmpty(value))
                {
                    tmpstr = value.Trim();
                    if (tmpstr.Length > CIRJobTypeFieldLen.M_FLEN_JOBTYPE_FailedV) return;
                }
                else
                {
                    tmpstr = value;
                }
                mFailedV = tmpstr;
            }
        }

        /// <summary>
        /// 忽略执行的返回值
        /// </summary>
        public string IgnoreerV
        {
            get { return mIgnoreerV; }
            set
            {
                string tmpstr;
                if (!string.IsNullOrEmpty(value))
                {
                    tmpstr = value.Trim();
                    if (tmpstr.Length > CIRJobTypeFieldLen.M_FLEN_JOBTYPE_IgnoreerV) return;
                }
                else
                {
                    tmpstr = value;
                }
                mIgnoreerV = tmpstr;
            }
        }

        /// <summary>
        /// 关系图中的图片名字
        /// </summary>
        public string RelaPicName 
        {
            get { return mRelaPicName; }
            set 
            {
                mRelaPicName = value;
                // Assigning the name to itself runs the TypeName setter, which refreshes both icon
                // sources so the new picture name takes effect. The name was already trimmed and
                // within its limit, so it stays the same.
                this.TypeName = this.TypeName;
            }
        }

        /// <summary>
        /// 树结构中的图片名字
        /// </summary>
        public string TreePicName
        {
            get { return mTreePicName; }
            set
            {
                mTreePicName = value;
                // Same refresh as for RelaPicName, so a new tree picture name shows up in
                // TreeICONSource at once.
                this.TypeName = this.TypeName;
            }
        }

        /// <summary>
        /// 父节点,容器类
        /// </summary>
        public CDataContainer_JobType Parent
        {
            get { return mParent; }
            set { mParent = value; }
        }

        /// <summary>
        /// 节点类型名字
        /// </summary>
        public string TypeName
        {
            get
            {
                return mTypeName;
            }
            set
            {
                string tmpstr;
                if (!string.IsNullOrEmpty(value))
                {
                    tmpstr = value.Trim();
                    // A rejected name returns before the icon refresh, so the icons keep matching
                    // the old name.
                    if (tmpstr.Length > CIRJobTypeFieldLen.M_FLEN_JOBTYPE_TypeName) return;
                }
                else
                {
                    tmpstr = value;
                }
                mTypeName = tmpstr;
                // Icons are recomputed on every accepted name change, so renaming a type to or
                // from a built-in name switches it between the fixed and the user-defined image.
                TreeICONSource = this.GetTreeImageDefault().Source;
                RelationICONSource = this.GetRelationDefault().Source;
            }
        }

        /// <summary>
        /// Set only through the TypeName setter; after the parameterless constructor both stay null
        /// until TypeName or a picture name is assigned.
        /// </summary>
        public ImageSource TreeICONSource { get; set; }
        public ImageSource RelationICONSource { get; set; }
        
        //类私有变量
        private string mTypeName;
        private string mDescription;
        private string mJX;
        private string mPlugName;
        /// <summary>
        /// -1 marks a type with no ID yet, which makes the container's Add generate one.
        /// </summary>
        private int mTypeID = -1;
        private string mStopPlugin;
        private string mDefaultPara = string.Empty;
        private string mDefaultExpPara = string.Empty;
        private string mSuccessV;
        private string mErrorV;
        private string mFailedV;
        private string mIgnoreerV;
        private string mRelaPicName;
        private string mTreePicName;
        ICONAttr mTreeICON = new ICONAttr();
        ICONAttr mJobNodeICON = new ICONAttr();
        ICONAttr mJobRelationICON = new ICONAttr();
        private CDataContainer_JobType mParent;

        /// <summary>
        /// 构造函数
        /// </summary>
        public CData_JobType()
        {

        }
        /// <summary>
        /// Setting both picture names runs the TypeName setter with a null name twice, so a new
        /// type starts with the "default" user-defined icons before its TypeName is given.
        /// </summary>
        public CData_JobType(CDataContainer_JobType parent)
        {
            mParent = parent;
            this.RelaPicName = "default";
            this.TreePicName = "default";
        }
    }
}
