using System;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis;

/// <summary>
/// Determines when an SSIS function can be called in Snowflake without a renaming:
/// either its name is already reviewed (pass-through) or it is in
/// the renaming table.
/// </summary>
public static class SsisReviewedFunctions
{
    /// <summary>
    /// Lookup ignores case for pass-through names; renaming keys follow whatever comparer
    /// RenamingMap uses.
    /// </summary>
    public static bool IsReviewed(string functionName) =>
        ReviewedPassThroughFunctions.Contains(functionName) ||
        SsisFunctionRenamings.RenamingMap.ContainsKey(functionName);

    /// <summary>
    /// Names listed here are called in Snowflake under the same name, so adding one asserts
    /// identical semantics there.
    /// </summary>
    private static readonly HashSet<string> ReviewedPassThroughFunctions =
        new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "TRIM", "RTRIM", "LTRIM", "LEFT", "RIGHT", "LEN",
            "UPPER", "LOWER", "REPLACE", "SUBSTRING",
            "ABS", "EXP", "FLOOR", "POWER",
            "ROUND", "SIGN", "SQUARE", "SQRT",
            "DATEADD", "DATEDIFF", "DATEPART", "DAY", "MONTH", "YEAR"
        };
}
