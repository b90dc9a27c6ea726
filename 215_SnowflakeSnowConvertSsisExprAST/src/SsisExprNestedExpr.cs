// Added: the first commit uses this node class (SsisExprEmit.CreateNestedExpr, SsisExprConstants.NestedExpr, the
// delegate provider, the matchers, the parser (195) and the SSIS translator of 023) but does not hold it;
// written from its callers, in the form of the other generated node classes (the twin InfExprNestedExpr of 097).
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
	/// (expr).
	/// </summary>
	public class SsisExprNestedExpr : SsisExprExpression
	{
		/// <summary>
		/// Both parenthesis tokens are fixed: Copy reuses them and the Builder has no setters for
		/// them.
		/// </summary>
		public readonly SsisExprPunctuator Lpar;
		public readonly SsisExprExpression Expr;
		public readonly SsisExprPunctuator Rpar;

		public const string NodeName = "NestedExpr";

		private static NodeFactory factory;
		/// <summary>
		/// Serves as the Serializer's Key. The other node classes here each use a different value.
		/// </summary>
		private const long uniqueKey = 639276725215000023L;

		/// <summary>
		/// MemberValidation runs in the this(...) arguments before any field is set. Since it
		/// returns true or throws, lpar always passes through.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SsisExprNestedExpr(SsisExprPunctuator lpar, SsisExprExpression expr, SsisExprPunctuator rpar)
			: this(MemberValidation(lpar, expr, rpar) ? lpar : null, expr, rpar, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SsisExprPunctuator lpar, SsisExprExpression expr, SsisExprPunctuator rpar)
		{
			// Example: a missing Expr and a missing Rpar are reported as "Expr", the first member
			// checked that is null.
			string missing =
				lpar == null ? "Lpar" :
				expr == null ? "Expr" :
				rpar == null ? "Rpar" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "SsisExprNestedExpr must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int only selects this overload. All three fields are assigned with no null checks,
		/// which CreateObject relies on when reading.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SsisExprNestedExpr(SsisExprPunctuator lpar, SsisExprExpression expr, SsisExprPunctuator rpar, int __filler)
			: base(0)
		{
			Lpar = lpar;
			Expr = expr;
			Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		internal SsisExprNestedExpr(SsisExprPunctuator lpar, SsisExprExpression expr, SsisExprPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(lpar, expr, rpar) ? lpar : null, expr, rpar)
		{
		}

		/// <summary>
		/// Marks the node as not an error and stores all three members unchecked. The validating
		/// location constructor chains here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SsisExprNestedExpr(ref LocationInfo locationInfo, SsisExprPunctuator lpar, SsisExprExpression expr, SsisExprPunctuator rpar)
			: base(ref locationInfo, false)
		{
			Lpar = lpar;
			Expr = expr;
			Rpar = rpar;
		}

		/// <summary>
		/// Leaves Lpar, Expr and Rpar unset, so they remain null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SsisExprNestedExpr(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SsisExprNestedExpr(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Builds error nodes for NodeFactory.CreateErrorNode(ref location). Their Expr is null,
		/// which GetInnerOperand and DecomposePredicateNode test for.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SsisExprNestedExpr(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SsisExprNestedExpr(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SsisExprConstants.NestedExpr;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 3.
			switch (index)
			{
				// Order is Lpar, Expr, Rpar. An index of 3 or more, or a negative one, throws
				// ArgumentException.
				case 0:
					return slot.Fill(Lpar);
				case 1:
					return slot.Fill(Expr);
				case 2:
					return slot.Fill(Rpar);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[ExcludeFromCodeCoverage]
		public static Factory<SsisExprNestedExpr, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SsisExprNestedExpr Copy(SsisExprExpression expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Both parentheses are kept from this node. Copy(e) yields a node built from this
			// Lpar, e and this Rpar.
			var copy = SsisExprEmit.Instance.CreateNestedExpr(Lpar, expr ?? Expr, Rpar);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, both parenthesis tokens also go through ctx.Apply, so a replacer may
			// change them.
			return SsisExprEmit.Instance.CreateNestedExpr(ctx.Apply(Lpar), ctx.Apply(Expr), ctx.Apply(Rpar));
		}

		/// <summary>The parentheses are looked through; an error node without Expr is its own operand.</summary>
		public override IPredicateOperand GetInnerOperand()
		{
			// Reached by error nodes, which leave Expr null. Without this check the recursive call
			// below would dereference null.
			if (Expr == null)
			{
				return this;
			}
			// Recursion strips any depth of nesting. For example, ((a)) calls down twice and
			// returns whatever a reports as its inner operand.
			return Expr.GetInnerOperand();
		}

		/// <summary>An error node with no inner expression is dropped as unsupported instead of decomposed.</summary>
		protected internal override PredicateNode DecomposePredicateNode(PredicateDecompositionContext context)
		{
			if (Expr == null)
			{
				// Dropped under the reason "unsupported_expression" rather than decomposed, since
				// there is no inner expression to decompose.
				return context.Drop(this, "unsupported_expression");
			}
			// A parenthesised predicate decomposes exactly as its inner expression would, so the
			// parentheses add no node of their own.
			return Expr.DecomposePredicateNode(context);
		}

		/// <summary>
		/// Only the inner expression goes to the visitor. The parenthesis tokens are not passed.
		/// </summary>
		public override ValueNode Accept(IValueExpressionVisitor visitor)
			=> visitor.Grouping(Expr);

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SsisExprNestedExpr, Builder>
		{
			/// <summary>
			/// Error nodes made here have all three members null.
			/// </summary>
			protected override SsisExprNestedExpr CreateErrorNode(ref LocationInfo location)
			{
				return new SsisExprNestedExpr(ref location);
			}

			protected override SsisExprNestedExpr CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SsisExprNestedExpr(text);
			}

			public override Builder CreateBuilder(SsisExprNestedExpr node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// MEF discovers this class through the ISerializerDelegate export.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SsisExprNestedExpr>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SsisExprNestedExpr node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.Lpar);
				ctx.Write(node.Expr);
				ctx.Write(node.Rpar);
			}

			/// <summary>
			/// Argument evaluation runs left to right, so the reads return Lpar, Expr and Rpar in
			/// written order.
			/// </summary>
			protected override SsisExprNestedExpr CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new SsisExprNestedExpr((SsisExprPunctuator)ctx.Read(), (SsisExprExpression)ctx.Read(), (SsisExprPunctuator)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Only the inner expression can be set. The parentheses come from the origin or from the
		/// emitter.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SsisExprNestedExpr>
		{
			private Member<SsisExprExpression> expr;

			/// <summary>
			/// An origin seeds expr from its Expr, so an unchanged builder rebuilds the same inner
			/// expression.
			/// </summary>
			public Builder(SsisExprNestedExpr origin = null) : base(origin)
			{
				if (origin != null)
				{
					expr.Value = origin.Expr;
				}
			}

			public override int TypeId => SsisExprConstants.NestedExpr;

			public SsisExprExpression Expr
			{
				get => expr.Value;
				// Null throws ArgumentNullException on "value" immediately, not at build time.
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
				// The ref-returning lambda lets the proxy work on this builder's expr field
				// itself.
				return CreateMemberProxy(this, builder => ref builder.expr);
			}

			protected override SsisExprNestedExpr BuildImpl()
			{
				if (Origin != null)
				{
					// The origin is copied, which keeps its parenthesis tokens and passes
					// CopyTrackerToken for tracking.
					return Origin.Copy(expr.GetValue(), CopyTrackerToken);
				}
				try
				{
					// With no origin, only the inner expression and Comments are passed, and no
					// parenthesis tokens are supplied here.
					return SsisExprEmit.Instance.NestedExpr(expr.GetValue(), Comments);
				}
				catch (ArgumentNullException exception)
				{
					// An ArgumentNullException from emitting is rethrown as the builder's
					// missing-member exception.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
