/*
 * Builds, for one folder, a map from mapping name to location-override metadata. It groups the
 * folder's sessions by the mapping they run, resolves each mapping to a record, and hands the
 * record with its sessions to the injected metadata applier. When a migration registry is
 * injected, it supplies both the grouped sessions and the mapping records. Otherwise sessions come
 * from workflows and folder-level sessions, and records are extracted from the folder's own AST.
 * Results are cached per folder object, while GetSessionsForMapping regroups on every call. The
 * static helpers read attributes by trimmed, case-insensitive name and pass target-location
 * questions straight to InfPcTargetLocationResolver.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.InfPc.AST;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Utilities;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

/// <summary>
/// Provides location override metadata for PowerCenter mappings.
/// This service groups workflow sessions by the mapping they instantiate, applies the
/// session overrides to the extracted mapping record, caches the result per folder, and
/// delegates to the migration registry when one is registered.
/// </summary>
[Export(typeof(IInfPcMappingSessionOverrideService))]
public sealed class InfPcMappingSessionOverrideService : IInfPcMappingSessionOverrideService
{
    /// <summary>
    /// These attribute names go through the lookups below, which trim and compare
    /// case-insensitively, so their casing here does not need to match the source.
    /// </summary>
    internal const string OwnerNameAttribute = "Owner Name";

    internal const string TableNamePrefixAttribute = "Table Name Prefix";

    internal const string SourceTableNameAttribute = "Source Table Name";

    internal const string TargetTableNameAttribute = "Target Table Name";

    internal const string LookupTableNameAttribute = "Lookup table name";

    internal const string LocationOverrideVarPrefix = "sc_override_";

    private readonly IInfPcMappingLocationOverrideMetadataApplier metadataApplier;

    /// <summary>
    /// When this is null, ResolveMapping and GroupSessionsByMapping use the local folder scan
    /// instead of registry data.
    /// </summary>
    private readonly IInfPcMigrationRegistry? migrationRegistry;

    /// <summary>
    /// ConditionalWeakTable compares keys by reference, so two distinct folder objects with the
    /// same name get separate entries, and an entry lasts only as long as its folder object.
    /// </summary>
    private readonly ConditionalWeakTable<InfPcFolder, IReadOnlyDictionary<string, MappingLocationOverrideMetadata>> metadataCache = [];

    [ImportingConstructor]
    public InfPcMappingSessionOverrideService(
        IInfPcMappingLocationOverrideMetadataApplier metadataApplier,
        [Import(AllowDefault = true)] IInfPcMigrationRegistry? migrationRegistry = null)
    {
        this.metadataApplier = metadataApplier;
        this.migrationRegistry = migrationRegistry;
    }

    public IReadOnlyDictionary<string, MappingLocationOverrideMetadata> BuildOverrideMetadataByMapping(
        string repositoryName,
        InfPcFolder folder,
        IEnumerable<InfPcFolder>? allFolders = null)
    {
        // ConditionalWeakTable rejects null keys, so the check runs before the cache is touched.
        ArgumentNullException.ThrowIfNull(folder);

        // The cache is keyed only by folder, so once a folder is cached, later calls reuse that
        // result and their repositoryName and allFolders arguments are not used.
        return this.metadataCache.GetValue(
            folder,
            currentFolder => this.BuildUncached(repositoryName, currentFolder, allFolders));
    }

    private IReadOnlyDictionary<string, MappingLocationOverrideMetadata> BuildUncached(
        string repositoryName,
        InfPcFolder folder,
        IEnumerable<InfPcFolder>? allFolders)
    {
        // The comparer makes "M_Load" and "m_load" one key, matching the comparer used when
        // grouping sessions.
        Dictionary<string, MappingLocationOverrideMetadata> resultByMappingName = new(StringComparer.OrdinalIgnoreCase);

        foreach ((string mappingName, List<InfPcRecordedSession> sessions) in GroupSessionsByMapping(repositoryName, folder))
        {
            InfPcMappingRecord? mappingRecord = ResolveMapping(repositoryName, folder, mappingName, allFolders);
            // A mapping that sessions name but that cannot be resolved is left out of the result,
            // so callers see a missing key rather than a null value.
            if (mappingRecord == null)
            {
                continue;
            }

            resultByMappingName[mappingName] = metadataApplier.Apply(mappingRecord, sessions);
        }

        return resultByMappingName;
    }

    /// <summary>
    /// Retrieves the sessions that instantiate the specified mapping.
    /// </summary>
    public IReadOnlyList<InfPcRecordedSession> GetSessionsForMapping(
        string repositoryName,
        InfPcFolder folder,
        string mappingName)
    {
        // A blank or whitespace name returns an empty list without scanning any sessions.
        if (string.IsNullOrWhiteSpace(mappingName))
        {
            return [];
        }

        Dictionary<string, List<InfPcRecordedSession>> sessionsByMapping =
            GroupSessionsByMapping(repositoryName, folder);

        // The lookup uses the grouping's case-insensitive comparer, and the list returned is built
        // fresh for this call.
        return sessionsByMapping.TryGetValue(mappingName, out var sessions) ? sessions : [];
    }

    private InfPcMappingRecord? ResolveMapping(
        string repositoryName,
        InfPcFolder folder,
        string mappingName,
        IEnumerable<InfPcFolder>? allFolders)
    {
        // When the registry is present it is the only source, and a null answer from it is
        // returned without searching the folder.
        if (migrationRegistry != null)
        {
            return migrationRegistry.ResolveMapping(repositoryName, folder, mappingName, allFolders);
        }

        // Without a registry, only this folder is searched by name, and allFolders is passed only
        // to the extractor.
        InfPcMapping? mapping = InfPcAstUtilities.FindMappingByName(folder, mappingName);

        return mapping == null
            ? null
            : InfPcMappingRecordExtractor.Extract(repositoryName, folder, mapping, allFolders);
    }

    private Dictionary<string, List<InfPcRecordedSession>> GroupSessionsByMapping(
        string repositoryName,
        InfPcFolder folder)
    {
        // The registry is queried by the folder's display name; if it has no entry, control falls
        // through to the local scan.
        if (migrationRegistry != null &&
            migrationRegistry.TryGetSessionsByMapping(repositoryName, folder.Name.GetName(), out var sessionsByMapping))
        {
            // Each registry list is copied into a new dictionary. ToDictionary throws an
            // ArgumentException if two registry keys differ only by case.
            return sessionsByMapping
                .ToDictionary(
                    pair => pair.Key,
                    pair => pair.Value.ToList(),
                    StringComparer.OrdinalIgnoreCase);
        }

        Dictionary<string, List<InfPcRecordedSession>> fallbackSessionsByMapping = new(StringComparer.OrdinalIgnoreCase);
        // Sessions inside workflows are paired with their workflow and come first; folder-level
        // sessions follow, paired with a null workflow.
        var sessionEntries = folder.Workflows
            .SelectMany(workflow => workflow.Sessions.Select(session => (session, workflow)))
            .Concat(folder.Sessions.Select(session => (session, workflow: (InfPcWorkflow?)null)));

        foreach ((InfPcSession session, InfPcWorkflow? workflow) in sessionEntries)
        {
            // The session's mapping name is trimmed, and a null or empty result skips the session.
            string? resolvedMappingName = session.MappingName.Value.AsString()?.Trim();
            if (string.IsNullOrEmpty(resolvedMappingName))
            {
                continue;
            }

            (resolvedMappingName, _) =
                InfPcShortcutResolver.Resolve(
                    folder,
                    resolvedMappingName,
                    InfPcShortcutResolver.IsMappingShortcut);

            // The key is the name returned by InfPcShortcutResolver.Resolve rather than the raw
            // session value. Each new key gets its list on first sight.
            if (!fallbackSessionsByMapping.TryGetValue(resolvedMappingName, out List<InfPcRecordedSession>? sessions))
            {
                sessions = [];
                fallbackSessionsByMapping[resolvedMappingName] = sessions;
            }

            // The owning workflow goes into the recorded session, or null for a folder-level
            // session.
            sessions.Add(InfPcRecordedSessionExtractor.Extract(session, workflow));
        }

        return fallbackSessionsByMapping;
    }

    internal static string? GetAttribute(Sequence<InfPcAttribute> attributes, string name)
    {
        foreach (InfPcAttribute attribute in attributes)
        {
            // Attributes that carry a partition name are skipped, so only the unpartitioned value
            // can match.
            Option<InfPcLiteral> partitionName = attribute.PartitionName;
            if (!partitionName.HasValue &&
                string.Equals(attribute.Name?.Value?.AsString()?.Trim(), name, StringComparison.OrdinalIgnoreCase))
            {
                // The first match wins, and its value is returned even when empty or null, unlike
                // GetTableAttribute.
                return attribute.Value?.Value?.AsString();
            }
        }

        return null;
    }

    internal static string? GetAttribute(IReadOnlyDictionary<string, string> attributes, string name)
    {
        // An empty value counts as absent, and the key is matched with the dictionary's own
        // comparer.
        return attributes.TryGetValue(name, out var value) && !string.IsNullOrEmpty(value)
            ? value
            : null;
    }

    internal static string? GetTableAttribute(Sequence<InfPcNameValuePair> attributes, string name)
    {
        foreach (InfPcNameValuePair attribute in attributes)
        {
            if (string.Equals(attribute.Name?.Value?.AsString()?.Trim(), name, StringComparison.OrdinalIgnoreCase))
            {
                var value = attribute.Value?.Value?.AsString();
                // The first name match ends the search, so an empty value returns null even if a
                // later pair with the same name has text.
                return string.IsNullOrEmpty(value) ? null : value;
            }
        }

        return null;
    }

    internal static string? GetTableAttribute(IReadOnlyDictionary<string, string> attributes, string name)
    {
        // This overload has exactly the same semantics as the dictionary GetAttribute overload.
        return GetAttribute(attributes, name);
    }

    internal static TargetTableOverride? ResolveTargetTableNameOverride(
        Sequence<InfPcNameValuePair> tableAttributes)
    {
        // This and the remaining static members pass their arguments unchanged to
        // InfPcTargetLocationResolver and return its result.
        return InfPcTargetLocationResolver.ResolveTableNameOverride(tableAttributes);
    }

    internal static string? ResolveTargetTableNamePrefix(Sequence<InfPcNameValuePair> tableAttributes)
    {
        return InfPcTargetLocationResolver.ResolveTableNamePrefix(tableAttributes);
    }

    internal static string? ResolveTargetTableNamePrefix(
        IReadOnlyDictionary<string, string> tableAttributes)
    {
        return InfPcTargetLocationResolver.ResolveTableNamePrefix(tableAttributes);
    }

    internal static string? ResolveEffectiveTargetSchemaPrefix(
        IEnumerable<InfPcRecordedSession>? drivingSessions,
        string? targetInstanceName,
        Sequence<InfPcNameValuePair> mappingInstanceTableAttributes)
    {
        return InfPcTargetLocationResolver.ResolveEffectiveSchemaPrefix(
            drivingSessions,
            targetInstanceName,
            mappingInstanceTableAttributes);
    }

    internal static string ResolveQualifiedTargetWriteName(
        IEnumerable<InfPcRecordedSession>? drivingSessions,
        string? targetInstanceName,
        Sequence<InfPcNameValuePair> mappingInstanceTableAttributes,
        string designTimeTableName)
    {
        return InfPcTargetLocationResolver.ResolveQualifiedWriteName(
            drivingSessions,
            targetInstanceName,
            mappingInstanceTableAttributes,
            designTimeTableName);
    }

    internal static string? ResolveQuotedTargetTableNameOverride(
        Sequence<InfPcNameValuePair> tableAttributes)
    {
        return InfPcTargetLocationResolver.ResolveQuotedTableNameOverride(tableAttributes);
    }
}
