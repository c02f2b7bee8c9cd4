/*
 * Row object for the parameter settings view. ID and CtlNodeName are stored here, while every
 * other property reads and writes through a CData_Para created in the constructor, so the wrapped
 * parameter is never null.
 */
using System;
using CIRData;

namespace Manager.OptionPage.ParaSetPage
{
    public class CParaSetShow
    {
        private int mID;
        public int ID
        {
            get { return mID; }
            set { mID = value; }
        }

        private string mCtlNodeName;
        public string CtlNodeName
        {
            get { return mCtlNodeName; }
            set { mCtlNodeName = value; }
        }

        /// <summary>
        /// Assigned only in the constructor and never replaced, so all the properties below work on
        /// the same parameter instance.
        /// </summary>
        private CData_Para mDataPara;
        public string ParaName
        {
            get { return mDataPara.ParaName; }
            set { mDataPara.ParaName = value; }
        }
        public string ParaValue
        {
            get { return mDataPara.ParaValue; }
            set { mDataPara.ParaValue = value; }
        }
        public bool Encry
        {
            get { return mDataPara.IsEncryption; }
            set { mDataPara.IsEncryption = value; }
        }
        /// <summary>
        /// 是否加密
        /// </summary>
        public string EncryDesc
        {
            // Read-only here: the text comes straight from the wrapped parameter.
            get { return mDataPara.EncrDesc; }
        }

        public ParaType Type
        {
            get { return mDataPara.Type; }
            set { mDataPara.Type = value; }
        }
        /// <summary>
        /// Read-only text taken from the wrapped parameter. Changing Type is the only way to
        /// influence it from this class.
        /// </summary>
        public string TypeDesc
        {
            get { return mDataPara.TypeDesc; }
        }

        public CParaSetShow()
        {
            mDataPara = new CData_Para();
        }
    }
}
