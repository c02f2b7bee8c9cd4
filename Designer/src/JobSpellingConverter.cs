/*
 * Type converter that turns the job's spelling value objects into display text, while the
 * ExpandableObjectConverter base lets them expand into their own properties. ConvertTo tests the
 * value against each spelling type in turn and returns its Value, with its Flag as a prefix only
 * when mIsShowFlag is set. Values it does not recognise, and any target other than string, go to
 * the base converter. ConvertFrom adds no parsing of its own and always defers to the base.
 */
using System;
using System.ComponentModel;
using System.Security.Cryptography;

namespace Designer
{
    public class JobSpellingConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Private and assigned nowhere else in this class, so it stays false and every branch
        /// below returns the bare value without the "Flag: " prefix.
        /// </summary>
        private bool mIsShowFlag = false;
        #region override
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // Only string output is special-cased. A null value matches none of the type tests and
            // reaches the base call, which yields an empty string for a string target.
            if (destinationType == typeof(string))
            {
                // The tests run in order and the first matching type wins. With the flag on, a
                // value whose Flag is "max" and Value is 5 would show as "max: 5"; with it off,
                // just "5".
                if (value is SpellingLean)
                {
                    SpellingLean lean = (SpellingLean)value;
                    if (mIsShowFlag)
                        return lean.Flag + ": " + lean.Value;
                    else
                        return lean.Value;
                }
                else if (value is SpellingOstr)
                {
                    SpellingOstr ostr = (SpellingOstr)value;
                    if (mIsShowFlag)
                        return ostr.Flag + ": " + ostr.Value;
                    else
                        return ostr.Value;
                }
                else if (value is SpellingPara)
                {
                    SpellingPara mPara = (SpellingPara)value;
                    if (mIsShowFlag)
                        return mPara.Flag + ": " + mPara.Value;
                    else
                        return mPara.Value;
                }
                else if (value is SpellingExpPara)
                {
                    SpellingExpPara mExpPara = (SpellingExpPara)value;
                    if (mIsShowFlag)
                        return mExpPara.Flag + ": " + mExpPara.Value;
                    else
                        return mExpPara.Value;
                }
                else if (value is SpellingPeriod)
                {
                    SpellingPeriod mPeriod = (SpellingPeriod)value;
                    if (mIsShowFlag)
                        return mPeriod.Flag + ": " + mPeriod.Value;
                    else
                    return mPeriod.Value;
                }
                else if (value is SpellingDateType)
                {
                    SpellingDateType mDateType = (SpellingDateType)value;
                    if (mIsShowFlag)
                        return mDateType.Flag + ": " + mDateType.Value;
                    else
                    return mDateType.Value;
                }
                else if (value is SpellingMaxNum)
                {
                    // For this type, and for SpellingIgnoreErr, SpellingCycle and
                    // SpellingAddLimtValue, Value is turned into text with ToString; the other
                    // types return Value as it is.
                    SpellingMaxNum mMaxNum = (SpellingMaxNum)value;
                    if (mIsShowFlag)
                        return mMaxNum.Flag + ": " + mMaxNum.Value.ToString();
                    else
                        return mMaxNum.Value.ToString();
                }
                else if (value is SpellingIgnoreErr)
                {
                    SpellingIgnoreErr mIgnoreErr = (SpellingIgnoreErr)value;
                    if (mIsShowFlag)
                        return mIgnoreErr.Flag + ": " + mIgnoreErr.Value.ToString();
                    else
                        return mIgnoreErr.Value.ToString();
                }
                else if (value is SpellingCycle)
                {
                    SpellingCycle mCycle = (SpellingCycle)value;
                    if (mIsShowFlag)
                        return mCycle.Flag + ": " + mCycle.Value.ToString();
                    else
                     return mCycle.Value.ToString();
                }
                else if (value is SpellingCondition)
                {
                    SpellingCondition mCondition = (SpellingCondition)value;
                    if (mIsShowFlag)
                        return mCondition.Flag + ": " + mCondition.Value;
                    else
                        return mCondition.Value;
                }
                else if (value is SpellingMoniTitle)
                {
                    SpellingMoniTitle mMoniTitle = (SpellingMoniTitle)value;
                    if (mIsShowFlag)
                        return mMoniTitle.Flag + ": " + mMoniTitle.Value;
                    else
                        return mMoniTitle.Value;
                }
                else if (value is SpellingAgentID)
                {
                    // Here the stored Value is an ID passed to GetValueByID, and the text that
                    // method returns is shown instead of the ID.
                    SpellingAgentID mAgentID = (SpellingAgentID)value;
                    if (mIsShowFlag)
                        return mAgentID.Flag + ": " + mAgentID.GetValueByID(mAgentID.Value);
                    else
                    return mAgentID.GetValueByID(mAgentID.Value);
                }
                else if (value is SpellingAddLimtValue)
                {
                    SpellingAddLimtValue mAddLimtValue = (SpellingAddLimtValue)value;
                    if (mIsShowFlag)
                        return mAddLimtValue.Flag + ": " + mAddLimtValue.Value.ToString();
                    else
                        return mAddLimtValue.Value.ToString();
                }
            }
            // Reached for non-string targets, null values and unrecognised types; for a string
            // target the base TypeConverter behaviour returns the value's ToString result.
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // The string check has no body, so text is never parsed into a spelling object here.
            // The base converter decides instead, and by default it rejects strings with
            // NotSupportedException.
            if (value is string)
            {
            }
            return base.ConvertFrom(context, culture, value);
        }
        #endregion override
    }
}
