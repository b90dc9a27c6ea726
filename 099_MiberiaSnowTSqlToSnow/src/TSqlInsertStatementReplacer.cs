/*
 * Rewrites top-level INSERT statements for the T-SQL and Synapse conversions to Snowflake, leaving
 * procedural INSERT ... EXECUTE forms alone. Two T-SQL forms are decorated with an issue and
 * marked as invalid top-level objects without being rewritten: INSERT ... EXECUTE outside a
 * procedural block, and INSERT ... DEFAULT VALUES. Other T-SQL forms get an explicit INTO, and
 * their column lists are cut to the last name part. Plain ANSI bodies only get INTO.
 * InitTopLevelDependencies sets ctx.IsInsideExec for EXECUTE bodies, and AfterChildren clears it
 * before ExitNode, so the flag covers the statement's children.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using static Miberia.Snow.Issues.IssueName;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]

public class TSqlInsertStatementReplacer : TSqlTopLevelQueryReplaceAstDelegate<SqlInsertStatement, SqlInsertStatement>
{
    /// <summary>
    /// Can be null because the import allows a default. Dynamic SQL warnings are then skipped, but
    /// the issue decoration is still added.
    /// </summary>
    private readonly ITSqlDynamicSqlUsagesHelper tSqlDynamicSqlUsagesHelper;

    [ImportingConstructor]
    public TSqlInsertStatementReplacer([Import(AllowDefault = true)] ITSqlDynamicSqlUsagesHelper
        tSqlDynamicSqlUsagesHelper)
    {
        this.tSqlDynamicSqlUsagesHelper = tSqlDynamicSqlUsagesHelper;
    }

    /// <summary>
    /// Returns false for procedural INSERT ... EXECUTE statements of the current item, so this
    /// replacer never touches them.
    /// </summary>
    protected override bool IsApplicable(SqlInsertStatement node, TSqlToSnowContext context)
        => !node.IsProceduralInsertIntoExecute(context.ItemInstance);

    protected override bool ReplaceTopLevel(SqlInsertStatement node, TSqlToSnowContext ctx, out SqlInsertStatement result)
    {
        // Starts as the original node, so every path that does not rebuild the statement hands
        // back the input unchanged.
        result = node;

        if (node.Body is TSqlInsertBodyStatement tsqlInsertBodyStatement
            && tsqlInsertBodyStatement.IntoBody is TSqlInsertIntoBodyStatement into)
        {
            // if it's an execute and we're not inside a procedural block, we can't translate it, we don't support dynamic sql
            if (into.InsertBody.Value is TSqlInsertIntoExecute && !ctx.IsEmbeddedInProceduralBlock)
            {
                // This runs before the decoration, and is skipped when the import allows a default
                // and no helper was supplied.
                tSqlDynamicSqlUsagesHelper?.AddWarning(node, ctx);

                EwiProcessor.AddEwiDecoration(
                    node,
                    ctx,
                    DynamicSqlNotTranslated);
                // Records the statement in the item instance as an invalid top-level object, in
                // addition to the decoration.
                Miberia.Snow.Common.Decorations.SetInvalidTopLevelObject(ctx.ItemInstance, node);
            }
            // if the body is default values, we can't translate it, snowflake doesn't support it
            else if (into.InsertBody.Value is SqlInsertValuesDefaultValues)
            {
                EwiProcessor.AddEwiDecoration(
                    node,
                    ctx,
                    NotSupportedInSnowflake,
                    CommentPos.Suffix,
                    "INSERT WITH DEFAULT VALUES");
                Miberia.Snow.Common.Decorations.SetInvalidTopLevelObject(ctx.ItemInstance, node);
            }
            else
            {
                // update the into body
                if (!into.Into.HasValue)
                {
                    // INTO is missing, so it is added while the column list is rewritten. For
                    // example, INSERT t (x.a) VALUES (1) becomes INSERT INTO t (a) VALUES (1).
                    var newInto = into.Copy(
                        into: true,
                        columnList: into.ColumnList.HasValue ? ExtractSingleNamesFromQualifiedNames(into.ColumnList.Value, ctx) : into.ColumnList,
                        trackerTokenSource: ctx);
                    result = node.Copy(body: tsqlInsertBodyStatement.Copy(intoBody: newInto, trackerTokenSource: ctx), trackerTokenSource: ctx);
                }
                else
                {

                    // INTO is already present, so only the column list is rewritten. A missing
                    // column list stays missing.
                    var newInto = into.Copy(
                        columnList: into.ColumnList.HasValue ? ExtractSingleNamesFromQualifiedNames(into.ColumnList.Value, ctx) : into.ColumnList,
                        trackerTokenSource: ctx);
                    result = node.Copy(body: tsqlInsertBodyStatement.Copy(intoBody: newInto, trackerTokenSource: ctx), trackerTokenSource: ctx);
                }
            }
        }
        else if (node.Body is SqlInsertIntoBody insertIntoBody)
        {
            // Plain insert bodies only gain INTO, and their column lists are left as they are.
            if (!insertIntoBody.Into.HasValue)
            {
                var newInto = insertIntoBody.Copy(into: true, trackerTokenSource: ctx);
                result = node.Copy(body: newInto, trackerTokenSource: ctx);
            }
        }
        // Returns true on every path, including decorated and unchanged statements. The caller
        // uses result either way.
        return true;
    }

    protected override void InitTopLevelDependencies(SqlInsertStatement node, TSqlToSnowContext ctx)
    {
        if (node.Body is TSqlInsertBodyStatement tsqlInsertBodyStatement
            && tsqlInsertBodyStatement.IntoBody is TSqlInsertIntoBodyStatement into
            && into.InsertBody.Value is TSqlInsertIntoExecute)
        {
            // The flag stays set while the children are visited and is reset in AfterChildren.
            ctx.IsInsideExec = true;
        }
    }

    protected override void AfterChildren(SqlInsertStatement node, TSqlToSnowContext ctx)
    {
        // Resets the flag set by InitTopLevelDependencies before ExitNode runs, so later
        // statements do not see a stale EXECUTE state.
        if (ctx.IsInsideExec)
        {
            ctx.IsInsideExec = false;
        }
        ExitNode(node, ctx);
    }

    private SqlParenthesizedExpr ExtractSingleNamesFromQualifiedNames(
        SqlParenthesizedExpr node,
        TSqlToSnowContext ctx)
    {
        List<SqlExpr> resultList = [];

        // A qualified name keeps only its right part, so t.col becomes col. Any other expression
        // is kept as is, and order is preserved.
        node.Expr.ForEach((expr, _) => resultList.Add(expr is TSqlQualifiedNameExpr qualifiedName ? qualifiedName.Right : expr));

        return node.Copy(resultList, ctx);
    }
}
