/*
 * Builds per-instance location override metadata for one mapping from the mapping itself and its
 * recorded sessions. Apply first collects the Source Qualifier and lookup instances that carry SQL
 * of their own. It then walks the mapping's instances, classifies each as source, lookup or
 * target, and asks the injected resolver for session overrides. Each result becomes an
 * InstanceLocationOverride through BuildOverride. Sources are keyed by their qualifier's name, and
 * qualifiers backing several sources are counted beforehand so their table variables stay
 * distinct. The result is None unless some override, a connection override or more than one source
 * owner was seen.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

/// <summary>
/// Detects when recorded sessions override the location of a source/lookup/target
/// instance and exposes those overrides as <c>sc_override_*</c> variable metadata.
/// Instances whose Source Qualifier or lookup carries its own SQL query are skipped.
/// </summary>
[Export(typeof(IInfPcMappingLocationOverrideMetadataApplier))]
public sealed class InfPcMappingLocationOverrideMetadataApplier : IInfPcMappingLocationOverrideMetadataApplier
{
    /// <summary>
    /// Set once by the importing constructor and used for every source, lookup and target that
    /// Apply does not skip.
    /// </summary>
    private readonly IInfPcSessionLocationOverrideResolver resolver;

    /// <summary>
    /// MEF supplies the resolver through this constructor when it composes the export.
    /// </summary>
    [ImportingConstructor]
    public InfPcMappingLocationOverrideMetadataApplier(IInfPcSessionLocationOverrideResolver resolver)
    {
        this.resolver = resolver;
    }

    public MappingLocationOverrideMetadata Apply(
        InfPcMappingRecord mapping,
        IReadOnlyList<InfPcRecordedSession> sessions)
    {
        // Built before the loop because every case checks membership in this set, and the set
        // compares names case-insensitively.
        var sqlOverriddenInstances = CollectSqlOverriddenInstances(mapping, sessions);

        // Sources first, then lookups, then targets.
        var sourceOverrides = new List<InstanceLocationOverride>();
        var lookupOverrides = new List<InstanceLocationOverride>();
        var targetOverrides = new List<InstanceLocationOverride>();
        // Owners compare case-insensitively, so "Sales" and "SALES" count as one. The final count
        // decides both whether metadata is returned and the multi-owner flag.
        var sourceOwners = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        // Counted over the whole mapping before the loop, because whether a qualifier is shared
        // depends on every source, not just those already visited.
        var sourcesPerQualifier = CountSourcesByQualifier(mapping);
        var databaseOverrideObserved = false;
        var tableOverrideObserved = false;

        foreach (var instance in mapping.Instances)
        {
            // A null kind means the instance is neither source, target nor lookup, so it gets no
            // override entry.
            var kind = Classify(instance);
            if (kind is null)
            {
                continue;
            }

            // A missing instance name becomes empty so set lookups and resolver calls always get a
            // non-null name.
            var instanceName = instance.InstanceName ?? string.Empty;
            switch (kind.Value)
            {
                case InstanceLocationKind.Source:
                    {
                        var qualifier = FindSourceQualifier(mapping, instanceName);
                        // When no qualifier lists this source, the source's own name stands in,
                        // and the SQL check below is skipped because qualifier is null.
                        var qualifierName = qualifier?.InstanceName ?? instanceName;
                        // When the qualifier already carries its own SQL, its locations are
                        // baked into that SQL, so there is nothing an override could add.
                        if (qualifier is not null && sqlOverriddenInstances.Contains(qualifierName))
                        {
                            break;
                        }

                        var partitionOwner = instance.ResolvedOwnerName;
                        // Used as the schema default only when the instance has no resolved owner;
                        // otherwise the owner replaces it and is also recorded for the owner
                        // count.
                        var schemaDefault = "YOUR_SCHEMA";
                        if (!string.IsNullOrEmpty(partitionOwner))
                        {
                            sourceOwners.Add(partitionOwner!);
                            schemaDefault = partitionOwner!;
                        }

                        var definedTable = ReadTableAttribute(instance, "Source Table Name");
                        // A Source Table Name attribute marks a table override even when no
                        // session overrides anything.
                        tableOverrideObserved |= definedTable is not null;

                        // The source is the only instance passed, and the qualifier name goes
                        // along so the resolver can consider it too.
                        var resolution = resolver.ResolveAcrossSessions(sessions, [instanceName], kind.Value, qualifierName);
                        // Either a schema or a table from the sessions counts as an override here,
                        // and it also feeds the mapping-wide database flag.
                        var schemaOverridden = resolution.Schema is not null || resolution.Table is not null;
                        databaseOverrideObserved |= schemaOverridden;

                        // A qualifier shared by several sources gets its table variable
                        // qualified by the source table name.
                        sourcesPerQualifier.TryGetValue(qualifierName, out var groupsSharingQualifier);
                        // Example: if SQ_ORDERS backs sources ORDERS and ITEMS, its count is 2, so
                        // each source's table key gets its table name appended, while both share
                        // the qualifier's db and schema keys.
                        var sharesQualifier = groupsSharingQualifier > 1;
                        string? sharedTableName = null;
                        if (sharesQualifier)
                        {
                            sharedTableName = instance.ResolvedSourceTableName ?? instanceName;
                        }

                        // The entry is named after the qualifier with the "src_" group prefix. It
                        // is explicit when a session overrides it or the Source Table Name
                        // attribute is set.
                        sourceOverrides.Add(BuildOverride(
                            qualifierName,
                            kind.Value,
                            "src_",
                            instance.ResolvedSourceTableName ?? instanceName,
                            schemaDefault,
                            resolution.Connection,
                            schemaOverridden || definedTable is not null,
                            tableVarQualifier: sharedTableName));
                        break;
                    }

                case InstanceLocationKind.Lookup:
                    {
                        // The set holds lookups whose Lookup Sql Override comes from the instance,
                        // its transformation definition or a recorded session.
                        if (sqlOverriddenInstances.Contains(instanceName))
                        {
                            break;
                        }

                        // A missing schema part falls back to "YOUR_SCHEMA" below, and the
                        // database part becomes the db default, so a null there ends up as
                        // "YOUR_DB" in BuildOverride.
                        var (declaredDatabase, declaredSchema, declaredTableName) =
                            BaseEtlElementTranslator.SplitLookupTableName(instance.ResolvedLookupTableName ?? instanceName);
                        // Lookups pass no qualifier name to the resolver.
                        var lookupResolution = resolver.ResolveAcrossSessions(sessions, [instanceName], kind.Value, null);
                        var lookupOverridden = lookupResolution.Schema is not null ||
                            lookupResolution.Table is not null;
                        // Lookups have no table attribute check, so only session overrides mark
                        // them as explicit.
                        databaseOverrideObserved |= lookupOverridden;
                        lookupOverrides.Add(BuildOverride(instanceName, kind.Value, string.Empty,
                            declaredTableName, declaredSchema ?? "YOUR_SCHEMA", lookupResolution.Connection,
                            lookupOverridden, declaredDatabase));
                        break;
                    }

                case InstanceLocationKind.Target:
                    {
                        if (sqlOverriddenInstances.Contains(instanceName))
                        {
                            break;
                        }

                        var resolution = resolver.ResolveAcrossSessions(sessions, [instanceName], kind.Value, null);
                        var schemaOverridden = resolution.Schema is not null || resolution.Table is not null;
                        databaseOverrideObserved |= schemaOverridden;

                        // A table name prefix on the target counts as a table override, just like
                        // a Target Table Name attribute.
                        var prefix = InfPcTargetLocationResolver.ResolveTableNamePrefix(instance.TableAttributes);
                        var tableAttributeOverride = ReadTableAttribute(
                            instance, "Target Table Name");
                        var tableAttributeObserved = prefix is not null || tableAttributeOverride is not null;
                        tableOverrideObserved |= tableAttributeObserved;

                        // The database and schema defaults come from the mapping together with the
                        // prefix, not from the instance's owner.
                        var (databaseDefault, schemaDefault) = InfPcTargetLocationResolver.ResolveDefaults(mapping, prefix);
                        targetOverrides.Add(BuildOverride(
                            instanceName,
                            kind.Value,
                            string.Empty,
                            instance.ResolvedTargetTableName ?? instanceName,
                            schemaDefault,
                            resolution.Connection,
                            schemaOverridden || tableAttributeObserved,
                            databaseDefault));
                        break;
                    }
            }
        }

        // The concatenation fixes output order: sources, then lookups, then targets, each in
        // mapping instance order.
        var instances = sourceOverrides.Concat(lookupOverrides).Concat(targetOverrides).ToList();

        // Metadata is only produced when an override was observed, a connection override is
        // present, or sources span more than one owner.
        var observedAny = databaseOverrideObserved || tableOverrideObserved;
        // Connection overrides come from the resolver results stored on each entry.
        var connectionObserved = instances.Any(instance => instance.HasConnectionOverride);
        // Example: one source owner, no attribute or session overrides and no connection override
        // give None. Two distinct owners alone are enough to return metadata.
        if (!observedAny && !connectionObserved && sourceOwners.Count <= 1)
        {
            return MappingLocationOverrideMetadata.None;
        }

        // The first argument marks metadata as present, and the second flags sources spread over
        // more than one owner.
        return new MappingLocationOverrideMetadata(
            true,
            sourceOwners.Count > 1,
            instances);
    }

    /// <summary>
    /// Keys are derived from the sanitized, lowercased instance name, giving
    /// "sc_override_&lt;name&gt;_db", "_schema" and "_table". Only the table key can take an extra
    /// qualifier segment.
    /// </summary>
    private static InstanceLocationOverride BuildOverride(
        string instanceName,
        InstanceLocationKind kind,
        string groupPrefix,
        string tableName,
        string schemaDefault,
        SessionConnectionOverride connection,
        bool hasExplicitOverride,
        string? databaseDefault = null,
        string? tableVarQualifier = null)
    {
        var sanitized = EtlNameUtilities.SanitizeIdentifier(instanceName, true).ToLowerInvariant();
        var groupName = groupPrefix + sanitized;
        // Targets always get an empty group name, whatever prefix the caller passed.
        if (kind == InstanceLocationKind.Target)
        {
            groupName = string.Empty;
        }

        var tableVarName = sanitized;
        if (!string.IsNullOrEmpty(tableVarQualifier))
        {
            tableVarName = sanitized + "_" + EtlNameUtilities.SanitizeIdentifier(tableVarQualifier!, true).ToLowerInvariant();
        }

        // TableDefault is sanitized but not lowercased, unlike the variable keys. DbDefault falls
        // back to "YOUR_DB" when no database default was given.
        return new InstanceLocationOverride(
            instanceName,
            kind,
            groupName,
            tableName,
            DbVarKey: "sc_override_" + sanitized + "_db",
            SchemaVarKey: "sc_override_" + sanitized + "_schema",
            TableVarKey: "sc_override_" + tableVarName + "_table",
            DbDefault: databaseDefault ?? "YOUR_DB",
            SchemaDefault: schemaDefault,
            TableDefault: EtlNameUtilities.SanitizeIdentifier(tableName, true),
            HasConnectionOverride: connection.HasOverride,
            ConnectionDisplay: connection.Display,
            HasExplicitOverride: hasExplicitOverride);
    }

    /// <summary>
    /// Source Qualifier instances that carry their own <c>Sql Query</c>, and lookup instances that
    /// carry their own <c>Lookup Sql Override</c>, either in the mapping or in a recorded session.
    /// </summary>
    private static HashSet<string> CollectSqlOverriddenInstances(
        InfPcMappingRecord mapping,
        IReadOnlyList<InfPcRecordedSession> sessions)
    {
        // Compared case-insensitively, so session names match mapping names regardless of case.
        var overridden = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        foreach (var instance in mapping.Instances)
        {
            var isLookup = string.Equals(instance.TransformationType, "Lookup Procedure", StringComparison.OrdinalIgnoreCase);
            // Only lookup procedures and Source Qualifiers with a non-empty instance name can
            // carry override SQL.
            if ((!isLookup && !string.Equals(instance.TransformationType, "Source Qualifier", StringComparison.OrdinalIgnoreCase)) ||
                string.IsNullOrEmpty(instance.InstanceName))
            {
                continue;
            }

            // The instance-level attribute wins. The transformation definition is consulted only
            // when the instance has no SQL attribute at all. An empty value still counts
            // as no SQL.
            var sqlAttribute = isLookup ? "Lookup Sql Override" : "Sql Query";
            var sql = ReadTableAttribute(instance, sqlAttribute);
            if (sql is null)
            {
                // The definition is matched by the transformation name, or by the instance name
                // when that is missing. The first case-insensitive match wins.
                var qualifierName = instance.TransformationName ?? instance.InstanceName!;
                var qualifier = mapping.Transformations.FirstOrDefault(candidate =>
                    string.Equals(candidate.Name, qualifierName, StringComparison.OrdinalIgnoreCase));
                if (qualifier is not null)
                {
                    sql = InfPcMappingSessionOverrideService.GetTableAttribute(
                        qualifier.TableAttributes, sqlAttribute);
                }
            }

            if (!string.IsNullOrEmpty(sql))
            {
                overridden.Add(instance.InstanceName!);
            }
        }

        // Recorded sessions may carry their own Sql Query on Source Qualifier instances, or their
        // own Lookup Sql Override on lookup instances.
        foreach (var session in sessions)
        {
            foreach (var recorded in session.TransformationInstances)
            {
                var recordedIsLookup = string.Equals(recorded.TransformationType, "Lookup Procedure", StringComparison.OrdinalIgnoreCase);
                // Session entries follow the same rule as mapping instances: a lookup is checked
                // for Lookup Sql Override, a Source Qualifier for Sql Query, and empty values are
                // ignored.
                if ((recordedIsLookup || string.Equals(recorded.TransformationType, "Source Qualifier", StringComparison.OrdinalIgnoreCase)) &&
                    !string.IsNullOrEmpty(recorded.SInstanceName) &&
                    !string.IsNullOrEmpty(InfPcMappingSessionOverrideService.GetAttribute(recorded.Attributes, recordedIsLookup ? "Lookup Sql Override" : "Sql Query")))
                {
                    // Session names are trimmed before they are added, while mapping instance
                    // names are added as they are.
                    overridden.Add(recorded.SInstanceName!.Trim());
                }
            }
        }

        return overridden;
    }

    /// <summary>
    /// How many source instances are backed by each source qualifier.
    /// </summary>
    private static Dictionary<string, int> CountSourcesByQualifier(InfPcMappingRecord mapping)
    {
        // Keys are qualifier names, compared case-insensitively, with the source's own name used
        // when no qualifier backs it.
        var counts = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        foreach (var instance in mapping.Instances)
        {
            var kind = Classify(instance);
            if (kind != InstanceLocationKind.Source)
            {
                continue;
            }

            var instanceName = instance.InstanceName ?? string.Empty;
            // Uses the same qualifier lookup and fallback as Apply, so the keys match the names
            // Apply looks up.
            var qualifier = FindSourceQualifier(mapping, instanceName);
            var qualifierName = qualifier?.InstanceName ?? instanceName;
            if (counts.TryGetValue(qualifierName, out var current))
            {
                counts[qualifierName] = current + 1;
            }
            else
            {
                counts[qualifierName] = 1;
            }
        }

        return counts;
    }

    private static InfPcMappingInstanceRecord? FindSourceQualifier(
        InfPcMappingRecord mapping,
        string sourceInstanceName)
    {
        // Returns the first Source Qualifier whose associated source names include the given name,
        // compared case-insensitively, or null when none does.
        return mapping.Instances.FirstOrDefault(instance =>
            string.Equals(instance.TransformationType, "Source Qualifier", StringComparison.OrdinalIgnoreCase) &&
            instance.AssociatedSourceInstanceNames.Any(name =>
                string.Equals(name, sourceInstanceName, StringComparison.OrdinalIgnoreCase)));
    }

    /// <summary>
    /// Type is checked before TransformationType, so an instance typed SOURCE or TARGET is classed
    /// that way even if it is also a lookup procedure.
    /// </summary>
    private static InstanceLocationKind? Classify(InfPcMappingInstanceRecord instance)
    {
        if (string.Equals(instance.Type, "SOURCE", StringComparison.OrdinalIgnoreCase))
        {
            return InstanceLocationKind.Source;
        }

        if (string.Equals(instance.Type, "TARGET", StringComparison.OrdinalIgnoreCase))
        {
            return InstanceLocationKind.Target;
        }

        if (string.Equals(instance.TransformationType, "Lookup Procedure", StringComparison.OrdinalIgnoreCase))
        {
            return InstanceLocationKind.Lookup;
        }

        return null;
    }

    /// <summary>
    /// Reads a table attribute of the instance.
    /// </summary>
    private static string? ReadTableAttribute(InfPcMappingInstanceRecord instance, string attributeName)
    {
        // Also used for the SQL attributes, so changing it affects which instances are excluded as
        // well as which count as overridden.
        return InfPcMappingSessionOverrideService.GetTableAttribute(instance.TableAttributes, attributeName);
    }
}
