/*
 * Answers landing lookups for one identity, one object or a list of objects, and the single-item
 * forms wrap their input and go through the bulk method. The bulk method merges the objects,
 * enriches them with the injected configuration resolver and keeps only objects classified as
 * Ingestion that have a landing. It keys these by object Id with ordinal comparison. It returns
 * false, with no dictionary, when the configuration is invalid or missing, or when enrichment does
 * not report the Applied state.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.EtlToDbt.RelationalInventory;

namespace Snowflake.SnowConvert.EtlToDbt.DatabaseIngestion;

/// <summary>
/// Resolves relational-ingestion landing identities in bulk from one
/// already-acquired relational inventory. Exported as
/// IRelationalLandingResolver.
/// </summary>
[Export(typeof(IRelationalLandingResolver))]
public sealed class RelationalLandingResolver : IRelationalLandingResolver
{
    /// <summary>
    /// Set once through the MEF importing constructor. Its ValidationError and Configuration are
    /// checked again on every bulk call.
    /// </summary>
    private readonly IDatabaseIngestionConfigurationResolver configurationResolver;

    [ImportingConstructor]
    public RelationalLandingResolver(IDatabaseIngestionConfigurationResolver configurationResolver)
    {
        ArgumentNullException.ThrowIfNull(configurationResolver);
        this.configurationResolver = configurationResolver;
    }

    public bool TryResolveLanding(
        RelationalObjectIdentity identity,
        [NotNullWhen(true)] out RelationalLandingIdentity? landingIdentity)
    {
        ArgumentNullException.ThrowIfNull(identity);
        // The identity is wrapped in a table object with no columns and no usages, so
        // classification sees only the identity.
        return TryResolveLanding(
            RelationalObject.CreateTable(identity, Array.Empty<RelationalObjectProjectedColumn>(), Array.Empty<RelationalObjectUsage>()),
            out landingIdentity);
    }

    public bool TryResolveLanding(
        RelationalObject relationalObject,
        [NotNullWhen(true)] out RelationalLandingIdentity? landingIdentity)
    {
        ArgumentNullException.ThrowIfNull(relationalObject);
        landingIdentity = null;
        // Returns false both when bulk resolution fails and when the object is missing from the
        // result, meaning it was not classified as Ingestion or has no landing.
        return TryResolveLandings([relationalObject], out var identities) &&
            identities.TryGetValue(relationalObject.Id, out landingIdentity);
    }

    public bool TryResolveLandings(
        IReadOnlyList<RelationalObject> relationalObjects,
        [NotNullWhen(true)] out IReadOnlyDictionary<string, RelationalLandingIdentity>? landingIdentities)
    {
        ArgumentNullException.ThrowIfNull(relationalObjects);
        landingIdentities = null;
        if (configurationResolver.ValidationError is not null || configurationResolver.Configuration is null)
        {
            return false;
        }
        // The result is keyed by the Ids of the merged, enriched objects. ToDictionary throws
        // ArgumentException if two of them share an Id.
        var merged = RelationalObjectContractMerger.MergeObjects(relationalObjects);
        var enriched = RelationalObjectIngestionClassifier.Enrich(merged, configurationResolver);
        var configurationStatus = enriched.IngestionConfiguration;
        // Enrichment reports its own configuration status. A configuration that is present but not
        // Applied still makes this method return false.
        if (configurationStatus is null ||
            configurationStatus.State != DatabaseIngestionConfigurationState.Applied)
        {
            return false;
        }
        // Objects that are not ingestion, or that are ingestion without a landing, are left out
        // rather than causing failure. The method can therefore return true with an empty
        // dictionary.
        landingIdentities = enriched.Objects
            .Where(relationalObject =>
            {
                var classification = relationalObject.Ingestion;
                return classification is not null &&
                    classification.State == RelationalObjectIngestionState.Ingestion &&
                    classification.Landing is not null;
            })
            .ToDictionary(
                relationalObject => relationalObject.Id,
                relationalObject => relationalObject.Ingestion!.Landing!,
                StringComparer.Ordinal);
        return true;
    }
}
