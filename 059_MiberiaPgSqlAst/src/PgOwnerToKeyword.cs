using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast;

/// <summary>
/// Represents a keyword in the SQL language.
/// </summary>
public class PgOwnerToKeyword : PgKeyword, IUnfixedAtom
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PgOwnerToKeyword"/> class.
    /// </summary>
    private PgOwnerToKeyword()
        : base()
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="PgOwnerToKeyword"/> class.
    /// </summary>
    /// <param name="kind">The kind of the keyword.</param>
    /// <param name="md">The metadata associated with the atom.</param>
    internal PgOwnerToKeyword(OwnerToKeyword kind, ref EmitMetadata md)
        : base((Keyword)kind, ref md)
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="PgOwnerToKeyword"/> class.
    /// </summary>
    /// <param name="text">The token text.</param>
    /// <param name="kind">The kind of the keyword.</param>
    /// <param name="md">The metadata associated with the atom.</param>
    internal PgOwnerToKeyword(string text, OwnerToKeyword kind, ref AtomMetadata md)
        : base(text, (Keyword)kind, ref md)
    { }

    /// <summary>
    /// Converts an SqlKeywords value into a keyword token
    /// </summary>
    public static implicit operator PgOwnerToKeyword(OwnerToKeyword kind)
    {
        // The emitter builds the token; OwnerToKeyword values are cast to Keyword and must match
        // it.
        return PgEmit.Instance.OwnerToKeyword(kind);
    }

    #region Ast interfaces

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected override int AstType => PgConstants.OwnerToKeyword;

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
    private const long uniqueKey = (639276723732266910L);

    [Export(typeof(ISerializerDelegate))]
    protected class Serializer : Atom.Serializer<PgOwnerToKeyword>
    {
        /// <inheritdoc/>
        protected override PgOwnerToKeyword CreateObject(SerializerContext ctx)
        {
            // Builds an empty token; the kind is set when it is deserialized.
            return new PgOwnerToKeyword();
        }

        /// <inheritdoc/>
        public override long Key => uniqueKey;
    }
    #endregion Token serialization
}
