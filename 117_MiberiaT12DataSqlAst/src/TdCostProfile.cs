/*
 * Models a COST PROFILE = expression option as an immutable syntax-tree node with four children:
 * two keywords, an operator and an expression. The internal constructors first reject null
 * children and then chain to protected constructors that only assign fields. The serializer's
 * CreateObject calls the protected constructor directly, so deserialized nodes skip that check.
 * The children keep one fixed order, used by GetSlot, Replace and the serializer's write and read
 * steps. The fields are readonly, so changes produce a new node through Copy, Replace or the
 * nested Builder, each of which goes through TdEmit.
 */
#nullable enable

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Sql.Ast
{
/// <summary>
/// TdCostProfile definition.
/// </summary>
public class TdCostProfile : TdOption
{
    /// <summary>Name of the Cost token.</summary>
    public readonly SqlKeyword Cost;

    /// <summary>Name of the Profile token.</summary>
    public readonly SqlKeyword Profile;
    
    /// <summary>Name of the Equal token.</summary>
    public readonly SqlOperator Equal;
    
    /// <summary>Name of the Expression token.</summary>
    public readonly SqlExpr Expression;
    
    /// <summary>AST node name.</summary>
    public const string NodeName = "CostProfile";
    
    /// <summary>Node factory</summary>
    private static NodeFactory factory;

    /// <summary>Serialization key.</summary>
    private const long uniqueKey = 639276723624399154L;


    /// <summary>
    /// Creates a new TdCostProfile instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdCostProfile(SqlKeyword cost, SqlKeyword profile, SqlOperator equal, SqlExpr expression) 
        : this(MemberValidation(cost, profile, equal, expression) ? cost : null, profile, equal, expression, 0)
    {}
    
    /// <summary>
    /// Validates constructor's arguments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword cost, SqlKeyword profile, SqlOperator equal, SqlExpr expression)
    {
        string nullMemberName = null;

        // The conditional chain reports only the first null argument in declaration order. For
        // example, with profile and expression both null, the exception names "Profile".
        nullMemberName =
            cost is null ? "Cost" :
            profile is null ? "Profile" :
            equal is null ? "Equal" :
            expression is null ? "Expression" :
            nullMemberName;

        if (nullMemberName != null)
        {
            throw new ArgumentNullException(nullMemberName, $"{nameof(TdCostProfile)} must not contain null members.");
        }
        // Returns true or throws, so the ternary in the calling constructor always passes cost
        // through unchanged. The call is there only to run the check before the chained
        // constructor.
        return true;
    }


    /// <summary>
    /// Protected TdCostProfile constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdCostProfile(SqlKeyword cost, SqlKeyword profile, SqlOperator equal, SqlExpr expression, int __filler) 
        : base(0)
    {
        // Assigns without null checks, because only the internal constructors validate. The
        // serializer reaches this overload directly through the filler argument.
        Cost = cost;
        Profile = profile;
        Equal = equal;
        Expression = expression;

    }


    /// <summary>
    /// Creates a new TdCostProfile instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdCostProfile(SqlKeyword cost, SqlKeyword profile, SqlOperator equal, SqlExpr expression, ref LocationInfo locationInfo) 
        : this(ref locationInfo, MemberValidation(cost, profile, equal, expression) ? cost : null, profile, equal, expression)
    {}

    /// <summary>
    /// Protected TdCostProfile constructor that receives a LocationInfo reference.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdCostProfile(ref LocationInfo locationInfo, SqlKeyword cost, SqlKeyword profile, SqlOperator equal, SqlExpr expression) 
        : base(ref locationInfo)
    {
        // Same unchecked assignment as the filler overload, with the source location passed on to
        // the base class.
        Cost = cost;
        Profile = profile;
        Equal = equal;
        Expression = expression;
    }

    /// <summary>
    /// Protected TdCostProfile constructor that receives a LocationInfo reference and an error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdCostProfile(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {}

    /// <summary>
    /// Initializes an error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdCostProfile(Sequence<PlainAtom> text) : base(text)
    {}

    /// <summary>
    /// Initializes a token node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdCostProfile(ref LocationInfo locationInfo) : base(ref locationInfo, isError:true)
    {}

    /// <summary>
    /// Initializes a node from a token.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdCostProfile(PlainAtom node) : base(node)
    {}

    /// <summary>
    /// Gets the ast node type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdConstants.CostProfile; } }

    /// <summary>
    /// Gets the slot at the specified index.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot indices follow token order: 0 Cost, 1 Profile, 2 Equal, 3 Expression. SlotCount
        // must stay 4 to match, and any other index throws ArgumentException.
        switch (index)
        {
            case 0: return slot.Fill(Cost);
            case 1: return slot.Fill(Profile);
            case 2: return slot.Fill(Equal);
            case 3: return slot.Fill(Expression);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    /// <summary>
    /// Gets the number of slots.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 4; } }

    /// <summary>
    /// Creates the NodeFactory on first access and returns the stored instance after that.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdCostProfile, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    /// <summary>
    /// Keeps the existing Cost, Profile and Equal tokens and swaps only the expression. A null
    /// argument, which is the default, reuses the current Expression, so Copy cannot clear it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdCostProfile Copy(SqlExpr? expression = default, ICopyTrackerTokenSource? trackerTokenSource  = default)
    {
        var newObject = TdEmit.Instance.CreateCostProfile(this.Cost, this.Profile, this.Equal, expression ?? this.Expression);

        // Links the new node to this one for copy tracking, passing along the optional token
        // source.
        this.TrackCopy(newObject, trackerTokenSource);
        return newObject;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Applies the replacer context to each of the four children in slot order and builds a new
        // node from the results, leaving this node unchanged.
        return
            TdEmit.Instance.CreateCostProfile(
                ctx.Apply(this.Cost),
                ctx.Apply(this.Profile),
                ctx.Apply(this.Equal),
                ctx.Apply(this.Expression));
    }


    /// <summary>
    /// Node factory.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdCostProfile, Builder>
    {
        /// <summary>
        /// The location overload uses the constructor that passes isError:true to the base. The
        /// text overload uses the error-node constructor.
        /// </summary>
        protected override TdCostProfile CreateErrorNode(ref LocationInfo location)
        {
            return new TdCostProfile(ref location);
        }

        protected override TdCostProfile CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdCostProfile(text);
        }

        public override Builder CreateBuilder(TdCostProfile node)
        {
            return new Builder(node);
        }
    }


    /// <summary>
    /// Node serializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdCostProfile>
    {
        /// <summary>
        /// The same key identifies this node type when writing and when reading, so it must stay
        /// fixed.
        /// </summary>
        public override long Key { get { return uniqueKey; } }

        protected override void WriteChildren(TdCostProfile node, SerializerContext ctx)
        {
            // This write order must match the read order in CreateObject.
            ctx.Write(node.Cost);
            ctx.Write(node.Profile);
            ctx.Write(node.Equal);
            ctx.Write(node.Expression);
        }

        protected override TdCostProfile CreateObject(SerializerContext ctx)
        {
            // C# evaluates arguments left to right, so the four Read calls take the children in
            // the order WriteChildren wrote them. The filler constructor skips MemberValidation.
            return new TdCostProfile((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
        }
    }


    /// <summary>
    /// Node builder.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdCostProfile>
    {
        /// <summary>
        /// Only Expression is exposed as a builder member. The Cost, Profile and Equal tokens are
        /// never set through the builder.
        /// </summary>
        BaseBuilder.Member<SqlExpr> expression;

        public Builder(TdCostProfile origin = null) : base(origin)
        {
            if (origin != null)
            {
                // A builder made from an existing node starts with that node's expression.
                this.expression.Value = origin.Expression;
            }
        }

        public override int TypeId { get { return TdConstants.CostProfile; } }

        public SqlExpr Expression
        {
            get { return this.expression.Value; }
            // The setter rejects null before storing the value, passing this builder as the owner.
            set { this.expression.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Expression)} value can't be null."), this); }        }

        public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref this.expression);
        }

        public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlExpr
        {
            this.expression.SetBuilder(builder, this);
        }

        public MemberProxy<SqlExpr> GetExpressionSlot()
        {
            // The static lambda captures nothing and returns the field by ref, so the proxy works
            // on this builder's own expression member.
            return CreateMemberProxy(this, static b => ref b.expression);
        }

        protected override TdCostProfile BuildImpl()
        {
            // With an origin, the build keeps the origin's tokens and swaps in the current
            // expression. Without one, TdEmit creates the whole node from the expression and the
            // collected Comments.
            if (this.Origin != null)
            {
                return this.Origin.Copy(this.expression.GetValue(), this.CopyTrackerToken);
            }

            try
            {
                return TdEmit.Instance.CostProfile(this.expression.GetValue(), this.Comments);
            } catch (ArgumentNullException e)
            {
                // An ArgumentNullException raised while creating the node is turned into the
                // builder's missing-member exception.
                throw GetMissingMemberException(e);
            }
        }
    }
}
}
