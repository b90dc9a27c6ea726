/*
 * Defines two expression nodes of the InfExpr syntax tree: a parenthesized expression and a NOT
 * expression. Each node keeps its children in readonly fields and shows them to tree walkers
 * through numbered slots. A node can be rebuilt by Copy, by Replace with a replacer context, by a
 * serializer that writes and reads children in slot order, or by a nested Builder where only the
 * inner expression can be edited. The internal constructors reject null members, while the
 * protected constructors with a trailing int assign fields without checks. The parenthesized node
 * hands predicate decomposition and operand lookup straight to its inner expression.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Testbed.Contracts;
using Snowflake.Etl.AST.Mining;

namespace Snowflake.SnowConvert.InfExpr.AST
{
	/// <summary>
	/// Parenthesized expression; both punctuators are kept as children next to Expr, so slots,
	/// Replace and serialization visit all three.
	/// </summary>
	public class InfExprNestedExpr : InfExprExpression, IPredicateOperand
	{
		public readonly InfExprPunctuator Lpar;
		public readonly InfExprExpression Expr;
		public readonly InfExprPunctuator Rpar;
		public const string NodeName = @"NestedExpr";
		static NodeFactory factory;
		#region Structure
		/// <summary>
		/// Returned as Serializer.Key to identify this node type; each node class here has its own
		/// value.
		/// </summary>
		const long uniqueKey = 639276723443567659L;
		/// <summary>
		/// Unwraps nesting recursively: for ((x)) the call goes through both wrappers and returns
		/// whatever x reports. When Expr is null, as after the error-node constructors, the node
		/// returns itself.
		/// </summary>
		public override IPredicateOperand GetInnerOperand()
		{
		   if (Expr == null)
		   {
		      return this;
		   }

		   return Expr.GetInnerOperand();
		}
		/// <summary>
		/// Decomposition is passed unchanged to the inner expression, so (a = 1) decomposes like a
		/// = 1; without an inner expression the node is dropped with the reason
		/// "unsupported_expression".
		/// </summary>
		protected internal override PredicateNode DecomposePredicateNode(PredicateDecompositionContext context)
		{
		   if (Expr == null)
		   {
		      return context.Drop(this, "unsupported_expression");
		   }

		   return Expr.DecomposePredicateNode(context);
		}
		/// <summary>
		/// Value visitors get a grouping of Expr only; the punctuator tokens are not passed on.
		/// </summary>
		public override ValueNode Accept(IValueExpressionVisitor visitor)
				=> visitor.Grouping(Expr);
		public override IEtlMiningValueShape GetMiningValueWrapped()
		   => Expr;
		/// <summary>
		/// MemberValidation runs inside the constructor initializer and throws on the first null
		/// member; it returns true whenever it returns, so the conditional always passes lpar
		/// through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		
		internal InfExprNestedExpr(InfExprPunctuator lpar, InfExprExpression expr, InfExprPunctuator rpar) : this(MemberValidation(lpar, expr, rpar) ? lpar : null, expr, rpar, 0) { }
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(InfExprPunctuator lpar, InfExprExpression expr, InfExprPunctuator rpar)
		{
			var invalidMember =
				lpar == null ? nameof(Lpar) :
				expr == null ? nameof(Expr) :
				rpar == null ? nameof(Rpar) :
				null;
			if (invalidMember != null)
				throw new ArgumentNullException(invalidMember, $"{nameof(InfExprNestedExpr)} must not contain null members.");
			return true;
		}
		/// <summary>
		/// The unused int only separates this unchecked overload from the validating internal one
		/// with the same member parameters; the serializer calls it, so members read back are not
		/// null-checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		
		protected InfExprNestedExpr(InfExprPunctuator lpar, InfExprExpression expr, InfExprPunctuator rpar, int __filler) : base(0)
		{
			Lpar = lpar;
			Expr = expr;
			Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		
		internal InfExprNestedExpr(InfExprPunctuator lpar, InfExprExpression expr, InfExprPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(lpar, expr, rpar) ? lpar : null, expr, rpar) { }
		/// <summary>
		/// Passes isError as false, so this is the normal located node; the other location
		/// constructors pass true or let the caller choose.
		/// </summary>
		[ExcludeFromCodeCoverage]
		
		protected InfExprNestedExpr(ref LocationInfo locationInfo, InfExprPunctuator lpar, InfExprExpression expr, InfExprPunctuator rpar) : base(ref locationInfo, false)
		{
			Lpar = lpar;
			Expr = expr;
			Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		
		protected InfExprNestedExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		/// <summary>
		/// Used by NodeFactory.CreateErrorNode for text input; no member is assigned, so Lpar, Expr
		/// and Rpar stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		
		protected internal InfExprNestedExpr(Sequence<PlainAtom> text) : base(text){}
		[ExcludeFromCodeCoverage]
		
		protected internal InfExprNestedExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true){}

		[ExcludeFromCodeCoverage]
		protected InfExprNestedExpr(PlainAtom node) : base(node) { }
		#region AST overrides
		[ExcludeFromCodeCoverage]
		protected override int AstType => InfExprConstants.NestedExpr;
		/// <summary>
		/// Slots follow source order: 0 is Lpar, 1 is Expr, 2 is Rpar; any other index throws, so
		/// callers must stay below SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Lpar);
				case 1: return slot.Fill(Expr);
				case 2: return slot.Fill(Rpar);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;
		#endregion
		#endregion

		#region Builder iteration
		#region Factory
		/// <summary>
		/// Created on first access and cached in the static field; new hides the inherited static
		/// member of the same name.
		/// </summary>
		[ExcludeFromCodeCoverage]
		
		public new static Factory<InfExprNestedExpr, Builder> Factory => factory ?? (factory = new NodeFactory());
		#endregion
		/// <summary>
		/// Keeps both punctuators and replaces Expr only when a non-null value is given, so Copy()
		/// with no arguments yields a new node with the same children; TrackCopy is then called
		/// with that node and the optional tracker source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		
		public InfExprNestedExpr Copy
		(
			InfExprExpression expr = null,
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			var node = InfExprEmit.Instance.CreateNestedExpr
			(
				lpar: Lpar,
				expr: expr ?? Expr,
				rpar: Rpar
			);
			TrackCopy(node, trackerTokenSource);
			return node;
		}
		/// <summary>
		/// Each child goes through ctx.Apply, and the node is rebuilt from the results, so
		/// replacements can reach the punctuators too.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return InfExprEmit.Instance.CreateNestedExpr
			(
				lpar: ctx.Apply(Lpar),
				expr: ctx.Apply(Expr),
				rpar: ctx.Apply(Rpar)
			);
		}
		[ExcludeFromCodeCoverage]
		
		class NodeFactory : Factory<InfExprNestedExpr, Builder>
		{
			[ExcludeFromCodeCoverage]
			protected override InfExprNestedExpr CreateErrorNode(ref LocationInfo location)
				=> new InfExprNestedExpr(ref location);
			[ExcludeFromCodeCoverage]
			protected override InfExprNestedExpr CreateErrorNode(Sequence<PlainAtom> text)
				=> new InfExprNestedExpr(text);
			[ExcludeFromCodeCoverage]
			public override Builder CreateBuilder(InfExprNestedExpr node)
				=> new Builder(node);
			[ExcludeFromCodeCoverage]
			public NodeFactory() { }
		}
        #region Serialization
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; WriteChildren and CreateObject must keep
        /// the same order, Lpar, Expr, Rpar, or each Read would be cast to the wrong child type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        
        [Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<InfExprNestedExpr>
		{
			[ExcludeFromCodeCoverage]
			public override long Key => uniqueKey;
			[ExcludeFromCodeCoverage]
			protected override void WriteChildren(InfExprNestedExpr node, SerializerContext ctx)
			{
				ctx.Write(node.Lpar);
				ctx.Write(node.Expr);
				ctx.Write(node.Rpar);
			}
			[ExcludeFromCodeCoverage]
			protected override InfExprNestedExpr CreateObject(SerializerContext ctx)
			{
				return new InfExprNestedExpr
				(
					(InfExprPunctuator)ctx.Read(),
					(InfExprExpression)ctx.Read(),
					(InfExprPunctuator)ctx.Read(),
					0
				);
			}
		}
        #endregion
		/// <summary>
		/// Only Expr is editable; the punctuators come from Origin when copying, or from
		/// InfExprEmit when building a new node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		
		public class Builder : CompoundBuilder<InfExprNestedExpr>
		{
			
			Member<InfExprExpression> expr;
			[ExcludeFromCodeCoverage]
			public override int TypeId => InfExprConstants.NestedExpr;
			[ExcludeFromCodeCoverage]
			public Builder(InfExprNestedExpr origin = null) : base(origin){
				if(origin != null){
					expr.Value = origin.Expr;
				}
			}
#region Specific methods

			public InfExprExpression Expr
			{
				get => expr.Value;
				// Null is rejected here, so the member cannot be cleared through the property.
				set => expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this);
			}
			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfExprExpression
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((IBaseBuilder)this).GetBuilder<InfExprExpression, TNode, TBuilder>(factory, ref expr);
			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfExprExpression
				=> expr.SetBuilder(builder, this);
			public MemberProxy<InfExprExpression> GetExprSlot()
				=> CreateMemberProxy(this, static builder => ref builder.expr);

#endregion
			/// <summary>
			/// With an Origin, the build goes through Copy, so the original punctuators are reused
			/// and the copy is tracked with CopyTrackerToken. Otherwise InfExprEmit.NestedExpr
			/// creates the node from Expr and the builder's Comments, and any ArgumentNullException
			/// it throws is rethrown through GetMissingMemberException.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected override InfExprNestedExpr BuildImpl()
			{
				if(Origin != null)
				{
					return Origin.Copy
					(
						expr: expr.GetValue(),
						trackerTokenSource: CopyTrackerToken
					);
				}
				else
				{
					try
					{
						return InfExprEmit.Instance.NestedExpr
						(
							expr: expr.GetValue(),
							Comments
						);
					}
					catch(ArgumentNullException ex)
					{
						throw GetMissingMemberException(ex);
					}
				}
			}
		}
		#endregion
	}

	/// <summary>
	/// NOT applied to an expression; unlike the parenthesized node, it overrides neither predicate
	/// decomposition nor operand lookup.
	/// </summary>
	public class InfExprNot : InfExprExpression
	{
		[FirstAttribute]
		public readonly InfExprKeyword Not;
		public readonly InfExprExpression Expr;
		public const string NodeName = @"Not";
		static NodeFactory factory;
		#region Structure
		const long uniqueKey = 639276723443569407L;
		/// <summary>
		/// Visitors get a unary operator with the fixed text "not" instead of the keyword token.
		/// </summary>
		public override ValueNode Accept(IValueExpressionVisitor visitor)
				=> visitor.Unary("not", Expr);
		[ExcludeFromCodeCoverage]
		
		internal InfExprNot(InfExprKeyword not, InfExprExpression expr) : this(MemberValidation(not, expr) ? not : null, expr, 0) { }
		/// <summary>
		/// A null keyword is reported as NodeName, whose value "Not" equals nameof(Not), so the
		/// exception still names the field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(InfExprKeyword not, InfExprExpression expr)
		{
			var invalidMember =
				not == null ? NodeName :
				expr == null ? nameof(Expr) :
				null;
			if (invalidMember != null)
				throw new ArgumentNullException(invalidMember, $"{nameof(InfExprNot)} must not contain null members.");
			return true;
		}
		[ExcludeFromCodeCoverage]
		
		protected InfExprNot(InfExprKeyword not, InfExprExpression expr, int __filler) : base(0)
		{
			Not = not;
			Expr = expr;
		}

		[ExcludeFromCodeCoverage]
		
		internal InfExprNot(InfExprKeyword not, InfExprExpression expr, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(not, expr) ? not : null, expr) { }
		[ExcludeFromCodeCoverage]
		
		protected InfExprNot(ref LocationInfo locationInfo, InfExprKeyword not, InfExprExpression expr) : base(ref locationInfo, false)
		{
			Not = not;
			Expr = expr;
		}

		[ExcludeFromCodeCoverage]
		
		protected InfExprNot(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		[ExcludeFromCodeCoverage]
		
		protected internal InfExprNot(Sequence<PlainAtom> text) : base(text){}
		[ExcludeFromCodeCoverage]
		
		protected internal InfExprNot(ref LocationInfo locationInfo) : base(ref locationInfo, true){}

		[ExcludeFromCodeCoverage]
		protected InfExprNot(PlainAtom node) : base(node) { }
		#region AST overrides
		[ExcludeFromCodeCoverage]
		protected override int AstType => InfExprConstants.Not;
		/// <summary>
		/// Slot 0 is the keyword and slot 1 the operand; SlotCount must stay 2 to match.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Not);
				case 1: return slot.Fill(Expr);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;
		#endregion
		#endregion

		#region Builder iteration
		#region Factory
		[ExcludeFromCodeCoverage]
		
		public new static Factory<InfExprNot, Builder> Factory => factory ?? (factory = new NodeFactory());
		#endregion
		/// <summary>
		/// The keyword token is always carried over, and only the operand can be swapped; a null
		/// expr keeps the current one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		
		public InfExprNot Copy
		(
			InfExprExpression expr = null,
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			var node = InfExprEmit.Instance.CreateNot
			(
				not: Not,
				expr: expr ?? Expr
			);
			TrackCopy(node, trackerTokenSource);
			return node;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return InfExprEmit.Instance.CreateNot
			(
				not: ctx.Apply(Not),
				expr: ctx.Apply(Expr)
			);
		}
		[ExcludeFromCodeCoverage]
		
		class NodeFactory : Factory<InfExprNot, Builder>
		{
			[ExcludeFromCodeCoverage]
			protected override InfExprNot CreateErrorNode(ref LocationInfo location)
				=> new InfExprNot(ref location);
			[ExcludeFromCodeCoverage]
			protected override InfExprNot CreateErrorNode(Sequence<PlainAtom> text)
				=> new InfExprNot(text);
			[ExcludeFromCodeCoverage]
			public override Builder CreateBuilder(InfExprNot node)
				=> new Builder(node);
			[ExcludeFromCodeCoverage]
			public NodeFactory() { }
		}
        #region Serialization
        [ExcludeFromCodeCoverage]
        
        [Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<InfExprNot>
		{
			[ExcludeFromCodeCoverage]
			public override long Key => uniqueKey;
			[ExcludeFromCodeCoverage]
			protected override void WriteChildren(InfExprNot node, SerializerContext ctx)
			{
				ctx.Write(node.Not);
				ctx.Write(node.Expr);
			}
			/// <summary>
			/// Reads the keyword and then the operand, the same order WriteChildren writes them.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected override InfExprNot CreateObject(SerializerContext ctx)
			{
				return new InfExprNot
				(
					(InfExprKeyword)ctx.Read(),
					(InfExprExpression)ctx.Read(),
					0
				);
			}
		}
        #endregion
		[ExcludeFromCodeCoverage]
		
		public class Builder : CompoundBuilder<InfExprNot>
		{
			
			Member<InfExprExpression> expr;
			[ExcludeFromCodeCoverage]
			public override int TypeId => InfExprConstants.Not;
			[ExcludeFromCodeCoverage]
			public Builder(InfExprNot origin = null) : base(origin){
				if(origin != null){
					expr.Value = origin.Expr;
				}
			}
#region Specific methods

			public InfExprExpression Expr
			{
				get => expr.Value;
				set => expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this);
			}
			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfExprExpression
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((IBaseBuilder)this).GetBuilder<InfExprExpression, TNode, TBuilder>(factory, ref expr);
			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfExprExpression
				=> expr.SetBuilder(builder, this);
			public MemberProxy<InfExprExpression> GetExprSlot()
				=> CreateMemberProxy(this, static builder => ref builder.expr);

#endregion
			/// <summary>
			/// Same two paths as the nested-expression builder: Copy from Origin, or
			/// InfExprEmit.Not with Comments, and a missing member surfaces through
			/// GetMissingMemberException.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected override InfExprNot BuildImpl()
			{
				if(Origin != null)
				{
					return Origin.Copy
					(
						expr: expr.GetValue(),
						trackerTokenSource: CopyTrackerToken
					);
				}
				else
				{
					try
					{
						return InfExprEmit.Instance.Not
						(
							expr: expr.GetValue(),
							Comments
						);
					}
					catch(ArgumentNullException ex)
					{
						throw GetMissingMemberException(ex);
					}
				}
			}
		}
		#endregion
	}
}
