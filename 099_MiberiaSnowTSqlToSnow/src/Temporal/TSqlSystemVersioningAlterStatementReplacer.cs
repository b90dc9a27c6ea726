using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Temporal;

/// <summary>
/// Comments out a whole 'ALTER TABLE' statement when it only performs system
/// versioning maintenance. Its children are not visited, so the period elements
/// the statement wraps do not raise separate EWIs.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSystemVersioningAlterStatementReplacer
    : TSqlSingleReplaceAstDelegate<SqlAlterTableStatement, SqlAlterTableStatement, TSqlToSnowContext>
{
    /// <summary>
    /// Higher priority lets the whole statement be claimed before the option, period and
    /// add-element replacers run on its parts.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.Higher;

    protected override bool IsApplicable(SqlAlterTableStatement node, TSqlToSnowContext context)
        => TSqlSystemVersioningUtils.IsVersioningMaintenanceOnly(node);

    /// <summary>
    /// Skipping children keeps the inner period and option replacers from adding duplicate EWIs
    /// inside text that is already commented out.
    /// </summary>
    protected override void BeforeChildren(SqlAlterTableStatement node, TSqlToSnowContext ctx)
        => ctx.Visitor.SkipChildren(false);

    protected override SqlAlterTableStatement NewNode(SqlAlterTableStatement node, TSqlToSnowContext ctx)
    {
        EwiProcessor.AddEwiDecoration(node, ctx,
            IssueName.SystemVersioningNotSupported, CommentPos.Undefined);
        // The node is commented out and marked, then returned unchanged, so the statement text
        // stays in the output as a comment.
        Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter.CommentOut(ctx.ItemInstance, node);
        Decorations.SetHasCommentOutMarker(node, ctx.ItemInstance);
        return node;
    }
}
