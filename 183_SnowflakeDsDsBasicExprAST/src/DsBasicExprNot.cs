// Added: the first commit uses this node class (DsBasicExprEmit.CreateNot, DsBasicExprConstants.Not, the
// delegate provider, the matchers, the parser (073) and the DataStage translator of 023) but does not hold
// it; written from its callers, in the form of the other generated node classes (DsBasicExprKeywordBinaryExpr).
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.Ds.DsBasicExpr.AST
{
	/// <summary>
	/// NOT expr.
	/// </summary>
	public class DsBasicExprNot : DsBasicExprExpression
	{
		/// <summary>
		/// The NOT keyword token fills slot 0 and the operand fills slot 1.
		/// </summary>
		public readonly DsBasicExprKeyword Not;
		public readonly DsBasicExprExpression Expr;

		public const string NodeName = "Not";

		/// <summary>
		/// Filled in by the Factory property on first read.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Used as the Serializer's Key and differs from the keys of the other two node classes
		/// here.
		/// </summary>
		private const long uniqueKey = 639276725183000004L;

		/// <summary>
		/// MemberValidation returns true or throws, so the ternary always keeps not. The
		/// constructor then chains to the unchecked overload with no location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal DsBasicExprNot(DsBasicExprKeyword not, DsBasicExprExpression expr)
			: this(MemberValidation(not, expr) ? not : null, expr, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(DsBasicExprKeyword not, DsBasicExprExpression expr)
		{
			// For example, with both arguments null, missing becomes "Not", because expr is only
			// tested once not is present.
			string missing =
				not == null ? "Not" :
				expr == null ? "Expr" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "DsBasicExprNot must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Stores both members without checks. The int argument is never read; it only picks this
		/// overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DsBasicExprNot(DsBasicExprKeyword not, DsBasicExprExpression expr, int __filler)
			: base(0)
		{
			Not = not;
			Expr = expr;
		}

		/// <summary>
		/// Validates first, then forwards the caller's LocationInfo.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal DsBasicExprNot(DsBasicExprKeyword not, DsBasicExprExpression expr, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(not, expr) ? not : null, expr)
		{
		}

		/// <summary>
		/// Passes isError false: a valid node with a position.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DsBasicExprNot(ref LocationInfo locationInfo, DsBasicExprKeyword not, DsBasicExprExpression expr)
			: base(ref locationInfo, false)
		{
			Not = not;
			Expr = expr;
		}

		/// <summary>
		/// Leaves Not and Expr null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DsBasicExprNot(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal DsBasicExprNot(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node at a position, with no members set. NodeFactory uses this overload and the
		/// text one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal DsBasicExprNot(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected DsBasicExprNot(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => DsBasicExprConstants.Not;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 2.
			switch (index)
			{
				case 0:
					return slot.Fill(Not);
				case 1:
					return slot.Fill(Expr);
				default:
					// Any index other than 0 or 1 throws.
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		/// <summary>
		/// Created on the first read and reused after that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<DsBasicExprNot, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public DsBasicExprNot Copy(DsBasicExprExpression expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The keyword token always comes from this node, so only the operand can change.
			// Passing expr as null keeps it as it is.
			var copy = DsBasicExprEmit.Instance.CreateNot(Not, expr ?? Expr);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, the keyword token also goes through the replacer context.
			return DsBasicExprEmit.Instance.CreateNot(ctx.Apply(Not), ctx.Apply(Expr));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<DsBasicExprNot, Builder>
		{
			protected override DsBasicExprNot CreateErrorNode(ref LocationInfo location)
			{
				return new DsBasicExprNot(ref location);
			}

			protected override DsBasicExprNot CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new DsBasicExprNot(text);
			}

			public override Builder CreateBuilder(DsBasicExprNot node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<DsBasicExprNot>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(DsBasicExprNot node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.Not);
				// The operand is written after the keyword, as CreateObject reads it.
				ctx.Write(node.Expr);
			}

			protected override DsBasicExprNot CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new DsBasicExprNot((DsBasicExprKeyword)ctx.Read(), (DsBasicExprExpression)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<DsBasicExprNot>
		{
			/// <summary>
			/// Only the operand is held, so the NOT keyword cannot be edited through this builder.
			/// </summary>
			private Member<DsBasicExprExpression> expr;

			public Builder(DsBasicExprNot origin = null) : base(origin)
			{
				if (origin != null)
				{
					// With an origin, the operand is copied in and the keyword stays on the
					// origin, to be reused by Copy.
					expr.Value = origin.Expr;
				}
			}

			public override int TypeId => DsBasicExprConstants.Not;

			public DsBasicExprExpression Expr
			{
				get => expr.Value;
				// Null is rejected, so the operand can never be cleared.
				set => expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this);
			}

			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : DsBasicExprExpression
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Returns a nested builder for the operand created by the given factory. The field
				// is passed by ref, so this builder's own member changes.
				return GetBuilder(factory, ref expr);
			}

			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DsBasicExprExpression
			{
				expr.SetBuilder(builder, this);
			}

			public MemberProxy<DsBasicExprExpression> GetExprSlot()
			{
				// The ref lambda lets the proxy work on this builder's field rather than on a copy
				// of the Member value.
				return CreateMemberProxy(this, builder => ref builder.expr);
			}

			protected override DsBasicExprNot BuildImpl()
			{
				if (Origin != null)
				{
					// For a builder made from a node, the result is a copy that keeps the origin's
					// keyword token.
					return Origin.Copy(expr.GetValue(), CopyTrackerToken);
				}
				try
				{
					// The Not helper is given only the operand and Comments, with no keyword
					// token.
					return DsBasicExprEmit.Instance.Not(expr.GetValue(), Comments);
				}
				catch (ArgumentNullException exception)
				{
					// A missing operand surfaces as ArgumentNullException and is rethrown as the
					// exception GetMissingMemberException builds from it.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
