// Added: the node classes JSMult, JSDiv, JSGt, JSGtEq, JSLt, JSLtEq, JSBitXor and JSAnd, which JSConstants,
// JSEmit (Create*/Mult ...), JSDelegateProvider and the AMG matchers use but the first commit does not hold;
// written in the form of their generated siblings (JSMod, JSPlus in Operators.cs): Left Operator Right.
using System;

namespace Zenletia.JavaScript.AST
{
	/// <summary>
	/// Multiplication (*) node: Left Operator Right, all three required and non-null.
	/// </summary>
	public class JSMult
		: JSBinaryOperation
	{
		/// <summary>
		/// Node-kind name. The numeric type id that AstType and Builder.TypeId return is
		/// JSConstants.Mult.
		/// </summary>
		public const string NodeName = "Mult";
		/// <summary>
		/// Validating constructor. MemberValidation throws or returns true, so left always passes
		/// through the conditional unchanged. This lets the null check run inside the constructor
		/// initializer, before the base constructor.
		/// </summary>
		internal JSMult(JSExpr left, JSOperator @operator, JSExpr right) :
			this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0)
		{ }
		/// <summary>
		/// Checks Left, Operator and Right in that order and names only the first null one. With
		/// Left set and the other two null, the exception names "Operator".
		/// </summary>
		private static bool MemberValidation(JSExpr left, JSOperator @operator, JSExpr right)
		{
			string nullMemberName =
				left == null ? "Left" :
				@operator== null ? "Operator" :
				right == null ? "Right" : null;
			if (nullMemberName != null)
				throw new ArgumentNullException(nullMemberName, "JSMult must not contain null members.");
			return true;
		}

		/// <summary>
		/// Unchecked constructor. The int parameter only distinguishes the signature; the
		/// serializer rebuilds nodes through it without the null check.
		/// </summary>
		protected JSMult(JSExpr left, JSOperator @operator, JSExpr right, int __filler) : base(left, @operator, right, 0) { }

		/// <summary>
		/// Validating constructor that also records the node's source location.
		/// </summary>
		internal JSMult(JSExpr left, JSOperator @operator, JSExpr right, ref Zenletia.Common.AST.LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right) { }

		protected JSMult(ref Zenletia.Common.AST.LocationInfo locationInfo, JSExpr left, JSOperator @operator, JSExpr right) : base(ref locationInfo, left, @operator, right) { }

