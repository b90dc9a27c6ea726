// Added: the first commit uses this node class (Db2Emit.CreateIsValidatedPredicate, Db2Constants.IsValidatedPredicate, the delegate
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
	/// expr IS [NOT] VALIDATED [ACCORDING TO XMLSCHEMA ...]: the VALIDATED predicate.
	/// </summary>
	public class Db2IsValidatedPredicate : SqlExpr, IDb2Ast
	{
		/// <summary>
		/// Expr, Is and VALIDATED are required and checked by MemberValidation. Not and
		/// AccordingClause are Options, so their absence is a valid state, not a null member.
		/// </summary>
		public readonly SqlExpr Expr;
		public readonly SqlKeyword Is;
		public readonly Option<SqlKeyword> Not;
		public readonly Db2Keyword VALIDATED;
		public readonly Option<Db2AccordingToClause> AccordingClause;

		public const string NodeName = "IsValidatedPredicate";

		/// <summary>
		/// This is read from Db2LanguageServices.InitToken when the class's static fields
		/// initialize. The constructors that set members also read it through a discard.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken = Db2LanguageServices.InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276723799143029L;

		/// <summary>
		/// Only Expr, Is and VALIDATED are validated. Not and AccordingClause pass through whether
		/// or not they hold a value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2IsValidatedPredicate(SqlExpr expr, SqlKeyword @is, Option<SqlKeyword> not, Db2Keyword vALIDATED, Option<Db2AccordingToClause> accordingClause)
			: this(MemberValidation(expr, @is, vALIDATED) ? expr : null, @is, not, vALIDATED, accordingClause, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlExpr expr, SqlKeyword @is, Db2Keyword vALIDATED)
		{
			// For example, with Expr set but Is and VALIDATED both null, the exception names "Is".
			string missing =
				expr == null ? "Expr" :
				@is == null ? "Is" :
				vALIDATED == null ? "VALIDATED" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "Db2IsValidatedPredicate must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Serializer reads come through this overload. It assigns all five fields with no
		/// validation, and the int only tells it apart from the validating overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2IsValidatedPredicate(SqlExpr expr, SqlKeyword @is, Option<SqlKeyword> not, Db2Keyword vALIDATED, Option<Db2AccordingToClause> accordingClause, int __filler)
			: base(0)
		{
			_ = InitToken;
			Expr = expr;
			Is = @is;
			Not = not;
			VALIDATED = vALIDATED;
			AccordingClause = accordingClause;
		}

		/// <summary>
		/// This is the validating path for callers that have a source position. It runs the same
		/// three checks, then forwards to the location-aware constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2IsValidatedPredicate(SqlExpr expr, SqlKeyword @is, Option<SqlKeyword> not, Db2Keyword vALIDATED, Option<Db2AccordingToClause> accordingClause, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(expr, @is, vALIDATED) ? expr : null, @is, not, vALIDATED, accordingClause)
		{
		}

		/// <summary>
		/// isError is passed as false, so a node built with its members is never an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2IsValidatedPredicate(ref LocationInfo locationInfo, SqlExpr expr, SqlKeyword @is, Option<SqlKeyword> not, Db2Keyword vALIDATED, Option<Db2AccordingToClause> accordingClause)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Expr = expr;
			Is = @is;
			Not = not;
			VALIDATED = vALIDATED;
			AccordingClause = accordingClause;
		}

		[ExcludeFromCodeCoverage]
		protected Db2IsValidatedPredicate(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// This builds an error node from raw text, used by NodeFactory.CreateErrorNode(Sequence).
		/// No member field is assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2IsValidatedPredicate(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// NodeFactory.CreateErrorNode(ref LocationInfo) uses this overload, with isError forced to
		/// true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2IsValidatedPredicate(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2IsValidatedPredicate(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.IsValidatedPredicate;

		/// <summary>
		/// The node belongs to this dialect although its base class is an ANSI node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => Db2LanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 5.
			switch (index)
			{
				case 0:
					return slot.Fill(Expr);
				case 1:
					return slot.Fill(Is);
				case 2:
					// The optional slots are filled through Option.Fill, so an absent NOT or
					// ACCORDING TO clause reaches the slot as absent.
					return Not.Fill(ref slot);
				case 3:
					return slot.Fill(VALIDATED);
				case 4:
					return AccordingClause.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		[ExcludeFromCodeCoverage]
		public static Factory<Db2IsValidatedPredicate, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2IsValidatedPredicate Copy(SqlExpr expr = null, bool? not = null, Option<Db2AccordingToClause>? accordingClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null not keeps the current Not, true makes a fresh NOT keyword through SqlEmit,
			// and false gives an empty Option. For example, Copy(not: false) on "x IS NOT
			// VALIDATED" yields "x IS VALIDATED". For accordingClause, null keeps the clause while
			// an empty non-null Option clears it.
			var copy = Db2Emit.Instance.CreateIsValidatedPredicate(expr ?? Expr, Is, not.HasValue ? not.Value ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Not) : Option<SqlKeyword>.Empty : Not, VALIDATED, accordingClause.HasValue ? accordingClause.Value : AccordingClause);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every member goes through the replacer, including Is and VALIDATED, which Copy never
			// changes.
			return Db2Emit.Instance.CreateIsValidatedPredicate(ctx.Apply(Expr), ctx.Apply(Is), ctx.Apply(Not), ctx.Apply(VALIDATED), ctx.Apply(AccordingClause));
		}

		/// <summary>
		/// This gives the predicate the same precedence level as relational comparisons and type
		/// tests.
		/// </summary>
		protected override Precedence Precedence => Precedence.RelationalAndTypeTesting;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2IsValidatedPredicate, Builder>
		{
			protected override Db2IsValidatedPredicate CreateErrorNode(ref LocationInfo location)
			{
				return new Db2IsValidatedPredicate(ref location);
			}

			protected override Db2IsValidatedPredicate CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2IsValidatedPredicate(text);
			}

			public override Builder CreateBuilder(Db2IsValidatedPredicate node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2IsValidatedPredicate>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(Db2IsValidatedPredicate node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.Expr);
				ctx.Write(node.Is);
				node.Not.Serialize(ctx);
				ctx.Write(node.VALIDATED);
				node.AccordingClause.Serialize(ctx);
			}

			protected override Db2IsValidatedPredicate CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new Db2IsValidatedPredicate((SqlExpr)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), (Db2Keyword)ctx.Read(), Option<Db2AccordingToClause>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2IsValidatedPredicate>
		{
			private Member<SqlExpr> expr;
			/// <summary>
			/// Here null means "not set". When the builder is made from an origin, this field is
			/// always true or false.
			/// </summary>
			private bool? not;
			private Member<Db2AccordingToClause> accordingClause;

			public Builder(Db2IsValidatedPredicate origin = null) : base(origin)
			{
				if (origin != null)
				{
					expr.Value = origin.Expr;
					// This records only whether NOT was present. A rebuild with true therefore
					// gets a new NOT keyword from Copy rather than the origin's token.
					not = origin.Not.HasValue;
					// An absent clause leaves the member unset, so GetValue hands back no clause
					// unless one is set later.
					if (origin.AccordingClause.HasValue)
					{
						accordingClause.Value = origin.AccordingClause.Value;
					}
				}
			}

			public override int TypeId => Db2Constants.IsValidatedPredicate;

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

			public bool? Not
			{
				get => not;
				set
				{
					not = value;
					SetModified();
				}
			}

			public Db2AccordingToClause AccordingClause
			{
				get => accordingClause.Value;
				// Unlike Expr, null is accepted here, and it leaves the builder with no clause.
				set => accordingClause.SetValue(value, this);
			}

			public TBuilder GetAccordingClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Db2AccordingToClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref accordingClause);
			}

			public void SetAccordingClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2AccordingToClause
			{
				accordingClause.SetBuilder(builder, this);
			}

			public MemberProxy<Db2AccordingToClause> GetAccordingClauseSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.accordingClause);
			}

			protected override Db2IsValidatedPredicate BuildImpl()
			{
				if (Origin != null)
				{
					// The clause is always wrapped in a non-null Option, so the builder's clause
					// value replaces the origin's instead of being kept by Copy's null rule.
					return Origin.Copy(expr.GetValue(), not, Option.New(accordingClause.GetValue()), CopyTrackerToken);
				}
				try
				{
					// Without an origin, the emitter gets Expr, the not flag as it is, and the
					// clause. A missing Expr surfaces from the emitter as ArgumentNullException
					// and is rethrown as a missing-member error.
					return Db2Emit.Instance.IsValidatedPredicate(expr.GetValue(), not, accordingClause.GetValue(), Comments);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
