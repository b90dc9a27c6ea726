using Zenletia.Common.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.SsisExpr.AST;

[ExcludeFromCodeCoverage]
public partial class SsisExprCast : SsisExprExpression
{
    /// <summary>
    /// The compile time name of the node.
    /// </summary>
    public const string NodeName = "Cast";

    /// <summary>
    /// The factory that creates this node.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// The unique key that identifies this type.
    /// </summary>
    private const long uniqueKey = 639276723397347690L;
    /// <summary>
    /// Hands the visitor the inner expression and only the cast's type name text. The type name is
    /// read with null-conditional access, so a node without a type section reaches the visitor as a
    /// null name rather than throwing.
    /// </summary>
    public override Snowflake.SnowConvert.Testbed.Contracts.ValueNode Accept(Snowflake.SnowConvert.Testbed.Contracts.IValueExpressionVisitor visitor) => visitor.Cast(Expr, TypeSection?.TypeName?.Text);
}


public partial class SsisExprCast : SsisExprExpression
{
    /// <summary>
    /// The section of the token part that contains this child.
    /// </summary>
    public readonly SsisExprBaseTypeCastTypeSection TypeSection;

    /// <summary>
    /// The section of the token part that contains this child.
    /// </summary>
    public readonly SsisExprExpression Expr;

    /// <summary>
    /// The construct that builds (but doesn't Parse) a tree node of this class.
    /// </summary>
    /// <param name="typeSection">The section of the token part that contains this child.</param>
    /// <param name="expr">The section of the token part that contains this child.</param>
    internal SsisExprCast(SsisExprBaseTypeCastTypeSection typeSection, SsisExprExpression expr)
        : this(
        MemberValidation(typeSection,expr)? typeSection:null,
        expr,
        0)
    {
    }

