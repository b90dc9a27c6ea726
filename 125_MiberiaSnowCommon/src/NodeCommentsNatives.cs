using Zenletia.Common.AST;
using static Zenletia.Common.AST.Sequence;
using Zenletia.Common.Tools;

namespace Miberia.Snow.Common
{
    /// <summary>
    /// Object that provides core methods for moving comments around AST compound or atom nodes.
    /// Based on Zenletia.Common.Tools.CommentsManager
    /// </summary>
    public class NodeCommentsNatives
    {
        private static NodeCommentsNatives instance;

        /// <summary>
        /// Instance singleton property which provides access to all the target AST comment specific methods
        /// </summary>
        public static NodeCommentsNatives Instance =>
            instance ?? (instance = new NodeCommentsNatives());

        /// <summary>
        /// Provides a conversion from the CommentPos enumeration to the ExtractOptions one.
        /// Types in CommentPos. 
        ///     Above (0), Left (1), Right (2), Below (3)
        ///  ExtractOptions:  
        ///     None (0), One (1), Pre (2), Post (4), NoDuplicates (8), No (16), Forced (32)
        /// </summary>
        /// <param name="commentPos">The CommentPos enumeration</param>
        /// <returns>The ExtractOptions enumeration result</returns>
        public ExtractOptions CommentPosToExtractOptions(CommentPos commentPos)
        {
            // The default arm covers Above and any value outside the four named ones, so both map
            // to One. Left and Right map to the same combined value, One | Post = 1 | 4 = 5, so
            // these two positions are not told apart here.
            return commentPos switch
            {
                CommentPos.Below => ExtractOptions.Post,
                CommentPos.Left  or CommentPos.Right => ExtractOptions.One | ExtractOptions.Post,
                _                => ExtractOptions.One
            };
        }

        /// <summary>
        /// Cut all the comments at a given position from the compound node.  
        /// This can be used when the order of the comments will be re-ordered in
        /// term of precedences, by using the returned list of comments. 
        /// </summary>
        /// <typeparam name="T">The type of the AST node, it must inherit from Compound</typeparam>
        /// <param name="node">The node from where the comments will be extracted</param>
        /// <param name="commentPos">The comment position to be extracted </param>
        /// <returns>The list of comments that were cut from the compound node given </returns>
        public List<IComment> CutCommentsAtPositionWithPrune<T>(ref T node, CommentPos commentPos = CommentPos.Above) where T : Compound
        {
            var result = new List<IComment>();
            // Extraction must run on the node before pruning, because pruning replaces the
            // caller's node and the cut comments are only returned from this list.
            CommentsManager.ExtractComments(node, CommentPosToExtractOptions(commentPos), ref result);
            // The predicate ignores its first three arguments and selects comments by position
            // alone. The ref parameter lets the caller's variable receive the pruned node.
            node = node.PruneComments<T>((a, b, c, d) => d == commentPos);
            return result;
        }

        /// <summary>
        /// Cut all the comments at a given position from the object given (a compound or an atom). 
        /// This can be used when the order of the comments will be re-ordered in
        /// term of precedences, by using the returned list of comments. 
        /// </summary>
        /// <typeparam name="T">The type of the AST node, it must implements ICompound</typeparam>
        /// <param name="node">The node from where the comments will be extracted</param>
        /// <param name="commentPos">The comment position to be extracted </param>
        /// <param name="copyTracker">The optional copy tracker token source</param>
        /// <returns>The list of comments that were cut from the AST node given </returns>
        public List<IComment> CutCommentsAtPosition<T>(ref T node, CommentPos commentPos, ICopyTrackerTokenSource? copyTracker = null) where T: class, ICompound
        {
            // The comments are read before clearing for the same reason. Afterwards the node held
            // by the caller no longer has them.
            var result = GetCommentsAtPosition(node, commentPos);
            node = ClearCommentsAtPosition(node, commentPos, copyTracker);
            return result;
        }

        /// <summary>
        /// Get all the comments at a given position from the object given (a compound or an atom). 
        /// </summary>
        /// <typeparam name="T">The type of the AST node, it must implements IAst</typeparam>
        /// <param name="node">The node from where the comments will be extracted</param>
        /// <param name="commentPos">The comment position to be extracted </param>
        /// <returns>The list of comments of the AST node given </returns>
        public List<IComment> GetCommentsAtPosition<T>(T node, CommentPos commentPos) where T : class, IAst
        {
            return GetCommentsAtPosition(node, CommentPosToExtractOptions(commentPos));
        }

        /// <summary>
        /// Get all the comments at a given position from the object given (a compound or an atom). 
        /// </summary>
        /// <typeparam name="T">The type of the AST node, it must implements IAst</typeparam>
        /// <param name="node">The node from where the comments will be extracted</param>
        /// <param name="extractOption">The extract option </param>
        /// <returns>The list of comments of the AST node given </returns>
        public List<IComment> GetCommentsAtPosition<T>(T node, ExtractOptions extractOption) where T: class, IAst
        {
            var result = new List<IComment>();
            // Atom is tested first, so a node that is both an Atom and an ICompound takes the atom
            // path. A node that is neither yields an empty list, not null.
            if (node is Atom atom)
            {
                // The two ExtractComments overloads take their arguments in a different order.
                CommentsManager.ExtractComments(atom, ref result, extractOption );
            }
            else if (node is ICompound compound)
            {
                CommentsManager.ExtractComments(compound, extractOption, ref result);
            }
        
            return result;
        }
        
