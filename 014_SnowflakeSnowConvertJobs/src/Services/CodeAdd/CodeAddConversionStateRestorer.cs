/*
 * Puts back a unit's earlier conversion state when a CodeAdd rebuild has reset it. BuildUpdates
 * indexes the units from before the add by id. It then walks the units from after the add, in
 * order, and picks those that had a real conversion status before and now show status none. If the
 * source file is unchanged, it restores the old conversion and signature through Restore. If the
 * source changed, it only blanks the converter version. HasSameSource decides which case applies.
 */
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd;

/// <summary>Keeps an unchanged file's saved conversion state across CodeAdd rebuilds</summary>
public static class CodeAddConversionStateRestorer
{
    /// <summary>
    /// These dotted field paths are the keys of each update's field dictionary.
    /// </summary>
    private const string ConversionPath = "codeStatus.conversion";
    private const string ConverterVersionPath = "codeStatus.conversion.converterVersion";
    private const string SignaturePath = "signature";

    /// <summary>Ordered writer updates for matching units that CodeAdd recreated as missing (161/162)</summary>
    public static IReadOnlyList<(string UnitId, IDictionary<string, object?> Fields)> BuildUpdates(
        IReadOnlyList<CodeUnit> unitsBeforeAdd,
        IReadOnlyList<CodeUnit> unitsAfterAdd)
    {
        // Units without an id are left out, and for a repeated id the first unit wins, because
        // TryAdd keeps the existing entry.
        var before = new Dictionary<string, CodeUnit>(StringComparer.Ordinal);
        foreach (var unit in unitsBeforeAdd)
        {
            if (unit.Id is { } id)
                before.TryAdd(id, unit);
        }

        var updates = new List<(string UnitId, IDictionary<string, object?> Fields)>();
        foreach (var after in unitsAfterAdd)
        {
            if (after.Id is not { } id || !before.TryGetValue(id, out var previous))
                continue;

            // A unit that had no conversion, no status, or status none before the add has nothing
            // to restore.
            if (previous.CodeStatus?.Conversion is not { Status: { } previousStatus } previousConversion
                || previousStatus == OperationStatus.none)
                continue;

            // Only units whose status after the add is none are handled; any other status is left
            // alone.
            if (after.CodeStatus?.Conversion is { Status: OperationStatus.none } missingAfterCodeAdd)
            {
                if (HasSameSource(previous, after))
                {
                    updates.Add((
                        id,
                        Restore(previousConversion, previous.Signature)));
                }
                else if (!string.IsNullOrEmpty(missingAfterCodeAdd.ConverterVersion))
                {
                    // The source changed, so the old state is not restored. A non-empty converter
                    // version is cleared, and an empty one produces no update.
                    updates.Add((
                        id,
                        new Dictionary<string, object?> { [ConverterVersionPath] = string.Empty }));
                }
            }
        }

        return updates;
    }

    private static Dictionary<string, object?> Restore(Conversion conversion, Signature? signature)
    {
        var fields = new Dictionary<string, object?> { [ConversionPath] = conversion };
        if (signature is not null)
            fields[SignaturePath] = signature;
        return fields;
    }

    private static bool HasSameSource(CodeUnit before, CodeUnit after)
    {
        var beforeSource = before.Files?.Source;
        // The previous checksum must be non-empty, and the paths must match exactly. Checksums are
        // compared ignoring case, so "ab12" matches "AB12".
        return beforeSource is not null
            && beforeSource.Checksum is { Length: > 0 } checksum
            && after.Files?.Source is { } afterSource
            && string.Equals(beforeSource.Path, afterSource.Path, StringComparison.Ordinal)
            && string.Equals(checksum, afterSource.Checksum, StringComparison.OrdinalIgnoreCase);
    }
}
