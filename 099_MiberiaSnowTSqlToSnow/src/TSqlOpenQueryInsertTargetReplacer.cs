/*
 * Turns a T-SQL INSERT INTO body whose target is OPENQUERY into a plain Snowflake insert target,
 * at syntax-specific priority. IsApplicable needs two things: TSqlOpenQueryInsertTargetUtils must
 * find an OPENQUERY target, and it must resolve a Snowflake table name and column names through
 * the injected name transformer. NewNode resolves the names again and builds a simple table name
 * plus an optional column list. It calls RemoveOpenQueryMissingObject, then copies the node with
 * the new target.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.Tools.Composition;
using static Miberia.Snow.Issues.IssueName;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlOpenQueryInsertTargetReplacer : TSqlSingleReplaceAstDelegate<TSqlInsertIntoBodyStatement, SqlInsertIntoBody, TSqlToSnowContext>
{
    private readonly TSqlToSnowNameTransformer nameTransformer;

    [ImportingConstructor]
    public TSqlOpenQueryInsertTargetReplacer(TSqlToSnowNameTransformer nameTransformer)
    {
        this.nameTransformer = nameTransformer;
    }

    public override PriorityLevel SCPriority => PriorityLevel.SyntaxSpecific;

    protected override bool IsApplicable(TSqlInsertIntoBodyStatement node, TSqlToSnowContext context)
    {
        if (!TSqlOpenQueryInsertTargetUtils.TryGetOpenQueryInsertTarget(node, out _))
        {
            return false;
        }

        return TSqlOpenQueryInsertTargetUtils.TryResolveSnowflakeNames(
            node,
            context.ItemInstance,
            nameTransformer,
            out _,
            out _);
    }

    protected override SqlInsertIntoBody NewNode(TSqlInsertIntoBodyStatement node, TSqlToSnowContext ctx)
    {
        // The names are resolved again because IsApplicable discarded its outputs. If resolution
        // fails now, the node is returned untouched.
        if (!TSqlOpenQueryInsertTargetUtils.TryResolveSnowflakeNames(
            node,
            ctx.ItemInstance,
            nameTransformer,
            out var snowflakeTableName,
            out var columnNames))
        {
            return node;
        }

        var insertionTargetName = Sql.InsertionTargetName(Sql.SimpleName(Sql.Ident(snowflakeTableName)));
        var columnList = BuildColumnList(columnNames);

        // Runs only after resolution succeeded, before the node is copied.
        TSqlOpenQueryUnwrapUtils.RemoveOpenQueryMissingObject(node, ctx);

        // With no resolved columns, only the target is replaced, so the node keeps whatever column
        // list it already had.
        if (columnList is null)
        {
            return node.Copy(
                insertionTarget: insertionTargetName,
                trackerTokenSource: ctx);
        }

        return node.Copy(
            insertionTarget: insertionTargetName,
            columnList: Zenletia.Common.AST.Option.New(columnList),
            trackerTokenSource: ctx);
    }

    private static SqlParenthesizedExpr? BuildColumnList(System.Collections.Generic.List<string> columnNames)
    {
        // An empty list yields null, which tells NewNode to keep the existing column list instead
        // of emitting empty parentheses.
        if (columnNames.Count == 0)
        {
            return null;
        }

        var exprs = new System.Collections.Generic.List<SqlExpr>();
        foreach (var columnName in columnNames)
        {
            // Each name becomes a single-name identifier expression, so ["a", "b"] produces (a,
            // b).
            exprs.Add(Sql.SingleNameExpr(Sql.Ident(columnName)));
        }

        return Sql.ParenthesizedExpr(
            Zenletia.Common.AST.Sequence.Create<SqlExpr, SqlComma?>(exprs));
    }
}
