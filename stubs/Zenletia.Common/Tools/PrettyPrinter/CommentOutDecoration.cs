// Part of the replacement of Zenletia.Common.Tools.PrettyPrinter (maker's framework, not in the first
// commit): the comment-out decoration of a source's nodes. A node saved in it is to be written as a
// comment (its value: the lines of the message saying why, e.g. a parse error's message, or EWI codes);
// 193 JsonParser marks the nodes of its parse errors, 027 and 125 read it back
// (`instance.GetCommentOutDecoration().TryGetValue(node, out var lines)`).
using System.Collections.Immutable;
using Zenletia.Common.AST;

namespace Zenletia.Common.Tools.PrettyPrinter;

public static class CommentOutDecorationExtensions
{
    /// <summary>The key of the comment-out decoration.</summary>
    public const long CommentOutDecorationKey = 0x436F6D6D4F75744BL;

    /// <summary>The comment-out decoration of <paramref name="decorable"/>'s nodes (null for no decorable).</summary>
    public static WritableDecoration<ImmutableArray<string>> GetCommentOutDecoration(this IDecorable decorable)
        => decorable?.GetDecoration<ImmutableArray<string>>(CommentOutDecorationKey);
}
