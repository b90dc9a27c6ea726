/*
 * Represents a T-SQL CONTAINS predicate as an immutable syntax node holding the keyword,
 * parentheses, comma, column specification, search condition and an optional language clause, in
 * that source order. The public-facing constructors run MemberValidation before storing anything,
 * while the serializer and error paths use protected overloads that skip it. GetSlot, the
 * Serializer and the constructors all walk the seven children in the same order, so reordering one
 * of them means reordering all. New nodes come from TSqlEmit, either directly, through Copy and
 * Replace, or through the nested Builder, which edits only the columns, search condition and
 * language.
 */
using Miberia.AnsiSql;
using Miberia.AnsiSql.AST;
using System;
using Zenletia.Common;
using Zenletia.Common.AST;

namespace Miberia.Transact.Sql.Ast
{
	/// <summary>
	/// Relational-and-type-testing precedence is reported for the whole predicate, and SlotCount
	/// fixes the child count at seven, with the language slot counted even when it is absent.
	/// </summary>
	public class TSqlContainsPredicate : Miberia.AnsiSql.AST.SqlPredicate, ITSqlAst
	{
		public readonly SqlKeyword Contains;
		public readonly SqlPunctuator Lpar;
		public readonly ITSqlContainsColumnSpec Columns;
		public readonly SqlPunctuator Comma;
		public readonly SqlExpr SearchCondition;
		public readonly Option<TSqlContainsLanguage> Language;
		public readonly SqlPunctuator Rpar;
		#region Auxiliary Constants
		public const string NodeName = "ContainsPredicate";

		protected override Precedence Precedence
			=> Precedence.RelationalAndTypeTesting;

		#endregion
		#region Factory

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlContainsPredicate, Builder>
		{
			/// <summary>
			/// Error nodes created here keep only a location or raw text, so every child field
			/// stays null.
			/// </summary>
			protected override TSqlContainsPredicate CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlContainsPredicate(ref location);
			}

			protected override TSqlContainsPredicate CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlContainsPredicate(text);
			}

