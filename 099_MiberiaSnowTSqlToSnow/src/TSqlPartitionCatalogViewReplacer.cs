/*
 * Rewrites a FROM-clause reference to one of three sys partition catalog views into a
 * parenthesized subquery with no FROM and WHERE FALSE. The subquery's columns have the view's
 * names, and each column is a NULL cast to a fixed type. IsApplicable and NewNode run the same
 * match through TSqlPartitionCatalogMatch and the name-to-columns table below, so a node one
 * accepts is the node the other rebuilds. Only the destination_data_spaces replacement also
 * carries a partial-support issue decoration, which quotes the original reference's name.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Replaces a reference to a sys partition catalog view with a zero-row derived
/// table that exposes the view's columns as typed NULLs, keeping the reference's
/// correlation name.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlPartitionCatalogViewReplacer : TSqlSingleReplaceAstDelegate<SqlTableOrQueryFactor, SqlTableFactor, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    private readonly ISystemCatalogMapper systemCatalogMapper;

    [ImportingConstructor]
    public TSqlPartitionCatalogViewReplacer(ISystemCatalogMapper systemCatalogMapper)
    {
        this.systemCatalogMapper = systemCatalogMapper;
    }

    /// <summary>
    /// Each type is held as a factory that BuildNullColumn invokes for every column of every
    /// replacement, so each cast receives a type node built at that moment.
    /// </summary>
    private static readonly ImmutableArray<(string Name, System.Func<SqlDataType> Type)> PartitionFunctionsProjection =
        ImmutableArray.Create<(string Name, System.Func<SqlDataType> Type)>(
            ("name", Varchar()),
            ("function_id", Number()),
            ("type_desc", Varchar()),
            ("fanout", Number()),
            ("boundary_value_on_right", Boolean()));

    private static readonly ImmutableArray<(string Name, System.Func<SqlDataType> Type)> PartitionSchemesProjection =
        ImmutableArray.Create<(string Name, System.Func<SqlDataType> Type)>(
            ("name", Varchar()),
            ("data_space_id", TSqlEmptyRelation.Integer()),
            ("function_id", Number()));

    private static readonly ImmutableArray<(string Name, System.Func<SqlDataType> Type)> DestinationDataSpacesProjection =
        ImmutableArray.Create<(string Name, System.Func<SqlDataType> Type)>(
            ("partition_scheme_id", TSqlEmptyRelation.Integer()),
            ("destination_id", TSqlEmptyRelation.Integer()),
            ("data_space_id", TSqlEmptyRelation.Integer()));

    /// <summary>
    /// Keys are compared ignoring case and are exactly the three names the match accepts, so a
    /// successful match finds its column list here.
    /// </summary>
    private static readonly ImmutableDictionary<string, ImmutableArray<(string Name, System.Func<SqlDataType> Type)>> ProjectionsByViewName =
        ImmutableDictionary.CreateRange(StringComparer.OrdinalIgnoreCase, ImmutableArray.Create(
            KeyValuePair.Create<string, ImmutableArray<(string Name, System.Func<SqlDataType> Type)>>("partition_functions", PartitionFunctionsProjection),
            KeyValuePair.Create<string, ImmutableArray<(string Name, System.Func<SqlDataType> Type)>>("partition_schemes", PartitionSchemesProjection),
            KeyValuePair.Create<string, ImmutableArray<(string Name, System.Func<SqlDataType> Type)>>("destination_data_spaces", DestinationDataSpacesProjection)));

    private bool TryGetProjection(
        SqlTableOrQueryFactor node,
        TSqlToSnowContext ctx,
        out string viewName,
        out ImmutableArray<(string Name, System.Func<SqlDataType> Type)> projection)
    {
        projection = default;
        if (!TSqlPartitionCatalogMatch.TryGetViewName(node, ctx.SymbolResolver, systemCatalogMapper, out viewName))
        {
            return false;
        }

        return ProjectionsByViewName.TryGetValue(viewName, out projection);
    }

    protected override bool IsApplicable(SqlTableOrQueryFactor node, TSqlToSnowContext ctx)
    {
        return TryGetProjection(node, ctx, out _, out _);
    }

    protected override SqlTableFactor NewNode(SqlTableOrQueryFactor node, TSqlToSnowContext ctx)
    {
        // The match is recomputed instead of reused from IsApplicable, since the class keeps no
        // per-node state between the two calls.
        if (!TryGetProjection(node, ctx, out var viewName, out var projection))
        {
            return node;
        }

        var replacement = BuildEmptyRelation(node, projection);
        // The decoration is attached to the derived table, placed on its right, with the original
        // name text such as sys.destination_data_spaces.
        if ("destination_data_spaces".Equals(viewName, StringComparison.OrdinalIgnoreCase))
        {
            base.EwiProcessor.AddEwiDecoration(replacement.DerivedTable, ctx, IssueName.TSqlSemanticPartialSupport, CommentPos.Right, node.TableOrQuery.GetName());
        }

        return replacement;
    }

    private static SqlDerivedTableFactor BuildEmptyRelation(
        SqlTableOrQueryFactor node,
        ImmutableArray<(string Name, System.Func<SqlDataType> Type)> projection)
    {
        // One output column per projection entry, in declared order; partition_schemes yields
        // name, data_space_id and function_id.
        var columns = projection.Select(BuildNullColumn).ToList();
        // The body holds only the select list and the WHERE FALSE clause, so the query has the
        // view's column shape but returns zero rows.
        var selectBody = Sql.SelectBody(
            null,
            Sequence.Create<SqlExpr, SqlComma>(columns),
            Sql.SelectBodySequence(BuildNoRowsFilter()));
        var subQuery = Sql.SubQuery(Sql.Select(selectBody, null, null, null), true, true);
        // Reusing the reference's correlation name keeps outer column references such as p.name or
        // partition_functions.name pointing at the new subquery.
        return Sql.DerivedTableFactor(subQuery, TableFactorOptionEmitter.CreateSequence(ResolveCorrelationName(node)));
    }

    private static SqlWhereClause BuildNoRowsFilter()
    {
        return Sql.WhereClause(Sql.LiteralExpr(Sql.Literal(LiteralValue.False)));
    }

    private static SqlAsCorrelationName ResolveCorrelationName(SqlTableOrQueryFactor node)
    {
        var existingAlias = node.GetOption<SqlAsCorrelationName>();
        if (existingAlias is not null)
        {
            return existingAlias;
        }

        // With no alias, the last name segment becomes the alias after its delimiters are
        // stripped, so [sys].[partition_functions] becomes AS partition_functions.
        var aliasName = CommonUtils.StripIdentifierDelimiters(node.TableOrQuery.Names.Last());
        return Sql.AsCorrelationName(true, Sql.SimpleName(aliasName));
    }

    private static SqlExpr BuildNullColumn((string Name, System.Func<SqlDataType> Type) projection)
    {
        // Yields a column such as CAST(NULL AS VARCHAR) AS name; the cast types the column even
        // though its only possible value is NULL.
        return Sql.ExprAlias(
            Sql.CastSpecification(Sql.CastOperand(Sql.LiteralExpr(Sql.Literal(LiteralValue.Null))), Sql.CastTargetType(projection.Type())),
            Sql.AsClause(Sql.SimpleName(projection.Name), true));
    }

    private static System.Func<SqlDataType> Varchar() =>
        () => Simple(SqlTypeAlias.Varchar);

    private static System.Func<SqlDataType> Boolean() =>
        () => Simple(SqlTypeAlias.Boolean);

    /// <summary>
    /// function_id and fanout become NUMBER with precision 38 and scale 0, so these columns are
    /// integral.
    /// </summary>
    private static System.Func<SqlDataType> Number() =>
        () => Sql.SimpleDataType(
            Sql.TypeAliasKeyword(SqlTypeAlias.Number),
            Sql.DataTypeSize(Sql.LiteralPrecision(38), true, Sql.LiteralPrecision(0), null));

    private static SqlDataType Simple(SqlTypeAlias typeAlias) =>
        Sql.SimpleDataType(Sql.TypeAliasKeyword(typeAlias), null);
}
