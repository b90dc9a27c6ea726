// Not in the first commit: written from its callers (EtlTestSeedEmitter: BuildTablePair, the clock
// scan, SnowflakeColumnName, WarnOnAmbiguousRenames).
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Testing.Seed.Etl;

/// <summary>One signature column: its source name, its recorded target name, and whether it is a key.</summary>
internal sealed record PairedColumn(string Name, string? TargetName, bool IsPrimaryKey);

/// <summary>
/// The source-to-target pairing of a table's signature columns, in signature order.
/// </summary>
internal sealed class SignatureColumnPairing
{
    public SignatureColumnPairing(IEnumerable<Columns> columns)
    {
        var ordered = (columns ?? []).ToList();
        NamedColumns = ordered
            .Where(c => !string.IsNullOrWhiteSpace(c?.Name))
            .Select(c => new PairedColumn(
                c.Name,
                string.IsNullOrWhiteSpace(c.TargetName) ? null : c.TargetName,
                c.IsPrimaryKey == true))
            .ToList();

        // A rename is ambiguous when the column after it records no target name: the registry's
        // target names may be shifted by one there (a computed column), so the rename may be the
        // next column's.
        var renames = new List<PairedColumn>();
        for (var i = 0; i < NamedColumns.Count - 1; i++)
        {
            var column = NamedColumns[i];
            if (column.TargetName is not null
                && !string.Equals(column.Name, column.TargetName, StringComparison.Ordinal)
                && NamedColumns[i + 1].TargetName is null)
            {
                renames.Add(column);
            }
        }

        AmbiguousRenames = renames;
    }

    /// <summary>The columns that have a name, in signature order.</summary>
    public IReadOnlyList<PairedColumn> NamedColumns { get; }

    /// <summary>The renames the next column's missing target name makes doubtful.</summary>
    public IReadOnlyList<PairedColumn> AmbiguousRenames { get; }

    /// <summary>The column named <paramref name="sourceName"/> (by match key, ignoring case), or null.</summary>
    public PairedColumn? Find(string sourceName)
    {
        var key = EtlYaml.ColumnMatchKey(sourceName);
        return NamedColumns.FirstOrDefault(c =>
            string.Equals(EtlYaml.ColumnMatchKey(c.Name), key, StringComparison.OrdinalIgnoreCase));
    }
}
