/*
 * Holds one parameter of a control node: its name, value, type and encryption flag. It also gives
 * display labels for the type and the encryption flag, and a masked value for display. AppName and
 * FlowName come from the parent container and are null when there is none. The parameterless
 * constructor leaves the parent null.
 */
using System;

namespace CIRData
{
    public class CData_Para
    {
        private string mParaName;
        private string mParaValue;
        private Boolean mIsEncryption;
        private ParaType mParaType;
        /// <summary>
        /// Set only by the two-argument constructor and exposed read-only through Parent.
        /// </summary>
        private CDataContainer_Para mParent = null;

        public string AppName {
            get {
                if (mParent == null)
                    return null;
                return mParent.AppName;
            }
        }

        public string FlowName {
            get {
                if (mParent == null)
                    return null;
                return mParent.FlowName;
            }
        }

        public string ParaName
        {
            get
            {
                return mParaName;
            }

            // Trims the input. A trimmed name longer than CIRParaFieldLen.M_FLEN_PARA_Name is
            // dropped without any error, and the previous name is kept.
            set
            {
                string mtmp = value.Trim();
                if (mtmp.Length > CIRParaFieldLen.M_FLEN_PARA_Name) return;
                mParaName = mtmp;
            }
        }

        public string ParaValue
        {
            get
            {
                // The comparison is exact and case-sensitive. For the name "sysdate", the stored
                // value is ignored and today's date is returned as a four-digit year, month and
                // day separated by slashes.
                if (mParaName == "sysdate")
                {
                    return DateTime.Now.ToString("yyyy/MM/dd");
                }
                else
                {
                    return mParaValue;
                }
            }
            set
            {
                // Trims the input the same way as ParaName. A trimmed value over
                // CIRParaFieldLen.M_FLEN_PARA_Value is dropped without error, and the old value
                // stays.
                string mtmp = value.Trim();
                if (mtmp.Length > CIRParaFieldLen.M_FLEN_PARA_Value) return;
                mParaValue = mtmp;
            }
        }

        public string ValueShowDesc {
            get
            {
                if (this.mIsEncryption)
                    return "********";
                // Goes through ParaValue, so a "sysdate" parameter shows the current date unless
                // it is encrypted.
                return ParaValue;
            }
        }

        public ParaType Type
        {
            get
            {
                return mParaType;
            }
            set
            {
                mParaType = value;
            }
        }

        public string TypeDesc
        {
            get
            {
                if (mParaType == ParaType.date)
                {
                    return "逻辑日期";
                }
                else
                {
                    return "普通变量";
                }
            }
        }

        public string EncrDesc
        {
            get
            {
                if (mIsEncryption)
                {
                    return "是";
                }
                else
                {
                    return "否";
                }
            }
        }

        public Boolean IsEncryption
        {
            get
            {
                return this.mIsEncryption;
            }
            set
            {
                mIsEncryption = value;
            }
        }

        public CDataContainer_Para Parent
        {
            get
            {
                return mParent;
            }
        }

        public CData_Para()
        {

        }

        /// <summary>
        /// The parent is stored first. Name and value go through the property setters, so trimming
        /// and the length limits apply to them. Type and encryption flag are copied directly.
        /// </summary>
        public CData_Para(CDataContainer_Para parent, StructPara para)
        {
            mParent = parent;
            ParaName = para.ParaName;
            mParaType = para.ParaType;
            ParaValue = para.ParaValue;
            mIsEncryption = para.IsEncryption;
        }


    }
}
