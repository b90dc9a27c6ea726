using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

/// <summary>
/// Resolves an INFAPC target table's raw names, mapping-level overrides,
/// connection-mapping lookups and parameter-file defaults.
/// </summary>
public static class InfPcTargetLocationResolver
{
    /// <summary>
    /// Resolves a target table's optional table-name / table-prefix override
    /// (<c>Table Name Prefix</c>/<c>Target Table Name</c>). Returns
    /// <c>null</c> when no table attributes or no effective table name remain.
    /// </summary>
    internal static TargetTableOverride ResolveTableNameOverride(Sequence<InfPcNameValuePair>? tableAttributes)
    {
        if (tableAttributes is null)
        {
            return null;
        }

        var tableName = InfPcMappingSessionOverrideService.GetTableAttribute(tableAttributes, "Target Table Name");
        // A blank "Target Table Name" means no override even if a prefix is present. The prefix
        // alone never creates an override.
        if (string.IsNullOrWhiteSpace(tableName))
        {
            return null;
        }

        var prefix = TrimmedOrNull(InfPcMappingSessionOverrideService.GetTableAttribute(tableAttributes, "Table Name Prefix"));
        return new TargetTableOverride(tableName.Trim(), prefix);
    }

    /// <summary>
    /// Resolves an instance's "Table Name Prefix" attribute. Returns
    /// <c>null</c> when absent or blank.
    /// </summary>
    internal static string? ResolveTableNamePrefix(Sequence<InfPcNameValuePair>? tableAttributes)
    {
        if (tableAttributes is null)
        {
            return null;
        }

        return TrimmedOrNull(
            InfPcMappingSessionOverrideService.GetTableAttribute(tableAttributes, "Table Name Prefix"));
    }

    /// <summary>
    /// Resolves an instance's "Table Name Prefix" from the table attribute rows.
    /// </summary>
    internal static string? ResolveTableNamePrefix(IReadOnlyDictionary<string, string>? tableAttributes)
    {
        return TrimmedOrNull(
            InfPcMappingSessionOverrideService.GetTableAttribute(tableAttributes, "Table Name Prefix"));
    }

    /// <summary>
    /// Resolves the effective writer schema prefix: the driving sessions'
    /// target schema prefix first, then the mapping instance's prefix.
    /// </summary>
    internal static string? ResolveEffectiveSchemaPrefix(
        IEnumerable<InfPcRecordedSession>? drivingSessions,
        string? targetInstanceName,
        Sequence<InfPcNameValuePair>? mappingInstanceTableAttributes)
    {
        // A session prefix is consulted only when an instance name is known. A non-null session
        // prefix takes precedence even over a non-blank instance prefix.
        if (drivingSessions is not null && targetInstanceName is { Length: > 0 } instanceName)
        {
            var sessionPrefix =
                InfPcSessionOverrideLineage.ResolveSessionTargetSchemaPrefix(drivingSessions, instanceName);
            if (sessionPrefix is not null)
            {
                return sessionPrefix;
            }
        }

        return ResolveTableNamePrefix(mappingInstanceTableAttributes);
    }

    /// <summary>
    /// Resolves the effective schema-qualified write relation for a target:
    /// <list type="number">
    ///   <item><description>the instance's "Target Table Name" override, quoted;</description></item>
    ///   <item><description>the driving sessions' target schema prefix;</description></item>
    ///   <item><description>the mapping instance's "Table Name Prefix".</description></item>
    /// </list>
    /// Returns <c>null</c> if no schema can be resolved.
    /// </summary>
    internal static string? ResolveQualifiedWriteName(
        IEnumerable<InfPcRecordedSession>? drivingSessions,
        string? targetInstanceName,
        Sequence<InfPcNameValuePair>? mappingInstanceTableAttributes,
        string designTimeTableName)
    {
        // A "Target Table Name" override wins outright and is returned already quoted. The
        // design-time table name and any session prefix are then ignored.
        var sessionWideName = ResolveQuotedTableNameOverride(mappingInstanceTableAttributes);
        if (sessionWideName is not null)
        {
            return sessionWideName;
        }

        var prefix = InfPcNameUtilities.SplitTargetSchemaPrefix(
            ResolveEffectiveSchemaPrefix(drivingSessions, targetInstanceName, mappingInstanceTableAttributes));

        // A prefix that splits into no schema (for example only a mapping variable) yields null
        // rather than a name with only a database and table.
        return prefix.Schema is null
            ? null
            : EtlIdentifierQuoting.ComposeFullName(prefix.Database, prefix.Schema, designTimeTableName);
    }

    /// <summary>
    /// Resolves the connection mapping for a target: first by the connection
    /// named by a writer extension whose <c>S_INSTANCE_NAME</c> matches the
    /// target instance, then by the instance's DBD name.
    /// </summary>
    internal static (string Database, string Schema)? ResolveConnectionMapping(
        IReadOnlyDictionary<string, (string Database, string Schema)>? connectionMappings,
        IEnumerable<InfPcRecordedSession>? drivingSessions,
        string? targetInstanceName,
        string? instanceDbdName)
    {
        if (connectionMappings is null || connectionMappings.Count == 0)
        {
            return null;
        }

        var writerConnectionName = ResolveWriterConnectionName(drivingSessions, targetInstanceName);
        // The writer extension's connection is tried before the DBD name, so a session-level
        // connection choice overrides the design-time DBD mapping.
        if (writerConnectionName is not null && connectionMappings.TryGetValue(writerConnectionName, out var fromWriter))
        {
            return fromWriter;
        }

        // The DBD name is trimmed for lookup. Whether the lookup ignores case depends on the
        // comparer the dictionary was built with.
        var dbdKey = TrimmedOrNull(instanceDbdName);
        if (dbdKey is not null && connectionMappings.TryGetValue(dbdKey, out var fromDbd))
        {
            return fromDbd;
        }

        return null;
    }

