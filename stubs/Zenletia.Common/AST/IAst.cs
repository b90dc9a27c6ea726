// Replaces the node interfaces of the maker's framework Zenletia.Common.AST (not in the first commit):
// IAst (any node), ICompound (a node with children), IAtom (a token), IStatement, ILocatable and
// IUnfixedAtom. Written from their callers.
using Zenletia.Common.Visitor;

namespace Zenletia.Common.AST;

/// <summary>Any node of a syntax tree: a compound or an atom.</summary>
public interface IAst : ILocatable
{
    /// <summary>The node kind, unique within its language.</summary>
    int TypeId { get; }

    /// <summary>The language the node belongs to.</summary>
    LanguageServices Services { get; }

    /// <summary>True for nodes built from text that did not parse.</summary>
    bool IsError { get; }

    /// <summary>True for compounds, false for atoms.</summary>
    bool IsCompound();

    /// <summary>Structural equality: same kind and same children/text.</summary>
    bool SEquals(IAst other);

    /// <summary>What sort of node this is, as flags (compound or atom).</summary>
    NodeKind Kind => IsCompound() ? NodeKind.Compound : NodeKind.Atom;
}

/// <summary>The sorts of node, as flags tested with <c>(node.Kind &amp; NodeKind.X) == NodeKind.X</c>.</summary>
[Flags]
public enum NodeKind
{
    None = 0,

    /// <summary>A token.</summary>
    Atom = 1,

    /// <summary>A node with child slots.</summary>
    Compound = 2,

    /// <summary>A node that stands for a value put in place of the original node by a transformation.</summary>
    ValueReplacementNode = 4,

    /// <summary>A node the transformation walks skip with its children (search delegates test it; no node of this framework is one).</summary>
    Ignore = 8,
}

/// <summary>Something with a place in a source text (every node).</summary>
public interface ILocatable
{
    /// <summary>Fills <paramref name="location"/> with where the node starts in the source of <paramref name="locator"/>; false when it has no position.</summary>
    bool GetLocation(AstLocatorToken locator, ref Location location);
}

/// <summary>A node made of child slots.</summary>
public interface ICompound : IAst, IVisitable<IAst>, ILocatable
{
    /// <summary>Compound children (options, sequences and choices flattened).</summary>
    IEnumerable<Compound> Children(bool includeSelf = false);

    /// <summary>All nodes below this one, atoms included, in document order.</summary>
    IEnumerable<IAst> Descendants(bool includeSelf = false);

    /// <summary>All compounds below this one, in document order.</summary>
    IEnumerable<Compound> DescendentCompounds(bool includeSelf = false);

    /// <summary>All atoms below this one, in document order.</summary>
    IEnumerable<Atom> DescendentAtoms(bool includeSelf = false);

    /// <summary>The first atom of the node (null when it has none).</summary>
    Atom GetStart();

    /// <summary>The last atom of the node (null when it has none).</summary>
    Atom GetEnd();
}

/// <summary>A token node.</summary>
public interface IAtom : IAst
{
    string Text { get; }

    /// <summary>The comments of the token at <paramref name="pos"/> (empty when it is not a token of this framework).</summary>
    IReadOnlyList<IComment> this[CommentPos pos] => (this as Atom)?.Comments[pos] ?? Array.Empty<IComment>();
}

/// <summary>A statement node.</summary>
public interface IStatement : ICompound
{
}

/// <summary>A token whose text is not fixed by its kind (identifiers, literals, keywords kept as written).</summary>
public interface IUnfixedAtom : IAtom
{
}

/// <summary>A token whose kind is a value of <typeparamref name="T"/> (an enum of keywords, literal kinds ...).</summary>
public interface IAtomWithKind<out T> : IAtom
{
    new T Kind { get; }
}
