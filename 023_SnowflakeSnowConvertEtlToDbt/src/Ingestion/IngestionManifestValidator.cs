/*
 * Checks an ingestion manifest against fixed rules and throws ArgumentException at the first
 * violation; it returns silently when all checks pass. The schema version and stage name must
 * match exact strings. Each source is then checked for a unique non-blank Id, readable package and
 * connection names, a bound prefix accepted by IngestionPathMapper, and non-empty locations and
 * consumers. Its file selection and parameter references are checked last. The merger and
 * serializer call it before and after their own work.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Ingestion;

internal static class IngestionManifestValidator
{
    internal static void Validate(IngestionManifest manifest)
    {
        ArgumentNullException.ThrowIfNull(manifest);
        if (!string.Equals(manifest.SchemaVersion, "1.0", StringComparison.Ordinal))
            throw new ArgumentException($"Unsupported ingestion manifest schema '{manifest.SchemaVersion}'.");
        if (!string.Equals(manifest.Stage.Name, "public.landing_stage", StringComparison.Ordinal))
            throw new ArgumentException("ingestion manifest stage must be 'public.landing_stage'.");

        var identities = new HashSet<string>(StringComparer.Ordinal);
        foreach (var source in manifest.Sources)
        {
            // Ids are compared ordinally, so "a" and "A" both pass. A blank Id throws before it is
            // added to the set.
            if (string.IsNullOrWhiteSpace(source.Id) || !identities.Add(source.Id)) throw new ArgumentException($"ingestion source id '{source.Id}' is empty or duplicated.");
            if (string.IsNullOrWhiteSpace(source.PackageName) || string.IsNullOrWhiteSpace(source.ConnectionName))
                throw new ArgumentException($"ingestion source '{source.Id}' needs readable package and connection names.");
            IngestionPathMapper.ValidateBoundPrefix(source.BoundPrefix);
            // The list must be non-empty, and every entry must be non-blank.
            if (source.OriginalLocations.Count == 0 || source.OriginalLocations.Any(string.IsNullOrWhiteSpace))
                throw new ArgumentException($"ingestion source '{source.Id}' needs an original location.");
            if (source.Consumers.Count == 0) throw new ArgumentException($"ingestion source '{source.Id}' needs at least one consumer.");
            ValidateSelection(source);
            ValidateParameters(source);
        }
    }

    private static void ValidateSelection(IngestionSource source)
    {
        // A kind outside these three cases gets no kind-specific check here. The shared rules
        // below still apply to it.
        switch (source.Selection.Kind)
        {
            case IngestionSelectionKind.Exact:
                // For example, an Exact source with fileName "a.csv", no fileSpec and recurse
                // false passes, and adding a fileSpec throws.
                if (string.IsNullOrWhiteSpace(source.Selection.FileName) || !string.IsNullOrWhiteSpace(source.Selection.FileSpec) || source.Selection.Recurse)
                    throw new ArgumentException($"Exact ingestion source '{source.Id}' needs only a non-recursive fileName.");
                break;
            case IngestionSelectionKind.Glob:
                if (string.IsNullOrWhiteSpace(source.Selection.FileSpec) || !string.IsNullOrWhiteSpace(source.Selection.FileName))
                    throw new ArgumentException($"Glob ingestion source '{source.Id}' needs fileSpec and no fileName.");
                break;
            case IngestionSelectionKind.RuntimePath:
                if (!string.IsNullOrWhiteSpace(source.Selection.FileName) || !string.IsNullOrWhiteSpace(source.Selection.FileSpec) || source.Selection.Recurse || source.RuntimePathBinding is null)
                    throw new ArgumentException($"Runtime-path ingestion source '{source.Id}' needs only its runtimePathBinding.");
                break;
        }
        // For static kinds, recurse must be true exactly when the policy is RelativeFromRoot. A
        // Glob with recurse on and another policy throws. An Exact source always has recurse off,
        // so its policy must not be RelativeFromRoot.
        if (source.Selection.Kind != IngestionSelectionKind.RuntimePath
            && source.Selection.Recurse != (source.DestinationKeyPolicy == IngestionDestinationKeyPolicy.RelativeFromRoot))
            throw new ArgumentException($"ingestion source '{source.Id}' must preserve relative keys exactly when recurse is enabled.");
        if (source.Selection.Kind == IngestionSelectionKind.RuntimePath)
        {
            // The RuntimePath case above already throws when the binding is null, so the
            // null-forgiving operator holds here.
            var binding = source.RuntimePathBinding!;
            if (source.DestinationKeyPolicy != IngestionDestinationKeyPolicy.RelativeFromRoot
                || string.IsNullOrWhiteSpace(binding.SourceExpression)
                || string.IsNullOrWhiteSpace(binding.TargetPathTemplate)
                || binding.Parameters.Count == 0
                || binding.Parameters.Any(string.IsNullOrWhiteSpace))
                throw new ArgumentException($"Runtime-path ingestion source '{source.Id}' has an incomplete path binding.");
        }
        else if (source.RuntimePathBinding is not null)
        {
            throw new ArgumentException($"Static ingestion source '{source.Id}' cannot carry a runtime path binding.");
        }
    }

    private static void ValidateParameters(IngestionSource source)
    {
        // All four parameter references must be non-blank. Only emptiness is checked here, not
        // whether a reference resolves.
        var references = new[] { source.SourceParameters.EndpointUrlParameter, source.SourceParameters.BucketParameter, source.SourceParameters.RegionParameter, source.SourceParameters.CredentialsServiceName };
        if (references.Any(string.IsNullOrWhiteSpace)) throw new ArgumentException($"ingestion source '{source.Id}' has an empty source parameter reference.");
    }
}
