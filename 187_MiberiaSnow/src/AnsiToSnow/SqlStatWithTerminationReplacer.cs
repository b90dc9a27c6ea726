/*
 * Normalizes terminators on terminated script statements. A node that already has a termination
 * token is returned as is. One without a token is rebuilt with a semicolon. Empty statements,
 * commented statements, null-contained wrappers and views missing dependencies are rebuilt through
 * the wrapper overload that takes no semicolon flag. Out-of-scope units and nodes that did not
 * parse are excluded, so other rules can handle them.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.SnowFlake.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.AnsiToSnow;

/// <summary>
/// Convert Statements with Termination, i.e., adds ';'
/// </summary>
[Export("Ansi->Snow", typeof(IExtensibleAstDelegate))]
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
[Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
public class SqlStatWithTerminationReplacer
    : SingleReplaceAstDelegate<IScriptStatWithTermination, IScriptStatWithTermination, ToSnowContext>
{
    /// <inheritdoc/>
    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    /// <inheritdoc/>
    public override bool PreserveInnerComments { get { return false; } }

    /// <inheritdoc/>
    protected override bool IsApplicable(IScriptStatWithTermination node, ToSnowContext context)
    {
        // Out-of-scope units are left to the script termination rule so both rules never rewrite
        // the same node; a statement that did not parse (an error node, or one around an error node) is
        // left to ParsingErrorHandlerReplacer, which claims error nodes.
        return !node.DidNotParse() && node.GetStat() is not ISqlOutOfScopeTopLevelCodeUnit;
    }

    /// <inheritdoc/>
    protected override IScriptStatWithTermination NewNode(IScriptStatWithTermination node, ToSnowContext ctx)
    {
        var newNodeValue = node;
        // Starts as whether the original node carries a termination token. Null is used later as a
        // third state, meaning rebuild without the semicolon flag.
        bool? hasTermination = node.HasTerminationToken();
        var stat = node.GetStat();

        // For example, a CREATE VIEW decorated as missing dependencies and ending in ';' starts as
        // true. It becomes null here and is rebuilt by the default branch instead of being kept.
        if(IsEmptyStatOrViewMissingDependencies(node, ctx) || IsNullContainedStat(node) || stat.IsCommented(ctx.ItemInstance))
        {
            hasTermination = null;
        }
        // True returns the original node untouched, false forces a semicolon, and null calls the
        // overload without the semicolon argument.
        newNodeValue = hasTermination switch
        {
            true => newNodeValue,
            false => Sfs.StatWithTermination(stat, semicolon: true),
            _ => Sfs.StatWithTermination(stat),
        };
        newNodeValue = stat is not null && stat.IsCommented(ctx.ItemInstance) && node.HasTerminationToken()
                ? Sfs.StatWithTermination(stat)
                : newNodeValue;
        return newNodeValue;
    }

    private static bool IsEmptyStatOrViewMissingDependencies(IScriptStatWithTermination node, ToSnowContext ctx)
    {
        return IsEmptyStatOrViewMissingDependencies(node.GetStat(), ctx);
    }

    /// <summary>
    /// The &amp;&amp; operands bind before ||, so the missing-dependencies decoration is looked up
    /// only for views.
    /// </summary>
    private static bool IsEmptyStatOrViewMissingDependencies(IScriptTopLevelElement node, ToSnowContext ctx)
    {
        return node is SfEmptyQuery ||
               node is SqlCreateView view && Decorations.GetDecorationHasMissingDependencies(view, ctx.ItemInstance);
    }

    /// <summary>
    /// Only one level of nesting is inspected. A wrapper nested two levels deep is not unwrapped
    /// any further.
    /// </summary>
    private static bool IsNullContainedStat(IScriptStatWithTermination node)
    {
        // Detects a nested terminated wrapper whose inner statement is absent (an error node's never is set).
        return node.GetStat() is IScriptStatWithTermination { IsError: false } statWithTermination && statWithTermination.GetStat() == null;
    }
}
