// The Python members of NodeCommentsUtils (moved here from NodeCommentsUtils.cs unchanged, so that the
// rest of the class builds while 076_MiberiaPythonAST does not): AddPythonComment (used only by
// 203_MiberiaSnowT12ToPython) and the Python arm of TranscribeComments (a partial method: without this
// file the call is dropped). Needs 076_MiberiaPythonAST (PyEmit, IPy).
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Python.AST;

namespace Miberia.Snow.Common
{
    public static partial class NodeCommentsUtils
    {
        public static T AddPythonComment<T>(
            this T node,
            string commentText,
            CommentPos position = CommentPos.Above,
            ToSnowContext context = null) where T : class, IAst
        {
            return Natives.AddCommentInPosition(node, position, PyEmit.Instance.LineComment(commentText), context);
        }

        // The Python arm of TranscribeComments (moved here unchanged from its loop; without this file the
        // call is dropped by the compiler and no node is a Python node).
        static partial void TranscribePythonComment<T>(ref T node, IComment comment, ref bool handled) where T : class, IAst
        {
            // For Python nodes, a block comment becomes one line comment per line.
            // AddPythonComment is called with its default position, so these lines go
            // above the node whatever key they came from.
            if (node is IPy)
            {
                if (comment is BlockComment blockComment)
                {
                    foreach (var line in blockComment.Lines)
                    {
                        // Each line is appended in turn, so the original line order is
                        // kept.
                        node = node.AddPythonComment(line);
                    }

                    handled = true;
                    return;
                }
            }
        }
    }
}
