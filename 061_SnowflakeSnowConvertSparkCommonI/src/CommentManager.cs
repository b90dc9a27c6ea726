/*
 * Holds comment strings per syntax-tree node until they are collected: Add appends to the node's
 * list, and FlushComments hands the list out once and then forgets it.
 */
using Zenletia.Common.AST;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Snowflake.SnowConvert.SparkCommon.Issues
{
    [ExcludeFromCodeCoverage]
    internal class CommentManager
    {
        internal CommentManager()
        {
            this.CommentDict = new System.Collections.Generic.Dictionary<Zenletia.Common.AST.IAst, System.Collections.Generic.List<string>>();
        }

        private System.Collections.Generic.Dictionary<Zenletia.Common.AST.IAst, System.Collections.Generic.List<string>> CommentDict { get; }

        internal void Add(IAst node, string comment)
        {
            // A null node is ignored, so nothing is queued when a caller passes no node.
            if (node != null)
            {
                if (CommentDict.TryGetValue(node, out var comments))
                {
                    comments.Add(comment);
                }
                else
                {
                    CommentDict.Add(node, new List<string> { comment });
                }
            }
        }

        internal string[] FlushComments(IAst node)
        {
            string[] argComments = System.Array.Empty<string>();

            if (node != null && CommentDict.TryGetValue(node, out var comments))
            {
                // Duplicates are dropped in first-seen order, so A, B, A gives A, B. Removing the
                // entry makes a second flush of the same node return an empty array.
                argComments = comments.Distinct().ToArray();
                CommentDict.Remove(node);
            }
            return argComments;
        }
    }
}
