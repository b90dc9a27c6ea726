/*
 * Represents a JavaScript subtraction as an AST node whose three children are always ordered left
 * operand, operator token, right operand. Construction goes through the internal constructors,
 * through JSEmit via Copy, Replace and the nested Builder, or through the Serializer. Rebuilding
 * always produces a new node; the existing one is never modified. GetSlot, WriteChildren and
 * CreateObject all depend on the same child order and must be kept in step.
 */
namespace Zenletia.JavaScript.AST
{
	using System;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	
	/// <summary>
	/// Used to represent a minus AST node.
	/// </summary>
	public class JSMinus : JSBinaryOperation
	{
		/// <summary>
		/// The name of this node.
		/// </summary>
		public const string NodeName = "Minus";
		/// <summary>
		/// Created the first time Factory is read, then returned on every later read.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Reported by Serializer.Key to identify this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 635931956084256058L;
		
		/// <summary>
		/// MemberValidation runs while the chained constructor's arguments are evaluated, before
		/// any base code. It throws on a null child or returns true, so the conditional always
		/// forwards left.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal JSMinus(JSExpr left, JSOperator @operator, JSExpr right)
			: this(MemberValidation(left, @operator, right)
					? left
					: default(JSExpr), @operator, right, default(int))
		{ }
		
		/// <summary>
		/// Names only the first null found, in the order Left, Operator, Right. For example, when
		/// only right is null the exception names "Right". A bool return is needed to use it inside
		/// the constructor initializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(JSExpr left, JSOperator @operator, JSExpr right)
		{
			var argument = left==null? "Left" : @operator==null? "Operator" : right==null? "Right" : default(string);
			if (argument != null)
				throw new ArgumentNullException(argument, @"JSMinus must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// The int parameter exists only to select this overload without validation. The Serializer
		/// builds nodes through it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JSMinus(JSExpr left, JSOperator @operator, JSExpr right, int __filler)
			: base(left, @operator, right, default(int))
		{ }
		
		/// <summary>
		/// Validates as the three-argument constructor does, then forwards with the source
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal JSMinus(JSExpr left, JSOperator @operator, JSExpr right, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(left, @operator, right)
					? left
					: default(JSExpr), @operator, right) { }
		
		[ExcludeFromCodeCoverage]
		protected JSMinus(ref LocationInfo locationInfo, JSExpr left, JSOperator @operator, JSExpr right)
			: base(ref locationInfo, left, @operator, right) { }
		
		[ExcludeFromCodeCoverage]
		protected JSMinus(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }
		
		/// <summary>
		/// Used by NodeFactory for error nodes built from text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal JSMinus(Sequence<PlainAtom> text)
			: base(text) { }
		
		/// <summary>
		/// Passes isError as true, producing an error node at the given location for NodeFactory.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal JSMinus(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) { }
		
		[ExcludeFromCodeCoverage]
		protected JSMinus(PlainAtom node)
			: base(node) { }
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return JSConstants.Minus; } }
		
		
		/// <summary>
		/// Gets the Minus
		/// </summary>
        public JSOperator				Minus { get { return Operator; } }
        /// <summary>
        /// Additive precedence for subtraction; the Minus property only returns Operator.
        /// </summary>
        public override Precedence	Precedence { get { return Precedence.Additive; } }
		
		/// <summary>
		/// Slots 0, 1 and 2 are Left, Operator and Right, in step with SlotCount and serialization
		/// order. Any other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Left);
				case 1: return slot.Fill(Operator);
				case 2: return slot.Fill(Right);
				default: throw new ArgumentException(@"Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }
		
		/// <summary>
		/// Creates error nodes from a location or text, and builders that start from an existing
		/// node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<JSMinus, JSMinus.Builder>
		{
			protected override JSMinus CreateErrorNode(ref LocationInfo location)
			{ return new JSMinus(ref location); }
			
			protected override JSMinus CreateErrorNode(Sequence<PlainAtom> text)
			{ return new JSMinus(text); }
			
			public override JSMinus.Builder CreateBuilder(JSMinus node)
			{ return new JSMinus.Builder(node); }
		}//NodeFactory
		
		/// <summary>
		/// The new modifier hides the base Factory, exposing one typed to JSMinus and its Builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static new Factory<JSMinus, JSMinus.Builder> Factory
		{
			get { return factory??(factory=new NodeFactory()); }
		}//factory
		
		/// <summary>
		/// Both base copy hooks forward to Copy, so copies made through the base type are tracked
		/// too.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override JSBinaryOperation CopyBinaryOperation(JSExpr left, JSExpr right, ICopyTrackerTokenSource trackerTokenSource)
			=> Copy(left, right, trackerTokenSource);
		
		[ExcludeFromCodeCoverage]
		protected override JSBinaryOperation<JSOperator> CopyBinaryOperationʾ1(JSExpr left, JSExpr right, ICopyTrackerTokenSource trackerTokenSource)
			=> Copy(left, right, trackerTokenSource);
		
		/// <summary>
		/// A null child argument keeps the existing child, and the operator is never replaced. For
		/// example, Copy(left: y) gives a new node with y, the old Operator and the old Right.
		/// TrackCopy then records the new node against the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public JSMinus Copy(JSExpr left = null, JSExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = JSEmit.Instance.CreateMinus(
				left??Left,
				Operator,
				right??Right);
			TrackCopy(node, trackerTokenSource);
			return node;
		}//Copy
		
