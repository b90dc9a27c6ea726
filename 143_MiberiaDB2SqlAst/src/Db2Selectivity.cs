// Added: the first commit uses this node class (Db2Emit.CreateSelectivity, Db2Constants.Selectivity, the delegate
// provider, the matchers and the parser take it) but does not hold it; written from its callers, in the form of the
// other generated node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// predicate SELECTIVITY literal: a predicate with the selectivity the optimizer is to assume.
	/// </summary>
	public class Db2Selectivity : SqlExpr, IDb2Ast
	{
		/// <summary>
		/// The predicate the selectivity applies to.
		/// </summary>
		public readonly SqlExpr Expr;
		/// <summary>
		/// The fixed SELECTIVITY keyword token. The builder has no member for it, and Copy always
		/// reuses the existing one.
		/// </summary>
		public readonly Db2Keyword SELECTIVITY;
		/// <summary>
		/// The literal that gives the selectivity value.
		/// </summary>
		public readonly SqlLiteralExpr LiteralExpr;

		public const string NodeName = "Selectivity";

		/// <summary>
		/// Static field whose initializer reads Db2LanguageServices.InitToken. Every member-setting
		/// constructor reads it, so that initializer has run first.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken = Db2LanguageServices.InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the Key of the nested Serializer.
		/// </summary>
		private const long uniqueKey = 639276723799143028L;

		/// <summary>
		/// The checks run in the argument list before base(0). MemberValidation throws on null
		/// instead of returning false, so expr always passes through the conditional.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2Selectivity(SqlExpr expr, Db2Keyword sELECTIVITY, SqlLiteralExpr literalExpr)
			: this(MemberValidation(expr, sELECTIVITY, literalExpr) ? expr : null, sELECTIVITY, literalExpr, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlExpr expr, Db2Keyword sELECTIVITY, SqlLiteralExpr literalExpr)
		{
			// Example: (expr, null, null) names "SELECTIVITY", not "LiteralExpr", because the
			// first null wins.
			string missing =
				expr == null ? "Expr" :
				sELECTIVITY == null ? "SELECTIVITY" :
				literalExpr == null ? "LiteralExpr" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "Db2Selectivity must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Unchecked constructor that stores all three members as given; the serializer reaches it
		/// directly. The filler int only separates its signature from the checked constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2Selectivity(SqlExpr expr, Db2Keyword sELECTIVITY, SqlLiteralExpr literalExpr, int __filler)
			: base(0)
		{
			_ = InitToken;
			Expr = expr;
			SELECTIVITY = sELECTIVITY;
			LiteralExpr = literalExpr;
		}

		/// <summary>
		/// The same three-member check as above, then a source location is passed to the base with
		/// isError false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2Selectivity(SqlExpr expr, Db2Keyword sELECTIVITY, SqlLiteralExpr literalExpr, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(expr, sELECTIVITY, literalExpr) ? expr : null, sELECTIVITY, literalExpr)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2Selectivity(ref LocationInfo locationInfo, SqlExpr expr, Db2Keyword sELECTIVITY, SqlLiteralExpr literalExpr)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Expr = expr;
			SELECTIVITY = sELECTIVITY;
			LiteralExpr = literalExpr;
		}

		[ExcludeFromCodeCoverage]
		protected Db2Selectivity(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node built from raw atoms, with all three members left null; NodeFactory uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2Selectivity(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node at a location, with isError true; the members stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2Selectivity(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2Selectivity(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.Selectivity;

		/// <summary>
		/// The node belongs to this dialect although its base class is an ANSI node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => Db2LanguageServices.Instance;

		/// <summary>
		/// Example: index 1 yields the SELECTIVITY keyword, and index 3 or any negative index
		/// throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 3.
			switch (index)
			{
				case 0:
					return slot.Fill(Expr);
				case 1:
					return slot.Fill(SELECTIVITY);
				case 2:
					return slot.Fill(LiteralExpr);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		/// <summary>
		/// Built on the first read and cached in the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<Db2Selectivity, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2Selectivity Copy(SqlExpr expr = null, SqlLiteralExpr literalExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Only expr and literalExpr can change. Example: Copy(literalExpr: x) keeps Expr and
			// SELECTIVITY, so a null argument can never clear a member.
			var copy = Db2Emit.Instance.CreateSelectivity(expr ?? Expr, SELECTIVITY, literalExpr ?? LiteralExpr);
			// Ties the copy to the tracker token source; BuildImpl passes its own
			// CopyTrackerToken.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, the keyword also passes through the replacer context, so a replacer can
			// swap it.
			return Db2Emit.Instance.CreateSelectivity(ctx.Apply(Expr), ctx.Apply(SELECTIVITY), ctx.Apply(LiteralExpr));
		}

		/// <summary>
		/// Places the node at the precedence level of relational and type-testing operators.
		/// </summary>
		protected override Precedence Precedence => Precedence.RelationalAndTypeTesting;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2Selectivity, Builder>
		{
			protected override Db2Selectivity CreateErrorNode(ref LocationInfo location)
			{
				return new Db2Selectivity(ref location);
			}

			protected override Db2Selectivity CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2Selectivity(text);
			}

			public override Builder CreateBuilder(Db2Selectivity node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2Selectivity>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Writes three children in slot order: Expr, SELECTIVITY, LiteralExpr.
			/// </summary>
			protected override void WriteChildren(Db2Selectivity node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.Expr);
				ctx.Write(node.SELECTIVITY);
				ctx.Write(node.LiteralExpr);
			}

			protected override Db2Selectivity CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new Db2Selectivity((SqlExpr)ctx.Read(), (Db2Keyword)ctx.Read(), (SqlLiteralExpr)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2Selectivity>
		{
			private Member<SqlExpr> expr;
			private Member<SqlLiteralExpr> literalExpr;

			/// <summary>
			/// Copies only Expr and LiteralExpr from the origin. The keyword comes back later
			/// because BuildImpl goes through Origin.Copy.
			/// </summary>
			public Builder(Db2Selectivity origin = null) : base(origin)
			{
				if (origin != null)
				{
					expr.Value = origin.Expr;
					literalExpr.Value = origin.LiteralExpr;
				}
			}

			public override int TypeId => Db2Constants.Selectivity;

			public SqlExpr Expr
			{
				get => expr.Value;
				// Null is refused at assignment; a member that is left unset is reported only when
				// the node is built.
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
				// The proxy holds a reference to the builder's field, so writes through it change
				// this builder.
				return CreateMemberProxy(this, builder => ref builder.expr);
			}

			public SqlLiteralExpr LiteralExpr
			{
				get => literalExpr.Value;
				set => literalExpr.SetValue(value ?? throw new ArgumentNullException("value", "LiteralExpr value can't be null."), this);
			}

			public TBuilder GetLiteralExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlLiteralExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref literalExpr);
			}

			public void SetLiteralExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr
			{
				literalExpr.SetBuilder(builder, this);
			}

			public MemberProxy<SqlLiteralExpr> GetLiteralExprSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.literalExpr);
			}

			protected override Db2Selectivity BuildImpl()
			{
				// With an origin, members that are still null keep the origin's values through
				// Copy. The origin's keyword token is reused as well.
				if (Origin != null)
				{
					return Origin.Copy(expr.GetValue(), literalExpr.GetValue(), CopyTrackerToken);
				}
				try
				{
					// Without an origin, the emitter receives the two members and the builder's
					// Comments; the keyword is not taken from the builder. An
					// ArgumentNullException thrown here for a missing member is converted below.
					return Db2Emit.Instance.Selectivity(expr.GetValue(), literalExpr.GetValue(), Comments);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
