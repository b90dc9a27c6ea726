/*
 * Models relational sources in an inventory as immutable records: a table described by an
 * identity, or a query described by a query descriptor. Four static factories build the objects.
 * The resolved ones get ids from RelationalObjectIdentityFactory and attach all their usages. The
 * unresolved ones wrap that same id with the id of a single usage, mark the object RequiresMapping
 * and keep the reason. No factory sets ProjectedSchemaIsAuthoritative, Ingestion or
 * SqlServerIngestionSource, so those keep their defaults.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.EtlToDbt.RelationalInventory;


/// <summary>
/// In every factory, Identity is set only for tables and Query only for queries, so the other one
/// is null.
/// </summary>
public sealed record RelationalObject(
    string Id,
    RelationalObjectKind Kind,
    RelationalObjectIdentity? Identity,
    RelationalQueryDescriptor? Query,
    RelationalObjectResolutionState ResolutionState,
    string? UnresolvedReason,
    IReadOnlyList<RelationalObjectProjectedColumn> ProjectedColumns,
    IReadOnlyList<RelationalObjectUsage> Usages,
    bool ProjectedSchemaIsAuthoritative = false,
    RelationalObjectIngestionClassification? Ingestion = null)
{
    /// <summary>
    /// Left out of JSON serialization; it can only be set through an object initializer, since the
    /// factories leave it false.
    /// </summary>
    [JsonIgnore]
    public bool SqlServerIngestionSource { get; init; } = false;

    public static RelationalObject CreateTable(
        RelationalObjectIdentity identity,
        IReadOnlyList<RelationalObjectProjectedColumn> projectedColumns,
        IReadOnlyList<RelationalObjectUsage> usages)
    {
        // Only this factory checks its argument for null, before the table id is derived from the
        // identity.
        ArgumentNullException.ThrowIfNull(identity);
        // Resolution state and null reason are fixed here, so this factory never yields an
        // unresolved table.
        return new RelationalObject(
            RelationalObjectIdentityFactory.CreateTableId(identity),
            RelationalObjectKind.Table,
            identity,
            Query: null,
            RelationalObjectResolutionState.Resolved,
            UnresolvedReason: null,
            projectedColumns,
            usages);
    }

    public static RelationalObject CreateQuery(
        RelationalServerReference? server,
        string? database,
        string dialect,
        string sourceExpression,
        IReadOnlyList<string> parameterNames,
        IReadOnlyList<RelationalObjectProjectedColumn> projectedColumns,
        IReadOnlyList<RelationalObjectUsage> usages)
    {
        // The id below is derived from this whole descriptor rather than from a table identity.
        var query = new RelationalQueryDescriptor(
            server,
            database,
            dialect,
            sourceExpression,
            parameterNames);

        return new RelationalObject(
            RelationalObjectIdentityFactory.CreateQueryId(query),
            RelationalObjectKind.Query,
            Identity: null,
            query,
            RelationalObjectResolutionState.Resolved,
            UnresolvedReason: null,
            projectedColumns,
            usages);
    }

    public static RelationalObject CreateUnresolvedTable(
        RelationalServerReference? server,
        string? database,
        string? schema,
        string tableExpression,
        string unresolvedReason,
        IReadOnlyList<RelationalObjectProjectedColumn> projectedColumns,
        RelationalObjectUsage usage)
    {
        // The raw tableExpression is stored as Table even though it is not resolved.
        var identity = new RelationalObjectIdentity(server, database, schema, tableExpression);
        // The usage id is passed together with the table id, so this object's id depends on the
        // referencing usage as well as the table.
        return new RelationalObject(
            RelationalObjectIdentityFactory.CreateUnresolvedId(
                usage.Id,
                RelationalObjectIdentityFactory.CreateTableId(identity)),
            RelationalObjectKind.Table,
            identity,
            Query: null,
            RelationalObjectResolutionState.RequiresMapping,
            unresolvedReason,
            projectedColumns,
            [usage]);
    }

    public static RelationalObject CreateUnresolvedQuery(
        RelationalServerReference? server,
        string? database,
        string dialect,
        string queryExpression,
        string unresolvedReason,
        IReadOnlyList<string> parameterNames,
        IReadOnlyList<RelationalObjectProjectedColumn> projectedColumns,
        RelationalObjectUsage usage)
    {
        var query = new RelationalQueryDescriptor(
            server,
            database,
            dialect,
            queryExpression,
            parameterNames);

        // Same pattern as CreateUnresolvedTable: the query id is combined with the usage id.
        return new RelationalObject(
            RelationalObjectIdentityFactory.CreateUnresolvedId(
                usage.Id,
                RelationalObjectIdentityFactory.CreateQueryId(query)),
            RelationalObjectKind.Query,
            Identity: null,
            query,
            RelationalObjectResolutionState.RequiresMapping,
            unresolvedReason,
            projectedColumns,
            [usage]);
    }
}


/// <summary>
/// Only Table is required; server, database and schema may each be null.
/// </summary>
public sealed record RelationalObjectIdentity(
    RelationalServerReference? Server,
    string? Database,
    string? Schema,
    string Table);


public sealed record RelationalServerReference(RelationalServerKind Kind, string Value);


public sealed record RelationalQueryDescriptor(
    RelationalServerReference? Server,
    string? Database,
    string Dialect,
    string SourceExpression,
    IReadOnlyList<string> ParameterNames);
