using CsvHelper;
using CsvHelper.Configuration;
using CsvHelper.TypeConversion;
using System;
using System.Linq;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.CsvManager.TypeConversion
{
    /// <summary>
    /// Transform a string delimiter by | character into a array or vice versa
    /// </summary>
    public class StringArrayConverter : ITypeConverter
    {
        /// <summary>
        /// Items must not contain this character, or they come back split into extra entries when
        /// read.
        /// </summary>
        private const char Separator = '|';

        /// <summary>
        /// Convert a string delimiter by | character into a
        /// string array or return null if the string is considered empty
        /// </summary>
        /// <param name="text">text to convert</param>
        /// <param name="row"></param>
        /// <param name="memberMapData"></param>
        /// <returns></returns>
        public object ConvertFromString(string text, IReaderRow row, MemberMapData memberMapData)
        {
            // Null or empty cell text reads as a null array, not as an empty one.
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            // For example "a|b|c" becomes ["a", "b", "c"], and "a||b" keeps an empty middle entry.
            return text.Split(Separator);
        }
        /// <summary>
        /// Convert a string array to a single string delimiter by |
        /// </summary>
        /// <param name="value">Value to convert</param>
        /// <param name="row"></param>
        /// <param name="memberMapData"></param>
        /// <returns>a string delimiter by |</returns>
        public string ConvertToString(object value, IWriterRow row, MemberMapData memberMapData)
        {
            var arrayValue = value as string[];
            // A null value is written as an empty cell, which reads back as null.
            if (value == null)
            {
                return string.Empty;
            }
            // For example ["a", "b"] is written as "a|b".
            return string.Join(Separator, arrayValue);
        }
    }
}
