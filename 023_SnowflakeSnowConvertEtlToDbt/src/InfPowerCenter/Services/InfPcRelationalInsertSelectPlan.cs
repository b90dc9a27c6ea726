/*
 * Turns a resolved source-to-target column copy into one Snowflake INSERT ... SELECT, casting each
 * source column to a sized Snowflake type built from its recorded data type, precision and scale.
 * Table names default to database.schema.table built from the record. When a landing resolver is
 * supplied, both ends are sent to it together, and any landing it returns replaces the matching
 * name. The target-only lookup uses the same resolution path, so it agrees with the name the
 * statement builder would use.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.DatabaseIngestion;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.RelationalInventory;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

/// <summary>
/// An ordered relational-to-relational identity/passthrough copy plan rendered as an INSERT ... SELECT.
/// </summary>
public sealed record InfPcRelationalInsertSelectPlan(
    string RepositoryName,
    string FolderName,
    string MappingName,
    string? SourceConnectionName,
    string SourceDatabase,
    string SourceSchema,
    string SourceTableName,
    string? TargetConnectionName,
    string TargetDatabase,
    string TargetSchema,
    string TargetTableName,
    IReadOnlyList<InfPcDirectCopyColumn> Columns)
{
    /// <summary>
    /// Shared emitter instances: one builds the generic SQL nodes, the other wraps the finished
    /// INSERT as a Snowflake statement.
    /// </summary>
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly Miberia.SnowFlake.Sql.Ast.SfEmit Sf = Miberia.SnowFlake.Sql.Ast.SfEmit.Instance;

    /// <summary>Builds the INSERT ... SELECT statement for the copy plan.</summary>
    public ISqlStatement BuildInsertSelectStatement(IRelationalLandingResolver? landingResolver = null)
    {
        // Both the target list and the select list are projected from Columns in the same order.
        // Position i of one therefore pairs with position i of the other, and reordering either
        // would misalign the INSERT.
        var targetColumns = Columns.Select(column => column.TargetColumnName).ToList();
        var selectItems = Columns.Select(column =>
        {
            // A blank source name falls back to the target name. For example, SourceColumnName ""
            // with TargetColumnName "AMOUNT" reads AMOUNT from the source table.
            var sourceName = string.IsNullOrWhiteSpace(column.SourceColumnName)
                ? column.TargetColumnName
                : column.SourceColumnName!;
            var sanitized = EtlNameUtilities.SanitizeIdentifier(sourceName, isIdentifier: true);
            var sourceExpression = Sql.SingleNameExpr(sanitized);
            // The cast uses the source's type, precision and scale, so each selected value keeps
            // its source typing rather than taking the target's.
            var castType = InfPcDataTypeMapping.BuildSizedSnowflakeType(
                column.SourceDataType, column.SourcePrecision, column.SourceScale);
            return Sql.ExplicitCast(sourceExpression, castType);
        }).ToList();

        // These are default names, overwritten below only when the resolver returns a landing.
        // sourceName2 is kept separate from the per-column sourceName above.
        var targetName = TargetTranslatorBase.BuildQualifiedTargetName(TargetDatabase, TargetSchema, TargetTableName);
        var sourceName2 = TargetTranslatorBase.BuildQualifiedTargetName(SourceDatabase, SourceSchema, SourceTableName);
        RelationalLandingIdentity? sourceLanding = null;
        RelationalLandingIdentity? targetLanding = null;
        if (landingResolver is not null)
        {
            // Both ends are resolved in one call. Either result may come back null, and then that
            // end keeps its default name.
            TryResolveLandings(landingResolver, out sourceLanding, out targetLanding);
        }

        if (sourceLanding is not null)
        {
            sourceName2 = RelationalLandingSqlNames.BuildQualifiedName(sourceLanding);
        }

        if (targetLanding is not null)
        {
            targetName = RelationalLandingSqlNames.BuildQualifiedName(targetLanding);
        }
        var insert = TargetTranslatorBase.BuildInsert(targetName, targetColumns, selectItems, sourceName2);
        return Sf.Stat(insert, true);
    }

    /// <summary>
    /// Attempts to resolve the target landing of the copy plan.
    /// </summary>
    public bool TryResolveTargetLanding(
        IRelationalLandingResolver landingResolver,
        [NotNullWhen(true)] out RelationalLandingIdentity? landingIdentity)
    {
        // Unlike BuildInsertSelectStatement, this method requires a resolver.
        ArgumentNullException.ThrowIfNull(landingResolver);
        // The source result is discarded; the target landing is found exactly as the INSERT
        // builder would find it.
        TryResolveLandings(landingResolver, out _, out landingIdentity);
        return landingIdentity is not null;
    }

    /// <summary>Formats the target for display.</summary>
    public string GetTargetDisplayName() =>
        RelationalLandingSqlNames.FormatDisplayName(TargetDatabase, TargetSchema, TargetTableName);

    /// <summary>
    /// An end without a connection name is never sent to the resolver and stays null. If the
    /// resolver reports failure, both outputs stay null even if one end alone might have matched.
    /// With no connection names at all, the resolver still receives an empty list.
    /// </summary>
    private void TryResolveLandings(
        IRelationalLandingResolver landingResolver,
        out RelationalLandingIdentity? sourceLanding,
        out RelationalLandingIdentity? targetLanding)
    {
        // Cleared first so the early return leaves both outputs null.
        sourceLanding = null;
        targetLanding = null;
        var objects = new List<RelationalObject>();
        RelationalObject? sourceObject = null;
        RelationalObject? targetObject = null;
        if (!string.IsNullOrWhiteSpace(SourceConnectionName))
        {
            sourceObject = CreateRelationalObject(
                SourceConnectionName!,
                SourceDatabase,
                SourceSchema,
                SourceTableName,
                RelationalObjectUsageDirection.Read,
                "source");
            objects.Add(sourceObject);
        }

        if (!string.IsNullOrWhiteSpace(TargetConnectionName))
        {
            targetObject = CreateRelationalObject(
                TargetConnectionName!,
                TargetDatabase,
                TargetSchema,
                TargetTableName,
                RelationalObjectUsageDirection.Write,
                "target");
            objects.Add(targetObject);
        }

        // All objects go to the resolver in one batch, and the results are keyed by object Id.
        if (!landingResolver.TryResolveLandings(
                objects,
                out var resolved))
        {
            return;
        }

        if (sourceObject is not null)
        {
            // A missing Id leaves the output null.
            resolved.TryGetValue(sourceObject.Id, out sourceLanding);
        }

        if (targetObject is not null)
        {
            resolved.TryGetValue(targetObject.Id, out targetLanding);
        }
    }

    /// <summary>
    /// Builds a table object keyed by connection name, with no projected columns and a single usage
    /// record. The usage key joins role, connection, database, schema and table, and a null part
    /// renders as empty: source on SALES with null database, schema dbo and table ORDERS gives
    /// "infpc:source:SALES::dbo:ORDERS".
    /// </summary>
    private static RelationalObject CreateRelationalObject(
        string connectionName,
        string? database,
        string? schema,
        string table,
        RelationalObjectUsageDirection direction,
        string role) => RelationalObject.CreateTable(new RelationalObjectIdentity(
            new RelationalServerReference(RelationalServerKind.ConnectionName, connectionName),
            database,
            schema,
            table),
        Array.Empty<RelationalObjectProjectedColumn>(),
        [new RelationalObjectUsage(
            $"infpc:{role}:{connectionName}:{database}:{schema}:{table}",
            RelationalObjectTechnology.InformaticaPowerCenter,
            direction,
            role,
            connectionName,
            new RelationalObjectCallSite(
                null,
                null,
                table))]);
}
