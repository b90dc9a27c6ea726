/*
 * Rewrites T-SQL UPDATE statements for the Snow target and is exported as an AST delegate under
 * two pipeline names. BeforeChildren records whether the update target resolves to an alias.
 * ReplaceTopLevel then first tries a TOP row-limit rewrite. Otherwise, and only when the FROM
 * clause holds a joined table, it rebuilds the statement: joins are flattened into a plain FROM
 * list, the entry naming the update target is dropped, join conditions become WHERE predicates
 * ANDed with the original WHERE, and the target is re-attached with its alias. The per-statement
 * UpdateContextStruct, passed by ref, carries the alias and the collected lists between these
 * steps.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Assessment.AssessmentMode;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using TSqlDotNameUtilities = Miberia.Snow.TSqlToSnow.Utilities.TSqlDotNameUtilities;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Exported twice so the same replacer serves both the Sy-&gt;Snow and TSql-&gt;Snow pipelines.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlUpdateReplacer : TSqlTopLevelQueryReplaceAstDelegate<TSqlUpdateStatement, SqlCompound, UpdateContextStruct>
{
    #region Overrides of TSqlTopLevelQueryReplaceAstDelegate<TSqlUpdateStatement,SqlCompound,UpdateContextStruct>

    /// <summary>
    /// Accepts every UPDATE and starts the context lists empty, so later steps can add to them
    /// without null checks.
    /// </summary>
    protected override bool IsApplicable(TSqlUpdateStatement node, TSqlToSnowContext context,
        out UpdateContextStruct localCtx)
    {
        localCtx = new UpdateContextStruct();
        localCtx.FromList = [];
        localCtx.NewItemsAdded = [];
        localCtx.EwisFromRemovedNodes = [];
        return true;
    }

    protected override void BeforeChildren(TSqlUpdateStatement node, TSqlToSnowContext ctx,
        ref UpdateContextStruct localCtx)
    {
        // Only a named target yields text here; other target kinds fall back to an empty string.
        var updateTargetName = node.TargetTable.First is SqlUpdateTargetName sqlUpdateTarget
            ? sqlUpdateTarget.NameTarget.GetName()
            : string.Empty;

        var nameKey = TSqlSymbolKeyFactory.Instance.CreateKey(updateTargetName);
        // When the target name resolves to an alias symbol, as t does in UPDATE t ... FROM Orders
        // t JOIN ..., the alias is kept so FillDataLists can skip the matching FROM entry and the
        // rewrite can re-attach it to the target; otherwise the alias is null.
        localCtx.UpdateTargetAlias = ctx.SymbolResolver.GetSymbol(nameKey) is IAliasSymbol ? updateTargetName : null;

        base.BeforeChildren(node, ctx, ref localCtx);
    }

    protected override bool ReplaceTopLevel(TSqlUpdateStatement node, TSqlToSnowContext ctx,
        ref UpdateContextStruct localCtx, out SqlCompound result)
    {
        // A TOP rewrite, when it applies, is the final statement and the join rewrite below is
        // skipped.
        if (TryApplyTopRowLimit(node, ctx, out result))
        {
            return true;
        }

        // The bracketed full form is used both to match the target's FROM entry and to build the
        // new target name.
        var updateTargetName = node.TargetTable.First is SqlUpdateTargetName sqlUpdateTarget
            ? sqlUpdateTarget.NameTarget.GetName(NameFormat.BracketedFull)
            : string.Empty;

        localCtx.FromTableReference = [];
        var updateFromOption =
            node.UpdateOptions.FirstOrDefault(x => x is SqlUpdateFromOption) as SqlUpdateFromOption;
        var fromClause = updateFromOption?.FromClause;

        // Only a FROM whose top-level elements include a joined table is rewritten; statements
        // without FROM, or with only plain tables, come back unchanged.
        if (!HasLeftOrRightJoin(fromClause))
        {
            result = node;
            return true;
        }

        var newUpdateNodeBuilder = new SqlUpdateStatement.Builder();

        var joinElementDataList = new List<JoinElementData>();
        localCtx.EwisFromRemovedNodes = [];

        // Start, target and SET are carried over as they are; the target is replaced at the end
        // when an alias is known.
        CopyEquivalentParts(newUpdateNodeBuilder, node);

        var updateWhereOption =
            node.UpdateOptions.FirstOrDefault(x => x is SqlUpdateWhereOption) as SqlUpdateWhereOption;

        var updateOptionsList = new List<SqlUpdateOption>();

        // FROM must be built before WHERE because it fills joinElementDataList, which
        // CreateNewWhereClause turns into predicates, and it can set UpdateTargetAlias, which is
        // used below.
        CreateNewFromClause(updateTargetName, fromClause, joinElementDataList, ref updateOptionsList,
            ref localCtx, ctx);

        CreateNewWhereClause(updateWhereOption?.WhereClause, joinElementDataList, ref updateOptionsList, localCtx,
            ctx.SymbolResolver?.DefaultSchema);
        // The remaining options follow the new FROM and WHERE, in their original order.
        CopyOptionClauses(updateOptionsList, node.UpdateOptions);
        newUpdateNodeBuilder.UpdateOptions = updateOptionsList;

        // The aliased entry no longer appears in FROM, so the target carries the alias instead.
        if (!string.IsNullOrEmpty(localCtx.UpdateTargetAlias))
        {
            SqlSimpleName tableName;
            // Bracketed aliases go through Ident emission; unbracketed ones are used as plain
            // text.
            if (IsBracketed(localCtx.UpdateTargetAlias))
            {
                tableName = Sql.SimpleName(TSqlEmit.Instance.Ident(localCtx.UpdateTargetAlias));
            }
            else
            {
                tableName = Sql.SimpleName(localCtx.UpdateTargetAlias);
            }

            var sqlAliasName = Sql.AsCorrelationName(null, tableName);

            // Comments from nodes removed during the rewrite are attached after the alias.
            NodeCommentsUtils.AddOriginalComments(ref sqlAliasName, null, right: localCtx.EwisFromRemovedNodes);
            var newName = TSqlDotNameUtilities.CreateNewTableName(updateTargetName);
            newUpdateNodeBuilder.TargetTable = Sequence.Create<ISqlUpdateTarget>(Sql.UpdateTargetName(newName,
                sqlAliasName));
        }

        result = newUpdateNodeBuilder.Build();
        return true;
    }

    /// <summary>
    /// Returns false with the node unchanged when there is no TOP key-column decoration, when the
    /// target is not a plain name, or when the decision yields neither a table rewrite nor a key
    /// filter; the caller then goes on to the join rewrite.
    /// </summary>
    private bool TryApplyTopRowLimit(TSqlUpdateStatement node, TSqlToSnowContext ctx,
        out SqlCompound result)
    {
        var topKeyColumns = TSqlDecorations.GetDmlTopKeyColumns(node, ctx.ItemInstance);
        var tableName = (node.TargetTable.First as SqlUpdateTargetName)?.NameTarget;
        if (topKeyColumns is null || tableName is null)
        {
            result = node;
            return false;
        }

        // The existing WHERE condition, or null, feeds the decision and any table rewrite.
        var existingWhere = (node.UpdateOptions.FirstOrDefault(option => option is SqlUpdateWhereOption) as SqlUpdateWhereOption)?.WhereClause?.Condition;
        var decision = TSqlTopRewriteUtils.ResolveRowLimitRewrite(
            topKeyColumns,
            TSqlDecorations.GetDmlTopRowIdentityInferred(node, ctx.ItemInstance),
            node.TopClause.Value.Expression,
            tableName,
            existingWhere);
        if (decision.RequiresTableRewrite)
        {
            result = BuildTableRewrite(node, ctx, tableName, existingWhere, decision.RowCount);
            return true;
        }

        var keyFilterPredicate = decision.KeyFilterPredicate;
        if (keyFilterPredicate is null)
        {
            result = node;
            return false;
        }

        // The key filter becomes the only WHERE, and the original FROM and WHERE options are not
        // carried over; any other options are appended after it.
        result = BuildWithOptions(node, [Sql.UpdateWhereOption(Sql.WhereClause(keyFilterPredicate))]);
        return true;
    }

    private SqlCompound BuildTableRewrite(TSqlUpdateStatement node, TSqlToSnowContext ctx, SqlName tableName,
        SqlExpr condition, SqlExpr rowCount)
    {
        // On success, the rewritten statement is returned with a StatementSemanticsNotPreserved
        // issue that names the table.
        if (TSqlTopTableRewriteUtils.TryBuildUpdateRewrite(
                tableName,
                condition,
                rowCount,
                node.SetClause,
                out var rewrittenStatement) &&
            rewrittenStatement is not null)
        {
            EwiProcessor.AddEwiDecoration(rewrittenStatement, node, ctx,
                IssueName.StatementSemanticsNotPreserved, default, tableName.GetName());
            return rewrittenStatement;
        }

        // As a fallback, FROM and WHERE are kept in their original order, followed by the other
        // options, and the TOP clause is flagged as an unrecognized construct.
        var statement = BuildWithOptions(node,
            [.. node.UpdateOptions.Where(option => option is SqlUpdateFromOption or SqlUpdateWhereOption)]);
        EwiProcessor.AddEwiDecoration(statement, node, ctx, IssueName.UnrecognizedConstruct, default, "TOP CLAUSE");
        return statement;
    }

    /// <summary>
    /// Builds an UPDATE from the node's start, target and SET. The given options come first, and
    /// every non-FROM, non-WHERE option of the node is appended to that same list.
    /// </summary>
    private SqlUpdateStatement BuildWithOptions(TSqlUpdateStatement node, List<SqlUpdateOption> options)
    {
        var builder = new SqlUpdateStatement.Builder();
        CopyEquivalentParts(builder, node);
        CopyOptionClauses(options, node.UpdateOptions);
        builder.UpdateOptions = options;
        return builder.Build();
    }

    /// <summary>
    /// Skips null options, so callers can pass an option that may be absent.
    /// </summary>
    private void TryAddTableOption(SqlUpdateOption element, ref List<SqlUpdateOption> updateOptions)
    {
        if (element is not null)
        {
            updateOptions.Add(element);
        }
    }

    /// <summary>
    /// Join predicates come first, and an original WHERE is ANDed after them. It is wrapped in
    /// parentheses unless it already is, so an OR keeps its meaning: ON a.id = b.id with WHERE x =
    /// 1 OR y = 2 gives a.id = b.id AND (x = 1 OR y = 2).
    /// </summary>
    private void CreateNewWhereClause(SqlWhereClause whereClause, List<JoinElementData> joinElementDataList,
        ref List<SqlUpdateOption> updateOptions, UpdateContextStruct localCtx, string appliedSchema)
    {
        SqlExpr condition = null;
        condition = JoinConditionUtils.GetCondition(joinElementDataList, condition, appliedSchema);
        SqlWhereClause newWhereClause;
        if (whereClause?.Condition is not null)
        {
            var elementCondition = whereClause.Condition;
            if (condition is not null)
            {
                if (elementCondition is not SqlParenthesizedExpr)
                {
                    var seq = Sequence.Create<SqlExpr, SqlComma>(elementCondition);
                    elementCondition = Sql.ParenthesizedExpr(seq);
                }

                condition = Sql.And(condition, elementCondition);
            }
            else
            {
                condition = elementCondition;
            }
        }

        // With neither join conditions nor an original WHERE, no WHERE option is added.
        newWhereClause = condition is not null ? Sql.WhereClause(condition) : null;

        if (newWhereClause is not null) TryAddTableOption(Sql.UpdateWhereOption(newWhereClause), ref updateOptions);
    }

    /// <summary>
    /// Does nothing without a FROM; otherwise flattens every FROM element, removes the target table
    /// entry and adds the resulting FROM option.
    /// </summary>
    private void CreateNewFromClause(string targetTable, SqlFromClause fromClause,
        List<JoinElementData> joinElementDataList, ref List<SqlUpdateOption> updateOptions,
        ref UpdateContextStruct localCtx, TSqlToSnowContext ctx)
    {
        if (fromClause is null)
        {
            return;
        }

        var fromList = new List<SqlFromElement>();
        foreach (var fromElement in fromClause.Tables)
        {
            FillDataLists(joinElementDataList, fromList, fromElement, localCtx.UpdateTargetAlias, ref localCtx,
                ctx);
        }

        RemoveCartessianProducts(targetTable, ref fromList, ref localCtx, ctx);

        SqlUpdateFromOption tableOption = Sql.UpdateFromOption(Sql.FromClause(true, fromList));
        TryAddTableOption(tableOption, ref updateOptions);
    }

    /// <summary>
    /// Recursively flattens one FROM element into plain table entries and join data. For A JOIN B
    /// JOIN C, the outer join's data is recorded before recursing into A JOIN B. As a result,
    /// fromElementList ends as A, B, C, while joinElementDataList holds the C join before the B
    /// join.
    /// </summary>
    private void FillDataLists(List<JoinElementData> joinElementDataList, List<SqlFromElement> fromElementList,
        SqlFromElement fromElement, string targetAlias, ref UpdateContextStruct localCtx, TSqlToSnowContext ctx)
    {
        var tableFactor = fromElement as SqlTableFactor;
        var tableOrQueryFactor = tableFactor as SqlTableOrQueryFactor;
        var correlationName =
            tableOrQueryFactor?.GetOption<SqlAsCorrelationName>()
            ?.CorrelationName.Value;
        // A table whose correlation name equals the target alias is skipped, since the alias moves
        // to the UPDATE target.
        if (tableFactor is not null)
        {
            var fromElementNameToUpper = correlationName;
            // A bracketed alias is compared through symbol keys and then replaced by its flat name
            // form; an unbracketed one is compared as text, ignoring case.
            if (fromElementNameToUpper is not null && IsBracketed(targetAlias))
            {
                if (IsSameName(fromElementNameToUpper.GetName(), targetAlias))
                {
                    localCtx.UpdateTargetAlias = fromElementNameToUpper.GetName(NameFormat.Flat);
                    return;
                }
            }
            else if (fromElementNameToUpper is not null &&
                     string.Equals(fromElementNameToUpper.GetName(), targetAlias, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            fromElementList.Add(tableFactor);
        }

        else if (fromElement is SqlJoinedTable joinedTable)
        {
            // A natural join without a specification contributes no condition, so it stays in FROM
            // as a whole.
            if (joinedTable.Join is SqlNaturalQualifiedJoin { Specification.HasValue: false })
            {
                fromElementList.Add(fromElement);
                return;
            }

            var joinElemementData = JoinConditionUtils.GetJoinElementData(joinedTable);

            joinElementDataList.Add(joinElemementData);
            FillDataLists(joinElementDataList, fromElementList, joinedTable.TableReference, targetAlias,
                ref localCtx, ctx);
            fromElementList.Add(joinElemementData.SecondTableReference);
        }
    }

    /// <summary>
    /// When no alias is known yet, drops every table entry whose name matches the target name,
    /// ignoring case. If such an entry has a correlation name, it is recorded in FromTableReference
    /// and becomes the target alias. The alias check is taken once before the loop, so setting the
    /// alias inside it does not stop later matches from being dropped.
    /// </summary>
    private void RemoveCartessianProducts(string targetName,
        ref List<SqlFromElement> fromElementList, ref UpdateContextStruct localCtx, TSqlToSnowContext ctx)
    {
        if (fromElementList is null)
        {
            return;
        }

        var newFromList = new List<SqlFromElement>();
        var aliasIsNotNull = !string.IsNullOrEmpty(localCtx.UpdateTargetAlias);

        foreach (var fromElement in fromElementList)
        {
            if (aliasIsNotNull || fromElement is not SqlTableOrQueryFactor node ||
                !ValidTableFactor(node, targetName, out var tableNameReference))
            {
                newFromList.Add(fromElement);
            }
            else if (node.HasOptionType<SqlAsCorrelationName>())
            {
                var correlationName = node.GetOption<SqlAsCorrelationName>()
                    .CorrelationName.Value.GetName(NameFormat.Flat);
                localCtx.FromTableReference?.Add(correlationName, tableNameReference);
                localCtx.UpdateTargetAlias = correlationName;
            }
        }

        fromElementList = newFromList;
    }

    /// <summary>
    /// Succeeds only when the factor has a table-or-query name matching the target;
    /// tableNameReference is then that name, and empty otherwise.
    /// </summary>
    private bool ValidTableFactor(SqlTableOrQueryFactor node, string targetName,
        out string tableNameReference)
    {
        var validTableNameReference = node.TableOrQuery ?? null;
        if (validTableNameReference is not null && ValidTargetTableReference(validTableNameReference, targetName))
        {
            tableNameReference = validTableNameReference.GetName();
            return true;
        }

        tableNameReference = string.Empty;
        return false;
    }

    private bool ValidTargetTableReference(ISqlName name, string targetName)
    {
        // Compares the default name form with the target name, ignoring case.
        return name.GetName().Equals(targetName, StringComparison.OrdinalIgnoreCase);
    }

    private void CopyEquivalentParts(SqlUpdateStatement.Builder target, TSqlUpdateStatement source)
    {
        target.UpdateStart = source.UpdateStart;
        target.TargetTable = source.TargetTable;
        target.SetClause = source.SetClause;
    }

    /// <summary>
    /// True when any top-level FROM element is a joined table, whatever the join kind; a null FROM
    /// or a null table list gives false.
    /// </summary>
    private bool HasLeftOrRightJoin(SqlFromClause fromClause)
    {
        if (fromClause?.Tables is null)
        {
            return false;
        }

        return fromClause?.Tables.Any(fromContent => fromContent is SqlJoinedTable) == true;
    }

    /// <summary>
    /// Null and empty names count as not bracketed.
    /// </summary>
    private static bool IsBracketed(string name) => name?.StartsWith('[') == true;

    /// <summary>
    /// Compares the symbol keys built from both names, ignoring case; a null or empty other never
    /// matches.
    /// </summary>
    private static bool IsSameName(string name, string other)
    {
        if (string.IsNullOrEmpty(other))
        {
            return false;
        }

        var nameKey = TSqlSymbolKeyFactory.Instance.CreateKey(name);
        var otherKey = TSqlSymbolKeyFactory.Instance.CreateKey(other);

        return string.Equals(nameKey?.Key, otherKey?.Key, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Appends every option other than FROM and WHERE, in source order, after whatever options
    /// already holds.
    /// </summary>
    private void CopyOptionClauses(List<SqlUpdateOption> options, Sequence<SqlUpdateOption> updateOptions)
    {
        foreach (var option in updateOptions)
        {
            if (option is not SqlUpdateFromOption and not SqlUpdateWhereOption)
            {
                options.Add(option);
            }
        }
    }

    #endregion
}
