/*
 * Registers one replacer for both the TSql and Sy conversions to Snow that handles temporal FOR
 * SYSTEM_TIME table source clauses. It hands the base replacer a FeatureNotSupported issue naming
 * the clause, and it comments the node out before the node is replaced.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.Temporal;

/// <summary>
/// Comments out temporal FOR SYSTEM_TIME table source clauses.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlForSystemTimeClauseReplacer : BaseCommentOutEwiReplacer<SqlForKeywordTime, TSqlToSnowContext>
{
    /// <inheritdoc />
    protected override IssueName IssueToApply(SqlForKeywordTime node, TSqlToSnowContext ctx)
    {
        return IssueName.FeatureNotSupported;
    }

    /// <inheritdoc />
    protected override string[] EwiArguments(SqlForKeywordTime node, TSqlToSnowContext ctx)
    {
        return ["FOR SYSTEM_TIME CLAUSE"];
    }

    /// <inheritdoc />
    protected override void BeforeNodeReplaced(ref SqlForKeywordTime result, TSqlToSnowContext ctx)
    {
        // The node is commented out in this item's printed output first, and then a decoration
        // records the comment-out marker on that same node.
        PrettyPrinter.CommentOut(ctx.ItemInstance, result);
        Decorations.SetHasCommentOutMarker(result, ctx.ItemInstance);
    }
}