    /// <summary>
    /// Validates that the members are not null.
    /// </summary>
    /// <param name="typeSection">The section of the token part that contains this child.</param>
    /// <param name="expr">The section of the token part that contains this child.</param>
	[ExcludeFromCodeCoverage]
    private static bool MemberValidation(SsisExprBaseTypeCastTypeSection typeSection , SsisExprExpression expr){
		// The first null member in declaration order names the exception, so when both are null
		// the exception reports TypeSection, not Expr.
		string nullMemberName =
            	typeSection
            	== null? nameof(TypeSection)
            	: expr
            	== null? nameof(Expr)
            	: null;
        // Validation either throws or returns true. Callers use the result only as the condition
        // of a ternary, so the null branch of that ternary is never taken.
        if (nullMemberName != null) {
            throw new ArgumentNullException(nullMemberName, "SsisExprCast must not contain null members.");
        }
		// Returning a bool lets this check run inside a constructor initializer, before the
		// chained constructor assigns the fields.
		return true;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SsisExprCast"/> class.
    /// </summary>
    /// <param name="typeSection">The section of the token part that contains this child.</param>
    /// <param name="expr">The section of the token part that contains this child.</param>
    /// <param name="__filler">A filler to avoid collision with the internal constructor.</param>
    protected SsisExprCast(SsisExprBaseTypeCastTypeSection typeSection , SsisExprExpression expr ,  int __filler) 
        : base(0)
    {
        // The filler constructor skips validation. The serializer relies on it to rebuild nodes
        // from stored children as they are.
        TypeSection = typeSection;
        Expr = expr;
    }

    /// <summary>
    /// The construct that builds a tree node of this class.
    /// </summary>
    /// <param name="typeSection">The section of the token part that contains this child.</param>
    /// <param name="expr">The section of the token part that contains this child.</param> 
    /// <param name="locationInfo">Information about the location of the node.</param>
    internal SsisExprCast(SsisExprBaseTypeCastTypeSection typeSection, SsisExprExpression expr, ref LocationInfo locationInfo)
        : this(
		ref locationInfo,
        MemberValidation(typeSection,expr)? typeSection:null,
        expr)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SsisExprCast"/> class.
    /// </summary>
    /// <param name="locationInfo">Information about the location of the node.</param>
    /// <param name="typeSection">The section of the token part that contains this child.</param>
    /// <param name="expr">The section of the token part that contains this child.</param>
    protected SsisExprCast(ref LocationInfo locationInfo, SsisExprBaseTypeCastTypeSection typeSection , SsisExprExpression expr) 
        : base(ref locationInfo, false)
    {
        // No null check runs here. Only the internal constructor that calls MemberValidation
        // guarantees non-null children.
        TypeSection = typeSection;
        Expr = expr;
    }

    /// <summary>
    /// The constructor for that handles the error tokens.
    /// </summary>
    /// <param name="locationInfo">Information about the location of the node.</param>
    /// <param name="isError">Flag that represents if the node is error or not.</param>
    protected SsisExprCast(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="SsisExprCast"/> class.
    /// </summary>
    /// <param name="text">A list tokens that represents the node source text.</param>
    protected internal SsisExprCast(Sequence<PlainAtom> text) : base(text) { }

    /// <summary>
    /// The constructor for the error nodes.
    /// </summary>
    /// <param name="locationInfo">Information about the location of the node.</param>
    protected internal SsisExprCast(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="SsisExprCast"/> class.
    /// </summary>
    /// <param name="node">The main token of the node.</param>
    protected SsisExprCast(PlainAtom node) : base(node) { }

    /// <summary>
    /// Gets the type identification number for this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return SsisExprConstants.Cast; } }

    /// <summary>
    /// Gets the array of variables that contain all the children.
    /// </summary>
    /// <param name="index">The index of the node.</param>
    /// <param name="slot">The reference to the variable to be filled.</param>
    /// <returns>The position of the current index.</returns>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot order must match the serializer's write order and the constructor parameter order:
        // TypeSection is slot 0 and Expr is slot 1.
        if (index == 0) {
            return slot.Fill(TypeSection);
        }
        else if (index == 1) {
            return slot.Fill(Expr);
        }
        // Any index other than 0 or 1 is rejected. SlotCount reports 2 so that callers stay within
        // range.
        throw new ArgumentException("Index out of bounds");
    }

    /// <summary>
    /// Gets the slot count.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

    /// <summary>
    /// Gets the factory.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SsisExprCast, SsisExprCast.Builder> Factory
    {
        // The factory is created lazily with no lock. Concurrent first calls may each create one,
        // and the last assignment wins.
        get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// Copies only the members that are not null.
    /// </summary>
    /// <param name="typeSection">The section of the token part that contains this child.</param>
    /// <param name="expr">The section of the token part that contains this child.</param>
    [ExcludeFromCodeCoverage]
    public SsisExprCast Copy(SsisExprBaseTypeCastTypeSection typeSection = null, SsisExprExpression expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null argument means "keep the current child", so Copy cannot be used to clear a
        // member. For example, Copy(expr: e) keeps TypeSection and replaces only Expr.
        var copiedNode =  SsisExprEmit.Instance.CreateCast(
            typeSection ?? TypeSection,
            expr ?? Expr
            );
        // The copy is registered with the tracker after creation, so the tracker sees the finished
        // node.
        TrackCopy(copiedNode, trackerTokenSource);
        return copiedNode;
    }

    /// <summary>
    /// Applies a context to a replacer.
    /// </summary>
    /// <param name="ctx">The context used to replace the nodes.</param>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Each child passes through the replacer context, and a new node is always emitted, even
        // if no child changed.
        return SsisExprEmit.Instance.CreateCast(
            ctx.Apply(TypeSection),
            ctx.Apply(Expr)
            );
    }

    /// <summary>
    /// The construct that creates nodes and errors.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SsisExprCast, SsisExprCast.Builder>
    {
        /// <summary>
        /// Creates an error node.
        /// </summary>
        protected override SsisExprCast CreateErrorNode(ref LocationInfo location)
        {
            // Error nodes come from the location-only constructor, which marks the node as an
            // error and leaves both children null.
            return new SsisExprCast(ref location);
        }

        /// <summary>
        /// Creates an error node.
        /// </summary>
        protected override SsisExprCast CreateErrorNode(Sequence<PlainAtom> text)
        {
            // Error nodes built from raw tokens carry only their text. They have no typed
            // children.
            return new SsisExprCast(text);
        }

        public override SsisExprCast.Builder CreateBuilder(SsisExprCast node)
        {
            return new SsisExprCast.Builder(node);
        }
    }

    /// <summary>
    /// Serializes the node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SsisExprCast>
    {
        ///<inheritdoc/>
        public override long Key { get { return SsisExprCast.uniqueKey; } }

        /// <inheritdoc/>
        protected override void WriteChildren(SsisExprCast node, SerializerContext ctx)
        {
            // Write order is the wire format. CreateObject must read the children back in this
            // exact order, TypeSection then Expr.
            ctx.Write(node.TypeSection);
            ctx.Write(node.Expr);
        }

        /// <inheritdoc/>
        protected override SsisExprCast CreateObject(SerializerContext ctx)
        {
            // C# evaluates arguments left to right, so the first Read yields TypeSection and the
            // second yields Expr, matching WriteChildren.
            return new SsisExprCast((SsisExprBaseTypeCastTypeSection)ctx.Read(), (SsisExprExpression)ctx.Read(), 0);
        }
    }

    /// <summary>
    /// A builder class that creates equal nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SsisExprCast>
    {
        // **** Member Fields ****
        private global::Zenletia.Common.AST.BaseBuilder.Member<SsisExprBaseTypeCastTypeSection> typeSection;
        private global::Zenletia.Common.AST.BaseBuilder.Member<SsisExprExpression> expr;
        /// <summary>
        /// Creates a new builder object that generates a equal node.
        /// </summary>
        /// <param name="origin">Origin node of the builder.</param>
        public Builder(SsisExprCast origin = null) : base(origin) {
            if (origin != null) {
                // Seeding the members from the origin lets BuildImpl copy the origin, changing
                // only the members the caller replaced.
                typeSection.Value = origin.TypeSection;
                expr.Value = origin.Expr;
            }
        }

        public override int TypeId { get { return SsisExprConstants.Cast; } }

        /// <summary>
        /// The section of the token part that contains this child.
        /// </summary>
        public SsisExprBaseTypeCastTypeSection TypeSection
        {
            get
            {
                return typeSection.Value;
            }

            set
            {
                // The builder rejects null at assignment time. A missing member is detected at
                // build time instead, as a missing-member error.
                typeSection.SetValue(value ?? throw new ArgumentNullException("value", "TypeSection value can't be null."), this);
            }
        }

        /// <summary>
        /// Uses the <see cref="IBuilderFactory{TNode, TBuilder}"/> to select the correct 
        /// or the correct builder for the field.
        /// </summary>
        /// <typeparam name="TNode">The type of the object parsed by the builder.</typeparam>
        /// <typeparam name="TBuilder">The type of the builder.</typeparam>
        /// <param name="factory">Provides a new correct builder.</param>
        /// <returns>A builder for the field TypeSection.</returns>
        public TBuilder GetTypeSectionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SsisExprBaseTypeCastTypeSection
            where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SsisExprBaseTypeCastTypeSection, TNode, TBuilder>(factory, ref typeSection);
        }

        public void SetTypeSectionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SsisExprBaseTypeCastTypeSection
        {
            typeSection.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets the member proxy for the slot which returns a member of type SsisExprBaseTypeCastTypeSection and 
        /// can be used to create a builder with a known factory.
        /// </summary>
        public MemberProxy<SsisExprBaseTypeCastTypeSection> GetTypeSectionSlot()
        {
            // The static lambda returns a ref to the member field, so the proxy writes into this
            // builder's own slot and not into a copy.
            return CreateMemberProxy<Builder, SsisExprBaseTypeCastTypeSection>(this, static (builder) => ref builder.typeSection);
        }

        /// <summary>
        /// The section of the token part that contains this child.
        /// </summary>
        public SsisExprExpression Expr
        {
            get
            {
                return expr.Value;
            }

            set
            {
                expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this);
            }
        }

        /// <summary>
        /// Uses the <see cref="IBuilderFactory{TNode, TBuilder}"/> to select the correct 
        /// or the correct builder for the field.
        /// </summary>
        /// <typeparam name="TNode">The type of the object parsed by the builder.</typeparam>
        /// <typeparam name="TBuilder">The type of the builder.</typeparam>
        /// <param name="factory">Provides a new correct builder.</param>
        /// <returns>A builder for the field Expr.</returns>
        public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SsisExprExpression
            where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SsisExprExpression, TNode, TBuilder>(factory, ref expr);
        }

        public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SsisExprExpression
        {
            expr.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets the member proxy for the slot which returns a member of type SsisExprExpression and 
        /// can be used to create a builder with a known factory.
        /// </summary>
        public MemberProxy<SsisExprExpression> GetExprSlot()
        {
            return CreateMemberProxy<Builder, SsisExprExpression>(this, static (builder) => ref builder.expr);
        }

        /// <summary>
        /// Builds the member nodes depending on the origin property.
        /// </summary>
        protected override SsisExprCast BuildImpl()
        {
            // When the builder has an origin, the build goes through Copy so that copy tracking
            // applies. Members that are still null fall back to the origin's children.
            if (Origin != null)
                return Origin.Copy(typeSection.GetValue(),expr.GetValue(), CopyTrackerToken);
            try
            {
                // Without an origin, every member must be set. A null member makes the factory
                // throw ArgumentNullException, which is converted below.
                return SsisExprEmit.Instance.Cast(typeSection.GetValue(),expr.GetValue());
            }
            catch (ArgumentNullException e)
            {
                // The null-argument exception is rewrapped as the builder's missing-member
                // exception, so callers see which member was never set.
                throw GetMissingMemberException(e);
            }
        }
    }
}
