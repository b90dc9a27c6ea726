/*
 * Represents a constructor-definition clause made of an operator member followed by a constructor
 * expression. Construction checks that both are present, and Copy and Replace rebuild the node.
 * Slots expose the two members in order, and a nested serializer writes and reads them in that
 * same order. The nested Builder edits only the expression.
 */
using System.Diagnostics.CodeAnalysis;

using Microsoft.VisualBasic.CompilerServices;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Scala.AST;

public class SclFunDefConstrExpr : SclFunDefConstrClause
{
    /// <summary>
    /// Required like ConstrExpr; the error-node constructors leave both unset.
    /// </summary>
    public readonly SclOperator Assign;
    public readonly SclConstrExpr ConstrExpr;

    public const string NodeName = "FunDefConstrExpr";

    /// <summary>
    /// Validation runs inside the chained call, so a null member throws before the base
    /// constructor; the conditional always yields assign, since MemberValidation returns true or
    /// throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclFunDefConstrExpr(SclOperator assign, SclConstrExpr constrExpr)
        : this(MemberValidation(assign, constrExpr) ? assign : null, constrExpr, 0)
    { }
     
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SclOperator assign, SclConstrExpr constrExpr)
    {
        // Assign is checked first, so when both are null the exception names Assign.
        var error = 
           assign is null ? "Assign"
         : constrExpr is null ? "ConstrExpr"
         : null;
        if (error is not null)
        {
            throw new System.ArgumentNullException(error, "SclFunDefConstrExpr must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// Skips validation; the serializer rebuilds nodes through this constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclFunDefConstrExpr(SclOperator assign, SclConstrExpr constrExpr, int __filler) : base(0)
    {
        this.Assign = assign;
        this.ConstrExpr = constrExpr;
    }

    /// <summary>
    /// Validated like the plain constructor, recording a location and passing false as the error
    /// flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclFunDefConstrExpr(SclOperator assign, SclConstrExpr constrExpr, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(assign, constrExpr) ? assign : null, constrExpr)
    { }

    [ExcludeFromCodeCoverage]
    protected SclFunDefConstrExpr(ref LocationInfo locationInfo, SclOperator assign, SclConstrExpr constrExpr) : base(ref locationInfo, false)
    {
        this.Assign = assign;
        this.ConstrExpr = constrExpr;
    }

    [ExcludeFromCodeCoverage]
    protected SclFunDefConstrExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    { }

    [ExcludeFromCodeCoverage]
    protected internal SclFunDefConstrExpr(Sequence<PlainAtom> text) : base(text)
    { }

    /// <summary>
    /// Error-node form: the error flag is true and no members are set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SclFunDefConstrExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    { }

    [ExcludeFromCodeCoverage]
    protected SclFunDefConstrExpr(PlainAtom node)
        : base(node)
    { }

    [ExcludeFromCodeCoverage]
    protected override int AstType => Snowflake.SnowConvert.Scala.AST.SclConstants.FunDefConstrExpr;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Index 0 is Assign and 1 is ConstrExpr, matching a SlotCount of 2; any other index
        // throws.
        switch (index)
        {
            case 0: return slot.Fill(Assign);
            case 1: return slot.Fill(ConstrExpr);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }

    
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    /// <summary>
    /// Filled on the first read of Factory, then reused.
    /// </summary>
    private static Factory<SclFunDefConstrExpr, Builder> factory;
    [ExcludeFromCodeCoverage]
    public static Factory<SclFunDefConstrExpr, Builder> Factory => factory ?? (factory = new Factory40());

    [ExcludeFromCodeCoverage]
    private class Factory40 : Factory<SclFunDefConstrExpr, Builder>
    {
        protected override SclFunDefConstrExpr CreateErrorNode(ref LocationInfo location)
        {
            return new SclFunDefConstrExpr(ref location);
        }

        protected override SclFunDefConstrExpr CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SclFunDefConstrExpr(text);
        }

        public override Builder CreateBuilder(SclFunDefConstrExpr node)
        {
            return new Builder(node);
        }
    }

    /// <summary>Creates a copy with the given members replaced.</summary>
    /// <param name="constrExpr">Original: <see cref="ConstrExpr"/></param>
    /// <param name="trackerTokenSource">The copy tracker token source.</param>
    [ExcludeFromCodeCoverage]
    public SclFunDefConstrExpr Copy(
            Snowflake.SnowConvert.Scala.AST.SclConstrExpr constrExpr = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Assign is always kept from this node; a null constrExpr keeps the current expression
        // too, giving a plain copy.
        var result = SclEmit.Instance.CreateFunDefConstrExpr(
            this.Assign,
            constrExpr ?? this.ConstrExpr
        );
        TrackCopy(result, trackerTokenSource);
        return result;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Both members pass through the replacer context before a new node is emitted.
        return SclEmit.Instance.CreateFunDefConstrExpr(
            ctx.Apply(this.Assign),
            ctx.Apply(this.ConstrExpr)
        );
    }
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SclFunDefConstrExpr>
    {
        [ExcludeFromCodeCoverage]
        public override long Key => uniqueKey;
        private const long uniqueKey = 637662805961561662L;
        [ExcludeFromCodeCoverage]
        protected override void WriteChildren(SclFunDefConstrExpr node, SerializerContext ctx)
        {
            // Must stay in step with CreateObject, which reads Assign then ConstrExpr.
            ctx.Write(node.Assign);
            ctx.Write(node.ConstrExpr);
        }
        [ExcludeFromCodeCoverage]
        protected override SclFunDefConstrExpr CreateObject(SerializerContext ctx)
        {
            // The casts assume the stream holds the two members in write order; the unvalidated
            // constructor takes them as read.
            return new SclFunDefConstrExpr((SclOperator)ctx.Read(), (SclConstrExpr)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<SclFunDefConstrExpr>
    {
        /// <summary>
        /// Only the expression is copied in from the origin; the operator has no builder member.
        /// </summary>
        public Builder(SclFunDefConstrExpr origin = null)
            : base(origin)
        {
            if (origin is object)
            {
                constrExpr.Value = origin.ConstrExpr;
            }
        }

        public override int TypeId => Snowflake.SnowConvert.Scala.AST.SclConstants.FunDefConstrExpr;

        private BaseBuilder.Member<SclConstrExpr> constrExpr;
        public SclConstrExpr ConstrExpr
        {
            get => constrExpr.Value;
            set
            {
                // Null is rejected because the expression is required.
                constrExpr.SetValue(value ?? throw new System.ArgumentNullException("value", "ConstrExpr value can't be null."), this);
            }
        }
        public TBuilder GetConstrExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SclConstrExpr
            where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref constrExpr);
        }

        public void SetConstrExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SclConstrExpr
        {
            constrExpr.SetBuilder(builder, this);
        }
        public Zenletia.Common.AST.MemberProxy<SclConstrExpr> GetConstrExprSlot()
        {
            return CreateMemberProxy(this, (x) => ref x.constrExpr);
        }

        protected override SclFunDefConstrExpr BuildImpl()
        {
            // With an origin, a set expression replaces the origin's, and Assign comes along
            // through Copy.
            if (this.Origin is object)
            {
                return this.Origin.Copy(
                    constrExpr.GetValue() ?? this.Origin.ConstrExpr,
                    this.CopyTrackerToken);
            }
            try
            {
                // Without an origin, the node is emitted from the expression and the collected
                // comments; an ArgumentNullException from a missing expression is rethrown via
                // GetMissingMemberException.
                return SclEmit.Instance.FunDefConstrExpr(
                    constrExpr.GetValue(),
                    Comments
                );
            }
            catch (System.ArgumentNullException error)
            {
                throw GetMissingMemberException(error);
            }
        }
    }
}
