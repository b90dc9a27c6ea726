using CsvHelper;
using CsvHelper.Configuration;
using CsvHelper.TypeConversion;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.CsvManager.TypeConversion
{
    /// <summary>
    /// Used to convert an array or string delimited | string
    /// or viceversa
    /// </summary>
    public class StringEnumerableConverter : ITypeConverter
    {
        /// <summary>
        /// Same separator as StringArrayConverter, so both converters read each other's cells.
        /// </summary>
        private const char Separator = '|';

        /// <summary>
        /// Takes a string delimited by the character | and
        /// transform it to an IEnumerable of String
        /// </summary>
        /// <param name="text"></param>
        /// <param name="row"></param>
        /// <param name="memberMapData"></param>
        /// <returns></returns>
        public object ConvertFromString(string text, IReaderRow row, MemberMapData memberMapData)
        {
            // Unlike StringArrayConverter, an empty cell reads as an empty sequence, never null.
            if (string.IsNullOrEmpty(text))
            {
                return Enumerable.Empty<string>();
            }
            // The result is a List, so callers get a materialized collection.
            var words = text.Split(Separator).ToList();
            return words;
        }
        /// <summary>
        /// Takes an IEnumerable of String and converts it
        /// to a string delimited by the character |
        /// </summary>
        /// <param name="value"></param>
        /// <param name="row"></param>
        /// <param name="memberMapData"></param>
        /// <returns></returns>
        public string ConvertToString(object value, IWriterRow row, MemberMapData memberMapData)
        {
            var words = value as IEnumerable<string>;
            // A null value is written as an empty cell, which reads back as an empty sequence.
            if (value == null)
            {
                return string.Empty;
            }
            // For example ["x", "y"] is written as "x|y".
            return string.Join(Separator, words);
        }
    }
}
