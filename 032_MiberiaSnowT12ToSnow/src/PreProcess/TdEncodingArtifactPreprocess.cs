/*
 * For each TdsStat, counts the distinct comments containing the tag across all of its descendants
 * and at all four comment positions. The count is stored as a decoration only when it is positive,
 * so a missing decoration means zero.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;
using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToSnow.PreProcess;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdEncodingArtifactPreProcess : BaseSearchAstDelegate<TdsStat, T12PreProcessContext>
{
    private static readonly CommentPos[] AllPositions =
    {
        CommentPos.BeforeLine, CommentPos.InsideLine, CommentPos.AfterLine, CommentPos.Above
    };

    private const string Tag = "SSC-NORVEVEX-0054";

    protected override void Visit(TdsStat node, T12PreProcessContext ctx)
    {
        int count = CountTaggedComments(node);
        if (count > 0)
            TdDecorations.SetEncodingArtifactCommentCount(node, ctx.ItemInstance, count);
    }

    private static int CountTaggedComments(TdsStat node)
    {
        // A set is used so a comment found through several descendants or positions is counted
        // once.
        var seen = new HashSet<IComment>();
        foreach (IAst descendant in node.Descendants(false))
        {
            foreach (CommentPos position in AllPositions)
            {
                foreach (IComment comment in NodeCommentsNatives.Instance.GetCommentsAtPosition(descendant, position))
                {
                    if (CommentMatchesTag(comment))
                        seen.Add(comment);
                }
            }
        }

        return seen.Count;
    }

    private static bool CommentMatchesTag(IComment comment)
    {
        // A line comment matches on its text, and a block comment matches if any non-null line
        // contains the tag. Null text never matches, and other comment kinds never match.
        return comment switch
        {
            LineComment line => line.Text?.Contains(Tag) == true,
            BlockComment block => block.Lines is { } lines && lines.Any(text => text != null && text.Contains(Tag)),
            _ => false
        };
    }
}
