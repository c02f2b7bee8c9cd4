using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Monitor.Model
{
    /// <summary>
    /// Treats two objects as equal when a single named public property is equal.
    /// </summary>
    public class PropertyComparer<T> : IEqualityComparer<T>
    {
        private Func<T, object> getPropertyValueFunc;

        /// <summary>
        /// Throws ArgumentException when T has no public instance property with that name.
        /// </summary>
        public PropertyComparer(string propertyName)
        {
            //Get the PropertyInfo from specified property name.
            PropertyInfo propertyInfo = typeof(T).GetProperty(
            propertyName, BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.Public);

            if (propertyInfo == null)
            {
                throw new ArgumentException(
                string.Format("{0} is not a property of type {1}.",
                propertyName, typeof(T)));
            }

            //Create an Expression object which represents 
            //the instance of type T, 
            //this will be the input parameter of our target function.
            ParameterExpression parameterExpression = Expression.Parameter(typeof(T), "obj");

            //the Expression object which represents accessing a property of an object.
            //just like x.MyProperty;
            MemberExpression accessPropertyExpression = Expression.Property(parameterExpression, propertyInfo);

            //create the target function
            getPropertyValueFunc = Expression.Lambda<Func<T, object>>(Expression.Convert(accessPropertyExpression, typeof(object)), parameterExpression).Compile();
        }

        #region IEqualityComparer<T> Members

        public bool Equals(T x, T y)
        {
            //get the property value and call the Equals method.
            //So that we could compare string values rightly
            object xValue = getPropertyValueFunc(x);
            object yValue = getPropertyValueFunc(y);

            // Two null values are equal, and null never equals a non-null value.
            if (xValue == null)
                return yValue == null;

            // Uses the virtual Equals, so strings compare by content, not by reference.
            return xValue.Equals(yValue);
        }

        public int GetHashCode(T obj)
        {
            //get the property value, 
            //and return its hash code.
            object propertyValue = getPropertyValueFunc(obj);

            if (propertyValue == null)
            {
                // A null property value hashes to 0, which is consistent with two nulls being
                // equal.
                return 0;
            }
            return propertyValue.GetHashCode();
        }

        #endregion
    }
}