		/// <summary>
		/// Error-node constructor; the caller's flag decides whether the node counts as an error.
		/// </summary>
		protected JSMult(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		/// <summary>
		/// Error node that keeps the raw token text it was made from.
		/// </summary>
		protected internal JSMult(Common.AST.Sequence<Common.AST.PlainAtom> text) : base(text) { }

		/// <summary>
		/// Error node at a location, always flagged as an error.
		/// </summary>
		protected internal JSMult(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base( ref locationInfo, isError: true) { }

		protected JSMult(Common.AST.PlainAtom node) : base(node) { }

		protected override int AstType
		{
			get { return JSConstants.Mult; }
		}

		/// <summary>
		/// Children in source order: 0 is Left, 1 is Operator, 2 is Right. Any other index,
		/// including a negative one, throws. SlotCount must stay 3 to match.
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
		/// Same object as Operator, exposed under the multiplication rule's member name.
		/// </summary>
		public JSOperator Multiply
		{
			get { return Operator; }
		}

		/// <summary>
		/// Multiplicative level, the same one JSDiv reports.
		/// </summary>
		public override Precedence Precedence
		{
			get
			{
				return AST.Precedence.Multiplicative;
			}
		}

		/// <summary>
		/// Cache behind Factory, filled on the first read.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Declared new so that callers get a factory typed for JSMult and its Builder.
		/// </summary>
		public static new Common.AST.Factory<JSMult, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		private class NodeFactory : Common.AST.Factory<JSMult, Builder>
		{
			/// <summary>
			/// Error nodes that the factory makes come from the location-based and text-based
			/// constructors.
			/// </summary>
			protected override JSMult CreateErrorNode(ref Common.AST.LocationInfo location)
			{ return new JSMult(ref location); }

			protected override JSMult CreateErrorNode(Common.AST.Sequence<Common.AST.PlainAtom> text)
			{ return new JSMult(text); }

			public override Builder CreateBuilder(JSMult node)
			{ return new Builder(node); }
		}

		/// <summary>
		/// Both base copy hooks route to the typed Copy, so copying through JSBinaryOperation or
		/// its generic form still yields a JSMult.
		/// </summary>
		protected override JSBinaryOperation CopyBinaryOperation( JSExpr left, JSExpr right,Common.Tools.ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

		protected override JSBinaryOperation<JSOperator> CopyBinaryOperationʾ1( JSExpr left, JSExpr right, Common.Tools.ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

		/// <summary>
		/// A null left or right keeps the current child, and the operator token is always reused.
		/// For example, Copy(right: x) gives Left * x with this node's token.
		/// </summary>
		public JSMult Copy(JSExpr left = null,JSExpr right = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Built through JSEmit.CreateMult, not through a constructor.
			var result = global::Zenletia.JavaScript.AST.JSEmit.Instance.CreateMult(
				left ??  Left, Operator, right ?? Right);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Runs every member through the replacer context, the operator token included, before
		/// rebuilding.
		/// </summary>
		protected override Common.AST.Compound Replace(Common.Tools.ReplacerContext ctx)
		{
			return global::Zenletia.JavaScript.AST.JSEmit.Instance.CreateMult(
			ctx.Apply<JSExpr>( Left),
			ctx.Apply<JSOperator>(Operator),
			ctx.Apply<JSExpr>( Right)
			);
		}

		/// <summary>
		/// Exported as a serializer delegate so that composition can discover it.
		/// </summary>
		[System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer
			: Common.AST.Compound.CompoundSerializer<JSMult>
		{
			public override long Key => uniqueKey;
			/// <summary>
			/// Identifies JSMult records in saved trees; changing it makes previously saved trees
			/// unreadable as JSMult, and it must differ from every other serializer key.
			/// </summary>
			private const long uniqueKey = 635931956084216030L;
			protected override void WriteChildren(JSMult node, Common.Serialization.SerializerContext ctx)
			{
				// Written as Left, Operator, Right; CreateObject must read in exactly this order.
				ctx.Write(node.Left);
				ctx.Write(node.Operator);
				ctx.Write(node.Right);
			}

			protected override JSMult CreateObject(Common.Serialization.SerializerContext ctx)
			{
				// Arguments are evaluated left to right, so the three Read calls return values in
				// write order. The unchecked constructor used here adds no null check.
				var newObject = new global::Zenletia.JavaScript.AST.JSMult(
						(JSExpr)ctx.Read()
						, (JSOperator)ctx.Read()
						, (JSExpr)ctx.Read(),0
					);
				return newObject;
			}
		}

		public new class Builder : Common.AST.CompoundBuilder<JSMult>
		{
			/// <summary>
			/// Only the two operands are builder members; the builder does not hold the operator
			/// token.
			/// </summary>
			private Common.AST.BaseBuilder.Member<JSExpr> left;
			private Common.AST.BaseBuilder.Member<JSExpr> right;
			public Builder(JSMult origin = null) : base(origin)
			{
				// Starting from a node copies both operands, so an unchanged build reproduces that
				// node.
				if (origin != null)
				{
					left.Value = origin.Left;
					right.Value = origin.Right;
				}
			}

			public override int TypeId
			{ get { return JSConstants.Mult;} }

									public JSExpr Left
			{
				get { return left.Value; }
				set
				{
					// Null is rejected when it is set, not at build time.
					left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."),this); }
			}
			/// <summary>
			/// Returns a child builder for Left, made by the given factory, through the base
			/// GetBuilder on the left member.
			/// </summary>
			public TBuilder GetLeftBuilder<TNode, TBuilder>(Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TBuilder : Common.AST.BaseBuilder, Common.AST.IAstBuilder<TNode>
				where TNode : JSExpr
			{
				return GetBuilder(factory, ref left);
			}
			public void SetLeftBuilder<TNode>(Common.AST.IAstBuilder<TNode> builder) where TNode : JSExpr
			{
				// Lets a child builder stand in for Left instead of a finished node.
				left.SetBuilder(builder, this);
			}
			/// <summary>
			/// Proxy over the left member. The by-ref accessor makes writes through the proxy land
			/// in this builder's field.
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
			protected override JSMult BuildImpl()
			{
				// With an origin, the origin's operator token is kept and only the operands come
				// from this builder.
				if (Origin != null) return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
				try
				{
					// Without an origin, JSEmit.Mult receives only the two operands and the
					// builder's comments.
					return Zenletia.JavaScript.AST.JSEmit.Instance.Mult(left.GetValue(), right.GetValue(), Comments);
				}
				catch (ArgumentNullException ex)
				{
					// A missing operand is reported as the framework's missing-member exception
					// instead of the raw ArgumentNullException.
					throw GetMissingMemberException(ex);
				}
			}
		}

	}

	/// <summary>
	/// Division (/) node: Left Operator Right, all three required and non-null.
	/// </summary>
	public class JSDiv
		: JSBinaryOperation
	{
		/// <summary>
		/// Node-kind name; its numeric id is JSConstants.Div.
		/// </summary>
		public const string NodeName = "Div";
		/// <summary>
		/// MemberValidation throws before the unchecked constructor runs, so a JSDiv built through
		/// this constructor never holds a null member.
		/// </summary>
		internal JSDiv(JSExpr left, JSOperator @operator, JSExpr right) :
			this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0)
		{ }
		/// <summary>
		/// For a null operator and a null right operand, the exception names "Operator", the first
		/// null in the order Left, Operator, Right.
		/// </summary>
		private static bool MemberValidation(JSExpr left, JSOperator @operator, JSExpr right)
		{
			string nullMemberName =
				left == null ? "Left" :
				@operator== null ? "Operator" :
				right == null ? "Right" : null;
			if (nullMemberName != null)
				throw new ArgumentNullException(nullMemberName, "JSDiv must not contain null members.");
			return true;
		}

		/// <summary>
		/// Skips the null check; the serializer uses this constructor.
		/// </summary>
		protected JSDiv(JSExpr left, JSOperator @operator, JSExpr right, int __filler) : base(left, @operator, right, 0) { }

		/// <summary>
		/// Validates first, then keeps the given location.
		/// </summary>
		internal JSDiv(JSExpr left, JSOperator @operator, JSExpr right, ref Zenletia.Common.AST.LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right) { }

		protected JSDiv(ref Zenletia.Common.AST.LocationInfo locationInfo, JSExpr left, JSOperator @operator, JSExpr right) : base(ref locationInfo, left, @operator, right) { }

		protected JSDiv(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		/// <summary>
		/// Error node made from raw token text.
		/// </summary>
		protected internal JSDiv(Common.AST.Sequence<Common.AST.PlainAtom> text) : base(text) { }

		protected internal JSDiv(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base( ref locationInfo, isError: true) { }

		protected JSDiv(Common.AST.PlainAtom node) : base(node) { }

		protected override int AstType
		{
			get { return JSConstants.Div; }
		}

		/// <summary>
		/// Slot 0 is Left, 1 is Operator, 2 is Right; index 3 or above throws ArgumentException.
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
		/// The operator token under the division rule's member name.
		/// </summary>
		public JSOperator Divide
		{
			get { return Operator; }
		}

		/// <summary>
		/// Multiplicative, the same level as JSMult.
		/// </summary>
		public override Precedence Precedence
		{
			get
			{
				return AST.Precedence.Multiplicative;
			}
		}

		private static NodeFactory factory;
		/// <summary>
		/// Typed factory, created on first read and kept in the static field.
		/// </summary>
		public static new Common.AST.Factory<JSDiv, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		private class NodeFactory : Common.AST.Factory<JSDiv, Builder>
		{
			protected override JSDiv CreateErrorNode(ref Common.AST.LocationInfo location)
			{ return new JSDiv(ref location); }

			protected override JSDiv CreateErrorNode(Common.AST.Sequence<Common.AST.PlainAtom> text)
			{ return new JSDiv(text); }

			public override Builder CreateBuilder(JSDiv node)
			{ return new Builder(node); }
		}

		/// <summary>
		/// Copies made through either base hook end up in the typed Copy below.
		/// </summary>
		protected override JSBinaryOperation CopyBinaryOperation( JSExpr left, JSExpr right,Common.Tools.ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

		protected override JSBinaryOperation<JSOperator> CopyBinaryOperationʾ1( JSExpr left, JSExpr right, Common.Tools.ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

		/// <summary>
		/// Copy() with no arguments gives a new JSDiv over the same children and token. Copy(left:
		/// x) gives x / Right.
		/// </summary>
		public JSDiv Copy(JSExpr left = null,JSExpr right = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = global::Zenletia.JavaScript.AST.JSEmit.Instance.CreateDiv(
				left ??  Left, Operator, right ?? Right);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Replaced children, and a replaced operator token, go into the rebuilt node.
		/// </summary>
		protected override Common.AST.Compound Replace(Common.Tools.ReplacerContext ctx)
		{
			return global::Zenletia.JavaScript.AST.JSEmit.Instance.CreateDiv(
			ctx.Apply<JSExpr>( Left),
			ctx.Apply<JSOperator>(Operator),
			ctx.Apply<JSExpr>( Right)
			);
		}

		[System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer
			: Common.AST.Compound.CompoundSerializer<JSDiv>
		{
			public override long Key => uniqueKey;
			/// <summary>
			/// Identifies JSDiv records in saved trees; changing it makes previously saved trees
			/// unreadable as JSDiv, and it must differ from every other serializer key.
			/// </summary>
			private const long uniqueKey = 635931956084226034L;
			protected override void WriteChildren(JSDiv node, Common.Serialization.SerializerContext ctx)
			{
				// The read side depends on this fixed write order.
				ctx.Write(node.Left);
				ctx.Write(node.Operator);
				ctx.Write(node.Right);
			}

			protected override JSDiv CreateObject(Common.Serialization.SerializerContext ctx)
			{
				// Reads in write order; this constructor adds no null check.
				var newObject = new global::Zenletia.JavaScript.AST.JSDiv(
						(JSExpr)ctx.Read()
						, (JSOperator)ctx.Read()
						, (JSExpr)ctx.Read(),0
					);
				return newObject;
			}
		}

		public new class Builder : Common.AST.CompoundBuilder<JSDiv>
		{
			private Common.AST.BaseBuilder.Member<JSExpr> left;
			private Common.AST.BaseBuilder.Member<JSExpr> right;
			/// <summary>
			/// A builder made from a node starts out with that node's operands.
			/// </summary>
			public Builder(JSDiv origin = null) : base(origin)
			{
				if (origin != null)
				{
					left.Value = origin.Left;
					right.Value = origin.Right;
				}
			}

			public override int TypeId
			{ get { return JSConstants.Div;} }

									public JSExpr Left
			{
				get { return left.Value; }
				set
				{
					// Setting null throws at once.
					left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."),this); }
			}
			/// <summary>
			/// Child builder for Left, taken from the given factory.
			/// </summary>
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
			/// <summary>
			/// Slot proxy for Left.
			/// </summary>
			public Common.AST.MemberProxy<Zenletia.JavaScript.AST.JSExpr> GetLeftSlot() => CreateMemberProxy(this, (b) => ref b.left);

					public JSExpr Right
			{
				get { return right.Value; }
				set
				{
					// Right follows the same null rule as Left.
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
			/// <summary>
			/// Slot proxy for Right; writes go to this builder's right field.
			/// </summary>
			public Common.AST.MemberProxy<Zenletia.JavaScript.AST.JSExpr> GetRightSlot() => CreateMemberProxy(this, (b) => ref b.right);
			protected override JSDiv BuildImpl()
			{
				// When an origin is present, Copy keeps the origin's token.
				if (Origin != null) return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
				try
				{
					// Otherwise JSEmit.Div receives only the operands and the comments.
					return Zenletia.JavaScript.AST.JSEmit.Instance.Div(left.GetValue(), right.GetValue(), Comments);
				}
				catch (ArgumentNullException ex)
				{
					// An ArgumentNullException becomes the missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
		}

	}

	/// <summary>
	/// Greater-than (>) node: Left Operator Right, all three required and non-null.
	/// </summary>
	public class JSGt
		: JSBinaryOperation
	{
		/// <summary>
		/// Node-kind name; its numeric id is JSConstants.Gt.
		/// </summary>
		public const string NodeName = "Gt";
		/// <summary>
		/// Validates before chaining to the unchecked constructor.
		/// </summary>
		internal JSGt(JSExpr left, JSOperator @operator, JSExpr right) :
			this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0)
		{ }
		/// <summary>
		/// Only the first null member is named, in the order Left, Operator, Right. A call with a
		/// null Left and a null Operator reports "Left".
		/// </summary>
		private static bool MemberValidation(JSExpr left, JSOperator @operator, JSExpr right)
		{
			string nullMemberName =
				left == null ? "Left" :
				@operator== null ? "Operator" :
				right == null ? "Right" : null;
			if (nullMemberName != null)
				throw new ArgumentNullException(nullMemberName, "JSGt must not contain null members.");
			return true;
		}

		/// <summary>
		/// Unchecked constructor used when a saved tree is read back.
		/// </summary>
		protected JSGt(JSExpr left, JSOperator @operator, JSExpr right, int __filler) : base(left, @operator, right, 0) { }

		/// <summary>
		/// Validating constructor that also takes a source location.
		/// </summary>
		internal JSGt(JSExpr left, JSOperator @operator, JSExpr right, ref Zenletia.Common.AST.LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right) { }

		protected JSGt(ref Zenletia.Common.AST.LocationInfo locationInfo, JSExpr left, JSOperator @operator, JSExpr right) : base(ref locationInfo, left, @operator, right) { }

		protected JSGt(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		protected internal JSGt(Common.AST.Sequence<Common.AST.PlainAtom> text) : base(text) { }

		/// <summary>
		/// Error node at a location; isError is fixed to true.
		/// </summary>
		protected internal JSGt(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base( ref locationInfo, isError: true) { }

		protected JSGt(Common.AST.PlainAtom node) : base(node) { }

		protected override int AstType
		{
			get { return JSConstants.Gt; }
		}

		/// <summary>
		/// Children in source order, Left, Operator, Right, at indices 0 to 2.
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
		/// The operator token, under the member name GreatherThan.
		/// </summary>
		public JSOperator GreatherThan
		{
			get { return Operator; }
		}

		/// <summary>
		/// Relational, the level shared with JSGtEq, JSLt and JSLtEq.
		/// </summary>
		public override Precedence Precedence
		{
			get
			{
				return AST.Precedence.Relational;
			}
		}

		/// <summary>
		/// Factory cache, filled on the first read.
		/// </summary>
		private static NodeFactory factory;
		public static new Common.AST.Factory<JSGt, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		private class NodeFactory : Common.AST.Factory<JSGt, Builder>
		{
			protected override JSGt CreateErrorNode(ref Common.AST.LocationInfo location)
			{ return new JSGt(ref location); }

			protected override JSGt CreateErrorNode(Common.AST.Sequence<Common.AST.PlainAtom> text)
			{ return new JSGt(text); }

			public override Builder CreateBuilder(JSGt node)
			{ return new Builder(node); }
		}

		/// <summary>
		/// The base copy hooks route to Copy, so the node type is kept.
		/// </summary>
		protected override JSBinaryOperation CopyBinaryOperation( JSExpr left, JSExpr right,Common.Tools.ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

		protected override JSBinaryOperation<JSOperator> CopyBinaryOperationʾ1( JSExpr left, JSExpr right, Common.Tools.ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

		/// <summary>
		/// Null arguments keep the present children, and the token is always this node's own.
		/// </summary>
		public JSGt Copy(JSExpr left = null,JSExpr right = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = global::Zenletia.JavaScript.AST.JSEmit.Instance.CreateGt(
				left ??  Left, Operator, right ?? Right);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Rebuilds from each member after the replacer context has processed it.
		/// </summary>
		protected override Common.AST.Compound Replace(Common.Tools.ReplacerContext ctx)
		{
			return global::Zenletia.JavaScript.AST.JSEmit.Instance.CreateGt(
			ctx.Apply<JSExpr>( Left),
			ctx.Apply<JSOperator>(Operator),
			ctx.Apply<JSExpr>( Right)
			);
		}

		[System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer
			: Common.AST.Compound.CompoundSerializer<JSGt>
		{
			/// <summary>
			/// Returns the nested key that tags JSGt records.
			/// </summary>
			public override long Key => uniqueKey;
			/// <summary>
			/// Identifies JSGt records in saved trees; changing it makes previously saved trees
			/// unreadable as JSGt, and it must differ from every other serializer key.
			/// </summary>
			private const long uniqueKey = 635931956084296090L;
			protected override void WriteChildren(JSGt node, Common.Serialization.SerializerContext ctx)
			{
				// Writes Left, Operator, Right; keep this order in step with CreateObject.
				ctx.Write(node.Left);
				ctx.Write(node.Operator);
				ctx.Write(node.Right);
			}

			protected override JSGt CreateObject(Common.Serialization.SerializerContext ctx)
			{
				// Left-to-right argument evaluation makes the reads match the write order.
				var newObject = new global::Zenletia.JavaScript.AST.JSGt(
						(JSExpr)ctx.Read()
						, (JSOperator)ctx.Read()
						, (JSExpr)ctx.Read(),0
					);
				return newObject;
			}
		}

		public new class Builder : Common.AST.CompoundBuilder<JSGt>
		{
			/// <summary>
			/// The builder holds only the operands. The token comes from the origin, or JSEmit.Gt
			/// is left to supply it.
			/// </summary>
			private Common.AST.BaseBuilder.Member<JSExpr> left;
			private Common.AST.BaseBuilder.Member<JSExpr> right;
			public Builder(JSGt origin = null) : base(origin)
			{
				// Seeded from the origin when there is one.
				if (origin != null)
				{
					left.Value = origin.Left;
					right.Value = origin.Right;
				}
			}

			public override int TypeId
			{ get { return JSConstants.Gt;} }

									public JSExpr Left
			{
				get { return left.Value; }
				set
				{
					// A null Left is rejected when set.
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
			/// <summary>
			/// Proxy that writes through to the left field.
			/// </summary>
			public Common.AST.MemberProxy<Zenletia.JavaScript.AST.JSExpr> GetLeftSlot() => CreateMemberProxy(this, (b) => ref b.left);

					public JSExpr Right
			{
				get { return right.Value; }
				set
				{
					// A null Right is rejected when set.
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
			protected override JSGt BuildImpl()
			{
				// Keeps the origin's token and takes the operands from this builder.
				if (Origin != null) return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
				try
				{
					// JSEmit.Gt receives the operands and comments only.
					return Zenletia.JavaScript.AST.JSEmit.Instance.Gt(left.GetValue(), right.GetValue(), Comments);
				}
				catch (ArgumentNullException ex)
				{
					// Reported as a missing member.
					throw GetMissingMemberException(ex);
				}
			}
		}

	}

	/// <summary>
	/// Greater-or-equal (>=) node: Left Operator Right, all three required and non-null.
	/// </summary>
	public class JSGtEq
		: JSBinaryOperation
	{
		/// <summary>
		/// Node-kind name; its numeric id is JSConstants.GtEq.
		/// </summary>
		public const string NodeName = "GtEq";
		/// <summary>
		/// The null check runs first, so the unchecked constructor only ever sees non-null members
		/// on this path.
		/// </summary>
		internal JSGtEq(JSExpr left, JSOperator @operator, JSExpr right) :
			this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0)
		{ }
		/// <summary>
		/// Reports the first null in the order Left, Operator, Right; a null Right alone is
		/// reported as "Right".
		/// </summary>
		private static bool MemberValidation(JSExpr left, JSOperator @operator, JSExpr right)
		{
			string nullMemberName =
				left == null ? "Left" :
				@operator== null ? "Operator" :
				right == null ? "Right" : null;
			if (nullMemberName != null)
				throw new ArgumentNullException(nullMemberName, "JSGtEq must not contain null members.");
			return true;
		}

		/// <summary>
		/// No null check; deserialization relies on this constructor.
		/// </summary>
		protected JSGtEq(JSExpr left, JSOperator @operator, JSExpr right, int __filler) : base(left, @operator, right, 0) { }

		/// <summary>
		/// Validates, then records the location.
		/// </summary>
		internal JSGtEq(JSExpr left, JSOperator @operator, JSExpr right, ref Zenletia.Common.AST.LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right) { }

		protected JSGtEq(ref Zenletia.Common.AST.LocationInfo locationInfo, JSExpr left, JSOperator @operator, JSExpr right) : base(ref locationInfo, left, @operator, right) { }

		protected JSGtEq(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		protected internal JSGtEq(Common.AST.Sequence<Common.AST.PlainAtom> text) : base(text) { }

		/// <summary>
		/// Error node at a location, always flagged as an error.
		/// </summary>
		protected internal JSGtEq(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base( ref locationInfo, isError: true) { }

		protected JSGtEq(Common.AST.PlainAtom node) : base(node) { }

		protected override int AstType
		{
			get { return JSConstants.GtEq; }
		}

		/// <summary>
		/// Index 0 is Left, 1 is Operator, 2 is Right; anything else throws.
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
		/// The operator token under the member name GtEquals.
		/// </summary>
		public JSOperator GtEquals
		{
			get { return Operator; }
		}

		/// <summary>
		/// Relational, like the other comparison nodes in this file.
		/// </summary>
		public override Precedence Precedence
		{
			get
			{
				return AST.Precedence.Relational;
			}
		}

		private static NodeFactory factory;
		/// <summary>
		/// Created on first read and then reused.
		/// </summary>
		public static new Common.AST.Factory<JSGtEq, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		private class NodeFactory : Common.AST.Factory<JSGtEq, Builder>
		{
			protected override JSGtEq CreateErrorNode(ref Common.AST.LocationInfo location)
			{ return new JSGtEq(ref location); }

			protected override JSGtEq CreateErrorNode(Common.AST.Sequence<Common.AST.PlainAtom> text)
			{ return new JSGtEq(text); }

			public override Builder CreateBuilder(JSGtEq node)
			{ return new Builder(node); }
		}

		/// <summary>
		/// Both base hooks forward to the typed Copy.
		/// </summary>
		protected override JSBinaryOperation CopyBinaryOperation( JSExpr left, JSExpr right,Common.Tools.ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

		protected override JSBinaryOperation<JSOperator> CopyBinaryOperationʾ1( JSExpr left, JSExpr right, Common.Tools.ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

		/// <summary>
		/// For example, Copy(left: a, right: b) gives a &gt;= b with this node's token; null keeps
		/// the existing child.
		/// </summary>
		public JSGtEq Copy(JSExpr left = null,JSExpr right = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = global::Zenletia.JavaScript.AST.JSEmit.Instance.CreateGtEq(
				left ??  Left, Operator, right ?? Right);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// The replacer context is applied to all three members before the node is rebuilt.
		/// </summary>
		protected override Common.AST.Compound Replace(Common.Tools.ReplacerContext ctx)
		{
			return global::Zenletia.JavaScript.AST.JSEmit.Instance.CreateGtEq(
			ctx.Apply<JSExpr>( Left),
			ctx.Apply<JSOperator>(Operator),
			ctx.Apply<JSExpr>( Right)
			);
		}

		[System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer
			: Common.AST.Compound.CompoundSerializer<JSGtEq>
		{
			public override long Key => uniqueKey;
			/// <summary>
			/// Identifies JSGtEq records in saved trees; changing it makes previously saved trees
			/// unreadable as JSGtEq, and it must differ from every other serializer key.
			/// </summary>
			private const long uniqueKey = 635931956084306094L;
			protected override void WriteChildren(JSGtEq node, Common.Serialization.SerializerContext ctx)
			{
				// Left, Operator, Right: the order that CreateObject reads back.
				ctx.Write(node.Left);
				ctx.Write(node.Operator);
				ctx.Write(node.Right);
			}

			protected override JSGtEq CreateObject(Common.Serialization.SerializerContext ctx)
			{
				// Reads in that order; this constructor adds no null check.
				var newObject = new global::Zenletia.JavaScript.AST.JSGtEq(
						(JSExpr)ctx.Read()
						, (JSOperator)ctx.Read()
						, (JSExpr)ctx.Read(),0
					);
				return newObject;
			}
		}

		public new class Builder : Common.AST.CompoundBuilder<JSGtEq>
		{
			/// <summary>
			/// The operands are the only builder members.
			/// </summary>
			private Common.AST.BaseBuilder.Member<JSExpr> left;
			private Common.AST.BaseBuilder.Member<JSExpr> right;
			public Builder(JSGtEq origin = null) : base(origin)
			{
				// A builder made from a node keeps its operands until they are replaced.
				if (origin != null)
				{
					left.Value = origin.Left;
					right.Value = origin.Right;
				}
			}

			public override int TypeId
			{ get { return JSConstants.GtEq;} }

									public JSExpr Left
			{
				get { return left.Value; }
				set
				{
					// Null throws immediately.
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
			/// <summary>
			/// Slot proxy over the left field.
			/// </summary>
			public Common.AST.MemberProxy<Zenletia.JavaScript.AST.JSExpr> GetLeftSlot() => CreateMemberProxy(this, (b) => ref b.left);

					public JSExpr Right
			{
				get { return right.Value; }
				set
				{
					// Null throws immediately.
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
			/// <summary>
			/// Slot proxy over the right field.
			/// </summary>
			public Common.AST.MemberProxy<Zenletia.JavaScript.AST.JSExpr> GetRightSlot() => CreateMemberProxy(this, (b) => ref b.right);
			protected override JSGtEq BuildImpl()
			{
				// An origin contributes its operator token to the copy.
				if (Origin != null) return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
				try
				{
					// With no origin, JSEmit.GtEq gets only the operands and the comments.
					return Zenletia.JavaScript.AST.JSEmit.Instance.GtEq(left.GetValue(), right.GetValue(), Comments);
				}
				catch (ArgumentNullException ex)
				{
					// Converted to the missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
		}

	}

	/// <summary>
	/// Less-than (<) node: Left Operator Right, all three required and non-null.
	/// </summary>
	public class JSLt
		: JSBinaryOperation
	{
		/// <summary>
		/// Node-kind name; its numeric id is JSConstants.Lt.
		/// </summary>
		public const string NodeName = "Lt";
		/// <summary>
		/// The validating path: a null member throws before any field is assigned.
		/// </summary>
		internal JSLt(JSExpr left, JSOperator @operator, JSExpr right) :
			this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0)
		{ }
		/// <summary>
		/// First null wins, checked as Left, then Operator, then Right.
		/// </summary>
		private static bool MemberValidation(JSExpr left, JSOperator @operator, JSExpr right)
		{
			string nullMemberName =
				left == null ? "Left" :
				@operator== null ? "Operator" :
				right == null ? "Right" : null;
			if (nullMemberName != null)
				throw new ArgumentNullException(nullMemberName, "JSLt must not contain null members.");
			return true;
		}

		/// <summary>
		/// Unchecked constructor for deserialization.
		/// </summary>
		protected JSLt(JSExpr left, JSOperator @operator, JSExpr right, int __filler) : base(left, @operator, right, 0) { }

		/// <summary>
		/// Validating constructor with a location.
		/// </summary>
		internal JSLt(JSExpr left, JSOperator @operator, JSExpr right, ref Zenletia.Common.AST.LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right) { }

		protected JSLt(ref Zenletia.Common.AST.LocationInfo locationInfo, JSExpr left, JSOperator @operator, JSExpr right) : base(ref locationInfo, left, @operator, right) { }

		protected JSLt(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		protected internal JSLt(Common.AST.Sequence<Common.AST.PlainAtom> text) : base(text) { }

		/// <summary>
		/// Error node at a location with isError set to true.
		/// </summary>
		protected internal JSLt(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base( ref locationInfo, isError: true) { }

		protected JSLt(Common.AST.PlainAtom node) : base(node) { }

		protected override int AstType
		{
			get { return JSConstants.Lt; }
		}

		/// <summary>
		/// Slots follow source order: Left, then Operator, then Right.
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
		/// The operator token under the member name LessThan.
		/// </summary>
		public JSOperator LessThan
		{
			get { return Operator; }
		}

		/// <summary>
		/// Relational level.
		/// </summary>
		public override Precedence Precedence
		{
			get
			{
				return AST.Precedence.Relational;
			}
		}

		private static NodeFactory factory;
		/// <summary>
		/// Lazily created typed factory.
		/// </summary>
		public static new Common.AST.Factory<JSLt, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		private class NodeFactory : Common.AST.Factory<JSLt, Builder>
		{
			protected override JSLt CreateErrorNode(ref Common.AST.LocationInfo location)
			{ return new JSLt(ref location); }

			protected override JSLt CreateErrorNode(Common.AST.Sequence<Common.AST.PlainAtom> text)
			{ return new JSLt(text); }

			public override Builder CreateBuilder(JSLt node)
			{ return new Builder(node); }
		}

		/// <summary>
		/// Copies made through the base types stay JSLt.
		/// </summary>
		protected override JSBinaryOperation CopyBinaryOperation( JSExpr left, JSExpr right,Common.Tools.ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

		protected override JSBinaryOperation<JSOperator> CopyBinaryOperationʾ1( JSExpr left, JSExpr right, Common.Tools.ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

		/// <summary>
		/// Children left null keep their current values. Copy(right: y) gives Left &lt; y.
		/// </summary>
		public JSLt Copy(JSExpr left = null,JSExpr right = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = global::Zenletia.JavaScript.AST.JSEmit.Instance.CreateLt(
				left ??  Left, Operator, right ?? Right);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Each member, the operator included, passes through the replacer context.
		/// </summary>
		protected override Common.AST.Compound Replace(Common.Tools.ReplacerContext ctx)
		{
			return global::Zenletia.JavaScript.AST.JSEmit.Instance.CreateLt(
			ctx.Apply<JSExpr>( Left),
			ctx.Apply<JSOperator>(Operator),
			ctx.Apply<JSExpr>( Right)
			);
		}

		[System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer
			: Common.AST.Compound.CompoundSerializer<JSLt>
		{
			public override long Key => uniqueKey;
			/// <summary>
			/// Identifies JSLt records in saved trees; changing it makes previously saved trees
			/// unreadable as JSLt, and it must differ from every other serializer key.
			/// </summary>
			private const long uniqueKey = 635931956084316100L;
			protected override void WriteChildren(JSLt node, Common.Serialization.SerializerContext ctx)
			{
				// The write order that CreateObject mirrors.
				ctx.Write(node.Left);
				ctx.Write(node.Operator);
				ctx.Write(node.Right);
			}

			protected override JSLt CreateObject(Common.Serialization.SerializerContext ctx)
			{
				// The three reads come back as Left, Operator, Right because arguments are
				// evaluated left to right.
				var newObject = new global::Zenletia.JavaScript.AST.JSLt(
						(JSExpr)ctx.Read()
						, (JSOperator)ctx.Read()
						, (JSExpr)ctx.Read(),0
					);
				return newObject;
			}
		}

		public new class Builder : Common.AST.CompoundBuilder<JSLt>
		{
			/// <summary>
			/// Builder members are the two operands only.
			/// </summary>
			private Common.AST.BaseBuilder.Member<JSExpr> left;
			private Common.AST.BaseBuilder.Member<JSExpr> right;
			public Builder(JSLt origin = null) : base(origin)
			{
				// Seeds both operands from the origin.
				if (origin != null)
				{
					left.Value = origin.Left;
					right.Value = origin.Right;
				}
			}

			public override int TypeId
			{ get { return JSConstants.Lt;} }

									public JSExpr Left
			{
				get { return left.Value; }
				set
				{
					// Rejects null when set.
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
			/// <summary>
			/// By-ref proxy over the left field.
			/// </summary>
			public Common.AST.MemberProxy<Zenletia.JavaScript.AST.JSExpr> GetLeftSlot() => CreateMemberProxy(this, (b) => ref b.left);

					public JSExpr Right
			{
				get { return right.Value; }
				set
				{
					// Rejects null when set.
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
			/// <summary>
			/// By-ref proxy over the right field.
			/// </summary>
			public Common.AST.MemberProxy<Zenletia.JavaScript.AST.JSExpr> GetRightSlot() => CreateMemberProxy(this, (b) => ref b.right);
			protected override JSLt BuildImpl()
			{
				// The origin's token is kept.
				if (Origin != null) return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
				try
				{
					// JSEmit.Lt is given only the operands and the comments.
					return Zenletia.JavaScript.AST.JSEmit.Instance.Lt(left.GetValue(), right.GetValue(), Comments);
				}
				catch (ArgumentNullException ex)
				{
					// A missing operand becomes the missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
		}

	}

	/// <summary>
	/// Less-or-equal (<=) node: Left Operator Right, all three required and non-null.
	/// </summary>
	public class JSLtEq
		: JSBinaryOperation
	{
		/// <summary>
		/// Node-kind name; its numeric id is JSConstants.LtEq.
		/// </summary>
		public const string NodeName = "LtEq";
		/// <summary>
		/// Validates, then chains to the unchecked constructor.
		/// </summary>
		internal JSLtEq(JSExpr left, JSOperator @operator, JSExpr right) :
			this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0)
		{ }
		/// <summary>
		/// With all three members null, the exception names only "Left".
		/// </summary>
		private static bool MemberValidation(JSExpr left, JSOperator @operator, JSExpr right)
		{
			string nullMemberName =
				left == null ? "Left" :
				@operator== null ? "Operator" :
				right == null ? "Right" : null;
			if (nullMemberName != null)
				throw new ArgumentNullException(nullMemberName, "JSLtEq must not contain null members.");
			return true;
		}

		/// <summary>
		/// No null check; the serializer uses this constructor.
		/// </summary>
		protected JSLtEq(JSExpr left, JSOperator @operator, JSExpr right, int __filler) : base(left, @operator, right, 0) { }

		/// <summary>
		/// Validating constructor that keeps a location.
		/// </summary>
		internal JSLtEq(JSExpr left, JSOperator @operator, JSExpr right, ref Zenletia.Common.AST.LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right) { }

		protected JSLtEq(ref Zenletia.Common.AST.LocationInfo locationInfo, JSExpr left, JSOperator @operator, JSExpr right) : base(ref locationInfo, left, @operator, right) { }

		protected JSLtEq(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		protected internal JSLtEq(Common.AST.Sequence<Common.AST.PlainAtom> text) : base(text) { }

		/// <summary>
		/// Always an error node.
		/// </summary>
		protected internal JSLtEq(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base( ref locationInfo, isError: true) { }

		protected JSLtEq(Common.AST.PlainAtom node) : base(node) { }

		protected override int AstType
		{
			get { return JSConstants.LtEq; }
		}

		/// <summary>
		/// Index 0 is Left, 1 is Operator, 2 is Right; other indices throw.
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
		/// The operator token under the member name LtEquals.
		/// </summary>
		public JSOperator LtEquals
		{
			get { return Operator; }
		}

		/// <summary>
		/// Relational level, the same as JSLt.
		/// </summary>
		public override Precedence Precedence
		{
			get
			{
				return AST.Precedence.Relational;
			}
		}

		private static NodeFactory factory;
		/// <summary>
		/// Typed factory cached in the static field.
		/// </summary>
		public static new Common.AST.Factory<JSLtEq, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		private class NodeFactory : Common.AST.Factory<JSLtEq, Builder>
		{
			protected override JSLtEq CreateErrorNode(ref Common.AST.LocationInfo location)
			{ return new JSLtEq(ref location); }

			protected override JSLtEq CreateErrorNode(Common.AST.Sequence<Common.AST.PlainAtom> text)
			{ return new JSLtEq(text); }

			public override Builder CreateBuilder(JSLtEq node)
			{ return new Builder(node); }
		}

		/// <summary>
		/// Base copy hooks end in the typed Copy.
		/// </summary>
		protected override JSBinaryOperation CopyBinaryOperation( JSExpr left, JSExpr right,Common.Tools.ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

		protected override JSBinaryOperation<JSOperator> CopyBinaryOperationʾ1( JSExpr left, JSExpr right, Common.Tools.ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

		/// <summary>
		/// Null arguments keep the existing children; the token is reused.
		/// </summary>
		public JSLtEq Copy(JSExpr left = null,JSExpr right = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = global::Zenletia.JavaScript.AST.JSEmit.Instance.CreateLtEq(
				left ??  Left, Operator, right ?? Right);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Rebuilt from the members as the replacer context returns them.
		/// </summary>
		protected override Common.AST.Compound Replace(Common.Tools.ReplacerContext ctx)
		{
			return global::Zenletia.JavaScript.AST.JSEmit.Instance.CreateLtEq(
			ctx.Apply<JSExpr>( Left),
			ctx.Apply<JSOperator>(Operator),
			ctx.Apply<JSExpr>( Right)
			);
		}

		[System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer
			: Common.AST.Compound.CompoundSerializer<JSLtEq>
		{
			public override long Key => uniqueKey;
			/// <summary>
			/// Identifies JSLtEq records in saved trees; changing it makes previously saved trees
			/// unreadable as JSLtEq, and it must differ from every other serializer key.
			/// </summary>
			private const long uniqueKey = 635931956084326105L;
			protected override void WriteChildren(JSLtEq node, Common.Serialization.SerializerContext ctx)
			{
				// Fixed order, Left, Operator, Right, which the read side relies on.
				ctx.Write(node.Left);
				ctx.Write(node.Operator);
				ctx.Write(node.Right);
			}

			protected override JSLtEq CreateObject(Common.Serialization.SerializerContext ctx)
			{
				// Reads in write order without a null check.
				var newObject = new global::Zenletia.JavaScript.AST.JSLtEq(
						(JSExpr)ctx.Read()
						, (JSOperator)ctx.Read()
						, (JSExpr)ctx.Read(),0
					);
				return newObject;
			}
		}

		public new class Builder : Common.AST.CompoundBuilder<JSLtEq>
		{
			/// <summary>
			/// Only the operands are held by the builder.
			/// </summary>
			private Common.AST.BaseBuilder.Member<JSExpr> left;
			private Common.AST.BaseBuilder.Member<JSExpr> right;
			public Builder(JSLtEq origin = null) : base(origin)
			{
				// Copies the origin's operands into the builder.
				if (origin != null)
				{
					left.Value = origin.Left;
					right.Value = origin.Right;
				}
			}

			public override int TypeId
			{ get { return JSConstants.LtEq;} }

									public JSExpr Left
			{
				get { return left.Value; }
				set
				{
					// Setting null throws.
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
			/// <summary>
			/// Proxy writing to the left field.
			/// </summary>
			public Common.AST.MemberProxy<Zenletia.JavaScript.AST.JSExpr> GetLeftSlot() => CreateMemberProxy(this, (b) => ref b.left);

					public JSExpr Right
			{
				get { return right.Value; }
				set
				{
					// Setting null throws.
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
			/// <summary>
			/// Proxy writing to the right field.
			/// </summary>
			public Common.AST.MemberProxy<Zenletia.JavaScript.AST.JSExpr> GetRightSlot() => CreateMemberProxy(this, (b) => ref b.right);
			protected override JSLtEq BuildImpl()
			{
				// The origin supplies the token; the builder supplies the operands.
				if (Origin != null) return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
				try
				{
					// With no origin, JSEmit.LtEq gets the operands and comments.
					return Zenletia.JavaScript.AST.JSEmit.Instance.LtEq(left.GetValue(), right.GetValue(), Comments);
				}
				catch (ArgumentNullException ex)
				{
					// Reported as a missing member.
					throw GetMissingMemberException(ex);
				}
			}
		}

	}

	/// <summary>
	/// Bitwise exclusive or (^) node: Left Operator Right, all three required and non-null.
	/// </summary>
	public class JSBitXor
		: JSBinaryOperation
	{
		/// <summary>
		/// Node-kind name; its numeric id is JSConstants.BitXor.
		/// </summary>
		public const string NodeName = "BitXor";
		/// <summary>
		/// A null member makes MemberValidation throw before the chained constructor runs.
		/// </summary>
		internal JSBitXor(JSExpr left, JSOperator @operator, JSExpr right) :
			this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0)
		{ }
		/// <summary>
		/// Only the first null is named, in the order Left, Operator, Right.
		/// </summary>
		private static bool MemberValidation(JSExpr left, JSOperator @operator, JSExpr right)
		{
			string nullMemberName =
				left == null ? "Left" :
				@operator== null ? "Operator" :
				right == null ? "Right" : null;
			if (nullMemberName != null)
				throw new ArgumentNullException(nullMemberName, "JSBitXor must not contain null members.");
			return true;
		}

		/// <summary>
		/// Unchecked constructor used by CreateObject.
		/// </summary>
		protected JSBitXor(JSExpr left, JSOperator @operator, JSExpr right, int __filler) : base(left, @operator, right, 0) { }

		/// <summary>
		/// Validating constructor with a location.
		/// </summary>
		internal JSBitXor(JSExpr left, JSOperator @operator, JSExpr right, ref Zenletia.Common.AST.LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right) { }

		protected JSBitXor(ref Zenletia.Common.AST.LocationInfo locationInfo, JSExpr left, JSOperator @operator, JSExpr right) : base(ref locationInfo, left, @operator, right) { }

		protected JSBitXor(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		protected internal JSBitXor(Common.AST.Sequence<Common.AST.PlainAtom> text) : base(text) { }

		/// <summary>
		/// Error node at a location, flagged as an error.
		/// </summary>
		protected internal JSBitXor(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base( ref locationInfo, isError: true) { }

		protected JSBitXor(Common.AST.PlainAtom node) : base(node) { }

		protected override int AstType
		{
			get { return JSConstants.BitXor; }
		}

		/// <summary>
		/// Three children in source order; index 3 or above throws.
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
		/// The operator token under the member name BitXor, which is also the name of its
		/// JSConstants id.
		/// </summary>
		public JSOperator BitXor
		{
			get { return Operator; }
		}

		/// <summary>
		/// The LogicalXor level of Precedence.
		/// </summary>
		public override Precedence Precedence
		{
			get
			{
				return AST.Precedence.LogicalXor;
			}
		}

		private static NodeFactory factory;
		/// <summary>
		/// Factory created on first read.
		/// </summary>
		public static new Common.AST.Factory<JSBitXor, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		private class NodeFactory : Common.AST.Factory<JSBitXor, Builder>
		{
			protected override JSBitXor CreateErrorNode(ref Common.AST.LocationInfo location)
			{ return new JSBitXor(ref location); }

			protected override JSBitXor CreateErrorNode(Common.AST.Sequence<Common.AST.PlainAtom> text)
			{ return new JSBitXor(text); }

			public override Builder CreateBuilder(JSBitXor node)
			{ return new Builder(node); }
		}

		/// <summary>
		/// Both base hooks forward to Copy, so the copy is still a JSBitXor.
		/// </summary>
		protected override JSBinaryOperation CopyBinaryOperation( JSExpr left, JSExpr right,Common.Tools.ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

		protected override JSBinaryOperation<JSOperator> CopyBinaryOperationʾ1( JSExpr left, JSExpr right, Common.Tools.ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

		/// <summary>
		/// Copy(left: a) gives a ^ Right with this node's token.
		/// </summary>
		public JSBitXor Copy(JSExpr left = null,JSExpr right = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = global::Zenletia.JavaScript.AST.JSEmit.Instance.CreateBitXor(
				left ??  Left, Operator, right ?? Right);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// All three members pass through the replacer context.
		/// </summary>
		protected override Common.AST.Compound Replace(Common.Tools.ReplacerContext ctx)
		{
			return global::Zenletia.JavaScript.AST.JSEmit.Instance.CreateBitXor(
			ctx.Apply<JSExpr>( Left),
			ctx.Apply<JSOperator>(Operator),
			ctx.Apply<JSExpr>( Right)
			);
		}

		[System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer
			: Common.AST.Compound.CompoundSerializer<JSBitXor>
		{
			public override long Key => uniqueKey;
			/// <summary>
			/// Identifies JSBitXor records in saved trees; changing it makes previously saved trees
			/// unreadable as JSBitXor, and it must differ from every other serializer key.
			/// </summary>
			private const long uniqueKey = 635931956084416160L;
			protected override void WriteChildren(JSBitXor node, Common.Serialization.SerializerContext ctx)
			{
				// Written as Left, Operator, Right, the order CreateObject reads.
				ctx.Write(node.Left);
				ctx.Write(node.Operator);
				ctx.Write(node.Right);
			}

			protected override JSBitXor CreateObject(Common.Serialization.SerializerContext ctx)
			{
				// Reads in write order; this constructor adds no null check.
				var newObject = new global::Zenletia.JavaScript.AST.JSBitXor(
						(JSExpr)ctx.Read()
						, (JSOperator)ctx.Read()
						, (JSExpr)ctx.Read(),0
					);
				return newObject;
			}
		}

		public new class Builder : Common.AST.CompoundBuilder<JSBitXor>
		{
			/// <summary>
			/// Only the operands are builder members.
			/// </summary>
			private Common.AST.BaseBuilder.Member<JSExpr> left;
			private Common.AST.BaseBuilder.Member<JSExpr> right;
			public Builder(JSBitXor origin = null) : base(origin)
			{
				// Starts from the origin's operands when there is an origin.
				if (origin != null)
				{
					left.Value = origin.Left;
					right.Value = origin.Right;
				}
			}

			public override int TypeId
			{ get { return JSConstants.BitXor;} }

									public JSExpr Left
			{
				get { return left.Value; }
				set
				{
					// A null Left throws when set.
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
			/// <summary>
			/// Proxy over the left field.
			/// </summary>
			public Common.AST.MemberProxy<Zenletia.JavaScript.AST.JSExpr> GetLeftSlot() => CreateMemberProxy(this, (b) => ref b.left);

					public JSExpr Right
			{
				get { return right.Value; }
				set
				{
					// A null Right throws when set.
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
			/// <summary>
			/// Proxy over the right field.
			/// </summary>
			public Common.AST.MemberProxy<Zenletia.JavaScript.AST.JSExpr> GetRightSlot() => CreateMemberProxy(this, (b) => ref b.right);
			protected override JSBitXor BuildImpl()
			{
				// Keeps the origin's token.
				if (Origin != null) return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
				try
				{
					// JSEmit.BitXor receives the operands and comments only.
					return Zenletia.JavaScript.AST.JSEmit.Instance.BitXor(left.GetValue(), right.GetValue(), Comments);
				}
				catch (ArgumentNullException ex)
				{
					// A missing operand becomes the missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
		}

	}

	/// <summary>
	/// Logical and (&&) node: Left Operator Right, all three required and non-null.
	/// </summary>
	public class JSAnd
		: JSBinaryOperation
	{
		/// <summary>
		/// Node-kind name; its numeric id is JSConstants.And.
		/// </summary>
		public const string NodeName = "And";
		/// <summary>
		/// Validating constructor: it throws on any null member, otherwise it chains on with the
		/// same values.
		/// </summary>
		internal JSAnd(JSExpr left, JSOperator @operator, JSExpr right) :
			this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0)
		{ }
		/// <summary>
		/// For a null Right only, the exception names "Right".
		/// </summary>
		private static bool MemberValidation(JSExpr left, JSOperator @operator, JSExpr right)
		{
			string nullMemberName =
				left == null ? "Left" :
				@operator== null ? "Operator" :
				right == null ? "Right" : null;
			if (nullMemberName != null)
				throw new ArgumentNullException(nullMemberName, "JSAnd must not contain null members.");
			return true;
		}

		/// <summary>
		/// No null check; used when deserializing.
		/// </summary>
		protected JSAnd(JSExpr left, JSOperator @operator, JSExpr right, int __filler) : base(left, @operator, right, 0) { }

		/// <summary>
		/// Validates, then records the location.
		/// </summary>
		internal JSAnd(JSExpr left, JSOperator @operator, JSExpr right, ref Zenletia.Common.AST.LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right) { }

		protected JSAnd(ref Zenletia.Common.AST.LocationInfo locationInfo, JSExpr left, JSOperator @operator, JSExpr right) : base(ref locationInfo, left, @operator, right) { }

		protected JSAnd(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		protected internal JSAnd(Common.AST.Sequence<Common.AST.PlainAtom> text) : base(text) { }

		/// <summary>
		/// Error node at a location, flagged as an error.
		/// </summary>
		protected internal JSAnd(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base( ref locationInfo, isError: true) { }

		protected JSAnd(Common.AST.PlainAtom node) : base(node) { }

		protected override int AstType
		{
			get { return JSConstants.And; }
		}

		/// <summary>
		/// Left, Operator, Right at slots 0, 1 and 2; any other index throws.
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
		/// The operator token under the member name And.
		/// </summary>
		public JSOperator And
		{
			get { return Operator; }
		}

		/// <summary>
		/// The ConditionalAnd level of Precedence.
		/// </summary>
		public override Precedence Precedence
		{
			get
			{
				return AST.Precedence.ConditionalAnd;
			}
		}

		private static NodeFactory factory;
		/// <summary>
		/// Cached typed factory.
		/// </summary>
		public static new Common.AST.Factory<JSAnd, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		private class NodeFactory : Common.AST.Factory<JSAnd, Builder>
		{
			protected override JSAnd CreateErrorNode(ref Common.AST.LocationInfo location)
			{ return new JSAnd(ref location); }

			protected override JSAnd CreateErrorNode(Common.AST.Sequence<Common.AST.PlainAtom> text)
			{ return new JSAnd(text); }

			public override Builder CreateBuilder(JSAnd node)
			{ return new Builder(node); }
		}

		/// <summary>
		/// Base copy hooks forward to the typed Copy.
		/// </summary>
		protected override JSBinaryOperation CopyBinaryOperation( JSExpr left, JSExpr right,Common.Tools.ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

		protected override JSBinaryOperation<JSOperator> CopyBinaryOperationʾ1( JSExpr left, JSExpr right, Common.Tools.ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

		/// <summary>
		/// Null arguments keep the current children; Copy(right: b) gives Left &amp;&amp; b.
		/// </summary>
		public JSAnd Copy(JSExpr left = null,JSExpr right = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = global::Zenletia.JavaScript.AST.JSEmit.Instance.CreateAnd(
				left ??  Left, Operator, right ?? Right);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// The members are rebuilt from what the replacer context returns.
		/// </summary>
		protected override Common.AST.Compound Replace(Common.Tools.ReplacerContext ctx)
		{
			return global::Zenletia.JavaScript.AST.JSEmit.Instance.CreateAnd(
			ctx.Apply<JSExpr>( Left),
			ctx.Apply<JSOperator>(Operator),
			ctx.Apply<JSExpr>( Right)
			);
		}

		[System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer
			: Common.AST.Compound.CompoundSerializer<JSAnd>
		{
			public override long Key => uniqueKey;
			/// <summary>
			/// Identifies JSAnd records in saved trees; changing it makes previously saved trees
			/// unreadable as JSAnd, and it must differ from every other serializer key.
			/// </summary>
			private const long uniqueKey = 635931956084426170L;
			protected override void WriteChildren(JSAnd node, Common.Serialization.SerializerContext ctx)
			{
				// The write order that CreateObject depends on.
				ctx.Write(node.Left);
				ctx.Write(node.Operator);
				ctx.Write(node.Right);
			}

			protected override JSAnd CreateObject(Common.Serialization.SerializerContext ctx)
			{
				// Reads Left, Operator, Right in order, with no null check.
				var newObject = new global::Zenletia.JavaScript.AST.JSAnd(
						(JSExpr)ctx.Read()
						, (JSOperator)ctx.Read()
						, (JSExpr)ctx.Read(),0
					);
				return newObject;
			}
		}

		public new class Builder : Common.AST.CompoundBuilder<JSAnd>
		{
			/// <summary>
			/// The builder holds the operands but not the token.
			/// </summary>
			private Common.AST.BaseBuilder.Member<JSExpr> left;
			private Common.AST.BaseBuilder.Member<JSExpr> right;
			public Builder(JSAnd origin = null) : base(origin)
			{
				// Seeds both operands from the origin.
				if (origin != null)
				{
					left.Value = origin.Left;
					right.Value = origin.Right;
				}
			}

			public override int TypeId
			{ get { return JSConstants.And;} }

									public JSExpr Left
			{
				get { return left.Value; }
				set
				{
					// Setting null throws.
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
			/// <summary>
			/// Proxy writing to the left field.
			/// </summary>
			public Common.AST.MemberProxy<Zenletia.JavaScript.AST.JSExpr> GetLeftSlot() => CreateMemberProxy(this, (b) => ref b.left);

					public JSExpr Right
			{
				get { return right.Value; }
				set
				{
					// Setting null throws.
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
			/// <summary>
			/// Proxy writing to the right field.
			/// </summary>
			public Common.AST.MemberProxy<Zenletia.JavaScript.AST.JSExpr> GetRightSlot() => CreateMemberProxy(this, (b) => ref b.right);
			protected override JSAnd BuildImpl()
			{
				// Keeps the origin's token.
				if (Origin != null) return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
				try
				{
					// JSEmit.And receives the operands and comments.
					return Zenletia.JavaScript.AST.JSEmit.Instance.And(left.GetValue(), right.GetValue(), Comments);
				}
				catch (ArgumentNullException ex)
				{
					// Converted to the missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
		}

	}

}
