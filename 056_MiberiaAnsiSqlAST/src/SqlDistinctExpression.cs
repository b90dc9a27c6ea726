namespace Miberia.AnsiSql.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

using SnowFlake.Common.Script.Ast;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// SqlDistinctExpression.
/// </summary>
[Category("Operator", true, false)]
public class SqlDistinctExpression : SqlCalculationOperation, IDynamicGrammarElement
{
    /// <summary>
    /// Gets the DISTINCT operator.
    /// </summary>
    [After(nameof(Not))]
    public SqlOperator Distinct => Operator;

    /// <inheritdoc />
    [After(nameof(Left))]
    public readonly SqlKeyword Is;

    /// <inheritdoc />
    [After(nameof(Is))]
    public readonly Option<SqlNotKeywordBase> Not;

    /// <inheritdoc />
    [After(nameof(SqlCalculationOperation.Operator))]
    public readonly SqlKeyword From;

    /// <inheritdoc />
    protected internal override Precedence Precedence => Precedence.RelationalAndTypeTesting;

    /// <inheritdoc />
    public string GetGrammarElement(IElementsContext elementsContext)
    {
        string text;

        // The grammar element depends only on whether the NOT keyword is present; the context
        // argument is not consulted, so the result is always one of two fixed strings.
        if (Not.HasValue)
        {
            text = "NOT DISTINCT";
        }
        else
        {
            text = "DISTINCT";
        }

        return text;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SqlDistinctExpression"/> class.
    /// </summary>
    /// <param name="left"> Left compound.</param>
    /// <param name="is"> Is keyword.</param>
    /// <param name="not"> Not keyword.</param>
    /// <param name="operator"> Operator atom.</param>
    /// <param name="from"> From keyword.</param>
    /// <param name="right"> Right compound.</param>
    [ExcludeFromCodeCoverage]
    internal SqlDistinctExpression(SqlExpr left, SqlKeyword @is, Option<SqlNotKeywordBase> not, SqlOperator @operator, SqlKeyword from, SqlExpr right)

        // Compound constructor
        : this(

            // First validate that the input arguments are valid
            MemberValidation(left, @is, @operator, from, right) ? left : null, @is, not, @operator, from, right, 0)
    {
    }

    /// <summary>
    /// Throws an exception if any member is null
    /// </summary>
    /// <param name="left"> Left compound.</param>
    /// <param name="is"> Is keyword.</param>
    /// <param name="operator"> Operator atom.</param>
    /// <param name="from"> From keyword.</param>
    /// <param name="right"> Right compound.</param>
    /// <returns> True if the check was successful, otherwise a ArgumentNullException is thrown</returns>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlExpr left, SqlKeyword @is, SqlOperator @operator, SqlKeyword from, SqlExpr right)
    {
        // Checks run in slot order, so when several members are null the reported parameter is the
        // first one in the order Left, Is, Operator, From, Right. Not is an Option and is never
        // checked here, because an absent NOT is a valid node.
        var nameOfParameter =
            left == null ? nameof(Left) :
            @is == null ? nameof(Is) :
            @operator == null ? nameof(Operator) :
            from == null ? nameof(From) :
            right == null ? nameof(Right) : string.Empty;

        // An empty name means every required member is present; any other value names the first
        // null member and aborts construction.
        if (!string.IsNullOrEmpty(nameOfParameter))
        {
            throw new ArgumentNullException(nameOfParameter, "SqlDistinctExpression must not contain null members.");
        }

        // The method only ever returns true; the constructors use it inside a conditional so
        // validation runs before the chained constructor receives its arguments.
        return true;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SqlDistinctExpression"/> class.
    /// </summary>
    /// <param name="left"> Left compound.</param>
    /// <param name="is"> Is keyword.</param>
    /// <param name="not"> Not keyword.</param>
    /// <param name="operator"> Operator atom.</param>
    /// <param name="from"> From keyword.</param>
    /// <param name="right"> Right compound.</param>
    [ExcludeFromCodeCoverage]
    protected SqlDistinctExpression(SqlExpr left, SqlKeyword @is, Option<SqlNotKeywordBase> not, SqlOperator @operator, SqlKeyword from, SqlExpr right, int __filler)
        // Sintax: Left:Expression ~ [Is: KEYWORD_IS @ Not: KEYWORD_NOT?] ~ Distinct: KEYWORD_DISTINCT ~ From:KEYWORD_FROM ~ Right:Expression
        : base(left, @operator, right, 0)
    {
        // These assignments run after the base constructor has stored Left, Operator and Right, so
        // all six members are set once the constructor returns.
        Is = @is;
        Not = not;
        From = from;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SqlDistinctExpression"/> class.
    /// </summary>
    /// <param name="left"> Left compound.</param>
    /// <param name="is"> Is keyword.</param>
    /// <param name="not"> Not keyword.</param>
    /// <param name="operator"> Operator atom.</param>
    /// <param name="from"> From keyword.</param>
    /// <param name="right"> Right compound.</param>
    /// <param name="locationInfo"> Location information.</param>
    [ExcludeFromCodeCoverage]
    internal SqlDistinctExpression(SqlExpr left, SqlKeyword @is, Option<SqlNotKeywordBase> not, SqlOperator @operator, SqlKeyword from, SqlExpr right, ref LocationInfo locationInfo)
        // Base constructor that initializes syntactic location: LocationInfo
        : this(ref locationInfo,
              // Compound constructor
              // First validate that the input arguments are valid
              MemberValidation(left, @is, @operator, from, right) ? left : null, @is, not, @operator, from, right)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SqlDistinctExpression"/> class.
    /// </summary>
    /// <param name="locationInfo">Location information.</param>
    /// <param name="left"> Left compound.</param>
    /// <param name="is"> Is keyword.</param>
    /// <param name="not"> Not keyword.</param>
    /// <param name="operator"> Operator atom.</param>
    /// <param name="from"> From keyword.</param>
    /// <param name="right"> Right compound.</param>
    [ExcludeFromCodeCoverage]
    protected SqlDistinctExpression(ref LocationInfo locationInfo, SqlExpr left, SqlKeyword @is, Option<SqlNotKeywordBase> not, SqlOperator @operator, SqlKeyword from, SqlExpr right)
        // Sintax: Left:Expression ~ [Is: KEYWORD_IS @ Not: KEYWORD_NOT?] ~ Distinct: KEYWORD_DISTINCT ~ From:KEYWORD_FROM ~ Right:Expression
        : base(ref locationInfo, left, @operator, right)
    {
        // Same assignments as the filler constructor, but here the base also records the location
        // information passed by reference.
        Is = @is;
        Not = not;
        From = from;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SqlDistinctExpression"/> class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlDistinctExpression(ref LocationInfo locationInfo, bool isError) // Base constructor that initializes LocationInfo
        : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SqlDistinctExpression"/> class.
    /// </summary>
    /// <param name="text"> Text content.</param>
    [ExcludeFromCodeCoverage]
    protected internal SqlDistinctExpression(Sequence<PlainAtom> text)
        // Base constructor that initializes Text
        : base(text)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SqlDistinctExpression"/> class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlDistinctExpression(ref LocationInfo locationInfo)
        // Base constructor that initializes LocationInfo
        : base(ref locationInfo, true)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SqlDistinctExpression"/> class.
    /// </summary>
    /// <param name="node"> Plain text element.</param>
    [ExcludeFromCodeCoverage]
    protected SqlDistinctExpression(PlainAtom node)
        // Base constructor that initializes Node
        : base(node)
    {
    }

    /// <summary>
    /// Gets AstType.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.DistinctExpression;

    /// <summary>
    /// Gets the element bound to the given element name.
    /// </summary>
    /// <param name="index"> Index of requested element.</param>
    /// <param name="slot"> Slot structure template to be filled with element.</param>
    /// <returns> Element at index slot.</returns>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot indexes follow source order: Left 0, Is 1, Not 2, Operator 3, From 4, Right 5. This
        // order must match SlotCount, the serializer and the After attributes. Slot 2 is filled
        // through the Option, so an absent NOT still occupies index 2.
        return index switch
        {
            0 => slot.Fill(Left)// Get Left
        ,
            1 => slot.Fill(Is)// Get Is
        ,
            2 => Not.Fill(ref slot)// Get Not
        ,
            3 => slot.Fill(Operator)// Get Operator
        ,
            4 => slot.Fill(From)// Get From
        ,
            5 => slot.Fill(Right)// Get Right
        ,
            _ => throw new ArgumentException("Index out of bounds")
        };
    }

    /// <summary>
    /// Gets the slot count value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount // Slot count literal constant
        => 6;

    /// <summary>
    /// Gets the node factory.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlDistinctExpression, Builder> Factory
    {
        // The factory is created lazily on first access and then cached. Without locking, two
        // threads may each create one, and whichever assignment lands last is kept.
        get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <inheritdoc />
    [ExcludeFromCodeCoverage]
    protected override SqlCalculationOperation CopyCalculationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) => Copy(left, null, right, trackerTokenSource);

    /// <inheritdoc />
    [ExcludeFromCodeCoverage]
    protected override SqlBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) => Copy(left, null, right, trackerTokenSource);

    /// <summary>
    /// Copies this node with the properties given.
    /// Returns a new node if some property is different, otherwise returns this instance.
    /// </summary>
    /// <param name="left"> Left compound.</param>
    /// <param name="not"> Not keyword.</param>
    /// <param name="right"> Right compound.</param>
    /// <param name="trackerTokenSource">The copy tracker token source.</param>
    [ExcludeFromCodeCoverage]
    public SqlDistinctExpression Copy(
        SqlExpr left = default,
        Option<SqlNotKeywordBase>? not = null,
        SqlExpr right = default,
        ICopyTrackerTokenSource trackerTokenSource = default)
    {
        // Null arguments keep the current members. A nullable Option is used for not so that a
        // caller can pass an empty Option to drop an existing NOT, which a plain null default
        // could not express. Is, Operator and From are always reused from this node.
        var result = SqlEmit.Instance.CreateDistinctExpression(left ?? Left, Is, not.HasValue ? not.Value : Not, Operator, From, right ?? Right);

        // The copy is registered with the tracker token source so later passes can link the new
        // node back to this one.
        TrackCopy(result, trackerTokenSource);

        return result;
    }

    /// <inheritdoc />
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Every member, including the keywords and the optional NOT, goes through the replacer
        // context, so a replacement of any child produces a new node.
        return SqlEmit.Instance.CreateDistinctExpression(
            ctx.Apply(Left), ctx.Apply(Is), ctx.Apply(Not), ctx.Apply(Operator), ctx.Apply(From), ctx.Apply(Right));
    }

    #region Factory

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlDistinctExpression, Builder>
    {
        /// <summary>
        /// The location-only constructor builds an error node with the error flag set to true.
        /// </summary>
        protected override SqlDistinctExpression CreateErrorNode(ref LocationInfo location)
            => new SqlDistinctExpression(ref location);

        protected override SqlDistinctExpression CreateErrorNode(Sequence<PlainAtom> text)
            => new SqlDistinctExpression(text);
        /// <summary>
        /// The builder is seeded from the given node so that Build can copy it instead of creating
        /// a fresh node.
        /// </summary>
        public override Builder CreateBuilder(SqlDistinctExpression node) => new Builder(node);
    }

    #endregion Factory

    #region Serializer

    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlDistinctExpression>
    {
        /// <summary>
        /// The key identifies this node type in serialized streams; changing it makes previously
        /// written data for this type unreadable.
        /// </summary>
        public override long Key => uniqueKey;

        protected override void WriteChildren(SqlDistinctExpression node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Write order must match the read order in CreateObject exactly: Left, Is, Not,
            // Operator, From, Right.
            ctx.Write(node.Left);
            ctx.Write(node.Is);
            // Not is written through the Option itself rather than ctx.Write, so its presence flag
            // is stored along with the value.
            node.Not.Serialize(ctx);
            ctx.Write(node.Operator);
            ctx.Write(node.From);
            ctx.Write(node.Right);
        }

        protected override SqlDistinctExpression CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            var left = (SqlExpr)ctx.Read();
            var is_ = (SqlKeyword)ctx.Read();
            var not = Option<SqlNotKeywordBase>.Read(ctx);
            var operator_ = (SqlOperator)ctx.Read();
            var from = (SqlKeyword)ctx.Read();
            var right = (SqlExpr)ctx.Read();
            // The filler overload skips MemberValidation, so deserialized data is trusted to
            // contain non-null required members.
            return new SqlDistinctExpression(left, is_, not, operator_, from, right, 0);
        }
    }

