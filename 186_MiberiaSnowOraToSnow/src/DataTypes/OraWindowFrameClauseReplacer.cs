using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.DataTypes;

/// <summary>
/// Ora window frame clause rewriter to be executed as a replacer.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraWindowFrameClauseReplacer : OraSingleReplaceAstDelegate<SqlWindowFrameClause, SqlWindowFrameClause, OraToSnowContext>
{
    /// <summary>
    /// This method verifies if any replacement is needed,
    /// To be used internally by the replacer.
    /// </summary>
    /// <param name="node">The node to verify.</param>
    /// <param name="context">The execution context.</param>
    protected override bool IsApplicable(SqlWindowFrameClause node, OraToSnowContext context)
    {
        // ROWS and GROUPS always get rewritten: GROUPS becomes ROWS with a warning, and a ROWS
        // frame is only marked as adjusted.
        return node.Units is SqlRowsUnit || node.Units is SqlGroupsUnit || ShouldReplaceRangeUnits(node);
    }

    /// <summary>
    /// Handles the transformation logic for the node.
    /// </summary>
    /// <param name="node">The original node.</param>
    /// <param name="ctx">The context of the transformation.</param>
    protected override SqlWindowFrameClause NewNode(SqlWindowFrameClause node, OraToSnowContext ctx)
    {
        // The warning is attached to the original units so it follows the source text, not the
        // rebuilt node.
        var origUnits = ((SqlWindowFrameClause)ctx.OriginalNode).Units;

        var ewiName = Miberia.Snow.Issues.IssueName.WindowFrameOutputMayNotBeEquivalent;
        string extraLiteral = string.Empty;

        // RANGE and GROUPS change meaning when turned into ROWS, so they get the stronger warning
        // that names the source keyword.
        if (node.Units is SqlRangeUnit or SqlGroupsUnit)
        {
            ewiName = Miberia.Snow.Issues.IssueName.WindowFrameUnitWasChangedToRows;
            // The original keyword text, such as RANGE or GROUPS, is passed to the warning
            // message.
            extraLiteral = (node.Units is SqlRangeUnit rangeUnit) ? rangeUnit.Range.Text : ((SqlGroupsUnit)node.Units).Groups.Text;
        }

        // Preserving original comments
        var unitComments = CommentUtils.CopyNodeComments(node.Units, Miberia.Snow.Common.EmbeddedCommentsBehavior.All);
        // Every applicable frame ends up as ROWS, with the comments of the old unit copied so they
        // are not lost.
        var newUnit = NodeCommentsUtils.AddOriginalComments(Sql.RowsUnit(), unitComments, null);

        var copiedClause = node.Copy(newUnit, null, null, ctx);
        EwiProcessor.AddEwiDecoration(copiedClause, origUnits, ctx, ewiName, CommentPos.AfterNode, extraLiteral);

        return copiedClause;
    }

    /// <summary>
    /// Determines whether the given <paramref name="node"/> RANGE unit should be replaced.
    /// Returns <c>false</c> when the frame starts at UNBOUNDED PRECEDING or is a BETWEEN frame
    /// whose bounds use neither PRECEDING nor FOLLOWING offsets; otherwise <c>true</c>.
    /// </summary>
    /// <param name="node">The <paramref name="node"/> SqlWindowFrameClause node to be analyzed and checked whether it should be replaced.</param>
    private bool ShouldReplaceRangeUnits(SqlWindowFrameClause node)
    {
        var frameBoundary = node.Frame.ExtentValue;
        if (frameBoundary.Value is SqlUnboundedPreceding)
        {
            // A frame that starts at UNBOUNDED PRECEDING with a RANGE unit is kept as written,
            // since Snowflake can run that RANGE frame unchanged.
            return false;
        }

        // A RANGE frame is kept only when neither BETWEEN bound is an offset; a frame like 1
        // PRECEDING AND CURRENT ROW is rewritten.
        if (frameBoundary.Value is SqlWindowFrameBetween betweenFrame
            && betweenFrame.Value1 is not SqlWindowFramePreceding
            && betweenFrame.Value1 is not SqlWindowFrameFollowing
            && betweenFrame.Value2 is not SqlWindowFramePreceding
            && betweenFrame.Value2 is not SqlWindowFrameFollowing)
        {
            return false;
        }

        return true;
    }
}
