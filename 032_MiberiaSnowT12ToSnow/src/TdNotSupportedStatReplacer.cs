/*
 * Comments out a script statement that RemoveOrCommentStatManager marks for commenting out,
 * tagging it with a StatementCommentedOut issue whose argument is the node's type name. A
 * statement wrapping a TdCreateErrorTable is exempt when view columns are already recorded for
 * that table. Before the node is replaced, it is commented out through the pretty printer and
 * given the comment-out marker decoration.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdNotSupportedStatReplacer : BaseCommentOutEwiReplacer<TdsStat, T12ToSnowReplacerContext>
{
    protected override bool IsApplicable(TdsStat node, T12ToSnowReplacerContext context)
    {
        return RemoveOrCommentStatManager.Instance.HasToBeCommentedOut(node, false) && !IsErrorTableConvertedToView(node, context);
    }

    protected override string[] EwiArguments(TdsStat node, T12ToSnowReplacerContext ctx)
    {
        return [NamingUtils.GetNodeTypeName(node)];
    }

    protected override IssueName IssueToApply(TdsStat node, T12ToSnowReplacerContext ctx)
    {
        return IssueName.StatementCommentedOut;
    }

    protected override void BeforeNodeReplaced(ref TdsStat result, T12ToSnowReplacerContext ctx)
    {
        // The base comments out only informational issues; StatementCommentedOut is an EWI, which it
        // keeps active, so the statement is commented out here, as its issue says.
        PrettyPrinter.CommentOut(ctx.ItemInstance, result);
        Decorations.SetHasCommentOutMarker(result, ctx.ItemInstance);
    }

    private static bool IsErrorTableConvertedToView(TdsStat node, T12ToSnowReplacerContext context)
    {
        return GetProcessedCreateErrorTable(node) is { } ctex && TdDecorations.GetErrorTableViewColumns(ctex, context.ItemInstance) != null;

        static TdCreateErrorTable? GetProcessedCreateErrorTable(TdsStat node)
        {
            // Only a TdsStatementSColon whose Statement is a TdCreateErrorTable yields a table;
            // every other statement gets null and so is never exempt.
            return node is TdsStatementSColon { Statement: TdCreateErrorTable ctex } ? ctex : null;
        }
    }
}
