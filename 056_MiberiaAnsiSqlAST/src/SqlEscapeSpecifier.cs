namespace Miberia.AnsiSql.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;

using SnowFlake.Common.Script.Ast;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// SqlEscapeSpecifier.
/// </summary>
public class SqlEscapeSpecifier : SqlCompound
{

    /// <inheritdoc />
    public readonly SqlKeyword Escape;

    /// <inheritdoc />
    public readonly SqlExpr CharacterValueExpression;

    /// <summary>
    /// Only a literal yields an escape character, returned without its quotes; any other
    /// expression, such as a column or parameter, gives null, and callers must handle that case.
    /// </summary>
    public string GetEscapeCharacter() =>
        CharacterValueExpression is ISqlLiteral literal
            ? literal.GetLiteral(LiteralFormat.Unquoted)
            : null;

    /// <summary>
    /// Initializes a new instance of the <see cref="SqlEscapeSpecifier"/> class.
    /// </summary>
    /// <param name="escape"> Escape keyword.</param>
    /// <param name="characterValueExpression"> CharacterValueExpression compound.</param>
    [ExcludeFromCodeCoverage]
    internal SqlEscapeSpecifier(SqlKeyword escape, SqlExpr characterValueExpression)

        // Compound constructor
        : this(

            // First validate that the input arguments are valid
            MemberValidation(escape, characterValueExpression) ? escape : null, characterValueExpression, 0)
    {
    }

