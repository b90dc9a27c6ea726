// Replaces Zenletia.Common.AST.Emit of the maker's framework (not in the first commit): the base of the
// per-language emitters (SqlEmit ...), the singletons that build nodes and tokens.
using System.Diagnostics.CodeAnalysis;

namespace Zenletia.Common.AST;

/// <summary>The base of a language's node emitter.</summary>
public abstract class Emit
{
    protected Emit()
    {
    }

    /// <summary>
    /// Fills <paramref name="metadata"/> for a token the emitter creates: its language and its comments
    /// (null for none); returns a reference to the same variable.
    /// </summary>
    protected static ref EmitMetadata CreateEmitMetadata(LanguageServices services, Comments comments, ref EmitMetadata metadata)
    {
        metadata.Services = services;
        metadata.Comments = comments;
        return ref metadata;
    }

    /// <summary>
    /// The same as the <c>ref</c> form for callers that pass an unassigned variable (<c>out md</c>):
    /// sets <paramref name="metadata"/> and returns a reference to it. (C# cannot overload on ref/out
    /// alone; the type parameter makes this a separate overload and is inferred from the language.)
    /// </summary>
    protected static ref EmitMetadata CreateEmitMetadata<TServices>(TServices services, Comments comments, [UnscopedRef] out EmitMetadata metadata)
        where TServices : LanguageServices
    {
        metadata = new EmitMetadata(services, comments);
        return ref metadata;
    }

    /// <summary>The metadata of a token the emitter creates.</summary>
    protected static EmitMetadata CreateEmitMetadata(LanguageServices services, Comments comments)
        => new EmitMetadata(services, comments);

    /// <summary>
    /// The metadata of a token of the language <typeparamref name="TServices"/> (its registered
    /// instance), also given back through <paramref name="metadata"/>.
    /// </summary>
    protected static EmitMetadata CreateEmitMetadata<TServices>(Comments comments, out EmitMetadata metadata)
        where TServices : LanguageServices
    {
        metadata = new EmitMetadata(LanguageServices.Of(typeof(TServices)), comments);
        return metadata;
    }
}
