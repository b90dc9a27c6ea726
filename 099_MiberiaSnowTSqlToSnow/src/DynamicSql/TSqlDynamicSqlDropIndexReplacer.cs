using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;
using PrettyPrinter = Zenletia.Common.Tools.PrettyPrinter;

namespace Miberia.Snow.TSqlToSnow.DynamicSql;

// Top-level replacer for a DROP INDEX statement that was recognised as a no-op
// inside a dynamic SQL block. Transact DROP INDEX has no Snowflake equivalent,
// so the statement is commented out and decorated with an issue.
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDynamicSqlDropIndexReplacer : BaseTopLevelReplaceAstDelegate<TSqlDropIndex, TSqlDropIndex, TSqlToSnowContext>
{
    /// <summary>
    /// Runs at priority 100 so this replacement is chosen over other delegates that also match DROP
    /// INDEX.
    /// </summary>
    public override PriorityLevel SCPriority => (PriorityLevel)100;

    /// <summary>
    /// Applies only when the enclosing script statement holds exactly this DROP INDEX and the
    /// recognizer reports it as a no-op; a DROP INDEX with no enclosing statement is left alone.
    /// </summary>
    protected override bool IsApplicable(TSqlDropIndex node, TSqlToSnowContext context)
    {
        var sqlStatement = context.GetParents().FirstOfType<TSqlsStat>(context);
        return sqlStatement is not null
            && sqlStatement.Statement is TSqlDropIndex
            && TSqlDynamicSqlDropIndexRecognizer.IsNoOpDropIndex(sqlStatement, context);
    }

    protected override void BeforeChildren(TSqlDropIndex node, TSqlToSnowContext ctx)
    {
        base.BeforeChildren(node, ctx);
        // Children are still visited, so nested nodes are converted before the statement is
        // commented out.
        ctx.Visitor.SkipChildren(false);
    }

    protected override TSqlDropIndex NewNode(TSqlDropIndex node, TSqlToSnowContext ctx)
    {
        // The issue is attached before commenting out so the warning travels with the commented
        // text.
        EwiProcessor.AddEwiDecoration(node, ctx, IssueName.UnsupportedSystemFunctionConvertedToCommentedOut);
        PrettyPrinter.PrettyPrinter.CommentOut(ctx.ItemInstance, node);
        // Marks the node so later passes can tell it was commented out on purpose.
        node.SetHasCommentOutMarker(ctx.ItemInstance);
        return node;
    }
}
