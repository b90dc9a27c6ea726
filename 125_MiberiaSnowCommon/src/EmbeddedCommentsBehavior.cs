namespace Miberia.Snow.Common;

/// <summary>
/// Controls how EWI comments are placed on embedded items.
/// </summary>
public enum EmbeddedCommentsBehavior
{
    /// <summary>
    /// Maintains item as is and adds comments at the start for each EWI.
    /// </summary>
    Starting,

    /// <summary>
    /// Maintains item as is and adds adds inline comment for each EWI along with message comment for each.
    /// </summary>
    All,

    /// <summary>
    /// Remaps an item that can be potentially commented at root level as unmanaged code which is then
    /// shown as usual when any embedded statement is enclosed by it.
    /// </summary>
    Unmanaged,

    /// <summary>
    /// Embedded comments are left in place; only the comments above the item are cut (see
    /// CommentUtils.CutNodeComments). Added: CommentUtils uses it and the enum lacked it.
    /// </summary>
    None,

    /// <summary>
    /// The item is a token dropped after the item before it (a list's closing separator): its comments become
    /// trailing comments of that previous item (see CommentUtils.CopyNodeComments). Added: 199 uses it.
    /// </summary>
    LastToPrevious
}
