using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast;

/// <summary>
/// Represents a keyword in the SQL language.
/// </summary>
public class PgLanguageNameKeyword : PgKeyword, IUnfixedAtom
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PgLanguageNameKeyword"/> class.
    /// </summary>
    private PgLanguageNameKeyword()
        : base()
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="PgLanguageNameKeyword"/> class.
    /// </summary>
    /// <param name="kind">The kind of the keyword.</param>
    /// <param name="md">The metadata associated with the atom.</param>
    internal PgLanguageNameKeyword(PgLanguageNameKeywords kind, ref EmitMetadata md)
        : base((Keyword)kind, ref md)
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="PgLanguageNameKeyword"/> class.
    /// </summary>
    /// <param name="text">The token text.</param>
    /// <param name="kind">The kind of the keyword.</param>
    /// <param name="md">The metadata associated with the atom.</param>
    internal PgLanguageNameKeyword(string text, PgLanguageNameKeywords kind, ref AtomMetadata md)
        : base(text, (Keyword)kind, ref md)
    { }

    /// <summary>
    /// Converts an SqlKeywords value into a keyword token
    /// </summary>
    public static implicit operator PgLanguageNameKeyword(PgLanguageNameKeywords kind)
    {
        // The emitter builds the token; the enum value is cast to Keyword, so its values must
        // match Keyword values.
        return PgEmit.Instance.LanguageNameKeyword(kind);
    }

    #region Ast interfaces

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected override int AstType => PgConstants.LanguageNameKeyword;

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
    private const long uniqueKey = (639276723732265877L);

    [Export(typeof(ISerializerDelegate))]
    protected class Serializer : Atom.Serializer<PgLanguageNameKeyword>
    {
        /// <inheritdoc/>
        protected override PgLanguageNameKeyword CreateObject(SerializerContext ctx)
        {
            // Builds an empty token for the serializer to fill.
            return new PgLanguageNameKeyword();
        }

        /// <inheritdoc/>
        public override long Key => uniqueKey;
    }
    #endregion Token serialization
}
