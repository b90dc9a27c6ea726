/*
 * Shared helpers that turn raw counts and scores into report strings, using '-' for missing or
 * zero values and invariant 'N.NN%' formatting for percentages.
 */
using System;
using System.Globalization;
using System.Linq;


namespace Snowflake.SnowConvert.SparkCommon.Reports;
public static class DefaultSummaryInformation
{
    public const string DefaultValue = "-";

    /// <summary>
    /// Only the exact strings "0", "0.0" and "0.00%" become '-'; null is returned unchanged.
    /// </summary>
    public static string GetValue(string? value) =>
        IsUnfoundValue(value) ? DefaultValue : value;

    /// <summary>
    /// Swaps the current culture's decimal separator for '.', so "12,5" under a comma culture
    /// parses as 12.5 and returns "12.50%"; '-' passes through untouched.
    /// </summary>
    public static string AddPercentage(string strValue)
    {
        if (IsDefaultValue(strValue))
            return strValue;

        var currentCulture = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        var invariantCulture = CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator;

        if (currentCulture != invariantCulture && strValue.Contains(currentCulture))
        {
            strValue = strValue.Replace(currentCulture, invariantCulture);
        }

        var value = Double.Parse(strValue, CultureInfo.InvariantCulture);

        return SetPercentageFormat(value);
    }

    /// <summary>
    /// Integer division truncates before formatting: 1 of 3 gives 33, then "33.00%". A zero
    /// dividend gives "0", which GetValue turns into '-'. A divider of zero or less returns '-'.
    /// </summary>
    public static string GetPercentageValueWithSymbol(int dividend, int divider)
    {
        string value = "-";
        if (divider > 0)
        {
            value = AddPercentage(GetValue((dividend * 100 / divider).ToString()));
        }
        return value;
    }

    /// <summary>
    /// Returns null when the total is zero instead of dividing; 3 of 8 gives 37.5.
    /// </summary>
    public static double? CalculateScore(double supportedCount, double totalCount) =>
        totalCount == 0
        ? null
        : Math.Round(supportedCount / totalCount * 100, 2);


    /// <summary>
    /// A null score renders as "N/A**"; otherwise two decimals and '%', e.g. 7 becomes "7.00%".
    /// </summary>
    public static string SetPercentageFormat(double? score)
    {
        if (score == null)
            return "N/A**";
        return ((double)score).ToString("0.00", NumberFormatInfo.InvariantInfo) + "%";
    }

    public static string FormatMarginOfError(double marginOfError)
    {
        return "± " + SetPercentageFormat(marginOfError);
    }

    private static bool IsDefaultValue(string value) =>
        value.Equals(DefaultValue);

    private static bool IsUnfoundValue(string? value) =>
        IsZero(value);

    /// <summary>
    /// Matching is exact, so "0.00" or "0%" do not count as zero.
    /// </summary>
    public static bool IsZero(string? value) =>
        value != null && (value.Equals("0") || value.Equals("0.0") || value.Equals("0.00%"));
}
