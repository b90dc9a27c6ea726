// Added: the first commit uses this node class (BQEmit.CreateRoutineBodyExpr, BQConstants.RoutineBodyExpr, the delegate
// provider, the matchers, the parser and the converter take it) but does not hold it; written from its callers, in the form of the
// other generated node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.BQ.Sql.Ast
{
	/// <summary>
	/// A routine body that is a list of expressions (the body of a SQL function).
	/// </summary>
	public class BQRoutineBodyExpr : SqlRoutineBodyOptions, IBQAst
	{
		public readonly Sequence<SqlExpr> Expr;

		public const string NodeName = "RoutineBodyExpr";

		private static readonly Zenletia.Common.Nil InitToken = BQLanguageServices.InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276723798040002L;

		[ExcludeFromCodeCoverage]
		internal BQRoutineBodyExpr(Sequence<SqlExpr> expr)
			: this(MemberValidation(expr) ? expr : null, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Sequence<SqlExpr> expr)
		{
			string missing =
				expr == null ? "Expr" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "BQRoutineBodyExpr must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected BQRoutineBodyExpr(Sequence<SqlExpr> expr, int __filler)
			: base(0)
		{
			_ = InitToken;
			Expr = expr;
		}

		[ExcludeFromCodeCoverage]
		internal BQRoutineBodyExpr(Sequence<SqlExpr> expr, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(expr) ? expr : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected BQRoutineBodyExpr(ref LocationInfo locationInfo, Sequence<SqlExpr> expr)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Expr = expr;
		}

		[ExcludeFromCodeCoverage]
		protected BQRoutineBodyExpr(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal BQRoutineBodyExpr(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal BQRoutineBodyExpr(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected BQRoutineBodyExpr(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => BQConstants.RoutineBodyExpr;

		/// <summary>
		/// The node belongs to this dialect although its base class is an ANSI node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => BQLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 1.
			switch (index)
			{
				case 0:
					return Expr.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
		public static Factory<BQRoutineBodyExpr, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public BQRoutineBodyExpr Copy(Sequence<SqlExpr> expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = BQEmit.Instance.CreateRoutineBodyExpr(expr ?? Expr);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return BQEmit.Instance.CreateRoutineBodyExpr(ctx.Apply(Expr));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<BQRoutineBodyExpr, Builder>
		{
			protected override BQRoutineBodyExpr CreateErrorNode(ref LocationInfo location)
			{
				return new BQRoutineBodyExpr(ref location);
			}

			protected override BQRoutineBodyExpr CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new BQRoutineBodyExpr(text);
			}

			public override Builder CreateBuilder(BQRoutineBodyExpr node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<BQRoutineBodyExpr>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(BQRoutineBodyExpr node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				node.Expr.Serialize(ctx);
			}

			protected override BQRoutineBodyExpr CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new BQRoutineBodyExpr(Sequence<SqlExpr>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<BQRoutineBodyExpr>
		{
			private Sequence<SqlExpr> expr;

			public Builder(BQRoutineBodyExpr origin = null) : base(origin)
			{
				if (origin != null)
				{
					expr = origin.Expr;
				}
			}

			public override int TypeId => BQConstants.RoutineBodyExpr;

			public Sequence<SqlExpr> Expr
			{
				get => expr;
				set
				{
					expr = value;
					SetModified();
				}
			}

			protected override BQRoutineBodyExpr BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(expr, CopyTrackerToken);
				}
				try
				{
					return BQEmit.Instance.RoutineBodyExpr(expr);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
