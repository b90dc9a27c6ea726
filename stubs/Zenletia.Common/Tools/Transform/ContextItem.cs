// Replaces IContextItem and ContextItem of the maker's framework Zenletia.Common.Tools.Transform (not in
// the first commit): the source a transformation context is working on.
using Zenletia.Common.AST;

namespace Zenletia.Common.Tools.Transform;

/// <summary>The source being processed: the parsed source and the builder of its result.</summary>
public class ContextItem
{
    public ContextItem(AstSource source, AstSourceBuilder sourceBuilder)
    {
        Source = source;
        SourceBuilder = sourceBuilder;
    }

    /// <summary>The parsed source.</summary>
    public AstSource Source { get; }

    /// <summary>The builder of the processed source (its Origin is <see cref="Source"/>).</summary>
    public AstSourceBuilder SourceBuilder { get; }

    /// <summary>True when the item has a builder of its result (an instance being made).</summary>
    public bool HasInstance => SourceBuilder != null;

    /// <summary>Same as <see cref="SourceBuilder"/> (languages name their builders XSourceInstance).</summary>
    public AstSourceBuilder SourceInstance => SourceBuilder;
}

/// <summary>A context that works on one source at a time.</summary>
public interface IContextItem
{
    ContextItem CurrentItem { get; }
}
