/*
 * Normalises report values for display. Zero-like strings become the placeholder "-", and
 * percentages get a "%" suffix unless they are already the placeholder. The empty table defaults
 * are built anew on each read.
 */
using Snowflake.SnowConvert.SparkCommon.Reports;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.SparkSnow.Assessment
{
    public static class DefaultSummaryInformation
    {
        public static string DefaultValue { get => "-"; }

        /// <summary>
        /// Each get returns a new list, so a caller that adds rows does not change the default that
        /// others see.
        /// </summary>
        public static IList<ApiUsagesTableRow> SparkApiUsagesTableDefaultValue { get => new List<ApiUsagesTableRow>(); }
        public static IList<IssuesBreakdownTableRow> IssuesBreakdownTableDefaultValue { get => new List<IssuesBreakdownTableRow>(); }

        public static IList<UniqueIssueTableRow> UniqueIssuesTableDefaultValue { get => new List<UniqueIssueTableRow>(); }

        /// <summary>
        /// Only "0" and "0.0" count as unfound, so "0.00" passes through unchanged; value must be
        /// non-null because Equals is called on it.
        /// </summary>
        public static string GetValue(string value)
        {
            if (IsUnfoundValue(value))
            {
                return DefaultValue;
            }
            return value;
        }

        /// <summary>
        /// "12.5" becomes "12.5%", while "-" stays "-" so that a missing value is not shown as a
        /// percentage.
        /// </summary>
        public static string AddPercentage(string value)
        {
            if (IsDefaultValue(value))
            {
                return value;
            }
            return value + "%";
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
