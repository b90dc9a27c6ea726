/*
 * Defines a binary AST node with three children (Left, Operator, Right) and node type
 * JSConstants.RightShift, along with its factory, serializer and builder. Copy, Replace and the
 * Builder all create nodes through JSEmit.Instance, either from the current children or from
 * replaced ones. The internal constructors check that no child is null before handing the children
 * to the JSBinaryOperation base. The serializer writes the children in a fixed order and reads
 * them back in that order through a constructor that skips the null check.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Zenletia.JavaScript.AST;

public class JSRightShift :
    JSBinaryOperation
{
    /// <summary>
    /// Validation runs inside the constructor initializer, so a null child fails before the base
    /// constructor runs; MemberValidation either returns true or throws, so left is always passed
    /// on unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal JSRightShift(JSExpr left, JSOperator @operator, JSExpr right)
        : this(MemberValidation(left, @operator, right) ? left : null!, @operator, right, 0) { }
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(JSExpr left, JSOperator @operator, JSExpr right)
    {
        // The chained conditional keeps only the first null child in the order Left, Operator,
        // Right; if left and right are both null, the exception names Left. When nothing is null,
        // the single array element is itself null.
        string[] unexpectedNullNames = [left is null ? "Left" : @operator is null ? "Operator" : right is null ? "Right" : null!];
        string nullmemberName = unexpectedNullNames.FirstOrDefault(name => name is not null);
        // A null name means all three children are present; otherwise the child's name becomes the
        // ArgumentNullException parameter name.
        return nullmemberName is null ? true : throw new ArgumentNullException(nullmemberName, $"{nameof(JSRightShift)} must not contain null members.");
	}

        /// <summary>
        /// The int parameter only tells this overload apart from the validating one; it does no
        /// null checks, and the serializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
    protected JSRightShift(JSExpr left, JSOperator @operator, JSExpr right, int __filler)
		: base(left, @operator, right, 0)
	{
	}

    /// <summary>
    /// Performs the same null validation as the three-argument constructor, then also records
    /// source location information.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal JSRightShift(JSExpr left, JSOperator @operator, JSExpr right, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null!, @operator, right) { }

    [ExcludeFromCodeCoverage]
    protected JSRightShift(ref LocationInfo locationInfo, JSExpr left, JSOperator @operator, JSExpr right)
		: base(ref locationInfo, left, @operator, right)
	{
	}

    [ExcludeFromCodeCoverage]
    protected JSRightShift(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
	}

    [ExcludeFromCodeCoverage]
    protected internal JSRightShift(Sequence<PlainAtom> text)
		: base(text)
	{
	}

    /// <summary>
    /// Always passes true for isError, so this overload only produces error nodes; NodeFactory uses
    /// it for location-based errors.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal JSRightShift(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
	{
	}

        [ExcludeFromCodeCoverage]
    protected JSRightShift(PlainAtom node)
		: base(node)
	{
	}

    public const string NodeName = "RightShift";

    /// <summary>
    /// Alias for the inherited Operator child.
    /// </summary>
    public JSOperator Rightshift
		=> this.Operator;

    public override Precedence Precedence
		=> Zenletia.JavaScript.AST.Precedence.Shift;

    [ExcludeFromCodeCoverage]
    protected override int AstType
		=> JSConstants.RightShift;

    /// <summary>
    /// Maps positions to children: 0 is Left, 1 is Operator and 2 is Right, and any other index
    /// throws ArgumentException; SlotCount must stay at 3 to match.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
	{
		switch (index)
		{
			default: throw new ArgumentException("Index out of bounds");
			case 0: return slot.Fill(Left);
			case 1: return slot.Fill(Operator);
			case 2: return slot.Fill(Right);
		}
	}

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
		=> 3;

    private static NodeFactory factory;

    /// <summary>
    /// Creates the NodeFactory on first access and returns the same instance afterwards.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<JSRightShift, Builder> Factory
	{ get => factory ?? (factory = new NodeFactory()); }

    /// <summary>
    /// Both base copy hooks forward to Copy, so typed and untyped copies behave the same.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override JSBinaryOperation CopyBinaryOperation(JSExpr left, JSExpr right, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
		=> Copy(left, right, trackerTokenSource);

    [ExcludeFromCodeCoverage]
    protected override JSBinaryOperation<JSOperator> CopyBinaryOperationʾ1(JSExpr left, JSExpr right, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
                => Copy(left, right, trackerTokenSource);

    /// <summary>
    /// A null argument keeps the current child, so Copy(right: r) yields a node with the same Left
    /// and Operator and r as Right; the Operator can never be changed here. TrackCopy registers the
    /// new node with the given token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public JSRightShift Copy(JSExpr left = null, JSExpr right = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
	{
		JSRightShift copy = JSEmit.Instance.CreateRightShift(
			left ?? this.Left,
			this.Operator,
			right ?? this.Right);

		TrackCopy(copy, trackerTokenSource);
		return copy;
	}

    /// <summary>
    /// Passes every child, including the operator, through the replacer context and builds a new
    /// node from the results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
		=> JSEmit.Instance.CreateRightShift(
			ctx.Apply<JSExpr>(this.Left),
			ctx.Apply<JSOperator>(this.Operator),
			ctx.Apply<JSExpr>(this.Right));

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<JSRightShift, Builder>
	{
		protected override JSRightShift CreateErrorNode(ref LocationInfo location)
			=> new JSRightShift(ref location);

		protected override JSRightShift CreateErrorNode(Sequence<PlainAtom> text)
			=> new JSRightShift(text);

		public override Builder CreateBuilder(JSRightShift node)
			=> new Builder(node);
	}

    /// <summary>
    /// Exported through MEF as a serializer delegate; Key returns a fixed constant that differs
    /// from the unsigned shift serializer's key.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<JSRightShift>
	{
		private const long uniqueKey = 635931956084276069;
		public override long Key => uniqueKey;

		protected override void WriteChildren(JSRightShift node, Zenletia.Common.Serialization.SerializerContext ctx)
		{
			ctx.Write<JSExpr>(node.Left);
			ctx.Write<JSOperator>(node.Operator);
			ctx.Write<JSExpr>(node.Right);
		}

		/// <summary>
		/// Reads the children in the order WriteChildren wrote them; changing one order without the
		/// other would mismatch the children.
		/// </summary>
		protected override JSRightShift CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
		{
			JSRightShift node = new JSRightShift(
				(JSExpr)ctx.Read(),
				(JSOperator)ctx.Read(),
				(JSExpr)ctx.Read(),
				0);
			
			return node;
		}
	}

    /// <summary>
    /// Holds only Left and Right; the operator comes from Origin when copying, or from JSEmit when
    /// building fresh.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<JSRightShift>
	{
		private Member<JSExpr> left;
		private Member<JSExpr> right;

		/// <summary>
		/// With an origin, both members start from its children, so members that are not reassigned
		/// carry over into the built copy.
		/// </summary>
		public Builder(JSRightShift origin = null)
			: base(origin)
		{
			if (origin is not null)
			{
				this.left.Value = origin.Left;
				this.right.Value = origin.Right;
			}
		}

		public override int TypeId
			=> JSConstants.RightShift;

		/// <summary>Gets the current assigned value to Left.</summary>
		public JSExpr Left
		{
			get => this.left.Value;

			// Rejects null immediately instead of waiting for build time.
			set => this.left.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Left)} value can't be null."), this);
		}

		/// <summary>Returns an instance of a builder of the specified type, and assigns it to the Left member for construction.</summary>
		public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : JSExpr
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
		 => ((IBaseBuilder)this).GetBuilder<JSExpr, TNode, TBuilder>(factory, ref this.left);

		/// <summary>Assigns the provided builder as the instance to be used during the construction of Left.</summary>
		public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExpr
		 => this.left.SetBuilder(builder, this);

		/// <summary>
		/// Returns a proxy bound to the left member field through a static ref accessor.
		/// </summary>
		public MemberProxy<JSExpr> GetLeftSlot()
			=> CreateMemberProxy<Builder, JSExpr>(this, static builder => ref builder.left);

		/// <summary>Gets the current assigned value to Right.</summary>
		public JSExpr Right
		{
			get => this.right.Value;

			set => this.right.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Right)} value can't be null."), this);
		}

		/// <summary>Returns an instance of a builder of the specified type, and assigns it to the Right member for construction.</summary>
		public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : JSExpr
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
		 => ((IBaseBuilder)this).GetBuilder<JSExpr, TNode, TBuilder>(factory, ref this.right);

		/// <summary>Assigns the provided builder as the instance to be used during the construction of Right.</summary>
		public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExpr
		 => this.right.SetBuilder(builder, this);

		public MemberProxy<JSExpr> GetRightSlot()
			=> CreateMemberProxy<Builder, JSExpr>(this, static builder => ref builder.right);


		/// <summary>
		/// With an Origin, builds by copying it, which keeps its Operator and tracks the copy with
		/// CopyTrackerToken. Otherwise JSEmit creates the node, attaching the builder's Comments,
		/// and an ArgumentNullException for a missing member is rethrown through
		/// GetMissingMemberException.
		/// </summary>
		protected override JSRightShift BuildImpl()
		{
			if (this.Origin is not null)
				return this.Origin.Copy(
					left: this.left.GetValue(),
					right: this.right.GetValue(),
					trackerTokenSource: this.CopyTrackerToken);
			try { return JSEmit.Instance.RightShift(this.left.GetValue(), this.right.GetValue(), this.Comments); }
			catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
		}
	}
}
