// Added: the first commit uses this node class (the parser builds it; the emitter, delegate provider, matchers
// and converter take it) but does not hold it; written from its callers, in the form of the other node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// The Teradata RANK(sort expression list) function.
	/// </summary>
	public class TdRankFunction : SqlExpr, IT12DataAst
	{
		/// <summary>
		/// Holds the RANK keyword token. The four readonly children are set only by the two
		/// constructors that take members; the error-node constructors leave them null.
		/// </summary>
		public readonly SqlKeyword Rank;
		public readonly SqlPunctuator Lpar;
		/// <summary>
		/// The sort list inside the parentheses, read as SqlOrderDirection items separated by
		/// SqlComma tokens. As a single child it fills slot 2 itself and is written through its own
		/// Serialize and Read.
		/// </summary>
		public readonly Sequence<SqlOrderDirection, SqlComma> SortExpression;
		public readonly SqlPunctuator Rpar;
		/// <summary>
		/// The new modifier hides the base class's NodeName, so code reading
		/// TdRankFunction.NodeName gets this value.
		/// </summary>
		public new const string NodeName = "RankFunction";
		/// <summary>
		/// Every constructor reads this field. That read makes sure this class's static
		/// initialization, including its access to TdLanguageServices, has run before a node
		/// exists.
		/// </summary>
		private static readonly Nil InitToken = TdLanguageServices.InitToken;
		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Used only as the Serializer's Key.
		/// </summary>
		private const long uniqueKey = 639276735918149728L;

		/// <summary>
		/// MemberValidation runs before chaining and either returns true or throws. So the
		/// conditional always passes rank on, and its default branch is never taken. The trailing 0
		/// selects the constructor that stores the members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdRankFunction(SqlKeyword rank, SqlPunctuator lpar, Sequence<SqlOrderDirection, SqlComma> sortExpression, SqlPunctuator rpar) : this(MemberValidation(rank, lpar, sortExpression, rpar) ? rank : default, lpar, sortExpression, rpar, 0)
		{
		}

		/// <summary>
		/// Applies the same validation as the constructor above. It also records the source
		/// location through the base overload taking ref LocationInfo, with false as the isError
		/// flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdRankFunction(SqlKeyword rank, SqlPunctuator lpar, Sequence<SqlOrderDirection, SqlComma> sortExpression, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(rank, lpar, sortExpression, rpar) ? rank : default, lpar, sortExpression, rpar)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword rank, SqlPunctuator lpar, Sequence<SqlOrderDirection, SqlComma> sortExpression, SqlPunctuator rpar)
		{
			// Checks run in declaration order and report only the first null member. For example,
			// with both lpar and rpar null, the exception names Lpar.
			string missingMember =
				rank == null ? "Rank" :
				lpar == null ? "Lpar" :
				sortExpression == null ? "SortExpression" :
				rpar == null ? "Rpar" :
				null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "TdRankFunction must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Stores the members without validation. The serializer's CreateObject calls this
		/// directly, so deserialized nodes skip the null checks.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdRankFunction(SqlKeyword rank, SqlPunctuator lpar, Sequence<SqlOrderDirection, SqlComma> sortExpression, SqlPunctuator rpar, int __filler) : base(0)
		{
			_ = InitToken;
			Rank = rank;
			Lpar = lpar;
			SortExpression = sortExpression;
			Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		protected TdRankFunction(ref LocationInfo locationInfo, SqlKeyword rank, SqlPunctuator lpar, Sequence<SqlOrderDirection, SqlComma> sortExpression, SqlPunctuator rpar) : base(ref locationInfo, false)
		{
			_ = InitToken;
			Rank = rank;
			Lpar = lpar;
			SortExpression = sortExpression;
			Rpar = rpar;
		}

		/// <summary>
		/// Passes the caller's isError flag on unchanged; the ref-only constructor further down
		/// fixes it to true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdRankFunction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Builds an error node from raw text atoms. NodeFactory.CreateErrorNode(text) uses it, and
		/// no child field is set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdRankFunction(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Builds an error node at a source location with isError fixed to true. The children stay
		/// null; NodeFactory.CreateErrorNode(ref location) uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdRankFunction(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdRankFunction(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Reported as Primary because the call is closed by its own parenthesis.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Precedence Precedence => Precedence.Primary;

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.RankFunction;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Maps positions 0–3 to Rank, Lpar, SortExpression and Rpar in source order, and the
			// sequence fills the slot itself. Any other index throws, which matches SlotCount of
			// 4.
			return index switch
			{
				0 => slot.Fill(Rank),
				1 => slot.Fill(Lpar),
				2 => SortExpression.Fill(ref slot),
				3 => slot.Fill(Rpar),
				_ => throw new ArgumentException("Index out of bounds"),
			};
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		public static Factory<TdRankFunction, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Each null argument keeps this node's current child, so Copy cannot set a child to null.
		/// For example, Copy(rpar: p) keeps this Rank, Lpar and SortExpression and uses p. The
		/// result comes from TdEmit and is then linked to this node by TrackCopy, using the
		/// optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdRankFunction Copy(SqlKeyword rank = null, SqlPunctuator lpar = null, Sequence<SqlOrderDirection, SqlComma> sortExpression = null, SqlPunctuator rpar = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdRankFunction copy = TdEmit.Instance.CreateRankFunction(rank ?? Rank, lpar ?? Lpar, sortExpression ?? SortExpression, rpar ?? Rpar);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node through the emitter from the replacer's result for each child, in
			// slot order.
			return TdEmit.Instance.CreateRankFunction(ctx.Apply(Rank), ctx.Apply(Lpar), ctx.Apply(SortExpression), ctx.Apply(Rpar));
		}

		/// <summary>
		/// Gives the generic Factory its error nodes, which have null children, and builders seeded
		/// from an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdRankFunction, Builder>
		{
			protected override TdRankFunction CreateErrorNode(ref LocationInfo location)
			{
				return new TdRankFunction(ref location);
			}

			protected override TdRankFunction CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdRankFunction(text);
			}

			public override Builder CreateBuilder(TdRankFunction node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate. WriteChildren and CreateObject must keep
		/// the same order: Rank, Lpar, SortExpression, Rpar.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdRankFunction>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(TdRankFunction node, SerializerContext ctx)
			{
				ctx.Write(node.Rank);
				ctx.Write(node.Lpar);
				node.SortExpression.Serialize(ctx);
				ctx.Write(node.Rpar);
			}

			protected override TdRankFunction CreateObject(SerializerContext ctx)
			{
				// Reads the children back in the order WriteChildren wrote them and casts each
				// one. The filler constructor then stores them without null checks.
				return new TdRankFunction((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<SqlOrderDirection, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TdRankFunction>
		{
			/// <summary>
			/// Each single-node member holds either a value or a child builder. SortExpression is
			/// kept as a plain field with no builder.
			/// </summary>
			private BaseBuilder.Member<SqlKeyword> rankMember;
			private BaseBuilder.Member<SqlPunctuator> lparMember;
			private Sequence<SqlOrderDirection, SqlComma> sortExpressionMember;
			private BaseBuilder.Member<SqlPunctuator> rparMember;

			/// <summary>
			/// With an origin, the builder starts from its children so that unchanged members are
			/// kept. Without one, every member starts unset.
			/// </summary>
			public Builder(TdRankFunction origin = null) : base(origin)
			{
				if (origin != null)
				{
					rankMember.Value = origin.Rank;
					lparMember.Value = origin.Lpar;
					sortExpressionMember = origin.SortExpression;
					rparMember.Value = origin.Rpar;
				}
			}

			public override int TypeId => TdConstants.RankFunction;

			public SqlKeyword Rank
			{
				get => rankMember.Value;
				// Rejects null, as the Lpar and Rpar setters also do. The SortExpression setter
				// accepts any value.
				set => rankMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Rank value can't be null."), this);
			}

			public TBuilder GetRankBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlKeyword
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Passes rankMember by reference, so the builder made by the given factory is kept
				// in the member that BuildImpl later reads.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlKeyword, TNode, TBuilder>(factory, ref rankMember);
			}

			public void SetRankBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlKeyword
			{
				rankMember.SetBuilder(builder, this);
			}

			public SqlPunctuator Lpar
			{
				get => lparMember.Value;
				set => lparMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Lpar value can't be null."), this);
			}

			public TBuilder GetLparBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlPunctuator
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlPunctuator, TNode, TBuilder>(factory, ref lparMember);
			}

			public void SetLparBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlPunctuator
			{
				lparMember.SetBuilder(builder, this);
			}

			public Sequence<SqlOrderDirection, SqlComma> SortExpression
			{
				get => sortExpressionMember;
				set
				{
					sortExpressionMember = value;
					// Calls SetModified directly, whereas the other setters pass this to their
					// member's SetValue instead.
					SetModified();
				}
			}

			public SqlPunctuator Rpar
			{
				get => rparMember.Value;
				set => rparMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Rpar value can't be null."), this);
			}

			public TBuilder GetRparBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlPunctuator
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlPunctuator, TNode, TBuilder>(factory, ref rparMember);
			}

			public void SetRparBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlPunctuator
			{
				rparMember.SetBuilder(builder, this);
			}

			protected override TdRankFunction BuildImpl()
			{
				try
				{
					// With an origin, a member that is still null falls back to the origin's child
					// through Copy's null handling, and the copy tracker token is passed on.
					// Without an origin, the emitter gets the members as they stand.
					if (Origin != null)
						return Origin.Copy(rankMember.GetValue(), lparMember.GetValue(), sortExpressionMember, rparMember.GetValue(), CopyTrackerToken);
					return TdEmit.Instance.CreateRankFunction(rankMember.GetValue(), lparMember.GetValue(), sortExpressionMember, rparMember.GetValue());
				}
				catch (ArgumentNullException exception)
				{
					// An ArgumentNullException from either path is rethrown as the exception that
					// GetMissingMemberException builds from it.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
