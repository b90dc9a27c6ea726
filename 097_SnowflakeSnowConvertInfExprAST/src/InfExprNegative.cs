/*
 * Defines the unary-minus node of the InfExpr syntax tree, which holds the minus operator token
 * and the negated expression. As a signed operand it always reports a negation and gives the
 * negated expression as its operand, while value visitors see a unary "-" over Expr. Nodes come
 * from validating internal constructors, unchecked protected ones used by the serializer,
 * error-node constructors, Copy, Replace, or a Builder that edits only Expr, and the slot layout
 * is Minus then Expr.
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
	public class InfExprNegative : InfExprExpression, ISignedLiteralOperand
	{
		public readonly InfExprOperator Minus;
		public readonly InfExprExpression Expr;
		public const string NodeName = @"Negative";
		static NodeFactory factory;
		#region Structure
		const long uniqueKey = 639276723443565709L;
		/// <summary>
		/// Constant true: every instance of this node is a negation, so callers can tell it from
		/// other signed operands by this flag.
		/// </summary>
		public bool IsNegation => true;
		/// <summary>
		/// Returns Expr as it stands, without unwrapping; for -(x) the result is the parenthesized
		/// node, whose own GetInnerOperand can reach x.
		/// </summary>
		public IPredicateOperand GetSignedOperand()
		{
		   return Expr;
		}
		/// <summary>
		/// Visitors get the operator as the fixed text "-", not the Minus token.
		/// </summary>
		public override ValueNode Accept(IValueExpressionVisitor visitor)
				=> visitor.Unary("-", Expr);
		[ExcludeFromCodeCoverage]
		
		internal InfExprNegative(InfExprOperator minus, InfExprExpression expr) : this(MemberValidation(minus, expr) ? minus : null, expr, 0) { }
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(InfExprOperator minus, InfExprExpression expr)
		{
			var invalidMember =
				minus == null ? nameof(Minus) :
				expr == null ? nameof(Expr) :
				null;
			if (invalidMember != null)
				throw new ArgumentNullException(invalidMember, $"{nameof(InfExprNegative)} must not contain null members.");
			return true;
		}
		[ExcludeFromCodeCoverage]
		
		protected InfExprNegative(InfExprOperator minus, InfExprExpression expr, int __filler) : base(0)
		{
			Minus = minus;
			Expr = expr;
		}

		[ExcludeFromCodeCoverage]
		
		internal InfExprNegative(InfExprOperator minus, InfExprExpression expr, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(minus, expr) ? minus : null, expr) { }
		[ExcludeFromCodeCoverage]
		
		protected InfExprNegative(ref LocationInfo locationInfo, InfExprOperator minus, InfExprExpression expr) : base(ref locationInfo, false)
		{
			Minus = minus;
			Expr = expr;
		}

		[ExcludeFromCodeCoverage]
		
		protected InfExprNegative(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		[ExcludeFromCodeCoverage]
		
		protected internal InfExprNegative(Sequence<PlainAtom> text) : base(text){}
		[ExcludeFromCodeCoverage]
		
		protected internal InfExprNegative(ref LocationInfo locationInfo) : base(ref locationInfo, true){}

		[ExcludeFromCodeCoverage]
		protected InfExprNegative(PlainAtom node) : base(node) { }
		#region AST overrides
		[ExcludeFromCodeCoverage]
		protected override int AstType => InfExprConstants.Negative;
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Minus);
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
		
		public new static Factory<InfExprNegative, Builder> Factory => factory ?? (factory = new NodeFactory());
		#endregion
		[ExcludeFromCodeCoverage]
		
		public InfExprNegative Copy
		(
			InfExprExpression expr = null,
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			var node = InfExprEmit.Instance.CreateNegative
			(
				minus: Minus,
				expr: expr ?? Expr
			);
			TrackCopy(node, trackerTokenSource);
			return node;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return InfExprEmit.Instance.CreateNegative
			(
				minus: ctx.Apply(Minus),
				expr: ctx.Apply(Expr)
			);
		}
		[ExcludeFromCodeCoverage]
		
		class NodeFactory : Factory<InfExprNegative, Builder>
		{
			[ExcludeFromCodeCoverage]
			protected override InfExprNegative CreateErrorNode(ref LocationInfo location)
				=> new InfExprNegative(ref location);
			[ExcludeFromCodeCoverage]
			protected override InfExprNegative CreateErrorNode(Sequence<PlainAtom> text)
				=> new InfExprNegative(text);
			[ExcludeFromCodeCoverage]
			public override Builder CreateBuilder(InfExprNegative node)
				=> new Builder(node);
			[ExcludeFromCodeCoverage]
			public NodeFactory() { }
		}
        #region Serialization
        [ExcludeFromCodeCoverage]
        
        [Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<InfExprNegative>
		{
			[ExcludeFromCodeCoverage]
			public override long Key => uniqueKey;
			[ExcludeFromCodeCoverage]
			protected override void WriteChildren(InfExprNegative node, SerializerContext ctx)
			{
				ctx.Write(node.Minus);
				ctx.Write(node.Expr);
			}
			[ExcludeFromCodeCoverage]
			protected override InfExprNegative CreateObject(SerializerContext ctx)
			{
				return new InfExprNegative
				(
					(InfExprOperator)ctx.Read(),
					(InfExprExpression)ctx.Read(),
					0
				);
			}
		}
        #endregion
		[ExcludeFromCodeCoverage]
		
		public class Builder : CompoundBuilder<InfExprNegative>
		{
			
			Member<InfExprExpression> expr;
			[ExcludeFromCodeCoverage]
			public override int TypeId => InfExprConstants.Negative;
			[ExcludeFromCodeCoverage]
			public Builder(InfExprNegative origin = null) : base(origin){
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
			[ExcludeFromCodeCoverage]
			protected override InfExprNegative BuildImpl()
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
						return InfExprEmit.Instance.Negative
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
