namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Snow-side helper-function names the converter references when emitting code.
/// </summary>
public static class TSqlUdfNames
{
    /// <summary>
    /// Output names of helper functions that stand in for the T-SQL functions with the same base
    /// name.
    /// </summary>
    public const string ParseName = "PARSENAME_UDF";

    public const string QuoteName = "QUOTENAME_UDF";
}
