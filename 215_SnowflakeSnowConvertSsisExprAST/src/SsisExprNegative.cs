// Added: the first commit uses this node class (SsisExprEmit.CreateNegative, SsisExprConstants.Negative, the
// delegate provider, the matchers, the parser (195) and the SSIS translator of 023) but does not hold it;
// written from its callers, in the form of the other generated node classes (the twin InfExprNegative of 097).
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Snowflake.SnowConvert.SsisExpr.AST
{
	/// <summary>
	/// -expr.
	/// </summary>
	public class SsisExprNegative : SsisExprExpression
	{
		/// <summary>
		/// The sign token. It is fixed once the node is built: Copy reuses it and the Builder
		/// cannot set it.
		/// </summary>
		public readonly SsisExprOperator Minus;
		public readonly SsisExprExpression Expr;

		/// <summary>
		/// No new modifier here, unlike the binary-operation node classes in this set.
		/// </summary>
		public const string NodeName = "Negative";

		private static NodeFactory factory;
		/// <summary>
		/// Serves as the Serializer's Key and differs from the keys of the other node classes here.
		/// </summary>
		private const long uniqueKey = 639276725215000022L;

		/// <summary>
		/// Validation runs as part of the chained constructor's arguments. It returns true or
		/// throws, so minus is always the value passed on.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SsisExprNegative(SsisExprOperator minus, SsisExprExpression expr)
			: this(MemberValidation(minus, expr) ? minus : null, expr, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SsisExprOperator minus, SsisExprExpression expr)
		{
			// Example: with both members null, "Minus" is reported, because the sign is checked
			// first.
			string missing =
				minus == null ? "Minus" :
				expr == null ? "Expr" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "SsisExprNegative must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int only picks this overload. Minus and Expr are assigned directly with no checks,
		/// which CreateObject depends on.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SsisExprNegative(SsisExprOperator minus, SsisExprExpression expr, int __filler)
			: base(0)
		{
			Minus = minus;
			Expr = expr;
		}

		[ExcludeFromCodeCoverage]
		internal SsisExprNegative(SsisExprOperator minus, SsisExprExpression expr, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(minus, expr) ? minus : null, expr)
		{
		}

		/// <summary>
		/// Passes isError false to the base, so a node built from members is not an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SsisExprNegative(ref LocationInfo locationInfo, SsisExprOperator minus, SsisExprExpression expr)
			: base(ref locationInfo, false)
		{
			Minus = minus;
			Expr = expr;
		}

		/// <summary>
		/// The fields are not assigned here, so Minus and Expr stay null on nodes built through
		/// this constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SsisExprNegative(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SsisExprNegative(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Always builds an error node, used by NodeFactory.CreateErrorNode(ref location). Its
		/// Minus and Expr are null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SsisExprNegative(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SsisExprNegative(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SsisExprConstants.Negative;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 2.
			switch (index)
			{
				// Index 0 is the sign and 1 the operand. Index 2 or any other value throws
				// ArgumentException.
				case 0:
					return slot.Fill(Minus);
				case 1:
					return slot.Fill(Expr);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public static Factory<SsisExprNegative, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SsisExprNegative Copy(SsisExprExpression expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The existing Minus token is always kept. Copy(e) builds a node with this Minus and
			// e.
			var copy = SsisExprEmit.Instance.CreateNegative(Minus, expr ?? Expr);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, Replace also passes the sign token through ctx.Apply, so a replacer may
			// change it.
			return SsisExprEmit.Instance.CreateNegative(ctx.Apply(Minus), ctx.Apply(Expr));
		}

		/// <summary>
		/// The visitor receives the literal "-" and the operand. The Minus token itself is not
		/// passed.
		/// </summary>
		public override ValueNode Accept(IValueExpressionVisitor visitor)
			=> visitor.Unary("-", Expr);

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SsisExprNegative, Builder>
		{
			protected override SsisExprNegative CreateErrorNode(ref LocationInfo location)
			{
				return new SsisExprNegative(ref location);
			}

			protected override SsisExprNegative CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SsisExprNegative(text);
			}

			public override Builder CreateBuilder(SsisExprNegative node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// The Export attribute lets MEF discover this serializer as an ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SsisExprNegative>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SsisExprNegative node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.Minus);
				ctx.Write(node.Expr);
			}

			/// <summary>
			/// C# evaluates the arguments left to right, so the first Read returns Minus and the
			/// second returns Expr.
			/// </summary>
			protected override SsisExprNegative CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new SsisExprNegative((SsisExprOperator)ctx.Read(), (SsisExprExpression)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Only the operand is held here. The sign comes from the origin when copying, or from the
		/// emitter otherwise.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SsisExprNegative>
		{
			private Member<SsisExprExpression> expr;

			/// <summary>
			/// With an origin, the operand starts from the origin's Expr, so building unchanged
			/// reproduces it.
			/// </summary>
			public Builder(SsisExprNegative origin = null) : base(origin)
			{
				if (origin != null)
				{
					expr.Value = origin.Expr;
				}
			}

			public override int TypeId => SsisExprConstants.Negative;

			public SsisExprExpression Expr
			{
				get => expr.Value;
				// A null value is rejected immediately with ArgumentNullException on "value".
				set => expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this);
			}

			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SsisExprExpression
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref expr);
			}

			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SsisExprExpression
			{
				expr.SetBuilder(builder, this);
			}

			public MemberProxy<SsisExprExpression> GetExprSlot()
			{
				// The ref-returning lambda lets the proxy act on this builder's expr field
				// directly.
				return CreateMemberProxy(this, builder => ref builder.expr);
			}

			protected override SsisExprNegative BuildImpl()
			{
				if (Origin != null)
				{
					// The origin is copied, which keeps its Minus token and tracks the copy
					// through CopyTrackerToken.
					return Origin.Copy(expr.GetValue(), CopyTrackerToken);
				}
				try
				{
					// With no origin, only the operand and Comments are passed, and no sign token
					// is supplied here.
					return SsisExprEmit.Instance.Negative(expr.GetValue(), Comments);
				}
				catch (ArgumentNullException exception)
				{
					// An ArgumentNullException raised while emitting is rethrown as the builder's
					// missing-member exception.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
