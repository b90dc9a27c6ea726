/*
 * Splits a T-SQL ALTER TABLE statement into several wrapped statements when its first action adds
 * or drops a table element. IsApplicable fills the local context's identity flag from the
 * statement's decorations. NewNodes then passes that context by ref to TransformAlterActions, so
 * the flag reaches the code that builds the statements. Each result is wrapped with a flag that is
 * false when the item is decorated as commented, and only ALTER TABLE results receive the original
 * statement's decorations.
 */
using System.Linq;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Contexts;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[method: ImportingConstructor]
public class TSqlAlterTableAddMultiActionReplacer(
    [Import(AllowDefault = true)] TSqlAlterTableAddStatementUtils alterUtils
    ) : TSqlMultiReplaceAstDelegate<TSqlStat, ISqlStatement, TSqlToSnowContext, TSqlAlterTableAddLocalContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Top;

    private readonly TSqlAlterTableAddStatementUtils AlterUtils = alterUtils;

    protected override bool IsApplicable(TSqlStat node, TSqlToSnowContext context, out TSqlAlterTableAddLocalContext localContext)
    {
        // The out context is assigned before any early return, and HasIdentity is read before the
        // type checks, so it is set even for rejected nodes.
        localContext = default;
        localContext.HasIdentity = TSqlDecorations.GetHasIdentity(node.Stat, context.ItemInstance);
        if (node.GetStatement() is not SqlAlterTableStatement alterTableStatement) return false;

        if (Temporal.TSqlSystemVersioningUtils.IsVersioningSplitBlocked(alterTableStatement)) return false;
        var firstAction = alterTableStatement.AlterTableAction.FirstOrDefault();

        // Only the first action decides, and an empty action list yields null, which matches
        // neither type.
        return firstAction is SqlAddTableElement or SqlDropTableAction;
    }

    protected override ISqlStatement[] NewNodes(TSqlStat node, TSqlToSnowContext ctx, ref TSqlAlterTableAddLocalContext localContext)
    {
        // This cast holds only because IsApplicable accepted this node as a
        // SqlAlterTableStatement.
        var alterTable = (SqlAlterTableStatement) node.GetStatement();
        var newListOfStatements = AlterUtils.TransformAlterActions(alterTable, ref localContext, ctx)
            .ConvertAll(item => (ISqlStatement)TSql.Stat((ISqlStatement)item, !Decorations.IsCommented(item, ctx.ItemInstance)));

        foreach (var item in newListOfStatements.Where(item => item is TSqlStat { Stat: SqlAlterTableStatement }))
        {
            // Other results, such as separate statements produced by the transform, are left
            // without the original's decorations.
            ctx.CurrentItem.SourceBuilder.CopyDecorations(item, alterTable);
        }

        return newListOfStatements.ToArray();
    }
}