		/// <summary>
		/// All three children, including the operator, go through the replacer context.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
			=> JSEmit.Instance.CreateMinus(
				ctx.Apply(Left),
				ctx.Apply(Operator),
				ctx.Apply(Right));
		
		/// <summary>
		/// Exported through MEF so serializer composition can discover it.
		/// </summary>
		[Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<JSMinus>
		{
			public override long Key { get { return JSMinus.uniqueKey; } }
			
			/// <summary>
			/// CreateObject reads back in this same order.
			/// </summary>
			protected override void WriteChildren(JSMinus node, SerializerContext ctx)
			{
				ctx.Write(node.Left);
				ctx.Write(node.Operator);
				ctx.Write(node.Right);
			}//WriteChildren
			
			/// <summary>
			/// Arguments are evaluated left to right, so the reads map to Left, Operator, Right.
			/// The filler constructor skips null checks.
			/// </summary>
			protected override JSMinus CreateObject(SerializerContext ctx)
			{
				var node = new JSMinus((JSExpr)ctx.Read(),(JSOperator)ctx.Read(),(JSExpr)ctx.Read(), default(int));
				return node;
			}
		}//Serializer
		
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<JSMinus>
		{
			/// <summary>
			/// Only the operands are copied into the builder. The operator comes from Origin or
			/// from JSEmit.Minus when building.
			/// </summary>
			public Builder(JSMinus origin=default(JSMinus)) : base(origin)
			{
				if (origin != null)
				{
					left.Value = origin.Left;
					right.Value = origin.Right;
				}
			}
			
			#region Properties & fields
			
			public override int TypeId { get { return JSConstants.Minus; } }
			
			private BaseBuilder.Member<JSExpr> left;
			/// <summary>
			/// Gets and sets the left
			/// </summary>
			public JSExpr Left
			{
				get { return left.Value; }
				// The setter throws on null, so a member can be empty only if it was never
				// assigned.
				set { left.SetValue(value ?? throw new ArgumentNullException(@"value", "Left value can't be null."), this); }
			}
			
			/// <inheritdoc cref="BaseBuilder.GetBuilder{TTargetNode,TNode,TBuilder}(IBuilderFactory{TNode,TBuilder},ref BaseBuilder.Member{TTargetNode})" />
			public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
					where TNode : JSExpr
					where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> GetBuilder<JSExpr, TNode, TBuilder>(factory, ref left);
			
			/// <inheritdoc cref="BaseBuilder.SetBuilder{TSourceNode}(IAstBuilder{TSourceNode},ref BaseBuilder.Member{JSExpr})" />
			public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
					where TNode : JSExpr
				=> left.SetBuilder(builder, this);
			
			/// <inheritdoc cref="BaseBuilder.CreateMemberProxy{TMemberType}(BaseBuilder,ref BaseBuilder.Member{TMemberType})" />
			public MemberProxy<JSExpr> GetLeftSlot()
				=> CreateMemberProxy<Builder, JSExpr>(this, (Builder builder) => ref builder.left);
			
			private BaseBuilder.Member<JSExpr> right;
			/// <summary>
			/// Gets and sets the right
			/// </summary>
			public JSExpr Right
			{
				get { return right.Value; }
				set { right.SetValue(value ?? throw new ArgumentNullException(@"value", "Right value can't be null."), this); }
			}
			
			/// <inheritdoc cref="BaseBuilder.GetBuilder{TTargetNode,TNode,TBuilder}(IBuilderFactory{TNode,TBuilder},ref BaseBuilder.Member{TTargetNode})" />
			public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
					where TNode : JSExpr
					where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> GetBuilder<JSExpr, TNode, TBuilder>(factory, ref right);
			
			/// <inheritdoc cref="BaseBuilder.SetBuilder{TSourceNode}(IAstBuilder{TSourceNode},ref BaseBuilder.Member{JSExpr})" />
			public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
					where TNode : JSExpr
				=> right.SetBuilder(builder, this);
			
			/// <inheritdoc cref="BaseBuilder.CreateMemberProxy{TMemberType}(BaseBuilder,ref BaseBuilder.Member{TMemberType})" />
			public MemberProxy<JSExpr> GetRightSlot()
				=> CreateMemberProxy<Builder, JSExpr>(this, (Builder builder) => ref builder.right);
			
			#endregion Properties & fields
			
			/// <summary>
			/// When an Origin exists, the result is its tracked copy with the new operands and the
			/// same operator. Otherwise JSEmit.Minus builds the node with the builder's comments.
			/// An ArgumentNullException caused by an unset member becomes
			/// GetMissingMemberException's exception.
			/// </summary>
			protected override JSMinus BuildImpl()
			{
				if(Origin != null)
					return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
				try { return JSEmit.Instance.Minus(left.GetValue(), right.GetValue(), base.Comments); }
				catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
			}
		}//JSMinus.Builder
	}//JSMinus
}
