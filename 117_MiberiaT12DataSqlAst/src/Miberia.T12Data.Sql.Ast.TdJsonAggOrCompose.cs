/*
 * A SQL expression node for a call written as an alias keyword, a left parenthesis, a
 * comma-separated list of parameters, a right parenthesis and an optional returns clause. The
 * internal constructors null-check the four required members before chaining to protected
 * constructors that only store them. The serializer writes the children in slot order and reads
 * them back in that order into the unchecked constructor. The Builder collects edits: it produces
 * a node through Copy when it wraps an existing node, and through TdEmit when it does not. Error
 * nodes come from the nested factory.
 */
#nullable enable

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
	[Category("Functions & Expressions", true)]
	public class TdJsonAggOrCompose
		: SqlExpr
		, IT12DataAst
		, IDynamicGrammarElement
	{
		/// <summary>
		/// The grammar element is the alias text upper-cased with invariant culture, so lower-case
		/// and upper-case spellings of the keyword give the same element.
		/// </summary>
		public string GetGrammarElement(IElementsContext elementsContext)
		{
			return Alias.Text.ToUpperInvariant();
		}

		public const string NodeName = "JsonAggOrCompose";

		/// <summary>
		/// GetSlot, the serializer and Replace all visit these five members in this order;
		/// ReturnsClause is the only optional one and is never null-checked.
		/// </summary>
		public readonly TdJsonAggOrComposeAlias Alias;
		public readonly SqlPunctuator Lpar;
		public readonly Sequence<TdParamFormatAsName, SqlComma> ParamList;
		public readonly SqlPunctuator Rpar;
		public readonly Option<SqlReturnsClause> ReturnsClause;

		protected override Precedence Precedence => Precedence.Primary;

		/// <summary>
		/// MemberValidation either throws or returns true, so the conditional always passes alias
		/// through; the trailing 0 selects the storing constructor that has no location info.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdJsonAggOrCompose(TdJsonAggOrComposeAlias alias, SqlPunctuator lpar, Sequence<TdParamFormatAsName, SqlComma> paramList, SqlPunctuator rpar, Option<SqlReturnsClause> returnsClause)
			: this(MemberValidation(alias, lpar, paramList, rpar) ? alias : null!, lpar, paramList, rpar, returnsClause, 0)
		{ }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdJsonAggOrComposeAlias alias, SqlPunctuator lpar, Sequence<TdParamFormatAsName, SqlComma> paramList, SqlPunctuator rpar)
		{
			// The first null member, checked in the order Alias, Lpar, ParamList, Rpar, is named
			// in the exception; for example, a null Lpar and a null Rpar together report only
			// Lpar.
			string memberWithProblem = null!;
			if (alias is null) memberWithProblem = nameof(Alias);
			else if (lpar is null) memberWithProblem = nameof(Lpar);
			else if (paramList is null) memberWithProblem = nameof(ParamList);
			else if (rpar is null) memberWithProblem = nameof(Rpar);
			if (memberWithProblem is not null) throw new ArgumentNullException(memberWithProblem, $"{nameof(TdJsonAggOrCompose)} must not contain null members.");
			return true;
		}

		/// <summary>
		/// The __filler argument only gives this overload a distinct signature. It does no
		/// validation, which is why the serializer can call it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdJsonAggOrCompose(TdJsonAggOrComposeAlias alias, SqlPunctuator lpar, Sequence<TdParamFormatAsName, SqlComma> paramList, SqlPunctuator rpar, Option<SqlReturnsClause> returnsClause, int __filler)
			: base(0)
		{
			// Reading the static field triggers this class's static initializer, which fetches
			// TdLanguageServices.InitToken before any member is set.
			_ = InitToken;
			this.Alias = alias;
			this.Lpar = lpar;
			this.ParamList = paramList;
			this.Rpar = rpar;
			this.ReturnsClause = returnsClause;
		}

		[ExcludeFromCodeCoverage]
		internal TdJsonAggOrCompose(TdJsonAggOrComposeAlias alias, SqlPunctuator lpar, Sequence<TdParamFormatAsName, SqlComma> paramList, SqlPunctuator rpar, Option<SqlReturnsClause> returnsClause, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(alias, lpar, paramList, rpar) ? alias : null!, lpar, paramList, rpar, returnsClause)
		{ }

		[ExcludeFromCodeCoverage]
		protected TdJsonAggOrCompose(ref LocationInfo locationInfo, TdJsonAggOrComposeAlias alias, SqlPunctuator lpar, Sequence<TdParamFormatAsName, SqlComma> paramList, SqlPunctuator rpar, Option<SqlReturnsClause> returnsClause)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Alias = alias;
			this.Lpar = lpar;
			this.ParamList = paramList;
			this.Rpar = rpar;
			this.ReturnsClause = returnsClause;
		}

		/// <summary>
		/// This and the following constructors build error or raw-text nodes. Alias, Lpar,
		/// ParamList, Rpar and ReturnsClause keep their default values in all of them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdJsonAggOrCompose(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdJsonAggOrCompose(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdJsonAggOrCompose(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdJsonAggOrCompose(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.JsonAggOrCompose;

		/// <summary>
		/// Slot 2 and slot 4 let the sequence and the option fill the slot themselves. Any index
		/// outside 0 to 4 throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) => index switch
		{
			0 => slot.Fill(this.Alias),
			1 => slot.Fill(this.Lpar),
			2 => this.ParamList.Fill(ref slot),
			3 => slot.Fill(this.Rpar),
			4 => this.ReturnsClause.Fill(ref slot),
			_ => throw new System.ArgumentException("Index out of bounds"),
		};

		/// <summary>
		/// This count must match the cases in GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		static NodeFactory? factory;

		[ExcludeFromCodeCoverage, SuppressMessage("Style", "IDE0060")]
		class NodeFactory : Factory<TdJsonAggOrCompose, Builder>
		{
			protected override TdJsonAggOrCompose CreateErrorNode(ref LocationInfo location) => new TdJsonAggOrCompose(ref location);
			protected override TdJsonAggOrCompose CreateErrorNode(Sequence<PlainAtom> text) => new TdJsonAggOrCompose(text);
			public override Builder CreateBuilder(TdJsonAggOrCompose node) => new Builder(node);
		}
		[ExcludeFromCodeCoverage]
		public static Factory<TdJsonAggOrCompose, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdJsonAggOrCompose>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// The write order must match the read order in CreateObject, or deserialized children
			/// land in the wrong members.
			/// </summary>
			protected override void WriteChildren(TdJsonAggOrCompose node, SerializerContext ctx)
			{
				ctx.Write(node.Alias);
				ctx.Write(node.Lpar);
				node.ParamList.Serialize(ctx);
				ctx.Write(node.Rpar);
				node.ReturnsClause.Serialize(ctx);
			}
			/// <summary>
			/// Uses the filler constructor, so a deserialized node skips the null checks.
			/// </summary>
			protected override TdJsonAggOrCompose CreateObject(SerializerContext ctx) => new TdJsonAggOrCompose((TdJsonAggOrComposeAlias)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<TdParamFormatAsName, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), Option<SqlReturnsClause>.Read(ctx), 0);
		}
		const long uniqueKey = 639276723623625012L;

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdJsonAggOrCompose>
		{
			/// <summary>
			/// The builder keeps no parentheses. BuildImpl takes them from the origin through Copy,
			/// or leaves them to TdEmit when there is no origin.
			/// </summary>
			private TdJsonAggOrComposeAlias alias = null!;
			private Sequence<TdParamFormatAsName, SqlComma> paramList = null!;
			private SequenceBuilder<TdParamFormatAsName, SqlComma>? paramListBuilder = null;
			private BaseBuilder.Member<SqlReturnsClause> returnsClause = new();

			/// <summary>
			/// ReturnsClause is copied only when the origin has one, so the member stays empty
			/// otherwise.
			/// </summary>
			public Builder(TdJsonAggOrCompose? origin = null) : base(origin)
			{
				if (origin is not null)
				{
					this.alias = origin.Alias;
					this.paramList = origin.ParamList;
					if (origin.ReturnsClause.HasValue) returnsClause.Value = origin.ReturnsClause.Value;
				}
			}
			public override int TypeId => TdConstants.JsonAggOrCompose;

			public TdJsonAggOrComposeAlias Alias
			{
				[return: MaybeNull]
				get => alias;
				[param: AllowNull]
				set
				{
					// Null is rejected only when no origin exists. With an origin, a null alias
					// makes Copy keep the origin's Alias.
					if (this.Origin == null && value == null) throw new System.ArgumentNullException(nameof(value), $"{nameof(Alias)} value can't be null.");
					this.alias = value;
					this.SetModified();
				}
			}
			/// <summary>
			/// The sequence builder is created on first use from the current paramList. The
			/// ParamList setter discards it, so Build then uses the new list instead of stale
			/// builder edits.
			/// </summary>
			public SequenceBuilder<TdParamFormatAsName, SqlComma> ParamListBuilder => paramListBuilder ?? (paramListBuilder = CreateSequenceBuilder(paramList));

			public Sequence<TdParamFormatAsName, SqlComma> ParamList
			{
				get => paramList;
				set
				{
					this.paramList = value;
					this.SetModified();
					this.paramListBuilder = null;
				}
			}

			public SqlReturnsClause ReturnsClause
			{
				get => returnsClause.Value;
				set => returnsClause.SetValue(value, owner: this);
			}
			public TBuilder GetReturnsClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlReturnsClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<SqlReturnsClause, TNode, TBuilder>(factory, ref returnsClause);
			}
			public void SetReturnsClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlReturnsClause
			{
				returnsClause.SetBuilder(builder, this);
			}
			public MemberProxy<SqlReturnsClause> GetReturnsClauseSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.returnsClause);
			}

			/// <summary>
			/// A pending sequence builder or returns-clause builder takes priority over the stored
			/// value. For example, after ParamListBuilder has been used, its Build result replaces
			/// paramList in the copy.
			/// </summary>
			protected override TdJsonAggOrCompose BuildImpl()
			{
				if (this.Origin != null) return this.Origin.Copy(
					alias: alias,
					paramList: paramListBuilder?.Build() ?? paramList,
					returnsClause: Option.New(returnsClause.Builder?.Build() ?? returnsClause.Value),
					trackerTokenSource: CopyTrackerToken
				);

				// Without an origin, TdEmit validates the members. An ArgumentNullException from
				// it is converted by GetMissingMemberException.
				try
				{
					return TdEmit.Instance.JsonAggOrCompose(
					alias: alias,
					paramList: paramListBuilder?.Build() ?? paramList,
					returnsClause: returnsClause.Builder?.Build() ?? returnsClause.Value, comments: Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
		/// <summary>
		/// Each null argument keeps this node's current member. Lpar and Rpar are always reused.
		/// TrackCopy is given the new node and the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdJsonAggOrCompose Copy
		(
			TdJsonAggOrComposeAlias? alias = default,
			Sequence<TdParamFormatAsName, SqlComma>? paramList = default,
			Option<SqlReturnsClause>? returnsClause = default,
			ICopyTrackerTokenSource? trackerTokenSource = null
		)
		{
			var result = TdEmit.Instance.CreateJsonAggOrCompose(
				alias: alias is null ? this.Alias : alias,
				lpar: Lpar,
				paramList: paramList is null ? this.ParamList : paramList,
				rpar: Rpar,
				returnsClause: returnsClause is null ? this.ReturnsClause : returnsClause.Value);

			TrackCopy(result, trackerTokenSource);

			return result;
		}

		/// <summary>
		/// Each child is passed through the replacer context in slot order, and a new node is
		/// created from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateJsonAggOrCompose(
				ctx.Apply(this.Alias),
				ctx.Apply(this.Lpar),
				ctx.Apply<TdParamFormatAsName, SqlComma>(this.ParamList),
				ctx.Apply(this.Rpar),
				ctx.Apply(this.ReturnsClause));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;

		static readonly Nil InitToken = TdLanguageServices.InitToken;
	}
}
