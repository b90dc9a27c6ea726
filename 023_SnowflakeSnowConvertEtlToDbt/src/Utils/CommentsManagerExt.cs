// Written from its callers: 36 files of this part call .ApplyToComments on SQL nodes with only Miberia.AnsiSql.AST
// imported, and no file holds an extension there; in the style of the AST parts' CommentsManagerExt it only
// forwards to CommentsManager. It sits in this part's root namespace, not in 056, because a second extension in
// Miberia.AnsiSql.AST makes the same call ambiguous in every file that also imports Zenletia.Common.Tools.
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.EtlToDbt;

public static class CommentsManagerExt
{
    /// <summary>
    /// Each side whose delegate is left null is passed on as null; forced comments are copied by default.
    /// </summary>
    public static T ApplyToComments<T>(
            this T node,
            Action<Sequence.Builder<IComment>> above = null,
            Action<Sequence.Builder<IComment>> left = null,
            Action<Sequence.Builder<IComment>> right = null,
            Action<Sequence.Builder<IComment>> below = null,
            ForcedCommentOptions forcedCommentOptions = ForcedCommentOptions.Copy,
            ICopyTrackerTokenSource copyTracker = null)
        where T : class, ICompound
    {
        return CommentsManager.ApplyToComments<T>(node, above, left, right, below, forcedCommentOptions, copyTracker);
    }
}
