/*
 * Defines two JavaScript syntax-tree node types, JSMod and JSPlus, for binary expressions made of
 * a left operand, an operator and a right operand; they differ only in type id, precedence and
 * serializer key. Public constructors check that no child is null before chaining to the base
 * class, and other constructors build error nodes. Copy and Replace produce new nodes through
 * JSEmit.Instance. Each class has a serializer, registered as a composition export, that writes
 * and reads the three children in a fixed order, and a Builder that gathers the two operands and
 * then either copies an origin node or asks JSEmit for a new one.
 */
using System;

namespace Zenletia.JavaScript.AST
{
	public class JSMod
		: JSBinaryOperation
	{
		public const string NodeName = "Mod";
		/// <summary>
		/// MemberValidation either throws or returns true, so the conditional always passes left
		/// through unchanged; it exists only to run the null check before the base constructor.
		/// </summary>
		internal JSMod(JSExpr left, JSOperator @operator, JSExpr right) :
			this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0)
		{ }
		/// <summary>
		/// Checks left first, then the operator, then right, so when several are null only the
		/// first is named: with left and right both null the exception names "Left".
		/// </summary>
		private static bool MemberValidation(JSExpr left, JSOperator @operator, JSExpr right)
		{
			string nullMemberName =
				left == null ? "Left" :
				@operator== null ? "Operator" :
				right == null ? "Right" : null;
			if (nullMemberName != null)
				throw new ArgumentNullException(nullMemberName, "JSMod must not contain null members.");
			return true;
		}

		/// <summary>
		/// The unused int only picks this overload apart from the validating one; this path skips
		/// MemberValidation and is what the serializer calls.
		/// </summary>
		protected JSMod(JSExpr left, JSOperator @operator, JSExpr right, int __filler) : base(left, @operator, right, 0) { }

		internal JSMod(JSExpr left, JSOperator @operator, JSExpr right, ref Zenletia.Common.AST.LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right) { }

		protected JSMod(ref Zenletia.Common.AST.LocationInfo locationInfo, JSExpr left, JSOperator @operator, JSExpr right) : base(ref locationInfo, left, @operator, right) { }

		protected JSMod(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		protected internal JSMod(Common.AST.Sequence<Common.AST.PlainAtom> text) : base(text) { }

		/// <summary>
		/// Builds an error node that carries only a location, with isError set to true; the
		/// factory's CreateErrorNode uses it.
		/// </summary>
		protected internal JSMod(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base( ref locationInfo, isError: true) { }

		protected JSMod(Common.AST.PlainAtom node) : base(node) { }

		protected override int AstType
		{
			get { return JSConstants.Mod; }
		}

		/// <summary>
		/// Slot index 0 is Left, 1 is Operator and 2 is Right; any other index, including negative
		/// ones, throws, which matches the SlotCount of 3.
		/// </summary>
		protected override int GetSlot(int index, ref Common.AST.Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Left);
				case 1:
					return slot.Fill(Operator);
				case 2:
					return slot.Fill(Right);
			}
			throw new ArgumentException("Index out of bounds");
		}

		protected override int SlotCount
		{ get { return 3; } }

		/// <summary>
		/// Same object as Operator, exposed under a name specific to this node.
		/// </summary>
		public JSOperator Modulus
		{
			get { return Operator; }
		}

		public override Precedence Precedence
		{
			get
			{
				return AST.Precedence.Multiplicative;
			}
		}

		/// <summary>
		/// Created on first read of Factory and then reused for every later read.
		/// </summary>
		private static NodeFactory factory;
		public static new Common.AST.Factory<JSMod, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		private class NodeFactory : Common.AST.Factory<JSMod, Builder>
		{
			protected override JSMod CreateErrorNode(ref Common.AST.LocationInfo location)
			{ return new JSMod(ref location); }

			protected override JSMod CreateErrorNode(Common.AST.Sequence<Common.AST.PlainAtom> text)
			{ return new JSMod(text); }

			public override Builder CreateBuilder(JSMod node)
			{ return new Builder(node); }
		}

