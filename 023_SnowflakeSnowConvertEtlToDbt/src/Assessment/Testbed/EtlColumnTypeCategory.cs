using System;
using System.Collections.Generic;
using Miberia.Snow.Assessment.Testbed;

namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed;

/// <summary>
/// Turns the type name a mined ETL object resolves to into a structural
/// <see cref="TestbedTypeCategory"/>. Two type vocabularies share these ladders, both normalized
/// the same way (lower-cased, leading <c>dt_</c> prefix dropped):
/// <list type="bullet">
/// <item>SSIS Data Flow names (<c>DT_WSTR</c>, <c>DT_I4</c>, ...) used by the .dtsx path; and</item>
/// <item>PowerCenter datatype shorthands (<c>string</c>, <c>integer</c>, <c>decimal</c>, ...) used
/// by the PCIS path. PowerCenter source types whose normalized name equals an SSIS name reuse that
/// branch verbatim; only the genuinely PowerCenter-only shorthands are added on top.</item>
/// </list>
/// Source column widths never carry over: the target platform is Snowflake, which always resolves
/// text to maximum width, so the char family is one comparison class regardless of declared
/// length.
/// </summary>
internal static class EtlColumnTypeCategory
{
    /// <summary>
    /// Order matters: the date/time test runs first, so names such as "datetime2" or "dbtimestamp"
    /// never reach the later char or number checks. Booleans are matched before integers, and
    /// binary before char, so "varbinary" lands in the binary category. Null, blank and bare "dt_"
    /// inputs return default, the unknown category.
    /// </summary>
    internal static TestbedTypeCategory Classify(string? dataType)
    {
        // Normalized keeps the "dt_" prefix, because CarriesTimeOfDay needs to tell SSIS dt_date
        // apart from a plain "date".
        var normalized = (dataType ?? string.Empty).Trim().ToLowerInvariant();
        var type = normalized;
        if (type.StartsWith(SsisTypePrefix, StringComparison.Ordinal))
        {
            type = type.Substring(SsisTypePrefix.Length);
        }

        if (type.Length == 0)
        {
            return default;
        }

        // dt_date (SSIS DT_DATE) is the one legacy date type that carries a time of day.
        if (type.Contains("date") || type.Contains("time"))
        {
            // For example, "date" gives a date with no time. "dt_dbtime" has no date in it and no
            // time of day from this check, so it is flagged as time-only. "dt_date" and
            // "timestamp" carry a time of day.
            var hasTime = CarriesTimeOfDay(normalized, type);
            return new TestbedTypeCategory(false, false, false, true, hasTime, false, false, !hasTime && !type.Contains("date"), false);
        }

        if (type == "bit" || type == "bool" || type == "boolean")
        {
            return new TestbedTypeCategory(false, false, false, false, false, true, false, false, false);
        }

        // Integer widths sort ahead of decimals: at a join, an integer-typed key beside a
        // decimal key is an undersized width, not a changed algorithm.
        if (type is "integer" or "tinyint" or "int" or "ui1" or "ui2" or "ui4" or "ui8" or "bigint"
                or "smallint" or "byte" or "long" or "short" or "small integer"
                or "i1" or "i2" or "i4" or "i8")
        {
            return new TestbedTypeCategory(true, true, false, false, false, false, false, false, false);
        }

        if (type is "decimal" or "numeric" or "number" or "double" or "single" or "real" or "float"
                or "money" or "smallmoney" or "cy" or "r4" or "r8")
        {
            return new TestbedTypeCategory(false, true, false, false, false, false, false, false, false);
        }

        if (type.Contains("binary") || type == "bytes" || type == "image" || type == "blob")
        {
            return new TestbedTypeCategory(false, false, false, false, false, false, true, false, false);
        }

        // Guids stay unknown on both register sides, like the .dtsx path's own DT_GUID.
        if (type == "guid")
        {
            return default;
        }

        if (type == "xml")
        {
            return new TestbedTypeCategory(false, false, false, false, false, false, false, false, true);
        }

        // This check sits last because substrings like "text" and "char" are broad. Placed
        // earlier, it would capture types matched by the branches above.
        if (type.Contains("char") || type.Contains("string") || type.Contains("text") || type is "str" or "wstr" or "clob" or "nclob")
        {
            return new TestbedTypeCategory(false, false, true, false, false, false, false, false, false);
        }

        return default;
    }

