using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Properties;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.DataSets;

/// <summary>
/// Shared readers over the <c>PxDataSet</c> stage-pin properties:
/// the sequential <c>.ds</c> path, the write mode and the column metadata.
/// </summary>
public static class DsxDataSetPinProperties
{
    private const string DataSetStageType = "PxDataSet";

    /// <summary>
    /// The runtime-column-propagation switch in a pin's <c>MetaBag</c>.
    /// </summary>
    private const string RuntimeColumnPropagationProperty = "RTColumnProp";

    /// <summary>
    /// True for a DataSet stage: a <c>PxDataSet</c> stage type whose OLE type is not
    /// <c>CStage</c>.
    /// </summary>
    public static bool IsDataSetStage(DsxRecord stage) =>
        DataSetStageType.Equals(stage.Property("StageType"), StringComparison.OrdinalIgnoreCase)
        && !"CStage".Equals(stage.Property("OLEType"), StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// The pin's <c>dataset</c> property: the descriptor path, trimmed.
    /// Empty when the property is absent or undecodable.
    /// </summary>
    public static string ReadDataSetPath(DsxRecord pin)
    {
        // A pin with the property absent passes null to the decoder, and a null result from it
        // collapses to an empty string, so callers test only for empty or whitespace.
        string? raw = ReadProperty(pin, "dataset");
        return DsxEncodedPropertyValue.Decode(raw)?.Trim() ?? string.Empty;
    }

    /// <summary>
    /// The pin's <c>datasetmode</c>. A pin that omits the property or persists it
    /// empty is read as overwrite.
    /// </summary>
    public static DsxDataSetMode ReadMode(DsxRecord pin)
    {
        string? raw = ReadProperty(pin, "datasetmode");
        // Absent and blank values both land here, so a pin with no mode at all is still treated as
        // convertible by the write-pin checks.
        if (string.IsNullOrWhiteSpace(raw))
        {
            return DsxDataSetMode.Overwrite;
        }
        string trimmed = raw.Trim();
        // Only the leading operator is compared, ordinally and after trimming; ">>" means append
        // and ">|" means overwrite, and anything else, including other casing or spacing, falls
        // through to Unknown.
        if (trimmed.StartsWith(">> [ds", StringComparison.Ordinal))
        {
            return DsxDataSetMode.Append;
        }
        if (trimmed.StartsWith(">| [ds", StringComparison.Ordinal))
        {
            return DsxDataSetMode.Overwrite;
        }
        // Unknown is what makes the write-pin checks reject the pin, so a new operator form must
        // be added above rather than defaulted.
        return DsxDataSetMode.Unknown;
    }

    /// <summary>
    /// The pin's <c>missingcolmode</c>, defaulting to <see cref="DsxMissingColumnMode.Error"/>
    /// when the property is absent or not recognised.
    /// </summary>
    public static DsxMissingColumnMode ReadMissingColumnMode(DsxRecord pin)
    {
        // Trimming before the empty test means a whitespace-only value counts as absent and maps
        // to Error.
        string? raw = ReadProperty(pin, "missingcolmode")?.Trim();
        if (string.IsNullOrEmpty(raw))
        {
            return DsxMissingColumnMode.Error;
        }
        if ("nullable".Equals(raw, StringComparison.OrdinalIgnoreCase))
        {
            return DsxMissingColumnMode.Nullable;
        }
        if ("nonnullable".Equals(raw, StringComparison.OrdinalIgnoreCase))
        {
            return DsxMissingColumnMode.NonNullable;
        }
        if ("all".Equals(raw, StringComparison.OrdinalIgnoreCase))
        {
            return DsxMissingColumnMode.All;
        }
        return DsxMissingColumnMode.Error;
    }

    /// <summary>
    /// True when the stage pin is flagged for runtime column propagation
    /// (<c>RTColumnProp = 1</c> in the pin's <c>MetaBag</c>).
    /// </summary>
    public static bool HasRuntimeColumnPropagation(DsxRecord pin)
    {
        // Only the first MetaBag entry whose name matches decides the result; a later duplicate is
        // never consulted.
        foreach (DsxSubRecord metaProperty in pin.Section("MetaBag", "CMetaProperty"))
        {
            if (!RuntimeColumnPropagationProperty.Equals(
                    metaProperty.Property("Name"),
                    StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }
            // Only an exact "1" after trimming enables propagation; "true", "01" or an empty value
            // read as off.
            return "1".Equals(metaProperty.Property("Value")?.Trim(), StringComparison.Ordinal);
        }
        return false;
    }

    /// <summary>
    /// The pin's authored column schema: the pin's own column SubRecords when it
    /// declares any, otherwise its partner's.
    /// </summary>
    public static IReadOnlyList<DsxDataSetColumn> ReadColumns(
        DsxRecord pin,
        IReadOnlyDictionary<string, DsxRecord> jobRecords)
    {
        return ReadColumns(pin, ResolvePartner(pin, jobRecords));
    }

    /// <summary>
    /// The pin's authored column schema, resolving the partner among the job's records.
    /// </summary>
    public static IReadOnlyList<DsxDataSetColumn> ReadColumns(
        DsxRecord pin,
        IReadOnlyCollection<DsxRecord> jobRecords)
    {
        return ReadColumns(pin, ResolvePartner(pin, jobRecords));
    }

    /// <summary>
    /// Both public overloads funnel here after resolving the partner their own way, so the column
    /// rules stay identical for dictionary and collection lookups.
    /// </summary>
    private static IReadOnlyList<DsxDataSetColumn> ReadColumns(DsxRecord pin, DsxRecord? partner)
    {
        DsxRecord source = pin;
        // The pin's own columns win whenever it declares even one; the partner is a fallback only
        // when the pin has none and the partner has some.
        if (!DeclaresColumns(pin) && partner is not null && DeclaresColumns(partner))
        {
            source = partner;
        }
        var columns = new List<DsxDataSetColumn>();
        foreach (DsxSubRecord entry in source.Content.OfType<DsxSubRecord>())
        {
            string? sqlType = entry.Property("SqlType");
            // A SubRecord without SqlType is a stage property rather than a column, so it is
            // skipped here just as DeclaresColumns ignores it.
            if (sqlType is null)
            {
                continue;
            }
            int? keyPosition = ParseInt(entry.Property("KeyPosition"));
            // Nullable defaults to true unless the value is exactly "0"; a key column needs a
            // parsed KeyPosition above zero, so absent, unparsable, zero or negative all mean not
            // a key.
            columns.Add(new DsxDataSetColumn(
                entry.Property("Name") ?? "NO_NAME",
                sqlType.Trim(),
                ParseInt(entry.Property("Precision")),
                ParseInt(entry.Property("Scale")),
                !"0".Equals(entry.Property("Nullable")?.Trim(), StringComparison.Ordinal),
                keyPosition is > 0));
        }
        return columns;
    }

    /// <summary>The names of the pin's authored columns, in order.</summary>
    public static IReadOnlyList<string> ReadColumnNames(
        DsxRecord pin,
        IReadOnlyCollection<DsxRecord> jobRecords)
    {
        return ReadColumns(pin, jobRecords).Select(column => column.Name).ToList();
    }

    /// <summary>
    /// Reads a named stage property from the pin: from the parallel <c>F13</c>/<c>F14</c>
    /// name and value lists when the pin carries them, otherwise from its property
    /// SubRecords. Null when absent.
    /// </summary>
    public static string? ReadProperty(DsxRecord pin, string propertyName)
    {
        string? values = pin.Property("F14");
        // The F13/F14 lists take precedence only when F14 is non-empty; once they are used, the
        // SubRecords are never searched, even when the name is not in the lists.
        if (!string.IsNullOrEmpty(values))
        {
            // Names and values are matched by position after splitting on the literal "\V"
            // separator; a name whose index has no value returns null, and only names are trimmed,
            // never values.
            string[] names = (pin.Property("F13") ?? string.Empty).Split("\\V", StringSplitOptions.None);
            string[] valueList = values.Split("\\V", StringSplitOptions.None);
            int index = Array.FindIndex(names, name =>
                string.Equals(name.Trim(), propertyName, StringComparison.OrdinalIgnoreCase));
            if (index >= 0 && index < valueList.Length)
            {
                return valueList[index];
            }
            return null;
        }
        foreach (DsxSubRecord entry in pin.Content.OfType<DsxSubRecord>())
        {
            if (string.Equals(entry.Property("Name"), propertyName, StringComparison.OrdinalIgnoreCase))
            {
                return entry.Property("Value");
            }
        }
        return null;
    }

    /// <summary>
    /// True when the pin names a dataset path, has a resolvable producer and a
    /// recognised write mode.
    /// </summary>
    public static bool IsConvertibleWritePin(DsxRecord pin, IReadOnlyDictionary<string, DsxRecord> jobRecords)
    {
        if (string.IsNullOrWhiteSpace(ReadDataSetPath(pin)))
        {
            return false;
        }
        // The producer test runs before the mode test, so a pin with an unresolvable Partner is
        // rejected regardless of its mode.
        if (!HasDeclaredProducer(pin, jobRecords))
        {
            return false;
        }
        return ReadMode(pin) != DsxDataSetMode.Unknown;
    }

    /// <summary>
    /// True when the pin names a dataset path, has a resolvable producer and a
    /// recognised write mode.
    /// </summary>
    public static bool IsConvertibleWritePin(DsxRecord pin, IReadOnlyCollection<DsxRecord> jobRecords)
    {
        if (string.IsNullOrWhiteSpace(ReadDataSetPath(pin)))
        {
            return false;
        }
        if (!HasDeclaredProducer(pin, jobRecords))
        {
            return false;
        }
        return ReadMode(pin) != DsxDataSetMode.Unknown;
    }

    /// <summary>True when the pin's partner resolves to a record of the job.</summary>
    public static bool HasDeclaredProducer(DsxRecord pin, IReadOnlyDictionary<string, DsxRecord> jobRecords) =>
        ResolvePartner(pin, jobRecords) is not null;

    /// <summary>True when the pin's partner resolves to a record of the job.</summary>
    public static bool HasDeclaredProducer(DsxRecord pin, IReadOnlyCollection<DsxRecord> jobRecords) =>
        ResolvePartner(pin, jobRecords) is not null;

    /// <summary>
    /// The record named by the pin's <c>Partner</c> (<c>stage|pin</c>), looked up by
    /// identifier, or null.
    /// </summary>
    public static DsxRecord? ResolvePartner(DsxRecord pin, IReadOnlyDictionary<string, DsxRecord> jobRecords)
    {
        // Partner must split into exactly two parts on '|', for example "V0S1|V0S1P1"; only the
        // second part, the pin identifier, is used for the lookup.
        string[]? parts = pin.Property("Partner")?.Split('|', StringSplitOptions.None);
        if (parts is null || parts.Length != 2)
        {
            return null;
        }
        return jobRecords.GetValueOrDefault(parts[1]);
    }

    /// <summary>
    /// The record named by the pin's <c>Partner</c> (<c>stage|pin</c>), searched among
    /// the job's records, or null.
    /// </summary>
    public static DsxRecord? ResolvePartner(DsxRecord pin, IReadOnlyCollection<DsxRecord> jobRecords)
    {
        string[]? parts = pin.Property("Partner")?.Split('|', StringSplitOptions.None);
        if (parts is null || parts.Length != 2)
        {
            return null;
        }
        // A linear ordinal scan that returns the first record with a matching Identifier, unlike
        // the dictionary overload, which relies on how its keys were built.
        return jobRecords.FirstOrDefault(record =>
            string.Equals(record.Property("Identifier"), parts[1], StringComparison.Ordinal));
    }

    private static bool DeclaresColumns(DsxRecord pin) =>
        pin.Content.OfType<DsxSubRecord>().Any(entry => entry.Property("SqlType") is not null);

    /// <summary>
    /// Leading and trailing whitespace is tolerated; null, empty or out-of-range text yields null
    /// rather than zero.
    /// </summary>
    private static int? ParseInt(string? raw)
    {
        if (int.TryParse(raw?.Trim(), out int value))
        {
            return value;
        }
        return null;
    }
}
