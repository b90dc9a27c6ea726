/*
 * Works out the schema, table and connection for a mapping instance from session data, using the
 * reader for attribute lookups and the connection resolver for connection overrides. One entry
 * point merges several recorded sessions; the other resolves a single session and falls back to
 * mapping attributes and the instance's schema default. Attribute names depend on the instance
 * kind, so Lookup instances have no schema attribute and take their table only from a session
 * attribute.
 */
using Snowflake.SnowConvert.InfPc.AST;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

[Export(typeof(IInfPcSessionLocationOverrideResolver))]
public sealed class InfPcSessionLocationOverrideResolver : IInfPcSessionLocationOverrideResolver
{
    private readonly IInfPcSessionLocationOverrideReader reader;
    private readonly IInfPcSessionConnectionOverrideResolver connectionResolver;

    [ImportingConstructor]
    public InfPcSessionLocationOverrideResolver(
        IInfPcSessionLocationOverrideReader reader,
        IInfPcSessionConnectionOverrideResolver connectionResolver)
    {
        this.reader = reader;
        this.connectionResolver = connectionResolver;
    }

    public SessionLocationResolution ResolveAcrossSessions(
        IReadOnlyList<InfPcRecordedSession> sessions,
        IReadOnlyList<string> instanceNames,
        InstanceLocationKind kind,
        string? connectionInstanceName = null)
    {
        var schemaAttribute = SchemaAttributeFor(kind);
        var tableAttribute = TableAttributeFor(kind);
        // Schema, table and connection are each filled by the first session that supplies them and
        // are not read again afterwards, so earlier sessions in the list win.
        string? schema = null;
        string? table = null;
        var connection = SessionConnectionOverride.None;

        foreach (var session in sessions)
        {
            if (schema is null && schemaAttribute is not null)
            {
                schema = reader.ReadSessionAttribute(session, instanceNames, schemaAttribute);
            }

            if (table is null && tableAttribute is not null)
            {
                table = reader.ReadSessionAttribute(session, instanceNames, tableAttribute);
            }

            if (!connection.HasOverride)
            {
                // Without an explicit connectionInstanceName the first instance name is used, so
                // instanceNames must then be non-empty.
                var connectionInstance = connectionInstanceName ?? instanceNames[0];
                connection = connectionResolver.Resolve(session, connectionInstance, kind);
            }
        }

        return new SessionLocationResolution(schema, table, connection);
    }

    public SessionLocationResolution ResolveCurrentSession(InfPcSession session, InfPcMappingRecord mapping, InstanceLocationOverride instance)
    {
        var instanceNames = reader.ResolveSessionInstanceNames(mapping, instance);
        var schemaAttribute = SchemaAttributeFor(instance.Kind);
        var tableAttribute = TableAttributeFor(instance.Kind);

        string? schema = null;
        if (schemaAttribute is not null)
        {
            schema = reader.ReadSessionAttribute(session, instanceNames, schemaAttribute);
        }

        string? table = null;
        if (tableAttribute is not null)
        {
            table = reader.ReadSessionAttribute(session, instanceNames, tableAttribute);
        }

        // A Target instance with no session prefix tries the mapping's own Table Name Prefix
        // attribute next.
        if (schema is null && instance.Kind == InstanceLocationKind.Target)
        {
            schema = reader.ReadMappingAttribute(mapping, instanceNames, "Table Name Prefix");
        }

        // The instance's schema default is the last resort. It is not used when the instance has a
        // connection override, or when the default is the literal YOUR_SCHEMA. For example, a
        // Source instance with default SALES and no Owner Name in the session yields SALES.
        if (schema is null && !instance.HasConnectionOverride
            && !string.Equals(instance.SchemaDefault, "YOUR_SCHEMA", System.StringComparison.Ordinal))
        {
            schema = instance.SchemaDefault;
        }

        // Only Source and Target instances have a mapping-level table fallback, so a Lookup table
        // stays null unless the session names one.
        if (table is null)
        {
            var tableFieldName = instance.Kind switch
            {
                InstanceLocationKind.Source => "Source Table Name",
                InstanceLocationKind.Target => "Target Table Name",
                _ => null
            };
            if (tableFieldName is not null)
            {
                table = reader.ReadMappingAttribute(mapping, instanceNames, tableFieldName);
            }
        }

        // Connection overrides are not resolved on this path; the result always carries
        // SessionConnectionOverride.None.
        return new SessionLocationResolution(schema, table, SessionConnectionOverride.None);
    }

    private static string? SchemaAttributeFor(InstanceLocationKind kind)
    {
        return kind switch
        {
            InstanceLocationKind.Source => "Owner Name",
            InstanceLocationKind.Target => "Table Name Prefix",
            _ => null,
        };
    }

    private static string? TableAttributeFor(InstanceLocationKind kind)
    {
        return kind switch
        {
            InstanceLocationKind.Source => "Source Table Name",
            InstanceLocationKind.Target => "Target Table Name",
            InstanceLocationKind.Lookup => "Lookup table name",
            _ => null,
        };
    }
}