        /// <summary>
        /// Adds a given comment at the desirable position to the object given (a Compound or an Atom).
        /// </summary>
        /// <typeparam name="T">The type of the AST node, it must implements IAst</typeparam>
        /// <param name="node">The node from where the comments will be extracted</param>
        /// <param name="commentPos">The comment position</param>
        /// <param name="comment">The comment to be added</param>
        /// <param name="context">The copy tracker token source</param>
        /// <returns>The AST object updated with its comments </returns>
        public T AddCommentInPosition<T>(T node, CommentPos commentPos, IComment comment, ICopyTrackerTokenSource context) where T : class, IAst
        {
            // Only Compound and Atom nodes are changed. Any other IAst is returned as is, with the
            // comment dropped. The copy tracker is passed only on the compound path and is not
            // used for atoms.
            return node switch
            {
                Compound compoundNode => AddCompoundCommentInPosition(compoundNode, commentPos, comment, context) as T,
                Atom atomNode => AddAtomCommentInPosition(atomNode, commentPos, comment) as T,
                _ => node
            };
        }
        
        /// <summary>
        /// Clear the comments at a given position from the object given (a Compound or an Atom). 
        /// </summary>
        /// <typeparam name="T">The type of the AST node, it must implements ICompound</typeparam>
        /// <param name="node">The node from where the comments will be extracted</param>
        /// <param name="commentPos">The comment position</param>
        /// <param name="copyTracker">The copy tracker token source</param>
        /// <returns>The AST node updated with its comments </returns>
        public T ClearCommentsAtPosition<T>(T node, CommentPos commentPos, ICopyTrackerTokenSource? copyTracker = null)
            where T : class, ICompound
        {
            // Only the delegate for the chosen position is set and the other three are null. A
            // commentPos outside the four cases returns the node unchanged.
            switch (commentPos)
            {
                case CommentPos.Above:
                    node = node.ApplyToComments(
                        above => above.Clear(), null, null, null,
                        ForcedCommentOptions.Off, copyTracker);
                    break;
                case CommentPos.Left:
                    node = node.ApplyToComments(
                        null, left => left.Clear(), null, null,
                        ForcedCommentOptions.Off, copyTracker);
                    break;
                case CommentPos.Right:
                    node = node.ApplyToComments(
                        null, null, right => right.Clear(), null,
                        ForcedCommentOptions.Off, copyTracker);
                    break;
                case CommentPos.Below:
                    node = node.ApplyToComments(
                        null, null, null, below => below.Clear(),
                        ForcedCommentOptions.Off, copyTracker);
                    break;
            }

            return node;
        }
        
        /// <summary>
        /// This mirrors ClearCommentsAtPosition but adds the comment instead of clearing. The
        /// result of ApplyToComments is reassigned because the node may be replaced.
        /// </summary>
        private T AddCompoundCommentInPosition<T>(T node, CommentPos commentPos, IComment comment,
            ICopyTrackerTokenSource? context = null) where T : Compound
        {
            switch (commentPos)
            {
                case CommentPos.Above:
                    node = node.ApplyToComments(
                        above => above.Add(comment), null, null, null,
                        ForcedCommentOptions.Off, context);
                    break;
                case CommentPos.Left:
                    node = node.ApplyToComments(
                        null, left => left.Add(comment), null, null,
                        ForcedCommentOptions.Off, context);
                    break;
                case CommentPos.Right:
                    node = node.ApplyToComments(
                        null, null, right => right.Add(comment), null,
                        ForcedCommentOptions.Off, context);
                    break;
                case CommentPos.Below:
                    node = node.ApplyToComments(
                        null, null, null, below => below.Add(comment),
                        ForcedCommentOptions.Off, context);
                    break;
            }

            return node;
        }

        private T AddAtomCommentInPosition<T>(T node, CommentPos commentPos, IComment comment) where T : Atom
        {
            // All four sequences are read and all four are written back. Only the chosen one gets
            // the new comment; the other three are passed through as read.
            node.GetComments(out Sequence<IComment>? above, out Sequence<IComment>? left, out Sequence<IComment>? right, out Sequence<IComment>? below);

            switch (commentPos)
            {
                case CommentPos.Above:
                    AppendComment(ref above, comment);
                    break;
                case CommentPos.Left:
                    AppendComment(ref left, comment);
                    break;
                case CommentPos.Right:
                    AppendComment(ref right, comment);
                    break;
                case CommentPos.Below:
                    AppendComment(ref below, comment);
                    break;
            }

            // SetComments returns the updated atom, and that result is what the caller gets back.
            node = node.SetComments(above, left, right, below);

            return node;
        }
        
        private void AppendComment(ref Sequence<IComment>? comments, IComment comment)
        {
            // A missing sequence is treated as empty, so the first comment creates a one-element
            // sequence. A new list is built, so the sequence read from the atom is never changed
            // in place. The comment is placed after the existing ones, and duplicates are not
            // checked.
            var list = comments?.ToList() ?? [];
            list.Add(comment);
            comments = list;
        }
    }
}
