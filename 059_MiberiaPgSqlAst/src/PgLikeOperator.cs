using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast;

/// <summary>
/// Represents a LIKE operator in the SQL language.
/// </summary>
public class PgLikeOperator : PgOperator, IUnfixedAtom
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PgLikeOperator"/> class.
    /// </summary>
    private PgLikeOperator()
        : base()
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="PgLikeOperator"/> class.
    /// </summary>
    /// <param name="kind">The kind of the operator.</param>
    /// <param name="md">The metadata associated with the atom.</param>
    internal PgLikeOperator(PgLikeOperators kind, ref EmitMetadata md)
        : base((Operator)kind, ref md)
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="PgLikeOperator"/> class.
    /// </summary>
    /// <param name="text">The token text.</param>
    /// <param name="kind">The kind of the operator.</param>
    /// <param name="md">The metadata associated with the atom.</param>
    internal PgLikeOperator(string text, PgLikeOperators kind, ref AtomMetadata md)
        : base(text, (Operator)kind, ref md)
    { }

    /// <summary>
    /// Converts a LIKE operator value into an operator token
    /// </summary>
    public static implicit operator PgLikeOperator(PgLikeOperators kind)
    {
        // The LIKE operator values are cast to Operator, so they must index valid entries in the
        // operator table.
        return PgEmit.Instance.LikeOperator(kind);
    }

    #region Ast interfaces

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected override int AstType => PgConstants.LikeOperator;

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;

    #endregion Ast interfaces

    /// <summary>
    /// Reading this field makes sure the language services are initialized before any LIKE operator
    /// is built.
    /// </summary>
    private static readonly Nil InitToken = PgLanguageServices.InitToken;
    /// <summary>
    /// Gives this subclass its own node index, separate from the base operator.
    /// </summary>
    private static readonly int nodeIndex = Atom.GetNodeIndex();

    #region Token serialization

    /// <summary>
    /// Serialization key for this type; it must stay unique and must not change.
    /// </summary>
    private const long uniqueKey = (639276723732266031L);

    [Export(typeof(ISerializerDelegate))]
    protected class Serializer : Atom.Serializer<PgLikeOperator>
    {
        /// <inheritdoc/>
        protected override PgLikeOperator CreateObject(SerializerContext ctx)
        {
            // Builds an empty token; the serializer fills in the kind and text.
            return new PgLikeOperator();
        }

        /// <inheritdoc/>
        public override long Key => uniqueKey;
    }
    #endregion Token serialization
}
