/*
 * Flags, without rewriting anything, equality predicates in a SELECT query block that compare
 * object_id columns between a source classified as views and one classified as columns.
 * EnterNodeLogic gathers the block's FROM items and joins and classifies each alias through
 * GetIdCatalog and the injected catalog mapper. It then tests the WHERE condition and every ON
 * condition conjunct by conjunct. Each match decorates the equality with its join kind and both
 * operands, all on ctx.ItemInstance.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.SystemTables;
using Miberia.Transact.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
/// <summary>
/// Detects SELECT query blocks that combine resource-monitor SQL Server catalogs through
/// object_id joins. This preprocessor does not change behavior; it leaves decorations for the
/// main pass to recognize and message before it would expand a join-predicate variable.
/// </summary>
public class TSqlViewObjectIdJoinPreprocess : BaseSearchAstDelegate<SqlSelectBody, TSqlPreProcessContext>
{
    /// <summary>
    /// Supplied through the importing constructor. GetIdCatalog uses it to recognize built-in
    /// catalogs, detect unconvertible ones, and check what a source maps to.
    /// </summary>
    private readonly ISystemCatalogMapper systemCatalogMapper;

    [ImportingConstructor]
    public TSqlViewObjectIdJoinPreprocess(ISystemCatalogMapper systemCatalogMapper)
    {
        this.systemCatalogMapper = systemCatalogMapper;
    }

    /// <summary>
    /// Inspects this SELECT query block's own FROM clause and WHERE/ON predicates for comparisons
    /// of object_id columns between sys.views and sys.columns/SYS.COLUMNS.
    /// </summary>
    protected override void EnterNodeLogic(SqlSelectBody node, TSqlPreProcessContext ctx)
    {
        // A FROM clause that is missing, has no table list, or is marked as an error leaves the
        // block undecorated.
        if (node.FromClause is not { IsError: false, Tables: { } tables })
        {
            return;
        }

        var from = new List<SqlTableOrQueryFactor>();
        var joins = new List<SqlJoinedTable>();
        foreach (var table in tables.OfType<SqlTableReference>())
        {
            TSqlFromClauseReader.CollectFromItems(table, from, joins);
        }

        var catalogs = TSqlFromClauseReader.GetCatalogsByAlias(from, factor => GetIdCatalog(factor, ctx));
        // A match needs a views side, so nothing more is done unless some alias classified as
        // Views.
        if (!catalogs.Values.Any(entry => entry.Item1 == IdCatalog.Views))
        {
            return;
        }

        var predicates = new List<SqlExpr?> { node.WhereClause?.Condition };
        foreach (var join in joins)
        {
            if (TSqlFromClauseReader.TryGetOnCondition(join, out var on))
            {
                predicates.Add(on);
            }
        }

        foreach (var equality in predicates.SelectMany(TSqlFromClauseReader.Conjuncts))
        {
            var joinKind = GetJoinKind(equality, catalogs);
            // A non-None kind already implies both operands are qualified names; the type patterns
            // only bind them as left and right for the operand decorations.
            if (joinKind == ViewObjectIdJoinKind.None || equality.Left is not TSqlQualifiedNameExpr left
                || equality.Right is not TSqlQualifiedNameExpr right)
            {
                continue;
            }

            TSqlViewObjectIdJoinDecorations.MarkViewObjectIdJoin(equality, ctx.ItemInstance, joinKind);
            TSqlViewObjectIdJoinDecorations.MarkViewObjectIdJoinOperand(left, ctx.ItemInstance);
            TSqlViewObjectIdJoinDecorations.MarkViewObjectIdJoinOperand(right, ctx.ItemInstance);
        }
    }

    private static ViewObjectIdJoinKind GetJoinKind(
        SqlEql equality,
        Dictionary<string, (IdCatalog Catalog, SqlTableOrQueryFactor Factor)> catalogs)
    {
        // A schema-explicit object_id join between sys.views and sys.columns/SYS.COLUMNS is the
        // queryable form SnowConvert can preserve as a join key. Does not match the SQL Server
        // object_id() function, which has no Snow replacement.
        var left = GetObjectIdCatalog(equality.Left, catalogs);
        var right = GetObjectIdCatalog(equality.Right, catalogs);

        // Operand order does not matter: v.object_id = c.object_id and c.object_id = v.object_id
        // both give NaturalKey. Two views aliases, or two columns aliases, give None.
        return (left, right) switch
        {
            (IdCatalog.Views, IdCatalog.Columns) or (IdCatalog.Columns, IdCatalog.Views)
                => ViewObjectIdJoinKind.NaturalKey,
            _ => ViewObjectIdJoinKind.None
        };
    }

    private static IdCatalog GetObjectIdCatalog(
        SqlExpr operand,
        Dictionary<string, (IdCatalog Catalog, SqlTableOrQueryFactor Factor)> catalogs)
    {
        if (operand is not TSqlQualifiedNameExpr qualified)
        {
            return IdCatalog.None;
        }

        // Delimiters are stripped first, so [v].[object_id] is read as alias v and column
        // object_id. The column test ignores case, and the alias must be a key of catalogs.
        var column = CommonUtils.StripIdentifierDelimiters(qualified.Right.GetName());
        var prefix = CommonUtils.StripIdentifierDelimiters(qualified.Left.GetName());
        return column.Equals("object_id", StringComparison.OrdinalIgnoreCase)
            && catalogs.TryGetValue(prefix, out var entry)
            ? entry.Catalog
            : IdCatalog.None;
    }

    private IdCatalog GetIdCatalog(SqlTableOrQueryFactor factor, TSqlPreProcessContext ctx)
    {
        IssueName issue = default;
        // Sources that are not built-in catalogs, or that the mapper reports as unconvertible,
        // classify as None and can never form a match.
        if (!TSqlFromClauseReader.TryGetBuiltinCatalog(factor, ctx, systemCatalogMapper, out var source)
            || systemCatalogMapper.TryGetUnconvertibleObjectIssue(source, out issue))
        {
            return IdCatalog.None;
        }

        // Views means IsReroutedTo matches SYS.VIEWS or INFORMATION_SCHEMA.VIEWS; Columns is
        // decided the same way for the COLUMNS pair.
        if (TSqlFromClauseReader.IsReroutedTo(source, systemCatalogMapper, "SYS.VIEWS", "INFORMATION_SCHEMA.VIEWS"))
        {
            return IdCatalog.Views;
        }

        if (TSqlFromClauseReader.IsReroutedTo(source, systemCatalogMapper, "SYS.COLUMNS", "INFORMATION_SCHEMA.COLUMNS"))
        {
            return IdCatalog.Columns;
        }

        return IdCatalog.None;
    }

    private enum IdCatalog
    {
        None,
        Views,
        Columns,
    }
}