    /// <summary>
    /// Throws an exception if any member is null
    /// </summary>
    /// <param name="escape"> Escape keyword.</param>
    /// <param name="characterValueExpression"> CharacterValueExpression compound.</param>
    /// <returns> True if the check was successful, otherwise a ArgumentNullException is thrown</returns>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword escape, SqlExpr characterValueExpression)
    {
        // Escape is checked before CharacterValueExpression, so when both are null the exception
        // names Escape.
        var nameOfParameter =
            escape == null ? nameof(Escape) :
            characterValueExpression == null ? nameof(CharacterValueExpression) : string.Empty;

        // An empty name means both members are present; otherwise construction stops with the
        // first missing member named.
        if (!string.IsNullOrEmpty(nameOfParameter))
        {
            throw new ArgumentNullException(nameOfParameter, "SqlEscapeSpecifier must not contain null members.");
        }

        // Always returns true; the conditional in the calling constructor exists only to run this
        // check before chaining.
        return true;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SqlEscapeSpecifier"/> class.
    /// </summary>
    /// <param name="escape"> Escape keyword.</param>
    /// <param name="characterValueExpression"> CharacterValueExpression compound.</param>
    [ExcludeFromCodeCoverage]
    protected SqlEscapeSpecifier(SqlKeyword escape, SqlExpr characterValueExpression, int __filler)
        // Sintax: Escape:KEYWORD_ESCAPE ~ CharacterValueExpression:Expression
        : base(0)
    {
        // The filler overload performs no validation; the serializer relies on this to rebuild
        // nodes directly from stored data.
        Escape = escape;
        CharacterValueExpression = characterValueExpression;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SqlEscapeSpecifier"/> class.
    /// </summary>
    /// <param name="escape"> Escape keyword.</param>
    /// <param name="characterValueExpression"> CharacterValueExpression compound.</param>
    /// <param name="locationInfo"> Location information.</param>
    [ExcludeFromCodeCoverage]
    internal SqlEscapeSpecifier(SqlKeyword escape, SqlExpr characterValueExpression, ref LocationInfo locationInfo)
        // Base constructor that initializes syntactic location: LocationInfo
        : this(ref locationInfo,
              // Compound constructor
              // First validate that the input arguments are valid
              MemberValidation(escape, characterValueExpression) ? escape : null, characterValueExpression)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SqlEscapeSpecifier"/> class.
    /// </summary>
    /// <param name="locationInfo">Location information.</param>
    /// <param name="escape"> Escape keyword.</param>
    /// <param name="characterValueExpression"> CharacterValueExpression compound.</param>
    [ExcludeFromCodeCoverage]
    protected SqlEscapeSpecifier(ref LocationInfo locationInfo, SqlKeyword escape, SqlExpr characterValueExpression)
        // Sintax: Escape:KEYWORD_ESCAPE ~ CharacterValueExpression:Expression
        : base(ref locationInfo, false)
    {
        // This overload also records location information, passed with the error flag false.
        Escape = escape;
        CharacterValueExpression = characterValueExpression;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SqlEscapeSpecifier"/> class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlEscapeSpecifier(ref LocationInfo locationInfo, bool isError) // Base constructor that initializes LocationInfo
        : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SqlEscapeSpecifier"/> class.
    /// </summary>
    /// <param name="text"> Text content.</param>
    [ExcludeFromCodeCoverage]
    protected internal SqlEscapeSpecifier(Sequence<PlainAtom> text)
        // Base constructor that initializes Text
        : base(text)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SqlEscapeSpecifier"/> class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlEscapeSpecifier(ref LocationInfo locationInfo)
        // Base constructor that initializes LocationInfo
        : base(ref locationInfo, true)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SqlEscapeSpecifier"/> class.
    /// </summary>
    /// <param name="node"> Plain text element.</param>
    [ExcludeFromCodeCoverage]
    protected SqlEscapeSpecifier(PlainAtom node)
        // Base constructor that initializes Node
        : base(node)
    {
    }

    /// <summary>
    /// Gets AstType.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.EscapeSpecifier;

    /// <summary>
    /// Gets the element bound to the given element name.
    /// </summary>
    /// <param name="index"> Index of requested element.</param>
    /// <param name="slot"> Slot structure template to be filled with element.</param>
    /// <returns> Element at index slot.</returns>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot order is Escape 0, CharacterValueExpression 1; it must stay consistent with
        // SlotCount and the serializer's write order.
        return index switch
        {
            0 => slot.Fill(Escape)// Get Escape
                ,
            1 => slot.Fill(CharacterValueExpression)// Get CharacterValueExpression
                ,
            _ => throw new ArgumentException("Index out of bounds")
        };
    }

    /// <summary>
    /// Gets the slot count value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount // Slot count literal constant
        => 2;

    /// <summary>
    /// Gets the node factory.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlEscapeSpecifier, Builder> Factory
    {
        // Lazily created and cached; concurrent first access may create more than one instance,
        // and the last assignment wins.
        get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// Copies this node with the properties given.
    /// Returns a new node if some property is different, otherwise returns this instance.
    /// </summary>
    /// <param name="characterValueExpression"> CharacterValueExpression compound.</param>
    /// <param name="trackerTokenSource">The copy tracker token source.</param>
    [ExcludeFromCodeCoverage]
    public SqlEscapeSpecifier Copy(
        SqlExpr characterValueExpression = default,
        ICopyTrackerTokenSource trackerTokenSource = default)
    {
        // The Escape keyword is always reused; only the character expression can be replaced, and
        // null keeps the current one.
        var result = SqlEmit.Instance.CreateEscapeSpecifier(Escape, characterValueExpression ?? CharacterValueExpression);

        // Registers the copy with the tracker so the new node can be related back to this one.
        TrackCopy(result, trackerTokenSource);

        return result;
    }

    /// <inheritdoc />
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Both members go through the replacer, so a replacement of either child rebuilds the
        // node.
        return SqlEmit.Instance.CreateEscapeSpecifier(
            ctx.Apply(Escape), ctx.Apply(CharacterValueExpression));
    }

    #region Factory

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlEscapeSpecifier, Builder>
    {
        protected override SqlEscapeSpecifier CreateErrorNode(ref LocationInfo location)
            => new SqlEscapeSpecifier(ref location);

        protected override SqlEscapeSpecifier CreateErrorNode(Sequence<PlainAtom> text)
            => new SqlEscapeSpecifier(text);
        public override Builder CreateBuilder(SqlEscapeSpecifier node) => new Builder(node);
    }

    #endregion Factory

    #region Serializer

    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlEscapeSpecifier>
    {
        /// <summary>
        /// The type's serialization key must not change once data has been written with it.
        /// </summary>
        public override long Key => uniqueKey;

        protected override void WriteChildren(SqlEscapeSpecifier node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Write order Escape then CharacterValueExpression must match the read order in
            // CreateObject.
            ctx.Write(node.Escape);
            ctx.Write(node.CharacterValueExpression);
        }

        protected override SqlEscapeSpecifier CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            var escape = (SqlKeyword)ctx.Read();
            var characterValueExpression = (SqlExpr)ctx.Read();
            // Uses the filler constructor, bypassing null validation of the values that were read.
            return new SqlEscapeSpecifier(escape, characterValueExpression, 0);
        }
    }

    #endregion Serializer

    #region Builder

    /// <summary>
    /// Represents the builder for the <see cref="SqlEscapeSpecifier"/> node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlEscapeSpecifier>
    {
        /// <summary>
        /// The Escape keyword has no builder member; it is taken from the origin or supplied by
        /// SqlEmit.
        /// </summary>
        private Member<SqlExpr> characterValueExpression;

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlEscapeSpecifier.Builder"/> class.
        /// If an origin is given, it will be used to initilize the values.
        /// </summary>
        /// <param name="origin">Node to be used to initialize the values.</param>
        public Builder(SqlEscapeSpecifier origin = default)
            : base(origin)
        {
            if (origin != null)
            {
                characterValueExpression.Value = origin.CharacterValueExpression;
            }
        }

        /// <inheritdoc/>
        public override int TypeId => SqlConstants.EscapeSpecifier;

        #region CharacterValueExpression Member

        /// <summary>
        /// Gets or sets the Member value.
        /// </summary>
        public SqlExpr CharacterValueExpression
        {
            get
            {
                return characterValueExpression.Value;
            }

            set
            {
                // The escape expression is required, so null is rejected at assignment time.
                characterValueExpression.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(CharacterValueExpression)} value can't be null."), this);
            }
        }

        /// <summary>
        /// Retrieves the member builder of type <see cref="TBuilder"/>.
        /// </summary>
        /// <typeparam name="TNode">Type of the node of the member.</typeparam>
        /// <typeparam name="TBuilder">Type of the builder of the member.</typeparam>
        /// <param name="factory">Factory of the member.</param>
        /// <returns>Member Builder.</returns>
        public TBuilder GetCharacterValueExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref characterValueExpression);
        }

        /// <summary>
        /// Sets the member value from the builder given.
        /// </summary>
        /// <typeparam name="TNode">Type of the node to build.</typeparam>
        /// <param name="builder">Member builder.</param>.
        public void SetCharacterValueExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlExpr
        {
            characterValueExpression.SetBuilder(builder, this);
        }

        /// <summary>
        /// Retrieves the <see cref="MemberProxy{TMember}"/> of the member.
        /// </summary>
        /// <returns>Member Slot.</returns>
        public MemberProxy<SqlExpr> GetCharacterValueExpressionSlot()
        {
            return CreateMemberProxy(this, static (Builder builder) => ref builder.characterValueExpression);
        }
        #endregion CharacterValueExpression Member

        #region Build

        /// <inheritdoc />
        protected override SqlEscapeSpecifier BuildImpl()
        {
            if (Origin != null)
            {
                // With an origin, the node is copied, which keeps the origin's Escape keyword and
                // registers the copy with the tracker token.
                return Origin.Copy(characterValueExpression.GetValue(), CopyTrackerToken);
            }

            try
            {
                // A missing expression raises ArgumentNullException, which is turned into a
                // missing-member error that names the unset member.
                return SqlEmit.Instance.EscapeSpecifier(characterValueExpression.GetValue(), Comments);
            }
            catch (ArgumentNullException exception)
            {
                throw GetMissingMemberException(exception);
            }
        }

        #endregion Build
    }

    #endregion Builder

    #region NodeName

    /// <summary>
    /// Name of the node.
    /// </summary>
    public const string NodeName = "EscapeSpecifier";

    #endregion NodeName

    #region Fields

    /// <summary>
    /// Factory instance.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Serializer key for this node type; it must differ from every other exported serializer's
    /// key.
    /// </summary>
    private const long uniqueKey = 639276723486111672L;
    #endregion Fields
}
