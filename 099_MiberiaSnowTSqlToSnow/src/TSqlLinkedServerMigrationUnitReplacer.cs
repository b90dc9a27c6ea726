using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Transact.Script.Ast;
using SfScript = SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Top-level TSql -> Snowflake replacer for the linked-server/OPENQUERY/sp_executesql
/// migration. It only fires on a top-level TSQL unit that carries a linked-server
/// migration plan, and replaces that unit with the migrated Snowflake unit the
/// factory produced. Ordinary statements carry no such plan and flow through untouched.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlLinkedServerMigrationUnitReplacer
    : BaseTopLevelReplaceAstDelegate<TSqlsUnit, SfScript.IScriptUnit, TSqlToSnowContext>
{
    private readonly ITSqlLinkedServerMigrationAstFactory astFactory;

    /// <summary>
    /// High priority lets this whole-unit replacement run ahead of medium-priority replacers such
    /// as the PRINT replacer.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.High;

    [ImportingConstructor]
    public TSqlLinkedServerMigrationUnitReplacer(ITSqlLinkedServerMigrationAstFactory astFactory)
    {
        this.astFactory = astFactory;
    }

    /// <summary>
    /// The unit participates only when a linked-server migration plan is attached
    /// to the (node, item) pair.
    /// </summary>
    protected override bool IsApplicable(
        TSqlsUnit node,
        TSqlToSnowContext context)
    {
        // IsApplicable only checks that a plan is attached; the plan itself is read again in
        // NewNode, so a unit whose plan is null still counts as applicable.
        var plan = TSqlLinkedServerMigrationDecorations.TryGetLinkedServerMigrationPlan(node, context.ItemInstance, out var _);
        return plan;
    }

    /// <summary>
    /// Replaces the unit with the migrated Snowflake unit the factory produced. If
    /// the decoration or the factory yields nothing, returns the original unit.
    /// The original unit's comments are copied onto the migrated unit.
    /// </summary>
    protected override SfScript.IScriptUnit NewNode(TSqlsUnit node, TSqlToSnowContext ctx)
    {
        // Each failure path (no plan, null plan, factory refusal, null script) returns the
        // original node, so the unit passes through unchanged rather than being dropped.
        if (!TSqlLinkedServerMigrationDecorations.TryGetLinkedServerMigrationPlan(node, ctx.ItemInstance, out var plan)
            || plan is null || !astFactory.TryCreateUnit(plan, out var script) || script is null)
            return node;

        // Comments are moved rather than copied (EmbeddedCommentsBehavior.Move), so the migrated
        // script becomes their owner and they are not emitted twice.
        script.AddOriginalComments(
            node.CopyNodeComments(EmbeddedCommentsBehavior.Move));
        return script;
    }
}
