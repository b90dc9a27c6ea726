/*
 * Resolves an object's primary-key column list. Declared names are matched to real columns
 * ignoring case, and unknown or repeated names are dropped with a warning. Columns flagged as
 * primary key are then appended if not already present. Only when both sources are empty does it
 * infer a single key from non-nullable integer columns. The result always uses each column's own
 * spelling.
 */
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.Spec.Models;

namespace Snowflake.SnowConvert.Testbed.Spec;

/// <summary>
/// Resolves each object's primary key from the declared <c>primary_key</c> list (merged with the
/// per-column <c>primary_key</c> flags, de-duplicated in order) or, when both are absent, infers it.
/// </summary>
internal sealed class PrimaryKeyResolver
{
    internal IReadOnlyList<string> Resolve(string objectName,
        IReadOnlyList<string>? declaredPrimaryKey, IReadOnlyList<ArtifactColumn> columns,
        IList<string> warnings)
    {
        var columnsByName = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        // TryAdd keeps the first spelling when two columns differ only by case, so a declared name
        // always maps to that first column.
        foreach (var column in columns) columnsByName.TryAdd(column.Name, column.Name);

        var columnLevelKey = columns.Where(c => c.PrimaryKey).Select(c => c.Name)
            .ToArray();

        var resolved = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var ordered = new List<string>();

        if (declaredPrimaryKey is { Count: > 0 })
        {
            foreach (var candidate in declaredPrimaryKey)
            {
                if (!columnsByName.TryGetValue(candidate, out var actual))
                {
                    warnings.Add($"Primary key on '{objectName}' references unknown column '{candidate}'; dropped.");
                    continue;
                }
                // The set ignores case, so listing "ID" and "id" counts as a duplicate.
                if (!resolved.Add(actual))
                {
                    warnings.Add($"Primary key on '{objectName}' lists column '{candidate}' more than once; " +
                                 "duplicate dropped.");
                    continue;
                }
                ordered.Add(actual);
            }
        }
        else if (columnLevelKey.Length == 0)
        {
            return InferPrimaryKey(objectName, columns);
        }

        // This also runs after a declared list. For example, declared [b] with flags on a and b
        // gives [b, a].
        foreach (var actual in columnLevelKey)
        {
            if (resolved.Add(actual)) ordered.Add(actual);
        }
        return ordered;
    }

    private static IReadOnlyList<string> InferPrimaryKey(string objectName, IReadOnlyList<ArtifactColumn> columns)
    {
        var integers = columns.Where(c => !c.Nullable && c.IsInteger).ToArray();
        var bare = BareName(objectName).ToLowerInvariant();
        // The tiers are tried in this order: exactly "id", then the bare name followed by "id",
        // then any name ending in "id". Within a tier, the first column in order wins. Finding no
        // match gives an empty key.
        var chosen = integers.FirstOrDefault(c => c.Name.Equals("id", StringComparison.OrdinalIgnoreCase))
                     ?? integers.FirstOrDefault(c => c.Name.Equals(bare + "id", StringComparison.OrdinalIgnoreCase))
                     ?? integers.FirstOrDefault(c => c.Name.EndsWith("id", StringComparison.OrdinalIgnoreCase));
        return chosen is null ? Array.Empty<string>() : new[] { chosen.Name };
    }

    private static string BareName(string fqn) => IdentifierNormalizer.LastPart(fqn);
}
