/*
 * Gathers, attaches and prints comments on AST nodes. GetNodeComments collects a node's above and
 * right comments into a four-position dictionary, which ToCommentsStruct turns into a Comments
 * value. The Add methods attach new block comments, and AddCommentsToNode drains the messages
 * collected in a replacer context into one comment above the node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.Tools;
using Snowflake.SnowConvert.Scala.Tools.PrettyPrinter;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

public static class CommentUtils
{
    /// <summary>
    /// Puts each joined message after the first on its own line, indented by two spaces.
    /// </summary>
    private const string CommentSeparator = "\n  ";

    private static readonly SclEmit Scl = SclEmit.Instance;

    public static NodeCommentsNatives Natives => NodeCommentsNatives.Instance;

    public static Dictionary<CommentPos, List<IComment>> GetNodeComments<T>(ref T node) where T : class, IAst
    {
        // Left and Below are never filled here; all four keys exist so ToCommentsStruct can read
        // each one.
        var comments = new Dictionary<CommentPos, List<IComment>>
        {
            { CommentPos.Above, [] },
            { CommentPos.Left, [] },
            { CommentPos.Right, [] },
            { CommentPos.Below, [] }
        };

        var aboveComment = Natives.GetCommentsAtPosition(node, CommentPos.Above);
        var rightComment = Natives.GetCommentsAtPosition(node, CommentPos.Right);

        // Comments found both above and right are kept only above, leaving Right empty so they are
        // not emitted twice.
        if (AreEqualsComments(aboveComment, rightComment))
        {
            comments[CommentPos.Above] = aboveComment;
        }
        else
        {
            comments[CommentPos.Above] = aboveComment;
            comments[CommentPos.Right] = rightComment;
        }

        return comments;
    }

    private static bool AreEqualsComments(List<IComment> aboveComment, List<IComment> rightComment)
    {
        bool anyEmpty = !aboveComment.Any() || !rightComment.Any();
        bool sameQty = aboveComment.Count == rightComment.Count;
        if (anyEmpty || !sameQty)
        {
            return false;
        }

        // Contains is checked one way and repeats are not counted, so above [a, a] against right
        // [a, b] counts as equal; an empty list on either side never does.
        return aboveComment.Select(comment => rightComment.Contains(comment)).All(item => item);
    }

    public static Comments ToCommentsStruct(this Dictionary<CommentPos, List<IComment>> originalComments)
    {
        Comments comments = new();
        // A null dictionary yields an empty Comments value; a non-null one must hold all four keys
        // or the indexer throws.
        if (originalComments != null)
        {
            comments.Add(
                originalComments[CommentPos.Above],
                originalComments[CommentPos.Left],
                originalComments[CommentPos.Right],
                originalComments[CommentPos.Below]
            );
        }

        return comments;
    }

    public static ICompound AddBlockCommentToNodeAbove(ICompound node, string message = "")
    {
        if (string.IsNullOrEmpty(message)) return node;

        var comment = Scl.BlockComment(message);
        return node.ApplyToComments(commentBuilder => commentBuilder.Add(comment));
    }

    /// <summary>
    /// Adds collected comments to an existing node.
    /// </summary>
    /// <param name="node">Input node.</param>
    /// <param name="context">Context holding the collected comments.</param>
    /// <returns>Input node with the comments.</returns>
    public static ICompound AddCommentsToNode(this ICompound node, IPySclReplacerContext context)
    {

        // Duplicates are dropped first; an empty list joins to an empty string, which leaves the
        // node unchanged.
        var nodeWithComments = AddBlockCommentToNodeAbove(node, string.Join(CommentSeparator, context.CurrentEwiList.Distinct()));
        // Clearing keeps these messages from being attached again to the next node handled with
        // this context.
        context.CurrentEwiList.Clear();
        return nodeWithComments;
    }


    public static string PrettyPrint(this ICompound ast, bool withSpaces = true, bool forcePrettying = false, IDecorated? decorated = null)
    {
        string? code = null;
        using var swriter = new StringWriter();

        var printOptions = withSpaces ? PrettyPrinterOptions.Spaced(3, 3, "\n", forcePrettying) : PrettyPrinterOptions.Tabbed(3, null, forcePrettying);
        SclPrettyPrinter.Instance.Print(ast, swriter, printOptions, decorated);
        code = swriter.ToString();

        return code;
    }

    public static ICompound AddBlockCommentToNodeBelow(this ICompound node, string message = "")
    {
        if (string.IsNullOrEmpty(message)) return node;

        var comment = Scl.BlockComment(message);
        // Inserting at index 0 puts the new comment before any comments already below the node.
        return Zenletia.Common.Tools.CommentsManager.ApplyToComments(node, null, null, null, belowComments => belowComments.Insert(0, comment));
    }
}
