/*
 * Rewrites a SELECT found to read the replica-states DMV into a constant query that keeps the
 * original column names. IsApplicable checks the original node when the context holds one;
 * BeforeChildren stops the visitor from descending, so the inner parts are never transformed.
 * NewNode picks between two shapes. An aggregate-only projection becomes a single row with 0 for
 * COUNT and COUNT_BIG and a typed NULL for every other column. Every other projection becomes
 * typed NULL columns over DUAL with an always-false filter, so it returns no rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.SymbolTable.Extensions;
using LiteralValue = Miberia.AnsiSql.AST.LiteralValue;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Registered under the "TSql-&gt;Snow" contract and given the selection matcher by the container.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlHadrDatabaseReplicaStatesSelectReplacer :
    TSqlSingleReplaceAstDelegate<SqlSelect, SqlSelect, TSqlToSnowContext>
{
    private readonly ITSqlHadrDatabaseReplicaStatesSelectMatcher selectMatcher;

    [ImportingConstructor]
    public TSqlHadrDatabaseReplicaStatesSelectReplacer(
        ITSqlHadrDatabaseReplicaStatesSelectMatcher selectMatcher)
    {
        this.selectMatcher = selectMatcher;
    }

    public override PriorityLevel SCPriority => PriorityLevel.Critical;

    /// <summary>
    /// Matching goes through the decorations helper, with ctx.ItemInstance serving as the symbol
    /// resolver.
    /// </summary>
    protected override bool IsApplicable(SqlSelect node, TSqlToSnowContext ctx)
    {
        // Prefer the original node when the context holds one.
        var source = ctx.OriginalNode as SqlSelect ?? node;
        return TSqlHadrDatabaseReplicaStatesSelectDecorations.IsHadrMonitorSelect(
            source.SelectBody, ctx.ItemInstance);
    }

    /// <summary>
    /// The children are skipped because the whole select is rebuilt in NewNode, so no rewrite of
    /// its inner nodes would survive.
    /// </summary>
    protected override void BeforeChildren(SqlSelect node, TSqlToSnowContext ctx)
    {
        ctx.Visitor.SkipChildren();
        base.BeforeChildren(node, ctx);
    }

    /// <summary>
    /// Columns are read from the original node when present, while the result is always a copy of
    /// the current node.
    /// </summary>
    protected override SqlSelect NewNode(SqlSelect node, TSqlToSnowContext ctx)
    {
        var source = node;
        if (ctx.OriginalNode is SqlSelect originalNode)
        {
            source = originalNode;
        }

        // With no GROUP BY, aggregates over an empty input still give one row: COUNT is 0 and the
        // others are NULL. For example, SELECT COUNT(*) AS replicas, MAX(d) AS last becomes SELECT
        // 0 AS replicas, CAST(NULL AS <type>) AS last.
        if (selectMatcher.ProjectsOnlyScalarAggregates(source.SelectBody))
        {
            var aggregateColumns = new List<SqlExpr>();
            foreach (var column in source.SelectBody.Columns)
            {
                aggregateColumns.Add(
                    IsCountExpression(column.UnwrapAlias())
                        ? BuildZeroColumn(column)
                        : BuildNullColumn(column, ctx));
            }

            // No FROM clause is given, so one row results; start options, ORDER BY, offset and
            // fetch are all dropped.
            return node.Copy(
                Sql.SelectBody(
                    startOptions: null,
                    Sequence.Create<SqlExpr, SqlComma>(aggregateColumns)),
                orderBy: Option<SqlOrderBy>.Empty,
                resultOffset: Option<SqlResultOffsetClause>.Empty,
                fetchFirstClause: Option<SqlFetchFirstClause>.Empty,
                trackerTokenSource: ctx);
        }

        var replacementColumns = new List<SqlExpr>();
        foreach (var column in source.SelectBody.Columns)
        {
            // Each column keeps its alias and becomes a typed NULL.
            replacementColumns.Add(BuildNullColumn(column, ctx));
        }

        // DUAL provides a FROM target for the constant columns.
        var fromClause = Sql.FromClause(
            tables: Sequence.Create<SqlFromElement, SqlComma>(
                Sql.TableOrQueryFactor(Sql.SimpleName("DUAL"))));

        // A false predicate keeps the column shape while returning no rows.
        var whereClause = Sql.WhereClause(Sql.Eql(Sql.LiteralExpr(1), Sql.LiteralExpr(0)));

        return node.Copy(
            Sql.SelectBody(
                startOptions: null,
                Sequence.Create<SqlExpr, SqlComma>(replacementColumns),
                Sql.SelectBodySequence(fromClause, whereClause)),
            orderBy: Option<SqlOrderBy>.Empty,
            resultOffset: Option<SqlResultOffsetClause>.Empty,
            fetchFirstClause: Option<SqlFetchFirstClause>.Empty,
            trackerTokenSource: ctx);
    }

    /// <summary>
    /// Recognises both the ANSI general set form with a Count operation and a plain function named
    /// COUNT or COUNT_BIG.
    /// </summary>
    private static bool IsCountExpression(SqlExpr expression)
    {
        if (expression is SqlGeneralSetFunctionAnsi generalSetFunction &&
            generalSetFunction.ComputationalOperation is {} operation &&
            operation.Kind == Keyword.Count)
        {
            return true;
        }

        return expression is SqlFunctionExpr function && IsCountFunction(function);
    }

    private static bool IsCountFunction(SqlFunctionExpr function)
    {
        return TSqlFunctionIdentity.HasDirectAsciiName(function, "COUNT") || TSqlFunctionIdentity.HasDirectAsciiName(function, "COUNT_BIG");
    }

    private static SqlExpr BuildZeroColumn(SqlExpr column)
    {
        return Sql.ExprAlias(
            Sql.LiteralExpr(0),
            Sql.AsClause(Sql.SimpleName(ResolveAlias(column))));
    }

    /// <summary>
    /// Produces CAST(NULL AS type) AS alias, with the type taken from the column's expression after
    /// its alias is removed.
    /// </summary>
    private static SqlExpr BuildNullColumn(SqlExpr column, TSqlToSnowContext ctx)
    {
        var cast = Sql.CastSpecification(
            Sql.CastOperand(Sql.LiteralExpr(Sql.Literal(LiteralValue.Null))),
            Sql.CastTargetType(ResolveSnowflakeType(column.UnwrapAlias(), ctx)));

        return Sql.ExprAlias(cast, Sql.AsClause(Sql.SimpleName(ResolveAlias(column))));
    }

    /// <summary>
    /// Date-time types map to TIMESTAMP_NTZ and numeric types to NUMERIC. Anything else, or a type
    /// the solver cannot determine, falls back to VARCHAR.
    /// </summary>
    private static SqlDataType ResolveSnowflakeType(SqlExpr expression, TSqlToSnowContext ctx)
    {
        var sqlType = TSqlTypeSolver.Instance.GetType(
            expression, key => ctx.SymbolResolver.GetSymbol(key), null);

        if (sqlType is not null && sqlType.Value.IsDateTime())
        {
            return Sql.DateTimeType(Sql.TimestampNTZ());
        }

        if (sqlType is not null && sqlType.Value.IsIsNumeric())
        {
            return Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Numeric));
        }

        return Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar));
    }

    /// <summary>
    /// Name precedence: an explicit alias first, then the name of the aliased expression, then the
    /// column's own name, and finally "COL".
    /// </summary>
    private static string ResolveAlias(SqlExpr column)
    {
        if (column is SqlExprAlias aliased)
        {
            var alias = aliased.GetAliasName();
            if (!string.IsNullOrEmpty(alias))
            {
                return NormalizeIdentifier(alias);
            }

            return NormalizeIdentifier(FallbackName(aliased.Expr));
        }

        return NormalizeIdentifier(FallbackName(column));
    }

    private static string FallbackName(SqlExpr expression)
    {
        return expression.TryGetName(NameFormat.NameOnly, out var name) && !string.IsNullOrEmpty(name)
            ? name
            : "COL";
    }

    private static string NormalizeIdentifier(string name)
    {
        var value = name.StripIdentifierDelimiters().TrimStart('@');
        return string.IsNullOrEmpty(value) ? name : value;
    }
}
