using System;

namespace CIRPub
{
    /// <summary>
    /// Kind of a CIRException.
    /// </summary>
    public enum EExcptionType
    {
        etNormal,
        etError,
        excpSystem
    }

    /// <summary>
    /// Exception thrown by the CIR libraries, with its kind.
    /// </summary>
    public class CIRException : Exception
    {
        private EExcptionType mExcptionType;

        public CIRException(string msg, EExcptionType type)
            : base(msg)
        {
            mExcptionType = type;
        }

        public EExcptionType ExcptionType
        {
            get { return mExcptionType; }
        }
    }
}
