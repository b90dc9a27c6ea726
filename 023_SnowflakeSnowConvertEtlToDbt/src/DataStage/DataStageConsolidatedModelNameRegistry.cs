/*
 * Picks base model names whose formatted display names, one per requested model kind, never clash
 * ignoring case with names handed out earlier. The choice for a given job, transformation and
 * candidate is remembered, so asking again returns the same name. On a clash it tries candidate_2,
 * candidate_3 and so on, then reserves every formatted name of the winner. Both collections change
 * only under a lock on the dictionary, so concurrent callers share one namespace.
 */
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// Allocates stable, cross-job-unique base names for transformation-derived consolidated models.
/// </summary>
public sealed class DataStageConsolidatedModelNameRegistry
{
    /// <summary>
    /// Keyed by value equality over all three strings of the identity.
    /// </summary>
    private readonly Dictionary<ModelIdentity, string> allocatedBaseNames = [];
    /// <summary>
    /// Every formatted name already reserved, compared ignoring case.
    /// </summary>
    private readonly HashSet<string> usedFormattedNames = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Resolves a candidate model base name while avoiding case-insensitive clashes
    /// with every display-form model name that the candidate could generate.
    /// </summary>
    public string Resolve(
        string jobName,
        string transformationId,
        string candidateBaseName,
        params ReferencedModelKind[] modelKinds)
    {
        if (modelKinds.Length == 0)
        {
            throw new ArgumentException(
                "At least one model kind is required.",
                nameof(modelKinds));
        }

        lock (allocatedBaseNames)
        {
            var identity = new ModelIdentity(jobName, transformationId, candidateBaseName);
            // A repeated identity gets its earlier name back without checking the model kinds
            // passed this time.
            if (allocatedBaseNames.TryGetValue(identity, out var allocatedBaseName))
            {
                return allocatedBaseName;
            }

            // The suffix is incremented before first use, so if "orders" clashes the next try is
            // "orders_2", then "orders_3".
            var suffix = 1;
            var resolvedBaseName = candidateBaseName;
            while (HasFormattedNameClash(resolvedBaseName, modelKinds, usedFormattedNames))
            {
                suffix++;
                resolvedBaseName = $"{candidateBaseName}_{suffix}";
            }

            allocatedBaseNames.Add(identity, resolvedBaseName);
            foreach (var modelKind in modelKinds)
            {
                usedFormattedNames.Add(DbtModelNameFormatter.FormatModelName(
                    resolvedBaseName,
                    modelKind));
            }

            return resolvedBaseName;
        }
    }

    private static bool HasFormattedNameClash(
        string baseName,
        IEnumerable<ReferencedModelKind> modelKinds,
        IReadOnlySet<string> usedFormattedNames)
    {
        return modelKinds
            .Select(modelKind => DbtModelNameFormatter.FormatModelName(baseName, modelKind))
            .Any(usedFormattedNames.Contains);
    }

    private readonly record struct ModelIdentity(
        string JobName,
        string TransformationId,
        string CandidateBaseName);
}
