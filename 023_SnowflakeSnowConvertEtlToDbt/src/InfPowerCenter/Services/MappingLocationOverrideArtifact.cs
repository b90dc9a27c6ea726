using Snowflake.SnowConvert.EtlToDbt.Dbt;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

public sealed record MappingLocationOverrideArtifact(string Name, MappingLocationOverrideMetadata Metadata)
    : IDbtArtifact;

public sealed record MappingLocationOverrideMetadata(
    bool IsOverrideMapping,
    bool IsDivergentOwners,
    IReadOnlyList<InstanceLocationOverride> Instances)
{
    public static MappingLocationOverrideMetadata None { get; } = new(
        false,
        false,
        Array.Empty<InstanceLocationOverride>());

    /// <summary>
    /// An instance needs verifying only inside an override mapping, and only when it carries an
    /// explicit or connection override, or is a source while owners diverge.
    /// </summary>
    public bool ShouldVarify(InstanceLocationOverride instance)
    {
        return IsOverrideMapping
               && (instance.HasExplicitOverride || instance.HasConnectionOverride
                   || (IsDivergentOwners && instance.Kind == InstanceLocationKind.Source));
    }

    /// <summary>
    /// Finds the target override for a given SQL model name. DBT model names are sanitized via
    /// lossy normalization (whitespace → '_', strip non-alphanumeric/dot/underscore chars, no
    /// quoted-identifier escaping), so byte-for-byte comparison against <see cref="InstanceLocationOverride.InstanceName"/>
    /// fails whenever the XML names contain anything the sanitizer would mutate. Both names are
    /// compared in their <see cref="Utils.InfPcNameUtilities.SanitizeForDbtModelName"/>
    /// form, ignoring case.
    /// </summary>
    public InstanceLocationOverride FindTargetOverrideForModel(string modelName)
    {
        // Returns null when no target instance matches or none passes ShouldVarify; among several
        // matches the first in list order wins.
        return Instances.FirstOrDefault(i =>
            i.Kind == InstanceLocationKind.Target
            && string.Equals(
                NormalizeModelMatchKey(i.InstanceName),
                NormalizeModelMatchKey(modelName),
                StringComparison.OrdinalIgnoreCase)
            && ShouldVarify(i));
    }

    /// <summary>
    /// Both sides of the model match go through this one key so they normalize identically;
    /// changing it shifts every target lookup.
    /// </summary>
    internal static string NormalizeModelMatchKey(string name)
        => Utils.InfPcNameUtilities.SanitizeForDbtModelName(name);
}

public static class MappingLocationOverrideMetadataMerger
{
    /// <summary>
    /// Returns null, not None, when no input is an override mapping, so callers can tell "nothing
    /// to merge" apart from an empty override.
    /// </summary>
    public static MappingLocationOverrideMetadata? Merge(
        IEnumerable<MappingLocationOverrideMetadata> metadata)
    {
        // Non-override metadata is dropped entirely, so its instances never reach the merged list.
        var overrideMetadata = metadata
            .Where(candidate => candidate.IsOverrideMapping)
            .ToList();
        if (overrideMetadata.Count == 0)
        {
            return null;
        }

        // The result is always an override mapping; owners count as divergent if any input
        // diverges, and instances are concatenated in input order without removing duplicates.
        return new MappingLocationOverrideMetadata(
            true,
            overrideMetadata.Any(candidate => candidate.IsDivergentOwners),
            overrideMetadata
                .SelectMany(candidate => candidate.Instances)
                .ToList());
    }
}
