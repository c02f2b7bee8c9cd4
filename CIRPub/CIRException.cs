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
    /// Exception thrown by the CIR libraries; nothing catches it or reads its kind.
    /// </summary>
    public class CIRException : Exception
    {
        public CIRException(string msg, EExcptionType type)
            : base(msg)
        {
        }
    }
}