    #endregion Serializer

    #region Builder

    /// <summary>
    /// Represents the builder for the <see cref="SqlDistinctExpression"/> node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlDistinctExpression>
    {
        /// <summary>
        /// Only the members a caller can vary have builder slots; Is, Operator and From come from
        /// the origin or from SqlEmit when building.
        /// </summary>
        private Member<SqlExpr> left;
        private Member<SqlNotKeywordBase> not;
        private Member<SqlExpr> right;

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlDistinctExpression.Builder"/> class.
        /// If an origin is given, it will be used to initilize the values.
        /// </summary>
        /// <param name="origin">Node to be used to initialize the values.</param>
        public Builder(SqlDistinctExpression origin = default)
            : base(origin)
        {
            if (origin != null)
            {
                left.Value = origin.Left;
                // An absent NOT leaves the member unset rather than storing null.
                if (origin.Not.HasValue)
                {
                    not.Value = origin.Not.Value;
                }
                right.Value = origin.Right;
            }
        }

        /// <inheritdoc/>
        public override int TypeId => SqlConstants.DistinctExpression;

        #region Left Member

        /// <summary>
        /// Gets or sets the Member value.
        /// </summary>
        public SqlExpr Left
        {
            get
            {
                return left.Value;
            }

            set
            {
                // Left is required, so null is rejected immediately instead of failing later at
                // build time.
                left.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Left)} value can't be null."), this);
            }
        }

        /// <summary>
        /// Retrieves the member builder of type <see cref="TBuilder"/>.
        /// </summary>
        /// <typeparam name="TNode">Type of the node of the member.</typeparam>
        /// <typeparam name="TBuilder">Type of the builder of the member.</typeparam>
        /// <param name="factory">Factory of the member.</param>
        /// <returns>Member Builder.</returns>
        public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref left);
        }

        /// <summary>
        /// Sets the member value from the builder given.
        /// </summary>
        /// <typeparam name="TNode">Type of the node to build.</typeparam>
        /// <param name="builder">Member builder.</param>.
        public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlExpr
        {
            left.SetBuilder(builder, this);
        }

        /// <summary>
        /// Retrieves the <see cref="MemberProxy{TMember}"/> of the member.
        /// </summary>
        /// <returns>Member Slot.</returns>
        public MemberProxy<SqlExpr> GetLeftSlot()
        {
            return CreateMemberProxy(this, static (Builder builder) => ref builder.left);
        }
        #endregion Left Member

        #region Not Member

        /// <summary>
        /// Gets or sets the Member value.
        /// </summary>
        public SqlNotKeywordBase Not
        {
            get
            {
                return not.Value;
            }

            set
            {
                // Unlike Left and Right, null is accepted here; it means no NOT keyword.
                not.SetValue(value, this);
            }
        }

        /// <summary>
        /// Retrieves the member builder of type <see cref="TBuilder"/>.
        /// </summary>
        /// <typeparam name="TNode">Type of the node of the member.</typeparam>
        /// <typeparam name="TBuilder">Type of the builder of the member.</typeparam>
        /// <param name="factory">Factory of the member.</param>
        /// <returns>Member Builder.</returns>
        public TBuilder GetNotBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlNotKeywordBase
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref not);
        }

        /// <summary>
        /// Sets the member value from the builder given.
        /// </summary>
        /// <typeparam name="TNode">Type of the node to build.</typeparam>
        /// <param name="builder">Member builder.</param>.
        public void SetNotBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlNotKeywordBase
        {
            not.SetBuilder(builder, this);
        }

        /// <summary>
        /// Retrieves the <see cref="MemberProxy{TMember}"/> of the member.
        /// </summary>
        /// <returns>Member Slot.</returns>
        public MemberProxy<SqlNotKeywordBase> GetNotSlot()
        {
            return CreateMemberProxy(this, static (Builder builder) => ref builder.not);
        }
        #endregion Not Member

        #region Right Member

        /// <summary>
        /// Gets or sets the Member value.
        /// </summary>
        public SqlExpr Right
        {
            get
            {
                return right.Value;
            }

            set
            {
                right.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Right)} value can't be null."), this);
            }
        }

        /// <summary>
        /// Retrieves the member builder of type <see cref="TBuilder"/>.
        /// </summary>
        /// <typeparam name="TNode">Type of the node of the member.</typeparam>
        /// <typeparam name="TBuilder">Type of the builder of the member.</typeparam>
        /// <param name="factory">Factory of the member.</param>
        /// <returns>Member Builder.</returns>
        public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref right);
        }

        /// <summary>
        /// Sets the member value from the builder given.
        /// </summary>
        /// <typeparam name="TNode">Type of the node to build.</typeparam>
        /// <param name="builder">Member builder.</param>.
        public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlExpr
        {
            right.SetBuilder(builder, this);
        }

        /// <summary>
        /// Retrieves the <see cref="MemberProxy{TMember}"/> of the member.
        /// </summary>
        /// <returns>Member Slot.</returns>
        public MemberProxy<SqlExpr> GetRightSlot()
        {
            return CreateMemberProxy(this, static (Builder builder) => ref builder.right);
        }
        #endregion Right Member

        #region Build

        /// <inheritdoc />
        protected override SqlDistinctExpression BuildImpl()
        {
            if (Origin != null)
            {
                // With an origin, a nested NOT builder takes priority over a directly set value.
                // The result is always wrapped in Option.New, so the copy always replaces the
                // origin's Not with whatever the builder now holds.
                return Origin.Copy(left.GetValue(), Option.New(((IBuilder<SqlNotKeywordBase>)not.Builder)?.Build() ?? not.Value), right.GetValue(), CopyTrackerToken);
            }

            try
            {
                // Without an origin, SqlEmit supplies the remaining keywords. A null required
                // member surfaces as ArgumentNullException and is rethrown as a missing-member
                // error.
                return SqlEmit.Instance.DistinctExpression(left.GetValue(), right.GetValue(), ((IBuilder<SqlNotKeywordBase>)not.Builder)?.Build() ?? not.Value, Comments);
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
    public const string NodeName = "DistinctExpression";

    #endregion NodeName

    #region Fields

    /// <summary>
    /// Factory instance.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Serializer key for this node type; it must stay unique among the exported serializers.
    /// </summary>
    private const long uniqueKey = 639276723486110518L;
    #endregion Fields
}
