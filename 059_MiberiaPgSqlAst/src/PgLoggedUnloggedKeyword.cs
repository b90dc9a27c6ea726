using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast;

/// <summary>
/// Represents a keyword in the SQL language.
/// </summary>
public class PgLoggedUnloggedKeyword : PgKeyword, IUnfixedAtom
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PgLoggedUnloggedKeyword"/> class.
    /// </summary>
    protected PgLoggedUnloggedKeyword()
        : base()
    { }
    /// <summary>
    /// Initializes a new instance of the <see cref="PgLoggedUnloggedKeyword"/> class.
    /// </summary>
    /// <param name="text">The token text.</param>
    /// <param name="kind">The kind of the keyword.</param>
    /// <param name="md">The metadata associated with the atom.</param>
    internal PgLoggedUnloggedKeyword(string text, LoggedUnloggedKeyword kind, ref AtomMetadata md)
        : base(text, (Keyword)kind, ref md)
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="PgLoggedUnloggedKeyword"/> class.
    /// </summary>
    /// <param name="kind">The kind of the keyword.</param>
    /// <param name="md">The metadata associated with the atom.</param>
    internal PgLoggedUnloggedKeyword(LoggedUnloggedKeyword kind, ref EmitMetadata md)
        : base((Keyword)kind, ref md)
    { }

    /// <summary>
    /// Converts an SqlKeywords value into a keyword token
    /// </summary>
    public static implicit operator PgLoggedUnloggedKeyword(LoggedUnloggedKeyword kind)
    {
        // Token creation goes through the emitter; the LOGGED and UNLOGGED values must match the
        // Keyword enum values.
        return PgEmit.Instance.LoggedUnloggedKeyword(kind);
    }

    #region Ast interfaces

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected override int AstType => PgConstants.LoggedUnloggedKeyword;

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
    private const long uniqueKey = (639276723732266324L);

    [Export(typeof(ISerializerDelegate))]
    protected class Serializer : Atom.Serializer<PgLoggedUnloggedKeyword>
    {
        /// <inheritdoc/>
        protected override PgLoggedUnloggedKeyword CreateObject(SerializerContext ctx)
        {
            // Builds an empty token for the serializer to fill.
            return new PgLoggedUnloggedKeyword();
        }

        /// <inheritdoc/>
        public override long Key => uniqueKey;
    }
    #endregion Token serialization
}
