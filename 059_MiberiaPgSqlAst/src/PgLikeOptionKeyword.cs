using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast;

/// <summary>
/// Represents a keyword in the SQL language.
/// </summary>
public class PgLikeOptionKeyword : PgKeyword, IUnfixedAtom
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PgLikeOptionKeyword"/> class.
    /// </summary>
    private PgLikeOptionKeyword()
        : base()
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="PgLikeOptionKeyword"/> class.
    /// </summary>
    /// <param name="kind">The kind of the keyword.</param>
    /// <param name="md">The metadata associated with the atom.</param>
    internal PgLikeOptionKeyword(PgLikeOptionKeywords kind, ref EmitMetadata md)
        : base((Keyword)kind, ref md)
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="PgLikeOptionKeyword"/> class.
    /// </summary>
    /// <param name="text">The token text.</param>
    /// <param name="kind">The kind of the keyword.</param>
    /// <param name="md">The metadata associated with the atom.</param>
    internal PgLikeOptionKeyword(string text, PgLikeOptionKeywords kind, ref AtomMetadata md)
        : base(text, (Keyword)kind, ref md)
    { }

    /// <summary>
    /// Converts an SqlKeywords value into a keyword token
    /// </summary>
    public static implicit operator PgLikeOptionKeyword(PgLikeOptionKeywords kind)
    {
        // Token creation goes through the emitter; the subset's values are cast to Keyword and
        // must line up with it.
        return PgEmit.Instance.LikeOptionKeyword(kind);
    }

    #region Ast interfaces

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected override int AstType => PgConstants.LikeOptionKeyword;

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;

    #endregion Ast interfaces

    /// <summary>
    /// Gives this subclass its own node index, separate from the base keyword.
    /// </summary>
    private static readonly int nodeIndex = Atom.GetNodeIndex();

    #region Token serialization

    /// <summary>
    /// Serialization key for this type; it must stay unique and must not change.
    /// </summary>
    private const long uniqueKey = (639276723732266178L);

    [Export(typeof(ISerializerDelegate))]
    protected class Serializer : Atom.Serializer<PgLikeOptionKeyword>
    {
        /// <inheritdoc/>
        protected override PgLikeOptionKeyword CreateObject(SerializerContext ctx)
        {
            // Builds an empty token; its kind is set when it is deserialized.
            return new PgLikeOptionKeyword();
        }

        /// <inheritdoc/>
        public override long Key => uniqueKey;
    }
    #endregion Token serialization
}
