// Added: the first commit uses this node class (HvEmit.CreateRoutineBodyExpr, HvConstants.RoutineBodyExpr, the delegate
// provider, the matchers and the parser take it) but does not hold it; written from its callers, in the form of the
// other generated node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{
	/// <summary>
	/// A routine body that is a single expression.
	/// </summary>
	public class HvRoutineBodyExpr : SqlRoutineBodyOptions, IHvAst
	{
		public readonly SqlExpr Expr;

		public const string NodeName = "RoutineBodyExpr";

		private static readonly Zenletia.Common.Nil InitToken = HvLanguageServices.InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276723799000027L;

		[ExcludeFromCodeCoverage]
		internal HvRoutineBodyExpr(SqlExpr expr)
			: this(MemberValidation(expr) ? expr : null, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlExpr expr)
		{
			string missing =
				expr == null ? "Expr" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "HvRoutineBodyExpr must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected HvRoutineBodyExpr(SqlExpr expr, int __filler)
			: base(0)
		{
			_ = InitToken;
			Expr = expr;
		}

		[ExcludeFromCodeCoverage]
		internal HvRoutineBodyExpr(SqlExpr expr, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(expr) ? expr : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvRoutineBodyExpr(ref LocationInfo locationInfo, SqlExpr expr)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Expr = expr;
		}

		[ExcludeFromCodeCoverage]
		protected HvRoutineBodyExpr(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal HvRoutineBodyExpr(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal HvRoutineBodyExpr(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvRoutineBodyExpr(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => HvConstants.RoutineBodyExpr;

		/// <summary>
		/// The node belongs to this dialect although its base class is an ANSI node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => HvLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 1.
			switch (index)
			{
				case 0:
					return slot.Fill(Expr);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
		public static Factory<HvRoutineBodyExpr, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public HvRoutineBodyExpr Copy(SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = HvEmit.Instance.CreateRoutineBodyExpr(expr ?? Expr);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return HvEmit.Instance.CreateRoutineBodyExpr(ctx.Apply(Expr));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<HvRoutineBodyExpr, Builder>
		{
			protected override HvRoutineBodyExpr CreateErrorNode(ref LocationInfo location)
			{
				return new HvRoutineBodyExpr(ref location);
			}

			protected override HvRoutineBodyExpr CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new HvRoutineBodyExpr(text);
			}

			public override Builder CreateBuilder(HvRoutineBodyExpr node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<HvRoutineBodyExpr>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(HvRoutineBodyExpr node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.Expr);
			}

			protected override HvRoutineBodyExpr CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new HvRoutineBodyExpr((SqlExpr)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<HvRoutineBodyExpr>
		{
			private Member<SqlExpr> expr;

			public Builder(HvRoutineBodyExpr origin = null) : base(origin)
			{
				if (origin != null)
				{
					expr.Value = origin.Expr;
				}
			}

			public override int TypeId => HvConstants.RoutineBodyExpr;

			public SqlExpr Expr
			{
				get => expr.Value;
				set => expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this);
			}

			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref expr);
			}

			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				expr.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExpr> GetExprSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.expr);
			}

			protected override HvRoutineBodyExpr BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(expr.GetValue(), CopyTrackerToken);
				}
				try
				{
					return HvEmit.Instance.RoutineBodyExpr(expr.GetValue());
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
