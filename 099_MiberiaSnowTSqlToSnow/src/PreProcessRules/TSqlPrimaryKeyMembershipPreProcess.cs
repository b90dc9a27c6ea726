/*
 * Detects one T-SQL catalog query shape and only attaches decorations when every check passes; any
 * mismatch returns early and leaves the tree untouched. EnterNodeLogic takes the INSERT's SELECT
 * source and peels its single FROM item from the outside in: a LEFT JOIN to sys.indexes, under it
 * a LEFT JOIN to sys.index_columns, under that a chain of ordinary ON joins. It then checks the
 * explicit aliases, resolves each factor to a built-in catalog object and verifies the ON
 * equalities. Last, it scans the SELECT for ISNULL(alias.is_primary_key, 0) reads and rejects any
 * other use of the two catalog aliases.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
///     TSqlPrimaryKeyMembershipPreProcess marks INSERT ... SELECT statements whose source joins the columns catalog
///     with sys.index_columns and sys.indexes and reads ISNULL(indexes.is_primary_key, 0).
///
///     The statement, the join to sys.indexes and every membership read are decorated; the statement itself is not
///     changed here.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlPrimaryKeyMembershipPreProcess
    : BaseSearchAstDelegate<SqlInsertStatement, TSqlPreProcessContext>
{
    /// <summary>
    /// Injected catalog mapper used for two checks: whether a resolved symbol is a built-in view or
    /// table, and whether sys.columns maps to INFORMATION_SCHEMA.COLUMNS.
    /// </summary>
    private readonly ISystemCatalogMapper systemCatalogMapper;

    /// <summary>
    /// MEF uses this constructor to supply the mapper when the delegate is composed under the
    /// "PreProcessContract" export.
    /// </summary>
    [ImportingConstructor]
    public TSqlPrimaryKeyMembershipPreProcess(ISystemCatalogMapper systemCatalogMapper)
    {
        this.systemCatalogMapper = systemCatalogMapper;
    }

    protected override void EnterNodeLogic(SqlInsertStatement node, TSqlPreProcessContext ctx)
    {
        Compound parent = ctx.Parent;
        // Only INSERTs whose direct parent is a statement list or a single statement are
        // considered.
        if (parent is not (TSqlsStat or TSqlStat))
        {
            return;
        }

        // GetIntoBody yields null for T-SQL inserts with TOP or OUTPUT, and a VALUES or other
        // non-SELECT source fails the cast, so both end here.
        var insertedSelect = GetIntoBody(node)?.GetInsertSourceQuery() as SqlSelect;
        if (insertedSelect is null)
        {
            return;
        }

        SqlSelectBody body = insertedSelect.SelectBody;
        SqlFromClause? from = body.FromClause;
        // The FROM must hold exactly one table reference, parsed left-deep: for "c JOIN t ON ..
        // LEFT JOIN ic ON .. LEFT JOIN i ON ..", First is the join with i on its right, its left
        // side is the join with ic on its right, and what remains below is the base chain.
        if (from is null || from.IsError || from.Tables is not { Count: 1 } ||
            from.Tables.First is not SqlJoinedTable indexes ||
            indexes.TableReference is not SqlJoinedTable indexColumns ||
            !TryGetLeftJoin(indexes, out SqlTableOrQueryFactor indexesFactor, out SqlOnCondition indexesJoinCondition) ||
            !TryGetLeftJoin(indexColumns, out SqlTableOrQueryFactor indexColumnsFactor, out SqlOnCondition indexColumnsJoinCondition) ||
            !TryGetBaseFactors(indexColumns.TableReference, out List<SqlTableOrQueryFactor> baseFactors))
        {
            return;
        }

        string? indexColumnsAlias = GetExplicitAlias(indexColumnsFactor);
        string? indexesAlias = GetExplicitAlias(indexesFactor);
        var aliases = baseFactors.Select(GetExplicitAlias).Append(indexColumnsAlias).Append(indexesAlias).ToList();
        // GetExplicitAlias returns an empty string for an unaliased factor, so this rejects any
        // factor without an alias and any two aliases equal ignoring case, because later matching
        // works purely on alias text.
        if (aliases.Any(string.IsNullOrEmpty) || aliases.Distinct(StringComparer.OrdinalIgnoreCase).Count() != aliases.Count)
        {
            return;
        }

        if (!IsCatalog(indexColumnsFactor, "sys.index_columns", ctx) ||
            !IsCatalog(indexesFactor, "sys.indexes", ctx))
        {
            return;
        }

        // Exactly one base factor may be sys.columns mapped to INFORMATION_SCHEMA.COLUMNS; zero or
        // two matches end the search.
        var columnsFactors = baseFactors
            .Where(factor => IsColumnCatalog(factor, ctx))
            .ToList();
        if (columnsFactors is not [SqlTableOrQueryFactor columnsFactor])
        {
            return;
        }

        // Not empty here, since the alias check above already covered every base factor.
        string? columnsAlias = GetExplicitAlias(columnsFactor);

        // The index_columns join must equate object_id and column_id with the columns alias and
        // nothing else; the indexes join must equate index_id with index_columns and take
        // object_id from either index_columns or columns.
        if (!IsLinkage(indexColumnsJoinCondition, [
                new(indexColumnsAlias!, columnsAlias!, "object_id"),
                new(indexColumnsAlias!, columnsAlias!, "column_id")
            ]) ||
            (!IsLinkage(indexesJoinCondition, [
                 new(indexesAlias!, indexColumnsAlias!, "object_id"),
                 new(indexesAlias!, indexColumnsAlias!, "index_id")
             ]) &&
             !IsLinkage(indexesJoinCondition, [
                 new(indexesAlias!, columnsAlias!, "object_id"),
                 new(indexesAlias!, indexColumnsAlias!, "index_id")
             ])))
        {
            return;
        }

        if (!TryCollectMembershipReads(body, indexesJoinCondition, indexColumnsJoinCondition, indexColumnsAlias!,
                indexesAlias!, out List<SqlFunctionExpr> membershipReads))
        {
            return;
        }

        // Decorations are applied only after every structural and reference check has passed.
        TSqlPrimaryKeyMembershipDecorations.MarkPrimaryKeyMembershipStatement(node, ctx.ItemInstance);
        // The outer LEFT JOIN to sys.indexes carries both aliases so later stages can relate index
        // rows to column rows.
        TSqlPrimaryKeyMembershipDecorations.SetPrimaryKeyRowsJoin(
            indexes,
            ctx.ItemInstance,
            columnsAlias,
            indexesAlias);

        foreach (SqlFunctionExpr read in membershipReads)
        {
            TSqlPrimaryKeyMembershipDecorations.SetPrimaryKeyMembershipRead(read, ctx.ItemInstance, indexesAlias!);
        }
    }

    /// <summary>
    /// A T-SQL insert body counts only without TOP and OUTPUT; otherwise the body is used only if
    /// it is itself a SqlInsertIntoBody.
    /// </summary>
    private static SqlInsertIntoBody? GetIntoBody(SqlInsertStatement node)
    {
        if (node.Body is TSqlInsertBodyStatement { Top.HasValue: false, OutputClause.HasValue: false } tsql)
        {
            return tsql.IntoBody;
        }

        return node.Body as SqlInsertIntoBody;
    }

    /// <summary>
    /// Accepts only a non-natural qualified join without partitioning, with an ON condition, whose
    /// right side is a plain table or query factor and whose declared type name is "left"; on
    /// failure both outs stay null.
    /// </summary>
    private static bool TryGetLeftJoin(
        SqlJoinedTable joined,
        [NotNullWhen(true)] out SqlTableOrQueryFactor? right,
        [NotNullWhen(true)] out SqlOnCondition? linkage)
    {
        right = null;
        linkage = null;
        if (joined.Join is not SqlNaturalQualifiedJoin
            {
                Natural.HasValue: false,
                PartitionBy.HasValue: false,
                PartitionBy2.HasValue: false,
                Specification.HasValue: true,
                TableReference2.HasValue: true
            } join ||
            join.Specification!.Value is not SqlOnCondition condition ||
            join.TableReference2!.Value is not SqlTableOrQueryFactor joinedFactor ||
            joined.GetDeclaredJoinType()?.GetJoinTypeName() != "left")
        {
            return false;
        }

        right = joinedFactor;
        linkage = condition;
        return true;
    }

    /// <summary>
    /// Walks the left-deep chain, collecting each right-hand factor and then the innermost left
    /// factor, so "A JOIN B ON .. JOIN C ON .." gives [C, B, A] and a lone table gives [A]. Join
    /// type and ON content are not checked here, but each link needs an ON condition.
    /// </summary>
    private static bool TryGetBaseFactors(SqlTableReference source, out List<SqlTableOrQueryFactor> factors)
    {
        factors = [];
        SqlTableReference current = source;
        while (current is SqlJoinedTable joined)
        {
            if (joined.Join is not SqlNaturalQualifiedJoin
                {
                    Natural.HasValue: false,
                    PartitionBy.HasValue: false,
                    PartitionBy2.HasValue: false,
                    Specification.HasValue: true,
                    TableReference2.HasValue: true
                } innerJoin ||
                innerJoin.Specification!.Value is not SqlOnCondition ||
                innerJoin.TableReference2!.Value is not SqlTableOrQueryFactor innerFactor)
            {
                return false;
            }

            factors.Add(innerFactor);
            current = joined.TableReference;
        }

        if (current is not SqlTableOrQueryFactor baseFactor)
        {
            return false;
        }

        factors.Add(baseFactor);
        return true;
    }

    /// <summary>
    /// Demands a one-to-one match between conjuncts and expected equalities. With expected
    /// (ic,c,object_id) and (ic,c,column_id), "c.object_id = ic.object_id AND ic.column_id =
    /// c.column_id" matches the first in reverse and the second directly; repeating the object_id
    /// equality fails because its entry was already removed.
    /// </summary>
    private static bool IsLinkage(
        SqlOnCondition linkage,
        List<(string Left, string Right, string Column)> expected)
    {
        // Every conjunct must be one of the expected column equalities, in either direction.
        var conjuncts = new List<SqlExpr>();
        CollectConjuncts(linkage.Condition, conjuncts);
        // Equal counts plus removal of each match means no expected link may be missing and no
        // extra conjunct may appear.
        if (conjuncts.Count != expected.Count)
        {
            return false;
        }

        var remaining = expected.ToList();
        foreach (SqlExpr conjunct in conjuncts)
        {
            // Both sides must be alias-qualified columns with the same column name, so
            // "ic.object_id = c.column_id" is rejected before the link lookup.
            if (conjunct is not SqlEql { Left: var left, Right: var right } ||
                !TryGetQualifiedColumn(left, out string leftAlias, out string leftColumn) ||
                !TryGetQualifiedColumn(right, out string rightAlias, out string rightColumn) ||
                !SameIdentifier(leftColumn, rightColumn))
            {
                return false;
            }

            int index = remaining.FindIndex(link =>
                SameIdentifier(link.Column, leftColumn) &&
                (SameIdentifier(link.Left, leftAlias) && SameIdentifier(link.Right, rightAlias) ||
                 SameIdentifier(link.Left, rightAlias) && SameIdentifier(link.Right, leftAlias)));
            if (index < 0)
            {
                return false;
            }

            remaining.RemoveAt(index);
        }

        return true;
    }

    /// <summary>
    /// Flattens nested ANDs with an explicit stack; pushing Right before Left keeps the conjuncts
    /// in source order. An OR or any other node stays one conjunct and then fails the equality
    /// check in IsLinkage.
    /// </summary>
    private static void CollectConjuncts(SqlExpr condition, List<SqlExpr> conjuncts)
    {
        var stack = new Stack<SqlExpr>();
        stack.Push(condition);
        while (stack.Count > 0)
        {
            SqlExpr expr = stack.Pop().GetExpr();
            if (expr is SqlAnd andExpression)
            {
                stack.Push(andExpression.Right);
                stack.Push(andExpression.Left);
            }
            else
            {
                conjuncts.Add(expr);
            }
        }
    }

    /// <summary>
    /// Runs three passes over the SELECT body. The first builds exclusion sets: subtrees of nested
    /// SELECT bodies, the name parts inside qualified names, and function names. The second records
    /// ISNULL membership reads outside nested bodies and notes their operands. The third fails on
    /// any other reference to either catalog alias, any unqualified name or any asterisk outside
    /// the ON conditions.
    /// </summary>
    private static bool TryCollectMembershipReads(
        SqlSelectBody body,
        SqlOnCondition indexesLinkage,
        SqlOnCondition indexColumnsLinkage,
        string indexColumnsAlias,
        string indexesAlias,
        out List<SqlFunctionExpr> reads)
    {
        reads = [];
        List<Compound> descendants = body.DescendentCompounds(includeSelf: false).ToList();

        // Nodes inside both ON conditions are exempt in the final pass, since they reference the
        // catalog aliases by design.
        var linkageNodes = CollectSubtree(indexesLinkage);
        linkageNodes.UnionWith(CollectSubtree(indexColumnsLinkage));

        var ignoredNodes = new HashSet<object>(ReferenceEqualityComparer.Instance);
        var nestedNodes = new HashSet<object>(ReferenceEqualityComparer.Instance);
        var blockedFunctionNodes = new HashSet<object>(ReferenceEqualityComparer.Instance);
        foreach (Compound descendant in descendants)
        {
            switch (descendant)
            {
                case SqlSelectBody nestedBody when !ReferenceEquals(nestedBody, body):
                    ignoredNodes.UnionWith(CollectSubtree(nestedBody));
                    break;
                case SqlQualifiedNameExprBase qualified:
                    // Parts of a qualified name are marked nested, so the final pass judges only
                    // the whole qualified name and not its pieces.
                    AddIfCompound(nestedNodes, qualified.GetLeftPart());
                    AddIfCompound(nestedNodes, qualified.GetRightPart());
                    break;
                case SqlFunctionExpr call:
                    nestedNodes.UnionWith(CollectSubtree(call.Name));
                    break;
            }
        }

        foreach (Compound candidate in descendants)
        {
            if (candidate is not SqlFunctionExpr call ||
                ignoredNodes.Contains(call) ||
                !TryGetMembershipReadOperand(call, indexesAlias, out SqlQualifiedNameExprBase operand))
            {
                continue;
            }

            reads.Add(call);
            // The operand's qualified name is the only reference to the indexes alias allowed in
            // the final pass.
            blockedFunctionNodes.Add(operand);
        }

        foreach (Compound candidate in descendants)
        {
            if (linkageNodes.Contains(candidate) || ignoredNodes.Contains(candidate))
            {
                continue;
            }

            switch (candidate)
            {
                // Any column of index_columns outside the ON conditions, or any column of indexes
                // other than a recorded ISNULL operand, rejects the statement.
                case SqlQualifiedNameExprBase qualified when !nestedNodes.Contains(qualified):
                    string qualifier = QualifierOf(qualified);
                    if (SameIdentifier(qualifier, indexColumnsAlias))
                    {
                        return false;
                    }

                    if (SameIdentifier(qualifier, indexesAlias) && !blockedFunctionNodes.Contains(qualified))
                    {
                        return false;
                    }
                    break;
                // An unqualified column cannot be tied to one alias, so its presence rejects the
                // statement.
                case TSqlSingleNameExpr unqualified when !nestedNodes.Contains(unqualified):
                    return false;
                case SqlQualifiedAsterisk:
                case ISqlSelectAllColumns { HasAsterisk: true }:
                    return false;
            }
        }

        // Passing every check still fails when no ISNULL read was found.
        return reads.Any();
    }

    /// <summary>
    /// Matches ISNULL with exactly two regular arguments: an indexes-alias is_primary_key column
    /// and a literal whose text is exactly "0". ISNULL(i.is_primary_key, 0) matches;
    /// ISNULL(i.is_primary_key, 0.0) does not.
    /// </summary>
    private static bool TryGetMembershipReadOperand(
        SqlFunctionExpr call,
        string indexesAlias,
        [NotNullWhen(true)] out SqlQualifiedNameExprBase? operand)
    {
        operand = null;
        if (!call.GetNodeName().Equals("ISNULL", StringComparison.OrdinalIgnoreCase) ||
            call.ArgumentList.Arguments.Count != 2 ||
            call.ArgumentList.Arguments[0].ToRegularArgument()?.Expr?.GetExpr() is not SqlQualifiedNameExprBase candidate ||
            call.ArgumentList.Arguments[1].ToRegularArgument()?.Expr?.GetExpr() is not SqlLiteralExpr { Literal.Text: "0" } ||
            !TryGetQualifiedColumn(candidate, out string qualifier, out string column) ||
            !SameIdentifier(qualifier, indexesAlias) ||
            !SameIdentifier(column, "is_primary_key"))
        {
            return false;
        }

        operand = candidate;
        return true;
    }

    /// <summary>
    /// Both conditions must hold: the resolved key is sys.columns and the mapper targets
    /// INFORMATION_SCHEMA.COLUMNS.
    /// </summary>
    private bool IsColumnCatalog(SqlTableOrQueryFactor factor, TSqlPreProcessContext ctx)
    {
        IDdlSymbol? symbol = ResolveBuiltinSymbol(factor, ctx);
        return SameIdentifier(GetObjectKey(symbol), "sys.columns") &&
               systemCatalogMapper.TryGetMapping(symbol, out ISystemCatalogMapper.ObjectMapping? mapping) &&
               mapping is not null &&
               mapping.TargetObject.Equals("INFORMATION_SCHEMA.COLUMNS", StringComparison.OrdinalIgnoreCase);
    }

    private bool IsCatalog(SqlTableOrQueryFactor factor, string catalogKey, TSqlPreProcessContext ctx)
    {
        return SameIdentifier(GetObjectKey(ResolveBuiltinSymbol(factor, ctx)), catalogKey);
    }

    /// <summary>
    /// Returns null for a factor without a name, such as a derived table, and for a symbol the
    /// mapper does not treat as built-in.
    /// </summary>
    private IDdlSymbol? ResolveBuiltinSymbol(SqlTableOrQueryFactor factor, TSqlPreProcessContext ctx)
    {
        string? name = factor.GetName()?.GetName(NameFormat.PartiallyQualified);
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        IDdlSymbol? symbol = ctx.SymbolResolver.GetSymbol<IDdlSymbol>(name);
        return systemCatalogMapper.IsBuiltinViewOrTable(symbol) ? symbol : null;
    }

    /// <summary>
    /// A missing symbol or schema yields an empty key, and SameIdentifier never matches an empty
    /// string, so unresolved factors fail every catalog test.
    /// </summary>
    private static string GetObjectKey(IDdlSymbol? symbol)
    {
        return symbol is null || string.IsNullOrEmpty(symbol.SchemaName)
            ? string.Empty
            : $"{symbol.SchemaName}.{symbol.ObjectName}";
    }

    /// <summary>
    /// The set compares by reference, so structurally equal but distinct nodes stay separate
    /// entries; the root is included.
    /// </summary>
    private static HashSet<object> CollectSubtree(ICompound root)
    {
        var nodes = new HashSet<object>(ReferenceEqualityComparer.Instance) { root };
        foreach (Compound descendant in root.DescendentCompounds(includeSelf: false))
        {
            nodes.Add(descendant);
        }

        return nodes;
    }

    private static void AddIfCompound(HashSet<object> nodes, object part)
    {
        if (part is Compound compound)
        {
            nodes.UnionWith(CollectSubtree(compound));
        }
    }

    /// <summary>
    /// For "[ic].[object_id]" this yields ("ic", "object_id") after delimiter stripping; an
    /// unqualified name or an empty part returns false.
    /// </summary>
    private static bool TryGetQualifiedColumn(SqlExpr expr, out string qualifier, out string column)
    {
        qualifier = string.Empty;
        column = string.Empty;
        if (expr.GetExpr() is not SqlQualifiedNameExprBase qualified)
        {
            return false;
        }

        qualifier = QualifierOf(qualified);
        column = StripOrEmpty(qualified.GetRightPart()?.GetName(NameFormat.NotQualified));
        return !string.IsNullOrEmpty(qualifier) && !string.IsNullOrEmpty(column);
    }

    private static string QualifierOf(SqlQualifiedNameExprBase qualified)
    {
        return StripOrEmpty(qualified.GetLeftPart()?.GetName(NameFormat.PartiallyQualified));
    }

    /// <summary>
    /// Returns an empty string rather than null when no alias is present.
    /// </summary>
    private static string? GetExplicitAlias(SqlTableOrQueryFactor factor)
    {
        return StripOrEmpty(factor.GetTableAlias()?.GetName(NameFormat.NotQualified));
    }

    private static string StripOrEmpty(string? name)
    {
        return string.IsNullOrEmpty(name) ? string.Empty : CommonUtils.StripIdentifierDelimiters(name);
    }

    /// <summary>
    /// Two empty or null names never count as the same identifier.
    /// </summary>
    private static bool SameIdentifier(string? left, string? right)
    {
        return !string.IsNullOrEmpty(left) &&
               !string.IsNullOrEmpty(right) &&
               CommonUtils.StripIdentifierDelimiters(left)
                   .Equals(CommonUtils.StripIdentifierDelimiters(right), StringComparison.OrdinalIgnoreCase);
    }
}