    internal static string? ResolveMappedWriteName(
        IReadOnlyDictionary<string, (string Database, string Schema)>? connectionMappings,
        IEnumerable<InfPcRecordedSession>? drivingSessions,
        string? targetInstanceName,
        string? instanceDbdName,
        string designTimeTableName)
    {
        return ResolveConnectionMapping(
                connectionMappings,
                drivingSessions,
                targetInstanceName,
                instanceDbdName) is var (database, schema)
            ? EtlIdentifierQuoting.ComposeFullName(database, schema, designTimeTableName)
            : null;
    }

    private const string WriterType = "WRITER";

    /// <summary>
    /// Resolves the connection name that the sessions' <c>WRITER</c>
    /// extensions declare for this target instance. Returns <c>null</c> when
    /// none or more than one distinct name is declared.
    /// </summary>
    private static string? ResolveWriterConnectionName(
        IEnumerable<InfPcRecordedSession>? drivingSessions,
        string? targetInstanceName)
    {
        if (drivingSessions is null || string.IsNullOrWhiteSpace(targetInstanceName))
        {
            return null;
        }

        var instanceName = targetInstanceName.Trim();
        var recentNames = drivingSessions
            .SelectMany(session => session.Extensions)
            .Where(extension =>
                string.Equals(extension.Type?.Trim(), WriterType, StringComparison.OrdinalIgnoreCase) &&
                string.Equals(extension.SInstanceName?.Trim(), instanceName, StringComparison.OrdinalIgnoreCase) &&
                !string.IsNullOrWhiteSpace(extension.ConnectionName))
            .Select(extension => extension.ConnectionName.Trim())
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .Take(2)
            .ToList();

        // Two or more distinct writer connection names are ambiguous, so neither wins. Take(2)
        // stops the scan as soon as a second name proves the ambiguity.
        return recentNames.Count == 1 ? recentNames[0] : null;
    }

    internal static string? ResolveQuotedTableNameOverride(Sequence<InfPcNameValuePair>? tableAttributes)
    {
        var targetOverride = ResolveTableNameOverride(tableAttributes);
        if (targetOverride is null)
        {
            return null;
        }

        // TargetTableOverride is built from the table name and the trimmed prefix, so its Schema
        // holds the "Table Name Prefix" value. Without a prefix only the quoted table name is
        // returned, with no schema qualifier.
        return targetOverride.Schema is null
            ? EtlIdentifierQuoting.Quote(targetOverride.Table)
            : EtlIdentifierQuoting.Quote(targetOverride.Schema) + "." + EtlIdentifierQuoting.Quote(targetOverride.Table);
    }

    /// <summary>
    /// Resolves the database and schema defaults from a mapping definition
    /// schema: a literal schema is used as is; a mapping variable resolves
    /// through its user-defined, non-expression <c>DEFAULT_VALUE</c>.
    /// Otherwise the <c>YOUR_SCHEMA</c> placeholder is returned.
    /// </summary>
    internal static (string? Database, string Schema) ResolveDefaults(
        InfPcMappingRecord mapping,
        string? mappingDefinitionSchema)
    {
        var schemaQualifier = InfPcNameUtilities.SplitTargetSchemaPrefix(mappingDefinitionSchema);
        var literalSchema = schemaQualifier.Schema;
        if (literalSchema is not null)
        {
            return (schemaQualifier.Database, literalSchema);
        }

        var variableName = schemaQualifier.MappingVariableName;
        if (variableName is null)
        {
            return (null, "YOUR_SCHEMA");
        }

        // Variable names are compared after stripping their prefix, ignoring case. A null name is
        // compared as empty, and only the first match is used.
        var variable = mapping.MappingVariables.FirstOrDefault(variable =>
            string.Equals(
                InfPcNameUtilities.StripVariablePrefix(variable.Name ?? string.Empty),
                variableName,
                StringComparison.OrdinalIgnoreCase));

        // A variable that is not user-defined, is an expression variable, or has no default falls
        // back to the placeholder, because no literal default can be taken from it.
        if (variable is null ||
            string.Equals(variable.UserDefined, "NO", StringComparison.OrdinalIgnoreCase) ||
            string.Equals(variable.IsExpressionVariable, "YES", StringComparison.OrdinalIgnoreCase) ||
            string.IsNullOrWhiteSpace(variable.DefaultValue))
        {
            return (null, "YOUR_SCHEMA");
        }

        var defaultQualifier = InfPcNameUtilities.SplitTargetSchemaPrefix(variable.DefaultValue);
        var defaultSchema = defaultQualifier.Schema;
        // A default that itself splits into no literal schema, such as one naming another
        // variable, is not followed further. It also yields the placeholder.
        return defaultSchema is null
            ? (null, "YOUR_SCHEMA")
            : (defaultQualifier.Database, defaultSchema);
    }

    private static string? TrimmedOrNull(string? value)
    {
        return string.IsNullOrWhiteSpace(value) ? null : value.Trim();
    }
}
