using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast;

/// <summary>
/// Represents a keyword in the SQL language.
/// </summary>
public class PgIsOrNotKeyword : PgKeyword, IUnfixedAtom
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PgIsOrNotKeyword"/> class.
    /// </summary>
    protected PgIsOrNotKeyword()
        : base()
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="PgIsOrNotKeyword"/> class.
    /// </summary>
    /// <param name="kind">The kind of the keyword.</param>
    /// <param name="md">The metadata associated with the atom.</param>
    internal PgIsOrNotKeyword(IsOrNotKeyword kind, ref EmitMetadata md)
        : base((Keyword)kind, ref md)
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="PgIsOrNotKeyword"/> class.
    /// </summary>
    /// <param name="text">The token text.</param>
    /// <param name="kind">The kind of the keyword.</param>
    /// <param name="md">The metadata associated with the atom.</param>
    internal PgIsOrNotKeyword(string text, IsOrNotKeyword kind, ref AtomMetadata md)
        : base(text, (Keyword)kind, ref md)
    { }

    /// <summary>
    /// Converts an SqlKeywords value into a keyword token
    /// </summary>
    public static implicit operator PgIsOrNotKeyword(IsOrNotKeyword kind)
    {
        // Keyword subsets are converted implicitly through the emitter, unlike the explicit
        // conversion on the base keyword.
        return PgEmit.Instance.IsOrNotKeyword(kind);
    }

    #region Ast interfaces

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected override int AstType => PgConstants.IsOrNotKeyword;

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;

    #endregion Ast interfaces

    /// <summary>
    /// Touching this field makes sure the language services are initialized before this type is
    /// used.
    /// </summary>
    private static readonly Nil InitToken = PgLanguageServices.InitToken;
    /// <summary>
    /// Gives this subclass its own node index, separate from the base keyword.
    /// </summary>
    private static readonly int nodeIndex = Atom.GetNodeIndex();

    #region Token serialization

    /// <summary>
    /// Serialization key for this type; it must stay unique and must not change.
    /// </summary>
    private const long uniqueKey = (639276723732265595L);

    [Export(typeof(ISerializerDelegate))]
    protected class Serializer : Atom.Serializer<PgIsOrNotKeyword>
    {
        /// <inheritdoc/>
        protected override PgIsOrNotKeyword CreateObject(SerializerContext ctx)
        {
            // The empty token gets its kind after construction, through the inherited SetKind.
            return new PgIsOrNotKeyword();
        }

        /// <inheritdoc/>
        public override long Key => uniqueKey;
    }
    #endregion Token serialization
}
