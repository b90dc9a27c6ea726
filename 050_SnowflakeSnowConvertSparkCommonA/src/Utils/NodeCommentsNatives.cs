using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

public class NodeCommentsNatives
{
    static NodeCommentsNatives instance;

    /// <summary>
    /// Created on first use and reused afterwards.
    /// </summary>
    public static NodeCommentsNatives Instance => instance ?? (instance = new NodeCommentsNatives());

    public ExtractOptions CommentPosToExtractOptions(CommentPos commentPos)
    {
        // Before and IsolatedBefore share one option. After maps to During, and any other position
        // maps to Custom.
        return commentPos switch
        {
            CommentPos.Before or CommentPos.IsolatedBefore => ExtractOptions.Before,
            CommentPos.After => ExtractOptions.During,
            _ => ExtractOptions.Custom
        };
    }

    /// <summary>
    /// Extracts the comments at the specified Atom or compound. Where an Atom represents the first token of the
    /// expression and a compound represents the  whole parsed expression. It returns a list of the comments
    /// </summary>
    /// <param name="commentPos"> The position of the comment where it is expected to be extracted</param>
    /// <param name="node"> the compound object where we are getting all comments</param>
    /// <returns> list of the comments</returns>
    public List<IComment> GetCommentsAtPosition<T>(T node, CommentPos commentPos)
        where T : class, IAst
    {
        var result = new List<IComment>();

        // Atoms and compounds need different ExtractComments overloads. A node that is neither
        // yields an empty list.
        if (node is Atom atomToken)
        {
            CommentsManager.ExtractComments(atomToken, ref result, CommentPosToExtractOptions(commentPos));
        }
        else if (node is ICompound compound)
        {
            CommentsManager.ExtractComments(
                compound,
                CommentPosToExtractOptions(commentPos),
                ref result
            );
        }

        return result;
    }
}
