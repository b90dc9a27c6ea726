/*
 * Comments out a CREATE TRIGGER that is nested inside a SQL code unit, or whose body holds a
 * triggered action with a TdSetTriggeredStatement. IsApplicable hands off to that two-part test.
 * ReplaceTopLevel keeps the same node as its result. It attaches two issue decorations to the
 * front, comments the node out through the pretty printer, marks the transformation and records
 * its lines as out-of-scope code.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdNestedCreateTriggerReplacer
    : TopLevelUnitReplaceAstDelegate<SqlCreateTrigger, SqlCreateTrigger, T12ToSnowReplacerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Highest;
    protected override bool IsApplicable(SqlCreateTrigger node, T12ToSnowReplacerContext context) =>
        ShouldMarkNestedOrSetActionTrigger(node, context);

    private bool ShouldMarkNestedOrSetActionTrigger(SqlCreateTrigger node, T12ToSnowReplacerContext context) =>
        TdDecorations.IsNestedInSqlCodeUnit(node, context.ItemInstance) || HasSetTriggeredAction(node);

    private static bool HasSetTriggeredAction(SqlCreateTrigger node)
    {
        // A trigger without a body has no triggered action, so it is commented out only when it is
        // nested.
        if (node.Body is null)
            return false;

        // The loop stops at the first matching clause, so one set-triggered action among several
        // clauses is enough.
        foreach (var clause in node.Body)
            if (clause is SqlTriggeredAction { TriggeredStatement: TdSetTriggeredStatement })
                return true;

        return false;
    }


    protected override void InitTopLevelDependencies(SqlCreateTrigger node, T12ToSnowReplacerContext ctx)
    {
        ctx.Visitor.SkipChildren(false);
    }

    protected override bool ReplaceTopLevel(SqlCreateTrigger node, T12ToSnowReplacerContext ctx,
        out SqlCreateTrigger result)
    {
        result = node;
        var friendlyName = node.GetFriendlyName();
        EwiProcessor.AddEwiDecoration(result, ctx, IssueName.CommentOutTriggerAlterTrigger, CommentPos.Front, friendlyName);
        // The second issue gets the friendly name followed by " IS" as its argument, while the
        // first issue gets the bare name.
        EwiProcessor.AddEwiDecoration(result, ctx, IssueName.TriggersWereCommentedOut, CommentPos.Front, $"{friendlyName} IS");
        Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter.CommentOut(ctx.ItemInstance, result);
        node.MarkTransformation(ctx);

        OutOfScopeCodeUnitCalculator.AddOutOfScopeLinesOfCode(node, ctx.LocatorToken);

        return true;
    }
}
