using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Spec;

/// Resolves an authored column name onto the declared column, alias-tolerantly: exact
/// (case-insensitive) match first; failing it, a unique match once the names are
/// normalized. An ambiguous or undeclared name comes back as authored.
internal static class DeclaredColumnBinder
{
    internal static string Bind(IReadOnlyList<ColumnState> columns, string authored) =>
        Bind(columns.Select(column => column.Name), authored);

    internal static string Bind(IEnumerable<string> declaredNames, string authored)
    {
        var declared = new List<string>();
        declared.AddRange(declaredNames);
        // An exact case-insensitive match wins over any normalized match, even when normalizing
        // would make it ambiguous.
        foreach (var name in declared)
        {
            if (string.Equals(name, authored, StringComparison.OrdinalIgnoreCase))
            {
                return name;
            }
        }

        var authoredKey = IdentifierNormalizer.StripPart(authored);
        string? match = null;
        foreach (var name in declared)
        {
            if (string.Equals(IdentifierNormalizer.StripPart(name), authoredKey, StringComparison.OrdinalIgnoreCase))
            {
                // A second normalized match makes the name ambiguous, so the authored name is
                // returned instead of either candidate.
                if (match is not null)
                {
                    return authored;
                }

                match = name;
            }
        }

        // Zero matches also return the authored name unchanged.
        return match ?? authored;
    }
}
