using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast;

/// <summary>
/// Represents a keyword in the SQL language.
/// </summary>
public class PgObjectIdentifierTypeKeyword : PgKeyword, IUnfixedAtom
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PgObjectIdentifierTypeKeyword"/> class.
    /// </summary>
    private PgObjectIdentifierTypeKeyword()
        : base()
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="PgObjectIdentifierTypeKeyword"/> class.
    /// </summary>
    /// <param name="kind">The kind of the keyword.</param>
    /// <param name="md">The metadata associated with the atom.</param>
    internal PgObjectIdentifierTypeKeyword(PgObjectIdentifierTypeKeywords kind, ref EmitMetadata md)
        : base((Keyword)kind, ref md)
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="PgObjectIdentifierTypeKeyword"/> class.
    /// </summary>
    /// <param name="text">The token text.</param>
    /// <param name="kind">The kind of the keyword.</param>
    /// <param name="md">The metadata associated with the atom.</param>
    internal PgObjectIdentifierTypeKeyword(string text, PgObjectIdentifierTypeKeywords kind, ref AtomMetadata md)
        : base(text, (Keyword)kind, ref md)
    { }

    /// <summary>
    /// Converts an SqlKeywords value into a keyword token
    /// </summary>
    public static implicit operator PgObjectIdentifierTypeKeyword(PgObjectIdentifierTypeKeywords kind)
    {
        // Token creation goes through the emitter; the values of this enum must match the Keyword
        // enum.
        return PgEmit.Instance.ObjectIdentifierTypeKeyword(kind);
    }

    #region Ast interfaces

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected override int AstType => PgConstants.ObjectIdentifierTypeKeyword;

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
    private const long uniqueKey = (639276723732266620L);

    [Export(typeof(ISerializerDelegate))]
    protected class Serializer : Atom.Serializer<PgObjectIdentifierTypeKeyword>
    {
        /// <inheritdoc/>
        protected override PgObjectIdentifierTypeKeyword CreateObject(SerializerContext ctx)
        {
            // Builds an empty token for the serializer to fill.
            return new PgObjectIdentifierTypeKeyword();
        }

        /// <inheritdoc/>
        public override long Key => uniqueKey;
    }
    #endregion Token serialization
}
