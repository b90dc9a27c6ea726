/*
 * Defines two syntax-tree node types for JavaScript binary operations, `instanceof` and `in`, each
 * holding a left expression, an operator atom and a right expression. The two classes follow the
 * same pattern. Emitter-based creation validates that no member is null. The serializer writes the
 * three children in a fixed order and reads them back in that same order. A nested Builder lets
 * callers edit the two operands and then produce either a tracked copy of an existing node or a
 * fresh node from `JSEmit`. Error nodes are created through a lazily built factory from either a
 * location or raw text.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Zenletia.JavaScript.AST
{
	/// <summary>
	/// Node for a relational binary expression whose operator is exposed under the `InstanceOf`
	/// alias; `Precedence.Relational` is what the base uses when deciding where this node sits
	/// among other operators.
	/// </summary>
	public class JSInstanceOf : JSBinaryOperation
	{ 
		public const string NodeName = "InstanceOf";
		private static NodeFactory factory;
		/// <summary>
		/// Returned by the nested Serializer as its `Key`; `JSIn` uses a different value, so the
		/// two node kinds get distinct serializer keys.
		/// </summary>
		private const long uniqueKey = 635931956084376141L;
		/// <summary>
		/// Alias for the inherited `Operator`, so both read the same atom.
		/// </summary>
		public JSOperator InstanceOf { get => Operator; }
		public override Precedence Precedence => Precedence.Relational;

		/// <summary>
		/// Validates before chaining: the ternary always yields `left`, because `MemberValidation`
		/// either returns true or throws, which forces the null check to run ahead of the base
		/// constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal JSInstanceOf(JSExpr left, JSOperator @operator, JSExpr right) : this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(JSExpr left, JSOperator @operator, JSExpr right)
		{
			// Checks run in order, so only the first missing member is reported; with both Left
			// and Right null, the parameter name is "Left".
			string missing = left is null ? "Left" : @operator is null ? "Operator" : right is null ? "Right" : null;
			if (missing != null) throw new ArgumentNullException(missing, "JSInstanceOf must not contain null members.");
			return true;
		}

		/// <summary>
		/// The unused int distinguishes this overload from the validating one with the same three
		/// node parameters; callers here skip the null check, as the Serializer does.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JSInstanceOf(JSExpr left, JSOperator @operator, JSExpr right, int __filler) : base(left, @operator, right, 0)
		{
		}

		/// <summary>
		/// Same validation trick as the plain internal constructor, but also records source
		/// location through the ref parameter.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal JSInstanceOf(JSExpr left, JSOperator @operator, JSExpr right, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right)
		{
		}

		[ExcludeFromCodeCoverage]
		protected JSInstanceOf(ref LocationInfo locationInfo, JSExpr left, JSOperator @operator, JSExpr right) : base(ref locationInfo, left, @operator, right)
		{
		}

		[ExcludeFromCodeCoverage]
		protected JSInstanceOf(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal JSInstanceOf(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Builds an error node: the base receives `isError` as true, with only a location and no
		/// children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal JSInstanceOf(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected JSInstanceOf(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => JSConstants.InstanceOf;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot order is Left, Operator, Right; `SlotCount` must stay at 3 to match these
			// cases, and any other index throws.
			switch (index)
			{
				case 0:
					return slot.Fill((ICompound)Left);
				case 1:
					return slot.Fill((Atom)Operator);
				case 2:
					return slot.Fill((ICompound)Right);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		/// <summary>
		/// Created on first access and reused afterward; the NodeFactory creates error nodes and
		/// Builders for this type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<JSInstanceOf, Builder> Factory => factory ??= new NodeFactory();

		[ExcludeFromCodeCoverage]
		protected override JSBinaryOperation CopyBinaryOperation(JSExpr left, JSExpr right, ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

		[ExcludeFromCodeCoverage]
		protected override JSBinaryOperation<JSOperator> CopyBinaryOperationʾ1(JSExpr left, JSExpr right, ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

		[ExcludeFromCodeCoverage]
		public JSInstanceOf Copy(JSExpr left = null, JSExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument means "keep this node's child", so Copy cannot clear a child; the
			// operator is always carried over unchanged.
			JSInstanceOf copy = JSEmit.Instance.CreateInstanceOf(left ?? Left, Operator, right ?? Right);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Passes each of the three children, including the operator, through the replacer context
		/// and rebuilds the node from the results via the emitter.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => JSEmit.Instance.CreateInstanceOf(ctx.Apply<JSExpr>(Left), ctx.Apply<JSOperator>(Operator), ctx.Apply<JSExpr>(Right));

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<JSInstanceOf, Builder>
		{
			protected override JSInstanceOf CreateErrorNode(ref LocationInfo location) => new JSInstanceOf(ref location);
			protected override JSInstanceOf CreateErrorNode(Sequence<PlainAtom> text) => new JSInstanceOf(text);
			public override Builder CreateBuilder(JSInstanceOf node) => new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<JSInstanceOf>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Write order must match the read order in `CreateObject`: left, operator, right.
			/// </summary>
			protected override void WriteChildren(JSInstanceOf node, SerializerContext ctx)
			{
				ctx.Write<JSExpr>(node.Left);
				ctx.Write<JSOperator>(node.Operator);
				ctx.Write<JSExpr>(node.Right);
			}

			protected override JSInstanceOf CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the three reads line up with the write
				// order; the filler overload skips null validation of the read members.
				return new JSInstanceOf((JSExpr)ctx.Read(), (JSOperator)ctx.Read(), (JSExpr)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<JSInstanceOf>
		{
			private BaseBuilder.Member<JSExpr> left;
			private BaseBuilder.Member<JSExpr> right;

			/// <summary>
			/// Seeds both operand members from the origin; the operator is not stored here and
			/// comes from the origin in `Copy` or from the emitter.
			/// </summary>
			public Builder(JSInstanceOf origin = null) : base(origin)
			{
				if (origin != null)
				{
					left.Value = origin.Left;
					right.Value = origin.Right;
				}
			}

			public override int TypeId => JSConstants.InstanceOf;

			public JSExpr Left
			{
				get => left.Value;
				// Null is rejected, so an operand can only be left unset, never explicitly set to
				// null.
				set => left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."), this);
			}

			public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JSExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((BaseBuilder.IBaseBuilder)this).GetBuilder<JSExpr, TNode, TBuilder>(factory, ref left);

			public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExpr
				=> left.SetBuilder((IAstBuilder<JSExpr>)builder, this);

			/// <summary>
			/// The lambda returns the field by reference, so the proxy reads and writes this
			/// builder's own `left` member rather than a copy of it.
			/// </summary>
			public MemberProxy<JSExpr> GetLeftSlot() => BaseBuilder.CreateMemberProxy<Builder, JSExpr>(this, builder => ref builder.left);

			public JSExpr Right
			{
				get => right.Value;
				set => right.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Right value can't be null."), this);
			}

			public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JSExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((BaseBuilder.IBaseBuilder)this).GetBuilder<JSExpr, TNode, TBuilder>(factory, ref right);

			public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExpr
				=> right.SetBuilder((IAstBuilder<JSExpr>)builder, this);

			public MemberProxy<JSExpr> GetRightSlot() => BaseBuilder.CreateMemberProxy<Builder, JSExpr>(this, builder => ref builder.right);

			protected override JSInstanceOf BuildImpl()
			{
				// With an origin, builds through `Copy`, so any member that yields null falls back
				// to the origin's child and the copy is tracked with this builder's token.
				if (Origin != null)
					return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
				try
				{
					return JSEmit.Instance.InstanceOf(left.GetValue(), right.GetValue(), Comments);
				}
				catch (ArgumentNullException ex)
				{
					// Turns the emitter's null-argument failure into the builder's missing-member
					// error, so an unset Left or Right surfaces as a builder problem.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}

	/// <summary>
	/// Counterpart of `JSInstanceOf` for the `in` operator; it has the same three-slot layout,
	/// validation, copying, serialization and builder behaviour, differing only in type id, emitter
	/// calls and serializer key.
	/// </summary>
	public class JSIn : JSBinaryOperation
	{ 
		public const string NodeName = "In";
		private static NodeFactory factory;
		/// <summary>
		/// Serializer key for this node kind; it differs from the one `JSInstanceOf` uses.
		/// </summary>
		private const long uniqueKey = 635931956084386148L;
		public JSOperator In { get => Operator; }
		public override Precedence Precedence => Precedence.Relational;

		/// <summary>
		/// The conditional always passes `left` through; its only role is to run `MemberValidation`
		/// before the base constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal JSIn(JSExpr left, JSOperator @operator, JSExpr right) : this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(JSExpr left, JSOperator @operator, JSExpr right)
		{
			// Reports the first null member in Left, Operator, Right order; for example, a null
			// operator with a null right is reported as "Operator".
			string missing = left is null ? "Left" : @operator is null ? "Operator" : right is null ? "Right" : null;
			if (missing != null) throw new ArgumentNullException(missing, "JSIn must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected JSIn(JSExpr left, JSOperator @operator, JSExpr right, int __filler) : base(left, @operator, right, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		internal JSIn(JSExpr left, JSOperator @operator, JSExpr right, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right)
		{
		}

		[ExcludeFromCodeCoverage]
		protected JSIn(ref LocationInfo locationInfo, JSExpr left, JSOperator @operator, JSExpr right) : base(ref locationInfo, left, @operator, right)
		{
		}

		[ExcludeFromCodeCoverage]
		protected JSIn(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal JSIn(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal JSIn(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected JSIn(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => JSConstants.In;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is Left, 1 is the operator atom and 2 is Right; this must agree with
			// `SlotCount` below.
			switch (index)
			{
				case 0:
					return slot.Fill((ICompound)Left);
				case 1:
					return slot.Fill((Atom)Operator);
				case 2:
					return slot.Fill((ICompound)Right);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[ExcludeFromCodeCoverage]
		public static Factory<JSIn, Builder> Factory => factory ??= new NodeFactory();

		[ExcludeFromCodeCoverage]
		protected override JSBinaryOperation CopyBinaryOperation(JSExpr left, JSExpr right, ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

		[ExcludeFromCodeCoverage]
		protected override JSBinaryOperation<JSOperator> CopyBinaryOperationʾ1(JSExpr left, JSExpr right, ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

		[ExcludeFromCodeCoverage]
		public JSIn Copy(JSExpr left = null, JSExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Omitted or null operands reuse the current children, and the original operator is
			// kept; the copy is then registered through `TrackCopy`.
			JSIn copy = JSEmit.Instance.CreateIn(left ?? Left, Operator, right ?? Right);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => JSEmit.Instance.CreateIn(ctx.Apply<JSExpr>(Left), ctx.Apply<JSOperator>(Operator), ctx.Apply<JSExpr>(Right));

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<JSIn, Builder>
		{
			protected override JSIn CreateErrorNode(ref LocationInfo location) => new JSIn(ref location);
			protected override JSIn CreateErrorNode(Sequence<PlainAtom> text) => new JSIn(text);
			public override Builder CreateBuilder(JSIn node) => new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<JSIn>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(JSIn node, SerializerContext ctx)
			{
				ctx.Write<JSExpr>(node.Left);
				ctx.Write<JSOperator>(node.Operator);
				ctx.Write<JSExpr>(node.Right);
			}

			protected override JSIn CreateObject(SerializerContext ctx)
			{
				// Arguments are read in written order (left, operator, right); this overload
				// bypasses `MemberValidation`.
				return new JSIn((JSExpr)ctx.Read(), (JSOperator)ctx.Read(), (JSExpr)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<JSIn>
		{
			private BaseBuilder.Member<JSExpr> left;
			private BaseBuilder.Member<JSExpr> right;

			/// <summary>
			/// Copies only the two operands from the origin; an origin-less builder starts with
			/// both operands unset.
			/// </summary>
			public Builder(JSIn origin = null) : base(origin)
			{
				if (origin != null)
				{
					left.Value = origin.Left;
					right.Value = origin.Right;
				}
			}

			public override int TypeId => JSConstants.In;

			public JSExpr Left
			{
				get => left.Value;
				set => left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."), this);
			}

			public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JSExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((BaseBuilder.IBaseBuilder)this).GetBuilder<JSExpr, TNode, TBuilder>(factory, ref left);

			public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExpr
				=> left.SetBuilder((IAstBuilder<JSExpr>)builder, this);

			public MemberProxy<JSExpr> GetLeftSlot() => BaseBuilder.CreateMemberProxy<Builder, JSExpr>(this, builder => ref builder.left);

			public JSExpr Right
			{
				get => right.Value;
				set => right.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Right value can't be null."), this);
			}

			public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JSExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((BaseBuilder.IBaseBuilder)this).GetBuilder<JSExpr, TNode, TBuilder>(factory, ref right);

			public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExpr
				=> right.SetBuilder((IAstBuilder<JSExpr>)builder, this);

			public MemberProxy<JSExpr> GetRightSlot() => BaseBuilder.CreateMemberProxy<Builder, JSExpr>(this, builder => ref builder.right);

			protected override JSIn BuildImpl()
			{
				// An origin is present, so the result is a tracked copy of it rather than a node
				// built from scratch.
				if (Origin != null)
					return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
				try
				{
					// With no origin, the node is built from the two operands plus any comments
					// gathered on this builder.
					return JSEmit.Instance.In(left.GetValue(), right.GetValue(), Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}  

}
