// Replaces Zenletia.Common.AST.CustomComment of the maker's framework (not in the first commit): a comment
// (or whitespace) kept as a token of its own in the tree, with a language node kind.
using Zenletia.Common.Serialization;

namespace Zenletia.Common.AST;

/// <summary>A comment-like token: its text is the comment as written, its location where it stood.</summary>
public abstract class CustomComment : Atom, IComment
{
    private static AtomMetadata noMetadata;

    protected CustomComment()
    {
    }

    protected CustomComment(string text, ref LocationInfo location)
        : base(text, ref noMetadata)
    {
        SetLocation(location);
    }

    private static readonly System.Collections.Concurrent.ConcurrentDictionary<Type, int> nodeIndexes = new();

    /// <summary>The index of the comment class (see <see cref="Atom.GetNodeIndex"/>), given on first use.</summary>
    protected override int NodeIndex => nodeIndexes.GetOrAdd(GetType(), _ => GetNodeIndex());

    LocationInfo IComment.Location => Location;

    /// <summary>Serializer base of comment tokens (text, location and comments, as for every token).</summary>
    public new abstract class Serializer<T> : Atom.Serializer<T> where T : CustomComment
    {
    }
}
