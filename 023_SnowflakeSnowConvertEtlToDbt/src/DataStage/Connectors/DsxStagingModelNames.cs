/*
 * Gives each DataStage connector source stage a model name made only of ASCII letters, digits and
 * underscores. Build sanitizes the stage names and appends the sanitized link name to any name
 * that collides, ignoring case. Any names that still collide then get a suffix hashed from the
 * stage Id. The results are stored by Id, and Resolve looks them up.
 */
using System.Security.Cryptography;
using System.Text;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;

/// <summary>
/// Resolves unique model-file names for DataStage connector staging models.
/// </summary>
/// <remarks>
/// Sanitizing only removes characters that are invalid in dbt references;
/// it never creates uniqueness by itself.
/// </remarks>
public class DsxStagingModelNames
{
    private readonly IReadOnlyDictionary<string, string> resolvedById;

    private DsxStagingModelNames(IReadOnlyDictionary<string, string> resolvedById)
    {
        this.resolvedById = resolvedById;
    }

    /// <summary>
    /// Replaces every character that is invalid in a dbt reference and model
    /// name with an underscore.
    /// </summary>
    public static string Sanitize(string name)
    {
        // Any character outside ASCII A-Z, a-z, 0-9 and '_' becomes '_', so the length is kept and
        // different names can sanitize to the same result: "a.b" and "a-b" both become "a_b", and
        // an empty name stays empty.
        StringBuilder builder = new(name.Length);
        foreach (char character in name)
        {
            bool isValid = character is >= 'A' and <= 'Z'
                or >= 'a' and <= 'z'
                or >= '0' and <= '9'
                or '_';
            builder.Append(isValid ? character : '_');
        }

        return builder.ToString();
    }

    public static DsxStagingModelNames Build(
        IEnumerable<Models.DataStageSpecific.DsxConnectorSourceTransformation> connectorSources)
    {
        List<(Models.DataStageSpecific.DsxConnectorSourceTransformation Transformation, string SanitizedName)> stages =
            connectorSources
                .Select(transformation => (transformation, SanitizedName: Sanitize(transformation.Name)))
                .ToList();

        // Counts run on the sanitized names and ignore case, so "Src_Orders" and "src_orders"
        // collide, and each such stage becomes name__link, for example "src_orders__L2".
        Dictionary<string, int> nameCounts = CountCaseInsensitive(stages.Select(static entry => entry.SanitizedName));
        Dictionary<string, string> resolved = new();

        foreach ((Models.DataStageSpecific.DsxConnectorSourceTransformation transformation, string sanitizedName) in stages)
        {
            resolved[transformation.Id] = nameCounts[sanitizedName] > 1
                ? $"{sanitizedName}__{Sanitize(transformation.LinkName)}"
                : sanitizedName;
        }

        // A recount is needed because stages that share both name and link still clash after the
        // first pass; those get "_" plus a hash suffix, for example "X__L_" followed by 8 hex
        // characters.
        Dictionary<string, int> finalCounts = CountCaseInsensitive(resolved.Values);
        foreach ((Models.DataStageSpecific.DsxConnectorSourceTransformation transformation, _) in stages)
        {
            string currentName = resolved[transformation.Id];
            if (finalCounts[currentName] > 1)
            {
                resolved[transformation.Id] = $"{currentName}_{HashSuffix(transformation.Id)}";
            }
        }

        return new DsxStagingModelNames(resolved);
    }

    public string Resolve(
        Models.DataStageSpecific.DsxConnectorSourceTransformation transformation)
        => resolvedById.TryGetValue(transformation.Id, out string? name)
            ? name
            : Sanitize(transformation.Name);

    private static Dictionary<string, int> CountCaseInsensitive(IEnumerable<string> values)
    {
        // Build looks names up with this same comparer, so each name's count includes its case
        // variants.
        Dictionary<string, int> counts = new(StringComparer.InvariantCultureIgnoreCase);
        foreach (string value in values)
        {
            counts[value] = counts.TryGetValue(value, out int previous) ? previous + 1 : 1;
        }

        return counts;
    }

    private static string HashSuffix(string identity)
    {
        // Takes the first 8 hex digits of the SHA-256 of the UTF-8 Id, lowercased, so the suffix
        // depends only on the Id and is the same on every run.
        byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(identity));
        return Convert.ToHexString(hash)[..8].ToLowerInvariant();
    }
}
