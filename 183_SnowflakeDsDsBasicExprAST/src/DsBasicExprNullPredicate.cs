// Added: the first commit uses this node class (DsBasicExprEmit.CreateNullPredicate, DsBasicExprConstants.NullPredicate, the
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
	/// expr IS [NOT] NULL.
	/// </summary>
	public class DsBasicExprNullPredicate : DsBasicExprExpression
	{
		/// <summary>
		/// The children appear in source order for expr IS [NOT] NULL, and the slots, the
		/// serializer and Replace use that same order.
		/// </summary>
		public readonly DsBasicExprExpression Expr;
		public readonly DsBasicExprKeyword Is;
		/// <summary>
		/// This is the only optional member: it is present for IS NOT NULL and empty for IS NULL.
		/// </summary>
		public readonly Option<DsBasicExprKeyword> Not;
		public readonly DsBasicExprKeyword Null;

		public const string NodeName = "NullPredicate";

		private static NodeFactory factory;
		/// <summary>
		/// Serves as the Serializer's Key, distinct from the other two node classes here.
		/// </summary>
		private const long uniqueKey = 639276725183000005L;

		/// <summary>
		/// Only expr, is and null are validated; not passes through unchecked, because an absent
		/// NOT is a valid value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal DsBasicExprNullPredicate(DsBasicExprExpression expr, DsBasicExprKeyword @is, Option<DsBasicExprKeyword> not, DsBasicExprKeyword @null)
			: this(MemberValidation(expr, @is, @null) ? expr : null, @is, not, @null, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(DsBasicExprExpression expr, DsBasicExprKeyword @is, DsBasicExprKeyword @null)
		{
			// For example, if expr is set and is is null, missing becomes "Is" and null is not
			// tested.
			string missing =
				expr == null ? "Expr" :
				@is == null ? "Is" :
				@null == null ? "Null" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "DsBasicExprNullPredicate must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Stores all four members without checks. The int argument is never read; it only picks
		/// this overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DsBasicExprNullPredicate(DsBasicExprExpression expr, DsBasicExprKeyword @is, Option<DsBasicExprKeyword> not, DsBasicExprKeyword @null, int __filler)
			: base(0)
		{
			Expr = expr;
			Is = @is;
			Not = not;
			Null = @null;
		}

		/// <summary>
		/// Validates the three required members, then forwards the caller's LocationInfo.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal DsBasicExprNullPredicate(DsBasicExprExpression expr, DsBasicExprKeyword @is, Option<DsBasicExprKeyword> not, DsBasicExprKeyword @null, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(expr, @is, @null) ? expr : null, @is, not, @null)
		{
		}

		/// <summary>
		/// Passes isError false: a valid node with a position.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DsBasicExprNullPredicate(ref LocationInfo locationInfo, DsBasicExprExpression expr, DsBasicExprKeyword @is, Option<DsBasicExprKeyword> not, DsBasicExprKeyword @null)
			: base(ref locationInfo, false)
		{
			Expr = expr;
			Is = @is;
			Not = not;
			Null = @null;
		}

		/// <summary>
		/// No members are assigned on this path.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DsBasicExprNullPredicate(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal DsBasicExprNullPredicate(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node at a position, with no members set. NodeFactory uses this overload and the
		/// text one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal DsBasicExprNullPredicate(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected DsBasicExprNullPredicate(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => DsBasicExprConstants.NullPredicate;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 4.
			switch (index)
			{
				case 0:
					return slot.Fill(Expr);
				case 1:
					return slot.Fill(Is);
				case 2:
					// The Option fills the slot itself, for both its empty and its present case.
					return Not.Fill(ref slot);
				case 3:
					return slot.Fill(Null);
				default:
					// Any index other than 0 to 3 throws.
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		/// <summary>
		/// Created on the first read and then reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<DsBasicExprNullPredicate, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public DsBasicExprNullPredicate Copy(DsBasicExprExpression expr = null, bool? not = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Tracing not: null keeps this node's own Not option, true builds a new NOT keyword
			// token, and false gives Option.Empty. So Copy(not: false) on x IS NOT NULL yields x
			// IS NULL.
			var copy = DsBasicExprEmit.Instance.CreateNullPredicate(expr ?? Expr, Is, not.HasValue ? not.Value ? (Option<DsBasicExprKeyword>)DsBasicExprEmit.Instance.Keyword(Snowflake.Ds.DsBasicExpr.AST.Keyword.Not) : Option<DsBasicExprKeyword>.Empty : Not, Null);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every member goes through the replacer context, including the Is and Null tokens and
			// the optional Not.
			return DsBasicExprEmit.Instance.CreateNullPredicate(ctx.Apply(Expr), ctx.Apply(Is), ctx.Apply(Not), ctx.Apply(Null));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<DsBasicExprNullPredicate, Builder>
		{
			protected override DsBasicExprNullPredicate CreateErrorNode(ref LocationInfo location)
			{
				return new DsBasicExprNullPredicate(ref location);
			}

			protected override DsBasicExprNullPredicate CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new DsBasicExprNullPredicate(text);
			}

			public override Builder CreateBuilder(DsBasicExprNullPredicate node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<DsBasicExprNullPredicate>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(DsBasicExprNullPredicate node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.Expr);
				ctx.Write(node.Is);
				// The Option serializes itself and is read back by Option.Read in CreateObject, in
				// the same position.
				node.Not.Serialize(ctx);
				ctx.Write(node.Null);
			}

			protected override DsBasicExprNullPredicate CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new DsBasicExprNullPredicate((DsBasicExprExpression)ctx.Read(), (DsBasicExprKeyword)ctx.Read(), Option<DsBasicExprKeyword>.Read(ctx), (DsBasicExprKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<DsBasicExprNullPredicate>
		{
			/// <summary>
			/// Is and Null are not held, so those tokens always come from the origin or from the
			/// NullPredicate helper.
			/// </summary>
			private Member<DsBasicExprExpression> expr;
			/// <summary>
			/// Three states: null means "keep the origin's NOT unchanged", true asks for NOT, and
			/// false removes it.
			/// </summary>
			private bool? not;

			public Builder(DsBasicExprNullPredicate origin = null) : base(origin)
			{
				if (origin != null)
				{
					expr.Value = origin.Expr;
					// With an origin, not becomes true or false here and is never left null.
					not = origin.Not.HasValue;
				}
			}

			public override int TypeId => DsBasicExprConstants.NullPredicate;

			public DsBasicExprExpression Expr
			{
				get => expr.Value;
				// Null is rejected, so the operand cannot be cleared.
				set => expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this);
			}

			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : DsBasicExprExpression
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Returns a nested builder for the operand created by the given factory, updating
				// this builder's own field through the ref.
				return GetBuilder(factory, ref expr);
			}

			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DsBasicExprExpression
			{
				expr.SetBuilder(builder, this);
			}

			public MemberProxy<DsBasicExprExpression> GetExprSlot()
			{
				// The ref lambda gives the proxy this builder's field rather than a copy of the
				// Member value.
				return CreateMemberProxy(this, builder => ref builder.expr);
			}

			public bool? Not
			{
				get => not;
				set
				{
					// Null is accepted here and means "unchanged" only when the builder has an
					// origin.
					not = value;
					SetModified();
				}
			}

			protected override DsBasicExprNullPredicate BuildImpl()
			{
				if (Origin != null)
				{
					// The constructor always sets not, so a build from an origin passes true or
					// false. With true, Copy makes a new NOT keyword instead of reusing the
					// origin's token.
					return Origin.Copy(expr.GetValue(), not, CopyTrackerToken);
				}
				try
				{
					// Without an origin, the nullable flag is passed on as it stands, together
					// with the operand and Comments.
					return DsBasicExprEmit.Instance.NullPredicate(expr.GetValue(), not, Comments);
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
