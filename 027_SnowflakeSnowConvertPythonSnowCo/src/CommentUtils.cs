using System.Linq;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.Python.AST;
using PyEmit = Snowflake.SnowConvert.Python.AST.PyEmit;

namespace Snowflake.SnowConvert.PythonSnow.Common
{
    /// <summary>
    /// Provides utilities for managing comments on AST nodes
    /// </summary>
    public static class CommentUtils
    {
        /// <summary>
        /// Defines where comments should be positioned relative to a node
        /// </summary>
        public enum CommentLocation
        {
            /// <summary>
            /// Place comments above the node
            /// </summary>
            Above,

            /// <summary>
            /// Place comments to the left of the node
            /// </summary>
            Left,

            /// <summary>
            /// Place comments to the right of the node
            /// </summary>
            Right,

            /// <summary>
            /// Place comments below the node
            /// </summary>
            Below,

            // The names 111's replacers give the place above the node.
            Before = Above, Leading = Above, PreviousStatement = Above, NewLine = Above
        }

        /// <summary>
        /// A shared emitter, used to build each line comment.
        /// </summary>
        static readonly PyEmit Py = PyEmit.Instance;

        /// <summary>
        /// Native implementations for node comment operations
        /// </summary>
        public static NodeCommentsNatives Natives => NodeCommentsNatives.Instance;


        /// <summary>
        /// Extension method that adds comments to a node based on the specified location
        /// </summary>
        /// <param name="commentLocation">Where to place the comments (Above, Left, Right)</param>
        /// <param name="node">The AST node to add comments to</param>
        /// <param name="messages">One or more comment messages to add</param>
        /// <returns>The node with the added comments</returns>
        public static ICompound AddCommentsToNode(CommentLocation commentLocation, ICompound node, params string[] messages)
        {
            // A null or empty array returns the same node untouched.
            if (messages == null || !messages.Any())
            {
                return node;
            }

            var currentNode = node;
            // Null or empty messages are skipped. Each comment is applied to the node returned by
            // the previous step, so comments accumulate in array order.
            foreach (var message in messages.Where(m => !string.IsNullOrEmpty(m)))
            {
                // Any other location falls to the default and leaves the node
                // unchanged.
                currentNode = commentLocation switch
                {
                    CommentLocation.Above => AddCommentToNodeAbove(currentNode, message),
                    CommentLocation.Below => AddCommentToNodeBelow(currentNode, message),
                    CommentLocation.Right => AddCommentToNodeRight(currentNode, message),
                    CommentLocation.Left => AddCommentToNodeLeft(currentNode, message),
                    _ => currentNode
                };
            }
            return currentNode;
        }

        /// <summary>
        /// Adds a comment above the node
        /// </summary>
        private static ICompound AddCommentToNodeAbove(ICompound node, string message)
        {
            var comment = Py.LineComment(message);
            // Each ApplyToComments argument selects one comment slot. Above uses the first, left
            // the second and right the third; the others are passed as null.
            return node.ApplyToComments(commentBuilder =>
            {
                commentBuilder.Add(comment);
            }, null, null, null);
        }

        /// <summary>
        /// Adds a comment to the right of the node
        /// </summary>
        private static ICompound AddCommentToNodeRight(ICompound node, string message)
        {
            var comment = Py.LineComment(message);
            return node.ApplyToComments(null, null, commentBuilder =>
            {
                commentBuilder.Add(comment);
            }, null);
        }

        /// <summary>
        /// Adds a comment below the node
        /// </summary>
        private static ICompound AddCommentToNodeBelow(ICompound node, string message)
        {
            var comment = Py.LineComment(message);
            return node.ApplyToComments(null, null, null, commentBuilder =>
            {
                commentBuilder.Add(comment);
            });
        }

        /// <summary>
        /// Adds a comment to the left of the node
        /// </summary>
        private static ICompound AddCommentToNodeLeft(ICompound node, string message)
        {
            var comment = Py.LineComment(message);
            return node.ApplyToComments(null, commentBuilder =>
            {
                commentBuilder.Add(comment);
            }, null, null);
        }
    }
}
