/*
 * Builds a TargetTransformation model from an Informatica "Target Definition" instance.
 * CreateAndConfigure first applies the shared default properties and looks up the target
 * definition. When a definition is found, it splits the fields into connected input columns and
 * unconnected columns, keeping declaration order in OrderedTargetColumns. It then sets the table
 * name, table attributes, the connection-mapped database and schema, and the table defaults.
 * Whether or not a definition exists, it then adds session data from the mapping's driving
 * sessions: pre/post SQL overrides, the truncate flag, override lineage edges and a qualified
 * write-target name. Instance table attributes take precedence over the definition's when present.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.InfPc.AST;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using static Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel.InformaticaProjectionHelper;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

[Export(typeof(ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>))]
[ExportMetadata("SupportsSnowflakeScripting", true)]
public class TargetTransformationConfigurator
    : BaseInformaticaPowerCenterConfigurator,
        ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>
{
    /// <summary>
    /// Creates a lookup service for each projection context so target definitions and connected
    /// fields resolve against that context.
    /// </summary>
    private readonly IPowrmartLookupServiceFactory powrmartLookupServiceFactory;

    /// <summary>
    /// <c>*.connection.yaml</c> <c>mappings</c> keyed by RepoDataProfiler <c>connection_name</c>.
    /// </summary>
    private readonly IReadOnlyDictionary<string, (string Database, string Schema)> connectionMappings;

    /// <summary>
    /// Applies table-level defaults as the final step of configuring a found target definition.
    /// </summary>
    private readonly IInfPcTargetTableDefaultBinder tableDefaultBinder;

    [ImportingConstructor]
    public TargetTransformationConfigurator(
        IPowrmartLookupServiceFactory powrmartLookupServiceFactory,
        IInfPcConnectionMappingsLoader connectionMappingsLoader,
        IInfPcTargetTableDefaultBinder tableDefaultBinder
    )
    {
        this.powrmartLookupServiceFactory = powrmartLookupServiceFactory;
        // The loader's mappings are read once here and reused for every instance this configurator
        // handles.
        connectionMappings = connectionMappingsLoader.Result.Mappings;
        this.tableDefaultBinder = tableDefaultBinder;
    }

    /// <summary>
    /// Determines if the given instance is an "Target Definition" transformation.
    /// </summary>
    public bool IsApplicable(
        InfPcInstanceElement instance,
        InformaticaProjectionContext context
    )
    {
        // The comparison is exact and case-sensitive, and a missing transformation type makes the
        // instance not applicable.
        return instance.TransformationType.Value?.Value.AsString() == "Target Definition";
    }

    /// <summary>
    /// The registry tries this kind only after every conditional configurator has declined.
    /// </summary>
    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

    /// <summary>
    /// Creates and configures a TargetTransformation model from an InfPcInstanceElement.
    /// </summary>
    public Transformation CreateAndConfigure(
        InfPcInstanceElement instance,
        InformaticaProjectionContext projectionContext
    )
    {
        var targetTransformation = new TargetTransformation();

        // Default properties are set before any target-specific data, so the steps below can
        // overwrite them.
        SetupDefaultProperties(instance, targetTransformation, projectionContext);

        IPowrmartLookupService lookupService = powrmartLookupServiceFactory.Create(
            projectionContext
        );
        // This alias refers to the same object, so returning targetTransformation returns
        // everything configured through it.
        TargetTransformation configuredTransformation = targetTransformation;

        // When no definition is found, columns, table name and connection stay unset, but the
        // session overrides below still run.
        InfPcTarget? targetDefinition = lookupService.GetTargetDefinition(instance);

        if (targetDefinition is not null)
        {
            var connectedFieldNames = ConnectedFieldsHelper.GetConnectedFieldNames(
                lookupService,
                instance
            );

            var connectedColumns = new List<Column>();

            // A fresh empty list guarantees that InputColumns holds only the connected fields
            // added in this loop.
            configuredTransformation.InputColumns = [];

            foreach (InfPcTargetField targetField in targetDefinition.TargetFields)
            {
                var fieldName = targetField.Name.Value.AsString()!;

                // An empty connected-name set counts every field as connected. For example, an
                // instance with no links yields all fields as input columns and no unconnected
                // ones.
                bool isConnected =
                    connectedFieldNames.Count == 0 || connectedFieldNames.Contains(fieldName);

                if (!isConnected)
                {
                    // Unconnected columns carry only the helper-parsed precision and scale, and no
                    // declared values.
                    var unconnectedColumn = new Column
                    {
                        Name = fieldName,
                        DataType = targetField.DataType.Value.AsString() ?? DefaultDataType,
                        Precision = ParseIntOrZero(targetField.Precision.Value.AsString()),
                        Scale = ParseIntOrZero(targetField.Scale.Value?.Value.AsString()),
                        IsNullable = InfPcTranslationHelpers.IsFieldNullable(targetField),
                    };
                    // These fields go into both lists, so OrderedTargetColumns keeps the
                    // definition's full field order across connected and unconnected columns.
                    configuredTransformation.UnconnectedColumns.Add(unconnectedColumn);
                    configuredTransformation.OrderedTargetColumns.Add(unconnectedColumn);
                    continue;
                }

                // The declared values stay null when the text is not an integer. This lets later
                // code tell a value that was never given from one that was given, while Precision
                // and Scale use the helper's parsed values.
                int? declaredPrecision = null;
                int parsedPrecision;
                if (int.TryParse(targetField.Precision.Value.AsString(), out parsedPrecision))
                {
                    declaredPrecision = parsedPrecision;
                }
                int? declaredScale = null;
                int parsedScale;
                if (int.TryParse(targetField.Scale.Value?.Value.AsString(), out parsedScale))
                {
                    declaredScale = parsedScale;
                }

                var column = new Column
                {
                    Name = fieldName,
                    DataType = targetField.DataType.Value.AsString() ?? DefaultDataType,
                    Precision = ParseIntOrZero(targetField.Precision.Value.AsString()),
                    Scale = ParseIntOrZero(targetField.Scale.Value?.Value.AsString()),
                    DeclaredPrecision = declaredPrecision,
                    DeclaredScale = declaredScale,
                    IsNullable = InfPcTranslationHelpers.IsFieldNullable(targetField),
                };

                connectedColumns.Add(column);
                configuredTransformation.InputColumns.Add(column);
                configuredTransformation.OrderedTargetColumns.Add(column);
            }

            // Columns holds only the connected fields. Unconnected fields are reachable only
            // through UnconnectedColumns and OrderedTargetColumns.
            configuredTransformation.Columns = connectedColumns;
            configuredTransformation.TableName = targetDefinition.Name.Value.AsString()!;
            // This call must come after TableName is set, because the prefix fallback inside it
            // composes the full write name from TableName.
            ConfigureTableAttributes(instance, targetDefinition, configuredTransformation);

            configuredTransformation.ConnectionName = instance.DbdName.Value?.Value.AsString();
            string? dbdConnectionName = configuredTransformation.ConnectionName;
            // Database and SchemaName change only when the resolver returns a mapping. Otherwise
            // they keep the values set earlier.
            if (
                InfPcTargetLocationResolver.ResolveConnectionMapping(
                    connectionMappings,
                    DrivingSessionsFor(projectionContext),
                    instance.Name.Value?.AsString(),
                    dbdConnectionName
                ) is { } resolvedTargetConnection
            )
            {
                configuredTransformation.Database = resolvedTargetConnection.Database;
                configuredTransformation.SchemaName = resolvedTargetConnection.Schema;
            }

            // Table defaults are bound after the connection resolution, so the binder sees the
            // resolved database and schema.
            tableDefaultBinder.BindTableDefaults(
                configuredTransformation,
                instance,
                projectionContext
            );
        }

        // Order matters here. ConfigureTargetWriteLineageName runs last, so a qualified name it
        // resolves replaces the InstanceWriteTargetOverride set from table attributes.
        ConfigureSessionOverrides(instance, configuredTransformation, projectionContext);
        ConfigureSessionTargetOverrides(instance, configuredTransformation, projectionContext);
        ConfigureTargetWriteLineageName(instance, configuredTransformation, projectionContext);

        return targetTransformation;
    }

    private static IEnumerable<Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services.InfPcRecordedSession>?
        DrivingSessionsFor(InformaticaProjectionContext projectionContext)
    {
        // A missing, empty or whitespace-only mapping name gives null sessions instead of a
        // lookup.
        var mappingName = projectionContext.PipelineContainer.GetName()?.Trim();
        return string.IsNullOrEmpty(mappingName)
            ? null
            : projectionContext.GetDrivingSessions(mappingName);
    }

    private static void ConfigureTargetWriteLineageName(
        InfPcInstanceElement instance,
        TargetTransformation targetTransformation,
        InformaticaProjectionContext projectionContext
    )
    {
        var instanceName = instance.Name.Value?.AsString()?.Trim();
        var mappingName = projectionContext.PipelineContainer.GetName()?.Trim();
        // Both names are required to identify the instance inside a session. Without them the
        // write-target override is left as it is.
        if (string.IsNullOrEmpty(instanceName) || string.IsNullOrEmpty(mappingName))
        {
            return;
        }

        var qualified = InfPcMappingSessionOverrideService.ResolveQualifiedTargetWriteName(
            projectionContext.GetDrivingSessions(mappingName),
            instanceName,
            instance.TableAttributes,
            targetTransformation.TableName
        );
        // A null result keeps the override that came from table attributes or the prefix fallback.
        if (qualified is not null)
        {
            targetTransformation.InfPcSession().InstanceWriteTargetOverride = qualified;
        }
    }

    private static void ConfigureSessionTargetOverrides(
        InfPcInstanceElement instance,
        TargetTransformation targetTransformation,
        InformaticaProjectionContext projectionContext
    )
    {
        var instanceName = instance.Name.Value?.AsString()?.Trim();
        var mappingName = projectionContext.PipelineContainer.GetName()?.Trim();
        if (string.IsNullOrEmpty(instanceName) || string.IsNullOrEmpty(mappingName))
        {
            return;
        }

        // An unnamed folder falls back to an empty string rather than null.
        string folderName =
            projectionContext.Folder.Name?.SanitizeElementName() ?? string.Empty;
        // AddRange appends, so edges accumulate in SessionOverrideEdges rather than replacing
        // earlier ones.
        targetTransformation.InfPcSession().SessionOverrideEdges.AddRange(
            Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.InfPcSessionOverrideLineage
                .EnumerateTargetOverrideEdges(
                    projectionContext.GetDrivingSessions(mappingName),
                    folderName,
                    instanceName
                )
        );
    }

    /// <inheritdoc />
    public bool IsApplicable(Transformation transformation)
    {
        // This overload matches finished models by type, independently of the instance-based check
        // above.
        return transformation is TargetTransformation;
    }

    /// <summary>
    /// Attribute names here are compared case-insensitively. A later matching attribute overwrites
    /// an earlier one, and a missing value becomes an empty string rather than null.
    /// </summary>
    public static void ConfigureWriteOverrides(
        InfPcInstanceElement instance,
        InfPcTarget targetDef,
        TargetTransformation targetTransformation
    )
    {
        var attributes = ResolveTableAttributes(instance, targetDef);
        if (attributes is null)
        {
            return;
        }

        foreach (var attr in attributes)
        {
            var attrName = attr.Name.Value?.AsString();
            if ("Update Override".Equals(attrName, StringComparison.OrdinalIgnoreCase))
            {
                targetTransformation.UpdateOverride = attr.Value.Value?.AsString() ?? string.Empty;
            }
            else if ("Insert SQL".Equals(attrName, StringComparison.OrdinalIgnoreCase))
            {
                targetTransformation.InsertSql = attr.Value.Value?.AsString() ?? string.Empty;
            }
        }
    }

    private static IEnumerable<InfPcNameValuePair>? ResolveTableAttributes(
        InfPcInstanceElement instance,
        InfPcTarget targetDef
    )
    {
        // The instance's attributes win only when non-null and non-empty. Otherwise the
        // definition's attributes are used, and those may be null.
        return instance.TableAttributes?.Any() == true
            ? instance.TableAttributes
            : targetDef.TableAttributes;
    }

    private static void ConfigureTableAttributes(
        InfPcInstanceElement instance,
        InfPcTarget targetDef,
        TargetTransformation targetTransformation
    )
    {
        var attributes = ResolveTableAttributes(instance, targetDef);
        if (attributes is null)
        {
            return;
        }

        // If an attribute name repeats, its last occurrence wins. Keys are compared case-sensitively, so
        // "Pre SQL" must match exactly, unlike the write overrides.
        var attributeDict = attributes
            .Where(attr => attr.Name.Value?.AsString() is not null)
            .GroupBy(attr => attr.Name.Value.AsString() ?? string.Empty)
            .ToDictionary(
                group => group.Key,
                group => group.Last().Value.Value?.AsString() ?? string.Empty
            );

        // GetValueOrDefault returns null for an absent key, so PreSql and PostSql are null when
        // missing and an empty string when present without a value.
        targetTransformation.PreSql = attributeDict.GetValueOrDefault("Pre SQL");
        targetTransformation.PostSql = attributeDict.GetValueOrDefault("Post SQL");

        ConfigureWriteOverrides(instance, targetDef, targetTransformation);

        // Schema and table overrides come only from the instance's own attributes, never from the
        // definition's.
        var instanceSchemaTableOverride =
            InfPcMappingSessionOverrideService.ResolveTargetTableNameOverride(
                instance.TableAttributes
            );
        targetTransformation.InfPcSession().InstanceWriteTargetOverride =
            ResolveInstanceWriteTargetOverride(instance.TableAttributes);
        targetTransformation.InfPcSession().InstanceWriteTargetOverrideTable =
            instanceSchemaTableOverride?.Table;
        targetTransformation.InfPcSession().InstanceWriteTargetOverrideSchema =
            instanceSchemaTableOverride?.Schema;

        targetTransformation.InfPcSession().TableNamePrefix =
            InfPcMappingSessionOverrideService.ResolveTargetTableNamePrefix(instance.TableAttributes);

        // The prefix is used only when no explicit schema or table override exists. If the prefix
        // yields a schema, the override becomes the database, schema and TableName joined,
        // replacing the quoted override set above.
        if (instanceSchemaTableOverride is null)
        {
            var prefixParts = InfPcNameUtilities.SplitTargetSchemaPrefix(
                targetTransformation.InfPcSession().TableNamePrefix
            );
            if (prefixParts.Schema is not null)
            {
                targetTransformation.InfPcSession().InstanceWriteTargetOverrideSchema =
                    prefixParts.Schema;
                targetTransformation.InfPcSession().InstanceWriteTargetOverride =
                    Snowflake.SnowConvert.EtlToDbt.Utils.EtlIdentifierQuoting.ComposeFullName(
                        prefixParts.Database,
                        prefixParts.Schema,
                        targetTransformation.TableName);
            }
        }
    }

    private static string? ResolveInstanceWriteTargetOverride(
        Zenletia.Common.AST.Sequence<InfPcNameValuePair> tableAttributes
    )
    {
        return InfPcMappingSessionOverrideService.ResolveQuotedTargetTableNameOverride(
            tableAttributes
        );
    }

    private static void ConfigureSessionOverrides(
        InfPcInstanceElement instance,
        TargetTransformation targetTransformation,
        InformaticaProjectionContext projectionContext
    )
    {
        var instanceName = instance.Name.Value?.AsString()?.Trim();
        var mappingName = projectionContext.PipelineContainer.GetName()?.Trim();

        // With no instance or mapping name, no session can be matched, so NeedsDynamicBinding and
        // TruncateTarget keep their earlier values.
        if (string.IsNullOrEmpty(instanceName) || string.IsNullOrEmpty(mappingName))
        {
            return;
        }

        var sessions = GetSessionsForMapping(projectionContext, mappingName);

        // Sessions are checked in order, and the first one that supplies SQL overrides or a
        // truncate flag ends the search.
        foreach (var session in sessions)
        {
            if (
                TryGetTargetSqlOverrides(
                    session,
                    instanceName,
                    out var preSql,
                    out var postSql
                )
            )
            {
                // A SQL override found in a session marks the target for dynamic binding and
                // records which session, workflow and folder it came from.
                targetTransformation.InfPcSession().NeedsDynamicBinding = true;
                targetTransformation.InfPcSession().SessionName = session.SessionName?.Trim();
                targetTransformation.InfPcSession().WorkflowName = session.WorkflowName?.Trim();
                targetTransformation.InfPcSession().FolderName = projectionContext.Folder.Name?.SanitizeElementName();

                // Only non-empty values overwrite the session SQL, so an empty pre or post value
                // leaves the earlier value in place.
                if (!string.IsNullOrEmpty(preSql))
                {
                    targetTransformation.InfPcSession().SessionPreSql = preSql;
                }

                if (!string.IsNullOrEmpty(postSql))
                {
                    targetTransformation.InfPcSession().SessionPostSql = postSql;
                }
            }

            // Truncation is checked on its own, so a session can set TruncateTarget without
            // supplying any SQL overrides.
            if (HasWriterTruncateInsert(session, instanceName))
            {
                targetTransformation.TruncateTarget = true;
            }

            // If an earlier session's results were already set, the first pass returns at once. No
            // later session is ever consulted after a match.
            if (
                targetTransformation.InfPcSession().NeedsDynamicBinding
                || targetTransformation.TruncateTarget
            )
            {
                return; // Found the relevant session
            }
        }
    }

    private static bool HasWriterTruncateInsert(
        InfPcRecordedSession session,
        string instanceName
    )
    {
        foreach (var extension in session.Extensions)
        {
            // Names are trimmed and compared case-insensitively. Any single matching extension
            // with TruncateTarget set is enough.
            if (
                !string.Equals(
                    extension.SInstanceName?.Trim(),
                    instanceName,
                    StringComparison.OrdinalIgnoreCase
                )
            )
            {
                continue;
            }

            if (extension.TruncateTarget)
            {
                return true;
            }
        }

        return false;
    }

    private static IEnumerable<InfPcRecordedSession> GetSessionsForMapping(
        InformaticaProjectionContext projectionContext,
        string mappingName
    )
    {
        return projectionContext.GetDrivingSessions(mappingName);
    }

    private static bool TryGetTargetSqlOverrides(
        InfPcRecordedSession session,
        string instanceName,
        out string? preSql,
        out string? postSql
    )
    {
        // Both outputs are null on the false path, so callers never see stale values.
        preSql = postSql = null;

        // The transformation type must match exactly, case included, while the instance name match
        // ignores case and surrounding spaces.
        var targetInstances = session.TransformationInstances.Where(si =>
            string.Equals(si.TransformationType, "Target Definition")
            && string.Equals(si.SInstanceName?.Trim(), instanceName, StringComparison.OrdinalIgnoreCase)
        );

        foreach (var instance in targetInstances)
        {
            var attrs = instance.Attributes;
            // Missing keys yield an empty string rather than null.
            var capturedPre = attrs.GetValueOrDefault("Pre SQL", string.Empty);
            var capturedPost = attrs.GetValueOrDefault("Post SQL", string.Empty);

            // The first instance with either value non-empty returns both values, so one of them
            // may still be an empty string.
            if (!string.IsNullOrEmpty(capturedPre) || !string.IsNullOrEmpty(capturedPost))
            {
                preSql = capturedPre;
                postSql = capturedPost;
                return true;
            }
        }

        return false;
    }
}
