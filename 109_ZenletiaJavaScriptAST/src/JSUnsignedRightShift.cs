/*
 * Defines the AST node whose type id is JSConstants.UnsignedRightShift: a JSBinaryOperation with
 * Left, Operator and Right children at shift precedence, plus its node factory, MEF-exported
 * serializer and builder. New instances come from JSEmit.Instance, whether through Copy, Replace
 * or Builder.BuildImpl, while the constructors are reserved for validated creation, error nodes
 * and deserialization. A builder created from an existing node stays tied to it as Origin, so
 * building it produces a tracked copy rather than an unrelated node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Zenletia.JavaScript.AST;

public class JSUnsignedRightShift :
    JSBinaryOperation
{
    /// <summary>
    /// Calling MemberValidation inside the initializer makes a missing child throw before the base
    /// constructor runs; because validation either returns true or throws, the null! branch is
    /// never taken.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal JSUnsignedRightShift(JSExpr left, JSOperator @operator, JSExpr right)
        : this(MemberValidation(left, @operator, right) ? left : null!, @operator, right, 0) { }
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(JSExpr left, JSOperator @operator, JSExpr right)
    {
        // Only the first null child counts, checked in the order Left, Operator, Right, so when
        // operator and right are both null the exception reports Operator. The single array
        // element is null when every child is present.
        string[] unexpectedNullNames = [left is null ? "Left" : @operator is null ? "Operator" : right is null ? "Right" : null!];
        string nullmemberName = unexpectedNullNames.FirstOrDefault(name => name is not null);
        // FirstOrDefault yields null when no child is missing, which makes this return true;
        // otherwise the named child goes into the ArgumentNullException.
        return nullmemberName is null ? true : throw new ArgumentNullException(nullmemberName, $"{nameof(JSUnsignedRightShift)} must not contain null members.");
	}

        /// <summary>
        /// The int argument only makes this signature distinct from the validating constructor; no
        /// null check runs here, and deserialization relies on that.
        /// </summary>
        [ExcludeFromCodeCoverage]
    protected JSUnsignedRightShift(JSExpr left, JSOperator @operator, JSExpr right, int __filler)
		: base(left, @operator, right, 0)
	{
	}

    /// <summary>
    /// Validates children exactly as the plain internal constructor does, then passes the location
    /// to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal JSUnsignedRightShift(JSExpr left, JSOperator @operator, JSExpr right, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null!, @operator, right) { }

    [ExcludeFromCodeCoverage]
    protected JSUnsignedRightShift(ref LocationInfo locationInfo, JSExpr left, JSOperator @operator, JSExpr right)
		: base(ref locationInfo, left, @operator, right)
	{
	}

    [ExcludeFromCodeCoverage]
    protected JSUnsignedRightShift(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
	}

    /// <summary>
    /// NodeFactory calls this overload to create an error node from raw text atoms.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal JSUnsignedRightShift(Sequence<PlainAtom> text)
		: base(text)
	{
	}

    /// <summary>
    /// Forwards isError as true, so this overload only yields error nodes; NodeFactory calls it
    /// when given a location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal JSUnsignedRightShift(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
	{
	}

        [ExcludeFromCodeCoverage]
    protected JSUnsignedRightShift(PlainAtom node)
		: base(node)
	{
	}

    public const string NodeName = "UnsignedRightShift";

    /// <summary>
    /// Alias for the inherited Operator child.
    /// </summary>
    public JSOperator Rightushift
		=> this.Operator;

    /// <summary>
    /// Same precedence level as the signed right shift.
    /// </summary>
    public override Precedence Precedence
		=> Zenletia.JavaScript.AST.Precedence.Shift;

    [ExcludeFromCodeCoverage]
    protected override int AstType
		=> JSConstants.UnsignedRightShift;

    /// <summary>
    /// Children are exposed by position as Left, Operator and Right (0, 1, 2), and any other index
    /// throws ArgumentException; this lines up with SlotCount returning 3.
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
    /// The factory is created lazily on the first read and reused afterwards.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<JSUnsignedRightShift, Builder> Factory
	{ get => factory ?? (factory = new NodeFactory()); }

    /// <summary>
    /// Both copy hooks from the base classes go through Copy, so every copy path shares the same
    /// tracking.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override JSBinaryOperation CopyBinaryOperation(JSExpr left, JSExpr right, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
		=> Copy(left, right, trackerTokenSource);

    [ExcludeFromCodeCoverage]
    protected override JSBinaryOperation<JSOperator> CopyBinaryOperationʾ1(JSExpr left, JSExpr right, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
                => Copy(left, right, trackerTokenSource);

    /// <summary>
    /// Omitted or null arguments keep the existing children; for example, Copy(left: l) keeps
    /// Operator and Right and swaps in l. The operator is always carried over, and TrackCopy links
    /// the new node to the token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public JSUnsignedRightShift Copy(JSExpr left = null, JSExpr right = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
	{
		JSUnsignedRightShift copy = JSEmit.Instance.CreateUnsignedRightShift(
			left ?? this.Left,
			this.Operator,
			right ?? this.Right);

		TrackCopy(copy, trackerTokenSource);
		return copy;
	}

    /// <summary>
    /// Every child, operator included, is transformed by the replacer context before JSEmit builds
    /// the replacement node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
		=> JSEmit.Instance.CreateUnsignedRightShift(
			ctx.Apply<JSExpr>(this.Left),
			ctx.Apply<JSOperator>(this.Operator),
			ctx.Apply<JSExpr>(this.Right));

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<JSUnsignedRightShift, Builder>
	{
		protected override JSUnsignedRightShift CreateErrorNode(ref LocationInfo location)
			=> new JSUnsignedRightShift(ref location);

		protected override JSUnsignedRightShift CreateErrorNode(Sequence<PlainAtom> text)
			=> new JSUnsignedRightShift(text);

		public override Builder CreateBuilder(JSUnsignedRightShift node)
			=> new Builder(node);
	}

    /// <summary>
    /// MEF exports this class as a serializer delegate; its Key constant is distinct from the
    /// signed right-shift serializer's key.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<JSUnsignedRightShift>
	{
		private const long uniqueKey = 635931956084286079;
		public override long Key => uniqueKey;

		/// <summary>
		/// Write order is Left, Operator, Right, and CreateObject reads in the same sequence.
		/// </summary>
		protected override void WriteChildren(JSUnsignedRightShift node, Zenletia.Common.Serialization.SerializerContext ctx)
		{
			ctx.Write<JSExpr>(node.Left);
			ctx.Write<JSOperator>(node.Operator);
			ctx.Write<JSExpr>(node.Right);
		}

		/// <summary>
		/// Uses the unvalidated constructor, so the children are taken as read, without the null
		/// check.
		/// </summary>
		protected override JSUnsignedRightShift CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
		{
			JSUnsignedRightShift node = new JSUnsignedRightShift(
				(JSExpr)ctx.Read(),
				(JSOperator)ctx.Read(),
				(JSExpr)ctx.Read(),
				0);
			
			return node;
		}
	}

    /// <summary>
    /// Tracks only the Left and Right members; the operator is taken from Origin or supplied by
    /// JSEmit.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<JSUnsignedRightShift>
	{
		private Member<JSExpr> left;
		private Member<JSExpr> right;

		/// <summary>
		/// When an origin is supplied, its children prefill both members, so only reassigned
		/// members change in the built node.
		/// </summary>
		public Builder(JSUnsignedRightShift origin = null)
			: base(origin)
		{
			if (origin is not null)
			{
				this.left.Value = origin.Left;
				this.right.Value = origin.Right;
			}
		}

		public override int TypeId
			=> JSConstants.UnsignedRightShift;

		/// <summary>Gets the current assigned value to Left.</summary>
		public JSExpr Left
		{
			get => this.left.Value;

			// A null value throws right away, naming Left in the message.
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

			// A null value throws right away, naming Right in the message.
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
		/// If an Origin exists, the result is a tracked copy of it that keeps its Operator.
		/// Otherwise JSEmit builds a new node with the builder's Comments, and an
		/// ArgumentNullException caused by an unset member is turned into the base class's
		/// missing-member exception.
		/// </summary>
		protected override JSUnsignedRightShift BuildImpl()
		{
			if (this.Origin is not null)
				return this.Origin.Copy(
					left: this.left.GetValue(),
					right: this.right.GetValue(),
					trackerTokenSource: this.CopyTrackerToken);
			try { return JSEmit.Instance.UnsignedRightShift(this.left.GetValue(), this.right.GetValue(), this.Comments); }
			catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
		}
	}
}