    /// <summary>
    /// Classifies an SSIS-side Data Flow type name. The .dtsx parser records the SSIS type as the
    /// DTS data-type code in its Sort trace, so codes are first resolved to <c>DT_I4</c>-style
    /// names and then classified through the shared ladder. Names it cannot resolve
    /// classify as unknown, exactly like the .dtsx path's own unmapped types.
    /// </summary>
    internal static TestbedTypeCategory ClassifySsis(string? dataType)
    {
        return Classify(SsisTypeName(dataType));
    }

    /// <summary>
    /// Resolves an SSIS-side Data Flow type name, passing symbolic names through and translating the
    /// DTS data-type codes the .dtsx parser records in its Sort trace.
    /// </summary>
    internal static string? SsisTypeName(string? dataType)
    {
        // Only exact numeric codes are translated, after trimming. Any other value, including a
        // symbolic name, passes through unchanged.
        return dataType is not null && SsisDataTypeCodeNames.TryGetValue(dataType.Trim(), out var name)
            ? name
            : dataType;
    }

    /// <summary>
    /// DTS data-type code-to-name mapping.
    /// </summary>
    private static readonly Dictionary<string, string> SsisDataTypeCodeNames = new(StringComparer.Ordinal)
    {
        ["2"] = "DT_I2",
        ["3"] = "DT_I4",
        ["4"] = "DT_R4",
        ["5"] = "DT_R8",
        ["6"] = "DT_CY",
        ["7"] = "DT_DATE",
        ["11"] = "DT_BOOL",
        ["14"] = "DT_DECIMAL",
        ["16"] = "DT_I1",
        ["17"] = "DT_UI1",
        ["18"] = "DT_UI2",
        ["19"] = "DT_UI4",
        ["20"] = "DT_I8",
        ["21"] = "DT_UI8",
        ["64"] = "DT_FILETIME",
        ["72"] = "DT_GUID",
        ["128"] = "DT_BYTES",
        ["129"] = "DT_STR",
        ["130"] = "DT_WSTR",
        ["131"] = "DT_NUMERIC",
        ["133"] = "DT_DBDATE",
        ["134"] = "DT_DBTIME",
        ["135"] = "DT_DBTIMESTAMP",
        ["145"] = "DT_DBTIME2",
        ["146"] = "DT_DBTIMESTAMPOFFSET",
        ["301"] = "DT_NTEXT",
        ["302"] = "DT_TEXT",
        ["303"] = "DT_IMAGE",
        ["304"] = "DT_DBTIMESTAMP2",
    };

    // SSIS Data Flow literals ("DT_WSTR", ...) start with this prefix once lower-cased.
    private const string SsisTypePrefix = "dt_";

    // dt_date is the SSIS Data Flow DT_DATE, a genuine date/time; dt_dbdate / dt_dbtime carry
    // only one half and keep out of every timestamp comparison.
    private const string SsisDateWithTime = "dt_date";

    // PowerCenter names date-with-time types timestamp, datetime or date/time;
    // FILETIME and FILETIMESTAMP carry time of day; a bare date carries none.
    private static bool CarriesTimeOfDay(string normalized, string type)
    {
        // The dt_date test uses the full normalized name. After the prefix is stripped, "date"
        // would be indistinguishable from a bare PowerCenter date.
        return type.Contains("timestamp") || type.Contains("datetime") || type.Contains("date/time")
            || type.Contains("filetime")
            || string.Equals(normalized, SsisDateWithTime, StringComparison.Ordinal);
    }
}
