/*
 * Turns PowerCenter source and target metadata into quoted, dot-separated table names for
 * generated SQL. Source names combine optional database, owner and table parts, with overrides or
 * connection mappings replacing parts where given. Target write names try session overrides, then
 * connection mappings, then the design-time name.
 */
using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter;

public static class InfPcEmbeddedSqlNameResolver
{
    public static string? ComposeSourceOverrideFullName(
        InfPcSourceElement sourceDefinition,
        string? ownerOverride,
        string? tableOverride)
    {
        var sourceName = sourceDefinition.Name.Value.AsString();
        // A non-blank table override replaces the design name and is trimmed, while the design
        // name itself is not trimmed; null comes back only when both are blank.
        if (!string.IsNullOrWhiteSpace(tableOverride))
        {
            sourceName = tableOverride!.Trim();
        }

        if (string.IsNullOrWhiteSpace(sourceName)) return null;

        var ownerName = sourceDefinition.OwnerName.Value?.Value.AsString();
        if (!string.IsNullOrWhiteSpace(ownerOverride))
        {
            ownerName = ownerOverride!.Trim();
        }

        // Example: owner "dbo", ownerOverride " sales ", table "ORDERS" gives Quote("sales") + "."
        // + Quote("ORDERS"); a blank owner with no override yields just the quoted table.
        if (string.IsNullOrWhiteSpace(ownerName))
        {
            return EtlIdentifierQuoting.Quote(sourceName);
        }

        return EtlIdentifierQuoting.Quote(ownerName!) + "." + EtlIdentifierQuoting.Quote(sourceName);
    }

    public static string? ComposeSourceFullName(
        InfPcSourceElement source,
        IReadOnlyDictionary<string, (string DatabaseName, string SchemaName)>? connectionMappings = null)
    {
        var name = source.Name.Value.AsString();
        if (string.IsNullOrWhiteSpace(name)) return null;

        // Parts are added in the order database, owner, table, skipping blank ones, so the result
        // has one to three segments.
        var parts = new List<string>(3);
        var dbdName = source.DbdName.Value?.Value.AsString();
        if (!string.IsNullOrWhiteSpace(dbdName))
        {
            var resolvedDatabase = dbdName!;
            // Only DatabaseName from the mapping is used, and a blank mapped name keeps the
            // original DbdName. Example: DbdName "SRC" mapped to ("ANALYTICS", ...), owner "dbo",
            // name "ORDERS" gives the quoted parts ANALYTICS, dbo and ORDERS joined by dots.
            if (connectionMappings != null
                && connectionMappings.TryGetValue(dbdName!, out var mapping)
                && !string.IsNullOrWhiteSpace(mapping.DatabaseName))
            {
                resolvedDatabase = mapping.DatabaseName;
            }

            parts.Add(EtlIdentifierQuoting.Quote(resolvedDatabase));
        }

        var ownerName = source.OwnerName.Value?.Value.AsString();
        if (!string.IsNullOrWhiteSpace(ownerName))
        {
            parts.Add(EtlIdentifierQuoting.Quote(ownerName!));
        }

        parts.Add(EtlIdentifierQuoting.Quote(name));
        return string.Join('.', parts);
    }

    /// <summary>
    /// Resolves the physical name a target instance writes to. First consults
    /// any session-level target overrides, then the connection mappings; falls
    /// back to the design-time name. Returns <c>null</c> when none of these
    /// produces a non-empty name.
    /// </summary>
    public static string? ResolveTargetWriteName(
        InfPcInstanceElement targetInstance,
        string? designTimeName,
        IEnumerable<InfPcRecordedSession> drivingSessions,
        string instanceName,
        IReadOnlyDictionary<string, (string DatabaseName, string SchemaName)>? connectionMappings = null)
    {
        // The sessions are materialized once, so both resolvers below see the same list and the
        // caller's sequence is enumerated only once.
        var sessionList = System.Linq.Enumerable.ToList(drivingSessions);
        var sessionResolved = InfPcMappingSessionOverrideService.ResolveQualifiedTargetWriteName(
            sessionList,
            instanceName,
            targetInstance.TableAttributes,
            designTimeName);

        if (sessionResolved is not null) return sessionResolved;

        var mappedName = InfPcTargetLocationResolver.ResolveMappedWriteName(
            connectionMappings,
            sessionList,
            instanceName,
            targetInstance.DbdName.Value?.Value.AsString(),
            designTimeName);
        if (mappedName is not null) return mappedName;

        if (string.IsNullOrWhiteSpace(designTimeName)) return null;
        return EtlIdentifierQuoting.Quote(designTimeName!);
    }
}
