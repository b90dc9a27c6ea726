/*
 * Picks the database an ETL comparison runs against and returns it with an origin tag that names
 * the rule that chose it. Resolve checks sources in a fixed order: a CUR target that is already a
 * binding token, that target mapped through snowBindings, the table's completed deployment
 * database (mapped first when it differs from the target), the ETL unit's completed deployment,
 * the configured validation database, and finally the raw CUR target. CandidateDatabases lists the
 * same sources for probing and drops blank ones. CompletedDeployedDatabase and Bound are the
 * helpers that both paths share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Seed.Registry;

namespace Snowflake.SnowConvert.Testing.Seed.Etl;

/// <summary>
/// Resolves the database an ETL comparison lands on, by reading the CUR's own recorded
/// deployment state, binding tokens, and the configured validation database, in that order.
/// </summary>
internal static class EtlTargetDatabaseResolver
{
    /// <summary>
    /// These tags are returned next to the database, so a caller can see which rule in Resolve
    /// produced the value.
    /// </summary>
    internal const string BindingOrigin = "binding";
    internal const string DeployedToBindingOrigin = "binding_on_deployed_to";
    internal const string TableDeployedToOrigin = "table_deployed_to";
    internal const string PackageDeployedToOrigin = "package_deployed_to";
    internal const string ValidationDatabaseOrigin = "validation_database";
    internal const string CurTargetOrigin = "cur_target";

    internal static (string? Database, string Origin) Resolve(
        CodeUnit table,
        CodeUnit? etlUnit,
        string? configuredDatabase,
        IReadOnlyDictionary<string, string> snowBindings)
    {
        // The target is trimmed once, so the token check, the binding lookup and the equality test
        // below all use the same text. It is null when the table has no target database.
        var curTargetDatabase = table.Target?.Database?.Trim();
        // When BindingToken.IsToken accepts the target, it is returned unchanged as a binding,
        // before any lookup in snowBindings.
        if (BindingToken.IsToken(curTargetDatabase))
            return (curTargetDatabase!, BindingOrigin);

        var tableBinding = Bound(curTargetDatabase, snowBindings);
        if (tableBinding is not null)
            return (tableBinding, BindingOrigin);

        // The result is non-null only when the table's deployment status is Completed and
        // DeployedTo splits into two or three parts.
        var tableDeployedToDatabase = CompletedDeployedDatabase(table);
        // The binding lookup repeats only when the deployed name differs from the CUR target,
        // because an equal name was already looked up above.
        if (tableDeployedToDatabase is not null
            && !string.Equals(tableDeployedToDatabase, curTargetDatabase, StringComparison.Ordinal))
        {
            var boundDeployedToDatabase = Bound(tableDeployedToDatabase, snowBindings);
            if (boundDeployedToDatabase is not null)
                return (boundDeployedToDatabase, DeployedToBindingOrigin);
        }

        // A deployed database with no binding still takes precedence over the package deployment
        // and the configured database.
        if (tableDeployedToDatabase is not null)
            return (tableDeployedToDatabase, TableDeployedToOrigin);

        if (etlUnit is not null
            && CompletedDeployedDatabase(etlUnit) is { } packageDeployedToDatabase)
        {
            return (packageDeployedToDatabase, PackageDeployedToOrigin);
        }

        // A configured database overrides the CUR target only when it is non-blank.
        if (!string.IsNullOrWhiteSpace(configuredDatabase))
            return (configuredDatabase, ValidationDatabaseOrigin);

        // A blank target yields a null database, but the origin is still cur_target.
        return string.IsNullOrWhiteSpace(curTargetDatabase)
            ? (null, CurTargetOrigin)
            : (curTargetDatabase, CurTargetOrigin);
    }

    /// <summary>
    /// Every database a node is plausibly materialized in, in precedence order. The comparator
    /// probes them for the node's object. Token bindings are published resolved.
    /// </summary>
    internal static IEnumerable<string> CandidateDatabases(
        CodeUnit table,
        CodeUnit? etlUnit,
        string? configuredDatabase,
        IReadOnlyDictionary<string, string> snowBindings)
        => new[]
            {
                table.Target?.Database,
                Bound(table.Target?.Database, snowBindings),
                CompletedDeployedDatabase(table),
                Bound(CompletedDeployedDatabase(table), snowBindings),
                etlUnit is null ? null : CompletedDeployedDatabase(etlUnit),
                configuredDatabase
            }
            .Where(database => !string.IsNullOrWhiteSpace(database))
            .Select(database => database!);

    /// <summary>
    /// The first part is returned for two or three parts. For example, if the split gives DB, SCH
    /// and T, the result is DB. One part, four or more parts, or a blank DeployedTo give null.
    /// </summary>
    internal static string? CompletedDeployedDatabase(CodeUnit unit)
    {
        var deployment = unit.CloudStatus?.Deployment;
        if (deployment?.Status != OperationStatus.Completed || string.IsNullOrWhiteSpace(deployment.DeployedTo))
            return null;

        var parts = EtlYaml.SplitQualifiedName(deployment.DeployedTo.Trim());
        return parts is { Count: 2 or 3 } ? parts[0] : null;
    }

    /// <summary>
    /// The lookup key is the canonical token form, trimmed. A null or blank name, or a key with no
    /// entry, returns null.
    /// </summary>
    internal static string? Bound(string? name, IReadOnlyDictionary<string, string> snowBindings)
        => !string.IsNullOrWhiteSpace(name) && snowBindings.TryGetValue(BindingToken.Canonical(name).Trim(), out var resolved)
            ? resolved
            : null;
}
