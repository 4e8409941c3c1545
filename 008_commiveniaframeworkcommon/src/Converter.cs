/*
 * Wraps System.ComponentModel type converters. ConvertToString and ConvertFrom use the converter
 * registered for the target type T, while ConvertTo uses the converter of the value's own runtime
 * type. All three pass the value through Assert.AssertNotNull first.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace com.mivenia.framework.common
{
    public static class Converter
    {
        /// <summary>
        /// Converts the <paramref name="obj"/> to a string using the converter of &lt;T&gt;
        /// </summary>
        /// <param name="obj">the value to convert</param>
        public static string ConvertToString<T>(object obj)
        {
            Assert.AssertNotNull(obj, "obj");

            TypeConverter converter = TypeDescriptor.GetConverter(typeof (T));
            string ret = converter.ConvertToString(obj);

            return ret;
        }

        /// <summary>
        /// Converts the <paramref name="obj"/> to &lt;T&gt;
        /// </summary>
        /// <param name="obj">the value to convert</param>
        public static T ConvertFrom<T>(this object obj)
        {
            Assert.AssertNotNull(obj, "obj");

            TypeConverter converter = TypeDescriptor.GetConverter(typeof (T));
            // The result is cast straight to T, so a converter that produces another type throws
            // instead of returning a default; "42".ConvertFrom<int>() yields 42.
            T ret = (T) converter.ConvertFrom(obj);

            return ret;
        }

        /// <summary>
        /// Converts the <paramref name="obj"/> to &lt;T&gt;
        /// </summary>
        /// <param name="obj">the value to convert</param>
        public static T ConvertTo<T>(this object obj)
        {
            Assert.AssertNotNull(obj, "obj");

            TypeConverter converter = TypeDescriptor.GetConverter(obj);
            // Formatting follows the current culture: 1.5.ConvertTo<string>() yields "1,5" under a
            // culture whose decimal separator is a comma.
            T ret = (T) converter.ConvertTo(null, CultureInfo.CurrentCulture, obj, typeof (T));

            return ret;
        }
    }
}