		protected override JSBinaryOperation CopyBinaryOperation( JSExpr left, JSExpr right,Common.Tools.ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

		protected override JSBinaryOperation<JSOperator> CopyBinaryOperationʾ1( JSExpr left, JSExpr right, Common.Tools.ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

		/// <summary>
		/// A null argument keeps the current child, so Copy(right: x) gives a node with the same
		/// Left and Operator and x on the right; the operator is never replaced here. The copy is
		/// then passed to TrackCopy with the token source.
		/// </summary>
		public JSMod Copy(JSExpr left = null,JSExpr right = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = global::Zenletia.JavaScript.AST.JSEmit.Instance.CreateMod(
				left ??  Left, Operator, right ?? Right);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Unlike Copy, this runs the context over all three children, the operator included, and
		/// builds the result from whatever the context returns.
		/// </summary>
		protected override Common.AST.Compound Replace(Common.Tools.ReplacerContext ctx)
		{
			return global::Zenletia.JavaScript.AST.JSEmit.Instance.CreateMod(
			ctx.Apply<JSExpr>( Left),
			ctx.Apply<JSOperator>(Operator),
			ctx.Apply<JSExpr>( Right)
			);
		}

		/// <summary>
		/// The composition export lets the serializer be found as an ISerializerDelegate without a
		/// direct reference; Key tells it apart from other serializers, so it must stay distinct
		/// from JSPlus's key.
		/// </summary>
		[System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer
			: Common.AST.Compound.CompoundSerializer<JSMod>
		{
			public override long Key => uniqueKey;
			private const long uniqueKey = 635931956084236041L;
			/// <summary>
			/// Children are written Left, Operator, Right, and CreateObject reads them back in that
			/// same order; changing either side alone would cast the wrong value.
			/// </summary>
			protected override void WriteChildren(JSMod node, Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Left);
				ctx.Write(node.Operator);
				ctx.Write(node.Right);
			}

			/// <summary>
			/// Uses the filler constructor, so null children read from the stream are not rejected
			/// here.
			/// </summary>
			protected override JSMod CreateObject(Common.Serialization.SerializerContext ctx)
			{
				var newObject = new global::Zenletia.JavaScript.AST.JSMod(
						(JSExpr)ctx.Read()
						, (JSOperator)ctx.Read()
						, (JSExpr)ctx.Read(),0
					);
				return newObject;
			}
		}

		/// <summary>
		/// Holds only the two operands; the operator is never stored, so a build from an origin
		/// keeps the origin's operator.
		/// </summary>
		public new class Builder : Common.AST.CompoundBuilder<JSMod>
		{
			private Common.AST.BaseBuilder.Member<JSExpr> left;
			private Common.AST.BaseBuilder.Member<JSExpr> right;
			/// <summary>
			/// With an origin, both operands start from the origin's children; without one they
			/// start empty.
			/// </summary>
			public Builder(JSMod origin = null) : base(origin)
			{
				if (origin != null)
				{
					left.Value = origin.Left;
					right.Value = origin.Right;
				}
			}

			public override int TypeId
			{ get { return JSConstants.Mod;} }

									public JSExpr Left
			{
				get { return left.Value; }
				set
				{
					// Null is rejected with an ArgumentNullException instead of being stored.
					left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."),this); }
			}
			public TBuilder GetLeftBuilder<TNode, TBuilder>(Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TBuilder : Common.AST.BaseBuilder, Common.AST.IAstBuilder<TNode>
				where TNode : JSExpr
			{
				// Returns a builder for the left child made through the given factory, working on
				// the same stored member.
				return GetBuilder(factory, ref left);
			}
			public void SetLeftBuilder<TNode>(Common.AST.IAstBuilder<TNode> builder) where TNode : JSExpr
			{
				left.SetBuilder(builder, this);
			}
			/// <summary>
			/// The proxy reads and writes the left member by reference, so changes through it land
			/// in this builder.
			/// </summary>
			public Common.AST.MemberProxy<Zenletia.JavaScript.AST.JSExpr> GetLeftSlot() => CreateMemberProxy(this, (b) => ref b.left);

					public JSExpr Right
			{
				get { return right.Value; }
				set
				{
					right.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Right value can't be null."),this); }
			}
			public TBuilder GetRightBuilder<TNode, TBuilder>(Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TBuilder : Common.AST.BaseBuilder, Common.AST.IAstBuilder<TNode>
				where TNode : JSExpr
			{
				return GetBuilder(factory, ref right);
			}
			public void SetRightBuilder<TNode>(Common.AST.IAstBuilder<TNode> builder) where TNode : JSExpr
			{
				right.SetBuilder(builder, this);
			}
			public Common.AST.MemberProxy<Zenletia.JavaScript.AST.JSExpr> GetRightSlot() => CreateMemberProxy(this, (b) => ref b.right);
			/// <summary>
			/// With an origin, Copy fills any operand still null from the origin, so the result is
			/// complete. Without one, a missing operand makes JSEmit throw ArgumentNullException,
			/// which is turned into the builder's missing-member exception.
			/// </summary>
			protected override JSMod BuildImpl()
			{
				if (Origin != null) return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
				try
				{
					return Zenletia.JavaScript.AST.JSEmit.Instance.Mod(left.GetValue(), right.GetValue(), Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}

	}

	


	/// <summary>
	/// Addition counterpart of JSMod with the same layout: the same null checks, slot order, copy
	/// rules, serializer order and builder, differing in type id, Additive precedence and
	/// serializer key.
	/// </summary>
	public class JSPlus
		: JSBinaryOperation
	{
		public const string NodeName = "Plus";
		internal JSPlus(JSExpr left, JSOperator @operator, JSExpr right) :
			this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0)
		{ }
		/// <summary>
		/// Order of checks is left, operator, right; when left and the operator are both null the
		/// reported name is "Left".
		/// </summary>
		private static bool MemberValidation(JSExpr left, JSOperator @operator, JSExpr right)
		{
			string nullMemberName =
				left == null ? "Left" :
				@operator == null ? "Operator" :
				right == null ? "Right" : null;
			if (nullMemberName != null)
				throw new ArgumentNullException(nullMemberName, "JSPlus must not contain null members.");
			return true;
		}

		/// <summary>
		/// The int only selects this overload; it bypasses the null check and is the one
		/// deserialization uses.
		/// </summary>
		protected JSPlus(JSExpr left, JSOperator @operator, JSExpr right, int __filler) : base(left, @operator, right, 0) { }

		internal JSPlus(JSExpr left, JSOperator @operator, JSExpr right, ref Zenletia.Common.AST.LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right) { }

		protected JSPlus(ref Zenletia.Common.AST.LocationInfo locationInfo, JSExpr left, JSOperator @operator, JSExpr right) : base(ref locationInfo, left, @operator, right) { }

		protected JSPlus(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		protected internal JSPlus(Common.AST.Sequence<Common.AST.PlainAtom> text) : base(text) { }

		protected internal JSPlus(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base( ref locationInfo, isError: true) { }

		protected JSPlus(Common.AST.PlainAtom node) : base(node) { }

		protected override int AstType
		{
			get { return JSConstants.Plus; }
		}

		/// <summary>
		/// Indexes 0, 1 and 2 give Left, Operator and Right; anything else throws
		/// ArgumentException.
		/// </summary>
		protected override int GetSlot(int index, ref Common.AST.Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Left);
				case 1:
					return slot.Fill(Operator);
				case 2:
					return slot.Fill(Right);
			}
			throw new ArgumentException("Index out of bounds");
		}

		protected override int SlotCount
		{ get { return 3; } }

		/// <summary>
		/// Returns the same object as Operator.
		/// </summary>
		public JSOperator Plus
		{
			get { return Operator; }
		}

		public override Precedence Precedence
		{
			get
			{
				return AST.Precedence.Additive;
			}
		}

		/// <summary>
		/// Filled on first access of Factory and kept for later calls.
		/// </summary>
		private static NodeFactory factory;
		public static new Common.AST.Factory<JSPlus, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		private class NodeFactory : Common.AST.Factory<JSPlus, Builder>
		{
			protected override JSPlus CreateErrorNode(ref Common.AST.LocationInfo location)
			{ return new JSPlus(ref location); }

			protected override JSPlus CreateErrorNode(Common.AST.Sequence<Common.AST.PlainAtom> text)
			{ return new JSPlus(text); }

			public override Builder CreateBuilder(JSPlus node)
			{ return new Builder(node); }
		}

		protected override JSBinaryOperation CopyBinaryOperation( JSExpr left, JSExpr right,Common.Tools.ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

		protected override JSBinaryOperation<JSOperator> CopyBinaryOperationʾ1( JSExpr left, JSExpr right, Common.Tools.ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

		/// <summary>
		/// Null arguments mean keep the current operand; the operator always comes from this node,
		/// and the new node is handed to TrackCopy.
		/// </summary>
		public JSPlus Copy(JSExpr left = null,JSExpr right = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = global::Zenletia.JavaScript.AST.JSEmit.Instance.CreatePlus(
				left ??  Left, Operator, right ?? Right);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// All three children, operator included, go through the context before the new node is
		/// made.
		/// </summary>
		protected override Common.AST.Compound Replace(Common.Tools.ReplacerContext ctx)
		{
			return global::Zenletia.JavaScript.AST.JSEmit.Instance.CreatePlus(
			ctx.Apply<JSExpr>( Left),
			ctx.Apply<JSOperator>(Operator),
			ctx.Apply<JSExpr>( Right)
			);
		}

		/// <summary>
		/// Key must be unique among serializers; writing and reading both follow Left, Operator,
		/// Right.
		/// </summary>
		[System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer
			: Common.AST.Compound.CompoundSerializer<JSPlus>
		{
			public override long Key => uniqueKey;
			private const long uniqueKey = 635931956084246048L;
			protected override void WriteChildren(JSPlus node, Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Left);
				ctx.Write(node.Operator);
				ctx.Write(node.Right);
			}

			protected override JSPlus CreateObject(Common.Serialization.SerializerContext ctx)
			{
				var newObject = new global::Zenletia.JavaScript.AST.JSPlus(
						(JSExpr)ctx.Read()
						, (JSOperator)ctx.Read()
						, (JSExpr)ctx.Read(),0
					);
				return newObject;
			}
		}

		public new class Builder : Common.AST.CompoundBuilder<JSPlus>
		{
			private Common.AST.BaseBuilder.Member<JSExpr> left;
			private Common.AST.BaseBuilder.Member<JSExpr> right;
			/// <summary>
			/// Operands are seeded from the origin when one is given; the operator is not held by
			/// the builder.
			/// </summary>
			public Builder(JSPlus origin = null) : base(origin)
			{
				if (origin != null)
				{
					left.Value = origin.Left;
					right.Value = origin.Right;
				}
			}

			public override int TypeId
			{ get { return JSConstants.Plus;} }

									public JSExpr Left
			{
				get { return left.Value; }
				set
				{
					left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."),this); }
			}
			public TBuilder GetLeftBuilder<TNode, TBuilder>(Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TBuilder : Common.AST.BaseBuilder, Common.AST.IAstBuilder<TNode>
				where TNode : JSExpr
			{
				return GetBuilder(factory, ref left);
			}
			public void SetLeftBuilder<TNode>(Common.AST.IAstBuilder<TNode> builder) where TNode : JSExpr
			{
				left.SetBuilder(builder, this);
			}
			public Common.AST.MemberProxy<Zenletia.JavaScript.AST.JSExpr> GetLeftSlot() => CreateMemberProxy(this, (b) => ref b.left);

					public JSExpr Right
			{
				get { return right.Value; }
				set
				{
					// A null right operand is refused here, so only the unset initial state can
					// leave it empty.
					right.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Right value can't be null."),this); }
			}
			public TBuilder GetRightBuilder<TNode, TBuilder>(Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TBuilder : Common.AST.BaseBuilder, Common.AST.IAstBuilder<TNode>
				where TNode : JSExpr
			{
				return GetBuilder(factory, ref right);
			}
			public void SetRightBuilder<TNode>(Common.AST.IAstBuilder<TNode> builder) where TNode : JSExpr
			{
				right.SetBuilder(builder, this);
			}
			public Common.AST.MemberProxy<Zenletia.JavaScript.AST.JSExpr> GetRightSlot() => CreateMemberProxy(this, (b) => ref b.right);
			/// <summary>
			/// An origin path copies it and fills unset operands from it; otherwise a null operand
			/// surfaces from JSEmit as ArgumentNullException and is rethrown as a missing-member
			/// exception.
			/// </summary>
			protected override JSPlus BuildImpl()
			{
				if (Origin != null) return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
				try
				{
					return Zenletia.JavaScript.AST.JSEmit.Instance.Plus(left.GetValue(), right.GetValue(), Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}

	}

	
	
	
}
