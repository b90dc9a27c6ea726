/*
 * Turns report values into display strings. GetValue replaces a zero with the placeholder "-", and
 * AddPercentage appends "%" to anything but that placeholder, so "0" shows as "-" and "12.5" shows
 * as "12.5%".
 */
using System.Collections.Generic;

using Snowflake.SnowConvert.SparkCommon.Reports;

namespace Snowflake.SnowConvert.PythonSnow.Reports
{
    /// <summary>
    /// Stores the default information if it's missing, it's used for reports
    /// </summary>
    public static class DefaultSummaryInformation
    {
        private static string DefaultValue => "-";

        /// <summary>
        /// Each read builds a new empty list, so a caller that adds rows does not change the
        /// default that other callers get.
        /// </summary>
        public static List<ApiUsagesTableRow> SparkApiUsagesTableDefaultValue => new List<ApiUsagesTableRow>() { };

        public static List<IssuesBreakdownTableRow> IssuesBreakdownTableDefaultValue => new List<IssuesBreakdownTableRow>()
        {
        };

        public static List<UniqueIssueTableRow> UniqueIssuesTableDefaultValue => new List<UniqueIssueTableRow>() { };

        /// <summary>
        /// Only the exact strings "0" and "0.0" count as unfound, so "0.00" or " 0" pass through
        /// unchanged. A null value throws, since Equals is called on it.
        /// </summary>
        public static string GetValue(string value)
        {
            return IsUnfoundValue(value) ? DefaultValue : value;
        }

        public static string AddPercentage(string value)
        {
            return IsDefaultValue(value) ? value : value + "%";
        }

        private static bool IsDefaultValue(string value)
        {
            return value.Equals(DefaultValue);
        }

        private static bool IsUnfoundValue(string value)
        {
            return IsZero(value);
        }

        private static bool IsZero(string value)
        {
            return value.Equals("0") || value.Equals("0.0");
        }
    }
}