			public override Builder CreateBuilder(TSqlContainsPredicate node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Created on the first read of Factory and reused for every later read.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Factory to build new nodes using a reusable builder.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<TSqlContainsPredicate, Builder> Factory
			=> factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Serializer of the node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage ]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlContainsPredicate>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Children are written in slot order, and the language goes through Option.Serialize
			/// so an absent clause is also encoded; CreateObject reads them back in exactly this
			/// order.
			/// </summary>
			protected override void WriteChildren(TSqlContainsPredicate node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Contains);
				ctx.Write<SqlPunctuator>(node.Lpar);
				ctx.Write<ITSqlContainsColumnSpec>(node.Columns);
				ctx.Write<SqlPunctuator>(node.Comma);
				ctx.Write<SqlExpr>(node.SearchCondition);
				node.Language.Serialize(ctx);
				ctx.Write<SqlPunctuator>(node.Rpar);
			}

			protected override TSqlContainsPredicate CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Calls the protected overload that takes the int filler, which skips
				// MemberValidation and stores the deserialized children as they are.
				return new TSqlContainsPredicate((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), (Miberia.Transact.Sql.Ast.ITSqlContainsColumnSpec)ctx.Read(), (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), Option<TSqlContainsLanguage>.Read(ctx), (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), default(int));
			}
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Validation runs inside the constructor-chain argument, so it happens before any field is
		/// assigned; the conditional always yields contains because MemberValidation either throws
		/// or returns true.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlContainsPredicate(Miberia.AnsiSql.AST.SqlKeyword contains, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.Transact.Sql.Ast.ITSqlContainsColumnSpec columns, Miberia.AnsiSql.AST.SqlPunctuator comma, Miberia.AnsiSql.AST.SqlExpr searchCondition, Option<TSqlContainsLanguage> language, Miberia.AnsiSql.AST.SqlPunctuator rpar)
			: this(TSqlContainsPredicate.MemberValidation(contains, lpar, columns, comma, searchCondition, rpar) ? contains : default(Miberia.AnsiSql.AST.SqlKeyword), lpar, columns, comma, searchCondition, language, rpar, default(int))
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword contains, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.Transact.Sql.Ast.ITSqlContainsColumnSpec columns, Miberia.AnsiSql.AST.SqlPunctuator comma, Miberia.AnsiSql.AST.SqlExpr searchCondition, Miberia.AnsiSql.AST.SqlPunctuator rpar)
		{
			// The first null member in source order is the one reported, so if lpar and comma are
			// both null the exception names "Lpar". Language is not checked because an absent
			// clause is a valid Option value.
			string missing = contains == null ? "Contains" :
				lpar == null ? "Lpar" :
				columns == null ? "Columns" :
				comma == null ? "Comma" :
				searchCondition == null ? "SearchCondition" :
				rpar == null ? "Rpar" : null;
			if (missing != null)
			{
				throw new System.ArgumentNullException(missing, "TSqlContainsPredicate must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// The unused int parameter only gives this overload a signature distinct from the internal
		/// seven-argument one; it stores the members without validating them.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlContainsPredicate(Miberia.AnsiSql.AST.SqlKeyword contains, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.Transact.Sql.Ast.ITSqlContainsColumnSpec columns, Miberia.AnsiSql.AST.SqlPunctuator comma, Miberia.AnsiSql.AST.SqlExpr searchCondition, Option<TSqlContainsLanguage> language, Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler)
			: base(default(int))
		{
			// Reading the static guard makes its initializer, which reads
			// TSqlLanguageServices.InitToken, run before any member is stored. Every constructor
			// starts with this read.
			_ = InitToken;
			Contains = contains;
			Lpar = lpar;
			Columns = columns;
			Comma = comma;
			SearchCondition = searchCondition;
			Language = language;
			Rpar = rpar;

		}
		/// <summary>
		/// Same validation as the constructor above, but the location is passed on to the base node
		/// instead of the default.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlContainsPredicate(Miberia.AnsiSql.AST.SqlKeyword contains, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.Transact.Sql.Ast.ITSqlContainsColumnSpec columns, Miberia.AnsiSql.AST.SqlPunctuator comma, Miberia.AnsiSql.AST.SqlExpr searchCondition, Option<TSqlContainsLanguage> language, Miberia.AnsiSql.AST.SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, TSqlContainsPredicate.MemberValidation(contains, lpar, columns, comma, searchCondition, rpar) ? contains : default(Miberia.AnsiSql.AST.SqlKeyword), lpar, columns, comma, searchCondition, language, rpar)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlContainsPredicate(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword contains, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.Transact.Sql.Ast.ITSqlContainsColumnSpec columns, Miberia.AnsiSql.AST.SqlPunctuator comma, Miberia.AnsiSql.AST.SqlExpr searchCondition, Option<TSqlContainsLanguage> language, Miberia.AnsiSql.AST.SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Contains = contains;
			Lpar = lpar;
			Columns = columns;
			Comma = comma;
			SearchCondition = searchCondition;
			Language = language;
			Rpar = rpar;
		}

		/// <summary>
		/// The caller chooses whether the location-only node is marked as an error; the
		/// location-only overload further down always passes true.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlContainsPredicate(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}


		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlContainsPredicate(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}


		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlContainsPredicate(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlContainsPredicate(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}


		#endregion
		#region Ast Interface (Internal)
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
			=> TSqlConstants.ContainsPredicate;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 5 defers to the Option so that an absent language clause fills the slot
			// differently from a present node; indices outside 0..6 throw.
			switch (index)
			{
				case 0: return slot.Fill(this.Contains);
				case 1: return slot.Fill(this.Lpar);
				case 2: return slot.Fill(this.Columns);
				case 3: return slot.Fill(this.Comma);
				case 4: return slot.Fill(this.SearchCondition);
				case 5: return Language.Fill(ref slot);
				case 6: return slot.Fill(this.Rpar);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
			=> 7;
		#endregion
		#region Copy/Replace
		/// <summary>
		/// A null argument keeps the current child. The language is a nullable Option, so passing
		/// an Option with no value clears the clause, while passing null leaves it unchanged. The
		/// four tokens are always taken from this node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TSqlContainsPredicate Copy(Miberia.Transact.Sql.Ast.ITSqlContainsColumnSpec columns = null, Miberia.AnsiSql.AST.SqlExpr searchCondition = null, Option<TSqlContainsLanguage>? language = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TSqlContainsPredicate copy = TSqlEmit.Instance.CreateContainsPredicate(this.Contains, this.Lpar, columns ?? this.Columns, this.Comma, searchCondition ?? this.SearchCondition, language.HasValue ? language.Value : this.Language, this.Rpar);
			// Records the new node as a copy of this one, using the given token source.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Unlike Copy, every child, including the keyword, punctuators and language, passes
			// through the replacer context before the node is rebuilt.
			return TSqlEmit.Instance.CreateContainsPredicate(ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Contains), ctx.Apply<Miberia.AnsiSql.AST.SqlPunctuator>(this.Lpar), ctx.Apply<Miberia.Transact.Sql.Ast.ITSqlContainsColumnSpec>(this.Columns), ctx.Apply<Miberia.AnsiSql.AST.SqlPunctuator>(this.Comma), ctx.Apply<Miberia.AnsiSql.AST.SqlExpr>(this.SearchCondition), ctx.Apply<Miberia.Transact.Sql.Ast.TSqlContainsLanguage>(this.Language), ctx.Apply<Miberia.AnsiSql.AST.SqlPunctuator>(this.Rpar));
		}

		#endregion
		#region Services
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services
			=> TSqlLanguageServices.Instance;
		#endregion
		#region Builder
		/// <summary>
		/// Only the column specification, search condition and language can be set here. The
		/// keyword and punctuators come either from the origin node, through Copy, or from TSqlEmit
		/// when there is no origin.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlContainsPredicate>
		{
			private Member<ITSqlContainsColumnSpec> columns;
			private Member<Miberia.AnsiSql.AST.SqlExpr> searchCondition;
			private Member<TSqlContainsLanguage> language;

			public Builder(TSqlContainsPredicate origin = null)
				: base(origin)
			{
				// Seeds the members from the node being edited; the language is copied only when
				// the origin has one, so otherwise it starts unset.
				if (origin != null)
				{
					this.columns.Value = origin.Columns;
					this.searchCondition.Value = origin.SearchCondition;
					if (origin.Language.HasValue)
					{
						this.language.Value = origin.Language.Value;
					}
				}
			}

			public override int TypeId => TSqlConstants.ContainsPredicate;

			public ITSqlContainsColumnSpec Columns
			{
				get => this.columns.Value;
				// Null is rejected here, whereas the Language setter accepts whatever value it is
				// given.
				set => this.columns.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Columns value can't be null."), this);
			}

			public TBuilder GetColumnsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : class, Miberia.Transact.Sql.Ast.ITSqlContainsColumnSpec where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				// Returns a builder of the requested node type for this member, created through
				// the given factory and tied to the columns member.
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<ITSqlContainsColumnSpec, TNode, TBuilder>(factory, ref this.columns);
			}

			public void SetColumnsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : class, Miberia.Transact.Sql.Ast.ITSqlContainsColumnSpec
			{
				this.columns.SetBuilder(builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<Miberia.Transact.Sql.Ast.ITSqlContainsColumnSpec> GetColumnsSlot()
			{
				// The proxy reaches the member through a ref accessor, so writes through it land
				// in this builder's field rather than a copy.
				return CreateMemberProxy(this, builder => ref builder.columns);
			}

			public Miberia.AnsiSql.AST.SqlExpr SearchCondition
			{
				get => this.searchCondition.Value;
				set => this.searchCondition.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "SearchCondition value can't be null."), this);
			}

			public TBuilder GetSearchConditionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref this.searchCondition);
			}

			public void SetSearchConditionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
			{
				this.searchCondition.SetBuilder(builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetSearchConditionSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.searchCondition);
			}

			public TSqlContainsLanguage Language
			{
				get => this.language.Value;
				set => this.language.SetValue(value, this);
			}

			public TBuilder GetLanguageBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.Transact.Sql.Ast.TSqlContainsLanguage where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<TSqlContainsLanguage, TNode, TBuilder>(factory, ref this.language);
			}

			public void SetLanguageBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.Transact.Sql.Ast.TSqlContainsLanguage
			{
				this.language.SetBuilder(builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<Miberia.Transact.Sql.Ast.TSqlContainsLanguage> GetLanguageSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.language);
			}

			protected override TSqlContainsPredicate BuildImpl()
			{
				if (this.Origin != null)
				{
					// A nested language builder takes priority over a plain language value. The
					// result is wrapped in an Option, which makes Copy always replace the origin's
					// language with whatever the builder holds.
					return this.Origin.Copy(columns.GetValue(), searchCondition.GetValue(), Zenletia.Common.AST.Option.New(language.Builder?.Build() ?? language.Value), this.CopyTrackerToken);
				}
				else
				{
					try
					{
						// Without an origin the node is emitted from scratch, and the builder's
						// comments are attached to it.
						return TSqlEmit.Instance.ContainsPredicate(columns.GetValue(), searchCondition.GetValue(), language.Builder?.Build() ?? language.Value, this.Comments);
					}
					catch (ArgumentNullException e)
					{
						// A null required member surfaces as the builder's missing-member
						// exception rather than the raw ArgumentNullException.
						throw GetMissingMemberException(e);
					}
				}
			}
		}
		#endregion
		#region Unique Key For Serializer
		/// <summary>
		/// Returned by Serializer.Key as the identifier of this node's serializer.
		/// </summary>
		private const long uniqueKey = 639311094890607714L;
		#endregion
		#region Constructor Guard
		private static readonly Nil InitToken = TSqlLanguageServices.InitToken;
		#endregion
	}

}
