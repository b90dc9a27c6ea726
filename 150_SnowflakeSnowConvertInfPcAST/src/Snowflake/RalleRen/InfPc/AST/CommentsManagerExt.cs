using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.InfPc.AST
{
    /// <summary>
    /// Thin extension wrappers so nodes in this namespace can call the shared comment helpers as
    /// instance methods. Each method passes its arguments through unchanged and returns the shared
    /// helper's result.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class CommentsManagerExt
    {
    
        /// <summary>
        /// Copy the comments from a specified node to the current node.
        /// </summary>
        /// <param name="receivingNode">Node that will receive the comments</param>
        /// <param name="searchedNode">Node were the comments will be retrieved from. It uses the token name as search parameter.</param>
        /// <param name="selectors">Specifies from which section the comments will be retrieved from the searched node.</param>
        /// <param name="copyTracker">Clone manager that manages the clone tracking logic.</param>
        /// <returns>The receiving node with the comments set.</returns>
        public static T SetComments<T>(this T receivingNode,Zenletia.Common.AST.Compound searchedNode,
                                                Zenletia.Common.AST.AstLocatorToken locator,
                                                Zenletia.Common.Tools.ExtractOptions options = Zenletia.Common.Tools.ExtractOptions.BothSides,
                                                Zenletia.Common.Tools.ICopyTrackerTokenSource copyTracker = null)
            where T:class, Zenletia.Common.AST.ICompound
        {
            // The locator selects which tokens of searchedNode are read, and options selects their
            // sides, defaulting to both. A null copyTracker is passed on as is.
            return Zenletia.Common.Tools.CommentsManager.SetComments(receivingNode,searchedNode,locator,options,copyTracker);
        }
        
        /// <summary>
        /// Sets commentss to the node using the locator token.
        /// </summary>
        /// <remarks>
        /// This method is used when converting from derived languages. The comments need to be set 
        /// in certain locations when there are ASTs that have a wider context. This
        /// extension works with the IAstLocatorToken interface that allows to specify
        /// where the comments are stored. The IAstLocatorToken interface can be implemented by different languages
        /// languages or different INodes.
        /// </remarks>
        /// <param name="node">Node that will receive the comments.</param>
        /// <param name="locator">The locator that specifies where the comments will be.</param>
        /// <param name="aboveComments">Comments that will be placed ABOVE the node.</param>
        /// <param name="belowComments">Comments that will be placed BELOW the node.</param>
        /// <param name="copyTracker">Clone manager that manages the clone tracking logic.</param>
        /// <returns>The node with the comments set.</returns>
        public static T SetComments<T>(this T node,
                                        Zenletia.Common.AST.AstLocatorToken locator,
                                        List<Zenletia.Common.AST.IComment> aboveComments,
                                        List<Zenletia.Common.AST.IComment> belowComments,
                                        ICopyTrackerTokenSource copyTracker)
            where T:class, Zenletia.Common.AST.ICompound
        {
            // Unlike the overload above, copyTracker has no default here, so callers must pass it
            // explicitly, even if null.
            return Zenletia.Common.Tools.CommentsManager.SetComments(node,locator,aboveComments,belowComments,copyTracker);
        }
        
        /// <summary>
        /// Applies a set of functions to the specified comments contained in a node.
        /// </summary>
        /// <param name="node">Node that contains the comments</param>
        /// <param name="above">Action that takes the comments located ABOVE the node</param>
        /// <param name="left">Action that takes the comments located on the LEFT side of the node</param>
        /// <param name="right">Action that takes the comments located on the RIGHT side of the node</param>
        /// <param name="below">Action that takes the comments located below of the node</param>
        /// <param name="forcedCommentOptions">Options that control how the comments are forced onto the node.</param>
        /// <param name="copyTracker">Clone manager that manages the clone tracking logic.</param>
        /// <typeparam name="T">Node that implements <see cref="public interface IAstNode:Index">IAstNode</see> interface.</typeparam>
        /// <returns>The node with the comments applied the actions.</returns>
        public static T ApplyToComments<T>(this T node, System.Action<Zenletia.Common.AST.Sequence.Builder<Zenletia.Common.AST.IComment>> above = null,
                                                        System.Action<Zenletia.Common.AST.Sequence.Builder<Zenletia.Common.AST.IComment>> left = null,
                                                        System.Action<Zenletia.Common.AST.Sequence.Builder<Zenletia.Common.AST.IComment>> right = null,
                                                        System.Action<Zenletia.Common.AST.Sequence.Builder<Zenletia.Common.AST.IComment>> below = null,
                                                        ForcedCommentOptions forcedCommentOptions = ForcedCommentOptions.None,
                                                        ICopyTrackerTokenSource copyTracker = null)
            where T:class, Zenletia.Common.AST.ICompound
        {
            // Every action defaults to null, and forcedCommentOptions defaults to None, so a
            // caller can supply only the positions it needs.
            return Zenletia.Common.Tools.CommentsManager.ApplyToComments(node,above,left,right,below,forcedCommentOptions,copyTracker);
        }
        
        /// <summary>
        /// Traverses the comments of a node and executes an action in each comment being
        /// they the above, left, right or below positions.
        /// </summary>
        /// <param name="node">Node to traverse its comments</param>
        /// <param name="action">Action to execute in every comment.
        /// It takes 4 args: the compound node owner of the comments, the Atom node owner of the comments, 
        /// a list of comments to apply the action to and the position in respect with the node who owns them.</param>
        /// <param name="traversal">Specifies the type of iteration that is going to be this node.</param>
        /// <param name="copyTracker">Clone manager that manages the clone tracking logic.</param>
        /// <typeparam name="T">Node that implements <see cref="public interface IAstNode:Index">IAstNode</see> interface.</typeparam>
        /// <returns>The node with the comments applied the actions.</returns>
        public static T ApplyToComments<T>(this T node, System.Action<Zenletia.Common.AST.Compound,Zenletia.Common.AST.Atom,Zenletia.Common.AST.Sequence.Builder<Zenletia.Common.AST.IComment>, Zenletia.Common.AST.CommentPos> action,
                                                                Zenletia.Common.Visitor.Traversal traversal, 
                                                                Zenletia.Common.Tools.ICopyTrackerTokenSource copyTracker = null)
            where T:Zenletia.Common.AST.Compound
        {
            // The constraint here is the concrete Compound type, not ICompound, because the action
            // receives both the owning Compound and the Atom for each comment group.
            return Zenletia.Common.Tools.CommentsManager.ApplyToComments(node,action,traversal,copyTracker);
        }
      
        
        /// <summary>
        /// Traverses the comments of a node and removes a comment
        /// using the supplied condition.
        /// </summary>
        /// <param name="node">Node to traverse its comments</param>
        /// <param name="condition">Condition in where the comment will be removed. Function
        /// that takes 4 args: the compound node owner of the comments, the Atom node owner of the comments, 
        /// a list of comments to apply the action to and the position in respect with the node who owns them.</param>
        /// <param name="copyTracker">Clone manager that manages the clone tracking logic.</param>
        /// <typeparam name="T">Node that implements <see cref="public interface IAstNode:Index">IAstNode</see> interface.</typeparam>
        /// <returns>The node with the new comments.</returns>
        public static T PruneComments<T>(this T node, System.Func<Zenletia.Common.AST.Compound,Zenletia.Common.AST.Atom, Zenletia.Common.AST.IComment, Zenletia.Common.AST.CommentPos, bool> condition = null, ICopyTrackerTokenSource copyTracker = null) 
            where T:Zenletia.Common.AST.Compound
        {
            // The condition defaults to null and is passed through as is; the outcome for a null
            // condition is set by the shared helper.
            return Zenletia.Common.Tools.CommentsManager.PruneComments(node,condition, copyTracker);
        }

        /// <summary>
        /// Binds the comments using a traversal type to a node that has a text value.
        /// </summary>
        /// <remarks>
        /// This extensions methods is used for cases where there can be multiple tokens associated to an atom node (ex. Atom{Token{" "}}).
        /// In this case the comments are applied in three stages BEFORE the first node, IN-BETWEEN the nodes, and AFTER the last node.
        /// To match these stages we use a <see cref="Traversal"/> type to indicate if the node is at the FIRST, MIDDLE or LAST level.
        /// This indication is mapped then to the comments (ABOVE, IN-BETWEEN or BELOW).
        /// 
        /// If the tokens of a node are not going to be separated, then we should directly use 
        /// the <see cref="public static T SetComments:Index">IAstNode.SetComments()</see> extension.
        /// </remarks>
        /// <param name="atom">Atom node that will receive the comments</param>
        /// <param name="lst">List of the comments to bind</param>
        /// <param name="traversal">Traversal iteration indicating where the comments are going to be applied.</param>
        /// <param name="isLast">Indicates whether the atom value node is the last one in a sequence or list.</param>
        /// (for <see cref="Traversal.InMiddle:Index">the InMiddle</see> type)
        /// <param name="locator">Indicates the token to where the comments are aimed. Mostly when this func
        /// is used is to determine where the in middle comments fall <see cref="CommentPos.Right:Index">(either left or right)</see></param>
        /// <returns>The node with the comments</returns>
        public static T BindComments<T>(this T atom,
                            List<Zenletia.Common.AST.IComment> lst,
                            Zenletia.Common.Visitor.Traversal traversal,
                            bool isLast,
                            Zenletia.Common.AST.AstLocatorToken locator)
            where T:Zenletia.Common.AST.Atom
        {
            // For an atom with several tokens, the traversal value (first, middle or last) selects
            // whether the list binds above, in between or below. isLast and the locator matter
            // mainly for the in-between case.
            return Zenletia.Common.Tools.CommentsManager.BindComments(atom,lst,traversal,isLast,locator);
        }
        
        /// <summary>
        /// Sets the comments for an Atom.
        /// </summary>
        /// <param name="atom">AST Node to which the comments apply to</param>
        /// <param name="aboveComments">Above comments to set.</param>
        /// <param name="leftComments">Left comments to set.</param>
        /// <param name="rightComments">Right comments to set.</param>
        /// <param name="belowComments">Below comments to set.</param>
        /// <returns>The atom with the comments set.</returns>
        public static T SetComments<T>(this T atom, Zenletia.Common.AST.Sequence<Zenletia.Common.AST.IComment> aboveComments,
                                                        Zenletia.Common.AST.Sequence<Zenletia.Common.AST.IComment> leftComments,
                                                        Zenletia.Common.AST.Sequence<Zenletia.Common.AST.IComment> rightComments,
                                                        Zenletia.Common.AST.Sequence<Zenletia.Common.AST.IComment> belowComments)
            where T:Zenletia.Common.AST.Atom
         {
             // All four sequences are forwarded as given; this overload takes no locator or copy
             // tracker.
             return Zenletia.Common.Tools.CommentsManager.SetComments(atom,aboveComments,leftComments,rightComments,belowComments);            
         }
    }
}
