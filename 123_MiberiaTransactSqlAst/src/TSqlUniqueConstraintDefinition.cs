/*
 * Models a T-SQL UNIQUE constraint definition as a syntax tree node. It extends the ANSI SQL base
 * node with three optional parts: a clustered/nonclustered keyword, a WITH clause and an ON
 * partition clause. The internal constructors first check the two required members, Unique and
 * ColumnList, and then delegate to protected constructors. Those pass the shared members to the
 * base class and store the three T-SQL ones. GetSlot, the serializer, Replace and Copy all walk
 * the same eight children in the same order. Builder keeps mutable per-member state and either
 * copies an origin node or emits a fresh one through TSqlEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;
using ast = Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	/// <summary>
	/// Adds Keyword, UniqueColumnConstraintWith and OnPartitionOrExpr to the inherited Unique,
	/// Lpar, ColumnList, OverlapsSpecification and Rpar members, which are read here through the
	/// base class.
	/// </summary>
	public class TSqlUniqueConstraintDefinition : SqlUniqueConstraintDefinition, ITSqlAst
	{
		public const string NodeName = "UniqueConstraintDefinition";
		/// <summary>
		/// Assigned once by the static constructor from TSqlLanguageServices.InitToken; every
		/// instance constructor reads it into a discarded local.
		/// </summary>
		private static readonly Nil InitToken;

		//-------------------------------------------

		[AfterAttribute("Unique")]
		public readonly Option<TSqlClusteredNonClusteredKeyword> Keyword;

		/// <summary>
		/// Each AfterAttribute argument names the member that comes before this one. Keyword
		/// follows Unique, this follows Rpar, and OnPartitionOrExpr follows this. That matches slot
		/// indexes 1, 6 and 7 in GetSlot.
		/// </summary>
		[AfterAttribute("Rpar")]
		public readonly Option<TSqlUniqueColumnConstraintWith> UniqueColumnConstraintWith;

		[AfterAttribute("UniqueColumnConstraintWith")]
		public readonly Option<TSqlOnPartitionOrExpr> OnPartitionOrExpr;

		/// <summary>
		/// The validation runs inside the argument list of this(...), so a null Unique or
		/// ColumnList throws before any base constructor runs. The trailing 0 selects the
		/// unvalidated protected overload rather than this one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlUniqueConstraintDefinition(
			ast.SqlUniqueSpecification unique,
			Option<TSqlClusteredNonClusteredKeyword> keyword,
			Option<ast.SqlPunctuator> lpar,
			Sequence<ast.SqlColumnNameElement, ast.SqlComma> columnList,
			Option<ast.SqlWithoutOverlapSpecification> overlapsSpecification,
			Option<ast.SqlPunctuator> rpar,
			Option<TSqlUniqueColumnConstraintWith> uniqueColumnConstraintWith,
			Option<TSqlOnPartitionOrExpr> onPartitionOrExpr
		) : this (
			MemberValidation(unique, columnList) ? unique : null,
			keyword,
			lpar,
			columnList,
			overlapsSpecification,
			rpar,
			uniqueColumnConstraintWith,
			onPartitionOrExpr,
			0) {
		}
		/// <summary>
		/// Checks Unique before ColumnList, so when both are null the exception names "Unique". The
		/// Option parameters are value types and are not checked. The method either throws or
		/// returns true, so the caller's ternary always passes unique through.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			ast.SqlUniqueSpecification unique,
			Sequence<ast.SqlColumnNameElement, ast.SqlComma> columnList
		) {
			string param = unique == null ? "Unique" :
				columnList == null ? "ColumnList" :
				null;
			if( param != null ) {
				throw new ArgumentNullException(param, "TSqlUniqueConstraintDefinition must not contain null members.");
			}
					return true;
		}
		/// <summary>
		/// The unused int parameter only separates this signature from the internal overload with
		/// the same member list. This path skips MemberValidation, and the serializer's
		/// CreateObject uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlUniqueConstraintDefinition(
			ast.SqlUniqueSpecification unique,
			Option<TSqlClusteredNonClusteredKeyword> keyword,
			Option<ast.SqlPunctuator> lpar,
			Sequence<ast.SqlColumnNameElement, ast.SqlComma> columnList,
			Option<ast.SqlWithoutOverlapSpecification> overlapsSpecification,
			Option<ast.SqlPunctuator> rpar,
			Option<TSqlUniqueColumnConstraintWith> uniqueColumnConstraintWith,
			Option<TSqlOnPartitionOrExpr> onPartitionOrExpr,
			int __filler
		) : base(
			unique,
			lpar,
			columnList,
			overlapsSpecification,
			rpar,
			0) {

			// The local is never used; the read of InitToken is its only effect.
			var tmp = InitToken;

			this.Keyword = keyword;
			UniqueColumnConstraintWith = uniqueColumnConstraintWith;
			OnPartitionOrExpr = onPartitionOrExpr;
		}

		/// <summary>
		/// Same null check as the first internal constructor, but it also carries source location.
		/// The LocationInfo is passed by ref straight through to the protected overload below.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlUniqueConstraintDefinition(
			ast.SqlUniqueSpecification unique,
			Option<TSqlClusteredNonClusteredKeyword> keyword,
			Option<ast.SqlPunctuator> lpar,
			Sequence<ast.SqlColumnNameElement, ast.SqlComma> columnList,
			Option<ast.SqlWithoutOverlapSpecification> overlapsSpecification,
			Option<ast.SqlPunctuator> rpar,
			Option<TSqlUniqueColumnConstraintWith> uniqueColumnConstraintWith,
			Option<TSqlOnPartitionOrExpr> onPartitionOrExpr,
			ref LocationInfo locationInfo
		)
	: this(
		ref locationInfo,
		MemberValidation(unique, columnList) ? unique : null,
		keyword,
		lpar,
		columnList,
		overlapsSpecification,
		rpar,
		uniqueColumnConstraintWith,
		onPartitionOrExpr) {
	}
		/// <summary>
		/// Unvalidated counterpart of the constructor above. It passes the location and the five
		/// shared members to the base class, then stores the three T-SQL-specific optional members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlUniqueConstraintDefinition(ref LocationInfo locationInfo,
			ast.SqlUniqueSpecification unique,
			Option<TSqlClusteredNonClusteredKeyword> keyword,
			Option<ast.SqlPunctuator> lpar,
			Sequence<ast.SqlColumnNameElement, ast.SqlComma> columnList,
			Option<ast.SqlWithoutOverlapSpecification> overlapsSpecification,
			Option<ast.SqlPunctuator> rpar,
			Option<TSqlUniqueColumnConstraintWith> uniqueColumnConstraintWith,
			Option<TSqlOnPartitionOrExpr> onPartitionOrExpr
		): base(
			ref locationInfo,
			unique,
			lpar,
			columnList,
			overlapsSpecification,
			rpar) {

			var tmp = InitToken;

			this.Keyword = keyword;
			UniqueColumnConstraintWith = uniqueColumnConstraintWith;
			OnPartitionOrExpr = onPartitionOrExpr;
		}
		/// <summary>
		/// Builds a node carrying only a location and the given error flag; no members are set
		/// here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlUniqueConstraintDefinition(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
			var tmp = InitToken;
		}
		/// <summary>
		/// The factory uses this to build an error node from raw text atoms.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlUniqueConstraintDefinition(Sequence<PlainAtom> text)
			: base(text) {
			var tmp = InitToken;
		}
		/// <summary>
		/// The factory uses this to build an error node from a location; it always passes isError =
		/// true to the base class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlUniqueConstraintDefinition(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {
			var tmp = InitToken;
		}
		/// <summary>
		/// Wraps a single PlainAtom through the base constructor; no members are assigned here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlUniqueConstraintDefinition(PlainAtom node)
			: base(node) {
			var tmp = InitToken;
		}
		/// <summary>
		/// The same TSqlConstants value is returned by Builder.TypeId, so node and builder report
		/// one type id.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.UniqueConstraintDefinition; } }

		/// <summary>
		/// Slots follow source order: Unique, Keyword, Lpar, ColumnList, OverlapsSpecification,
		/// Rpar, UniqueColumnConstraintWith, OnPartitionOrExpr. Unique is required and filled
		/// directly, while the others fill through their Option or Sequence. For example, index 6
		/// reaches the WITH clause, and index 8 or above throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch( index) {
				case 0 : return slot.Fill(Unique);
				case 1 : return Keyword.Fill(ref slot);
				case 2 : return Lpar.Fill(ref slot);
				case 3 : return ColumnList.Fill(ref slot);
				case 4 : return OverlapsSpecification.Fill(ref slot);
				case 5 : return Rpar.Fill(ref slot);
				case 6 : return UniqueColumnConstraintWith.Fill(ref slot);
				case 7 : return OnPartitionOrExpr.Fill(ref slot);
				default : throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must stay equal to the number of cases handled in GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 8; } }

		/// <summary>
		/// Factory for TSqlUniqueConstraintDefinition
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static new Factory<TSqlUniqueConstraintDefinition, Builder> Factory {
			// The NodeFactory is created on first access and cached in the static field declared
			// below.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Supplies the two error-node shapes, from a location or from text, plus a Builder seeded
		/// with an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlUniqueConstraintDefinition, Builder> {

			protected override TSqlUniqueConstraintDefinition CreateErrorNode(ref LocationInfo location) {
				return new TSqlUniqueConstraintDefinition(ref location);
			}

			protected override TSqlUniqueConstraintDefinition CreateErrorNode(Sequence<PlainAtom> text) {
				return new TSqlUniqueConstraintDefinition(text);
			}

			public override Builder CreateBuilder(TSqlUniqueConstraintDefinition node) {
				return new Builder(node);
			}
		}

		// Factories
		private static NodeFactory factory;

		// Copy method
		[ExcludeFromCodeCoverage]
		public TSqlUniqueConstraintDefinition Copy(
			ast.SqlUniqueSpecification unique = null,
			Option<TSqlClusteredNonClusteredKeyword>? keyword = null,
			bool? lpar = null,
			Sequence<ast.SqlColumnNameElement, ast.SqlComma> columnList = null,
			Option<ast.SqlWithoutOverlapSpecification>? overlapsSpecification = null,
			bool? rpar = null,
			Option<TSqlUniqueColumnConstraintWith>? uniqueColumnConstraintWith = null,
			Option<TSqlOnPartitionOrExpr>? onPartitionOrExpr = null,
			ICopyTrackerTokenSource trackerTokenSource = null) {
			// A null argument keeps the current value, so Unique and ColumnList cannot be cleared
			// through Copy. Optional members are passed as nullable Options, so an explicitly
			// empty Option removes that part. For lpar and rpar, true inserts the standard
			// punctuator, false removes it and null keeps it. For example, Copy(rpar: false)
			// returns an equal node without its closing parenthesis.
			var copy = TSqlEmit.Instance.CreateUniqueConstraintDefinition(
				unique ?? Unique,
				keyword.HasValue ? keyword.Value : Keyword,
				lpar.HasValue ? (lpar.Value ? (Option<ast.SqlPunctuator>)(ast.SqlPunctuator)ast.Punctuator.Lpar : (Option<ast.SqlPunctuator>)Option.Empty) : Lpar,
				columnList ?? ColumnList,
				overlapsSpecification.HasValue ? overlapsSpecification.Value : OverlapsSpecification,
				rpar.HasValue ? (rpar.Value ? (Option<ast.SqlPunctuator>)(ast.SqlPunctuator)ast.Punctuator.Rpar : (Option<ast.SqlPunctuator>)Option.Empty) : Rpar,
				uniqueColumnConstraintWith.HasValue ? uniqueColumnConstraintWith.Value : UniqueColumnConstraintWith,
				onPartitionOrExpr.HasValue ? onPartitionOrExpr.Value : OnPartitionOrExpr);
			// The new node is handed to TrackCopy together with the optional tracker source before
			// it is returned.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		// Replace method
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// Passes every child through ctx.Apply in slot order and emits a new node from the
			// results.
			return TSqlEmit.Instance.CreateUniqueConstraintDefinition(
				ctx.Apply(Unique),
				ctx.Apply(this.Keyword),
				ctx.Apply(Lpar),
				ctx.Apply(ColumnList),
				ctx.Apply(OverlapsSpecification),
				ctx.Apply(Rpar),
				ctx.Apply(UniqueColumnConstraintWith),
				ctx.Apply(OnPartitionOrExpr)
);
		}

		// Services
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }

		/// <summary>
		/// Runs once per type before first use and fills InitToken, which the instance constructors
		/// read.
		/// </summary>
		static TSqlUniqueConstraintDefinition() {
			InitToken = TSqlLanguageServices.InitToken;
		}

		/// <summary>
		/// Returned by the serializer's Key property.
		/// </summary>
		private const long uniqueKey = 639276723842236289L;
		/// <summary>
		/// The Export attribute registers this serializer as an ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlUniqueConstraintDefinition> {
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Write order must match the read order in CreateObject exactly. Unique goes through
			/// ctx.Write, while every other member serializes itself.
			/// </summary>
			protected override void WriteChildren(TSqlUniqueConstraintDefinition node, SerializerContext ctx) {
				ctx.Write(node.Unique);
				node.Keyword.Serialize(ctx);
				node.Lpar.Serialize(ctx);
				node.ColumnList.Serialize(ctx);
				node.OverlapsSpecification.Serialize(ctx);
				node.Rpar.Serialize(ctx);
				node.UniqueColumnConstraintWith.Serialize(ctx);
				node.OnPartitionOrExpr.Serialize(ctx);
			}

			/// <summary>
			/// Reads arguments in the same order they were written. It uses the filler overload, so
			/// a null Unique or ColumnList read here is not rejected.
			/// </summary>
			protected override TSqlUniqueConstraintDefinition CreateObject(SerializerContext ctx) {
				return new TSqlUniqueConstraintDefinition(
					(ast.SqlUniqueSpecification)ctx.Read(),
					Option<TSqlClusteredNonClusteredKeyword>.Read(ctx),
					Option<ast.SqlPunctuator>.Read(ctx),
					Sequence<ast.SqlColumnNameElement, ast.SqlComma>.Read(ctx),
					Option<ast.SqlWithoutOverlapSpecification>.Read(ctx),
					Option<ast.SqlPunctuator>.Read(ctx),
					Option<TSqlUniqueColumnConstraintWith>.Read(ctx),
					Option<TSqlOnPartitionOrExpr>.Read(ctx),
					0);
			}
		}

		/// <summary>
		/// Mutable counterpart of the node. Required members, optional sub-nodes, the two
		/// punctuators as nullable booleans and the column list are each held separately until
		/// BuildImpl.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TSqlUniqueConstraintDefinition> {
			/// <summary>
			/// With no origin, every member starts empty. Otherwise Unique and ColumnList are
			/// always copied, and optional members only when present.
			/// </summary>
			public Builder(TSqlUniqueConstraintDefinition origin = null): base(origin) {
				if (origin == null) return;
				unique.Value = origin.Unique;
				if( origin.Keyword.HasValue ) {
					keyword.Value = origin.Keyword.Value;
				}
				if( origin.Lpar.HasValue ) {
					// Only ever sets true. When the origin has no Lpar the flag stays null, which
					// BuildImpl turns into "keep the origin's value" through Copy.
					lpar = origin.Lpar.HasValue;
				}
				columnList = origin.ColumnList;
				if( origin.OverlapsSpecification.HasValue ) {
					overlapsSpecification.Value = origin.OverlapsSpecification.Value;
				}
				if( origin.Rpar.HasValue ) {
					rpar = origin.Rpar.HasValue;
				}
				if( origin.UniqueColumnConstraintWith.HasValue ) {
					uniqueColumnConstraintWith.Value = origin.UniqueColumnConstraintWith.Value;
				}
				if( origin.OnPartitionOrExpr.HasValue ) {
					onPartitionOrExpr.Value = origin.OnPartitionOrExpr.Value;
				}
			}

			/// <summary>
			/// Matches the node's AstType.
			/// </summary>
			public override int TypeId { get { return TSqlConstants.UniqueConstraintDefinition; } }

			// Getters and Setters
			private Member<ast.SqlUniqueSpecification> unique;
			public ast.SqlUniqueSpecification Unique {
				get { return unique.Value; }
				set {
					// The throw expression rejects null before SetValue is called.
					unique.SetValue(value ?? throw new ArgumentNullException("value", "Unique value can't be null."), this);
				}
			}
			public TBuilder GetUniqueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : ast.SqlUniqueSpecification
				where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref unique);
			}

			public void SetUniqueBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : ast.SqlUniqueSpecification {
				unique.SetBuilder(builder, this);
			}
			public MemberProxy<ast.SqlUniqueSpecification> GetUniqueSlot() {
				// The ref-returning lambda lets the proxy read and write the builder's unique
				// field in place.
				return CreateMemberProxy(this, new MemberAccessor<ast.SqlUniqueSpecification, Builder>(b => ref b.unique));
			}
			private Member<TSqlClusteredNonClusteredKeyword> keyword;
			public TSqlClusteredNonClusteredKeyword Keyword {
				get { return keyword.Value; }
				set {
					keyword.SetValue(value, this);
				}
			}
			public TBuilder GetKeywordBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TSqlClusteredNonClusteredKeyword
				where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref keyword);
			}

			public void SetKeywordBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TSqlClusteredNonClusteredKeyword {
				keyword.SetBuilder(builder, this);
			}
			public MemberProxy<TSqlClusteredNonClusteredKeyword> GetKeywordSlot() {
				return CreateMemberProxy(this, new MemberAccessor<TSqlClusteredNonClusteredKeyword, Builder>(b => ref b.keyword));
			}
			/// <summary>
			/// Three states: true adds a left parenthesis, false removes it and null leaves it
			/// unspecified.
			/// </summary>
			private bool? lpar;
			public bool? Lpar {
				get { return lpar; }
				set {
					lpar = value;
					SetModified();
				}
			}
			private Sequence<ast.SqlColumnNameElement, ast.SqlComma> columnList;
			private SequenceBuilder<ast.SqlColumnNameElement, ast.SqlComma> columnListBuilder;
			public SequenceBuilder<ast.SqlColumnNameElement, ast.SqlComma> ColumnListBuilder {
				get {
					// Created lazily from the current columnList. BuildImpl prefers its output
					// over columnList whenever it exists.
					return columnListBuilder ?? (columnListBuilder = CreateSequenceBuilder(columnList));
				}
			}
			public Sequence<ast.SqlColumnNameElement, ast.SqlComma> ColumnList {
				get { return columnList; }
				set {
					columnList = value;
					SetModified();
					// Dropping the sequence builder stops BuildImpl from using a builder made from
					// the previous list.
					columnListBuilder = null;
				}
			}
			private Member<ast.SqlWithoutOverlapSpecification> overlapsSpecification;
			public ast.SqlWithoutOverlapSpecification OverlapsSpecification {
				get { return overlapsSpecification.Value; }
				set {
					overlapsSpecification.SetValue(value, this);
				}
			}
			public TBuilder GetOverlapsSpecificationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : ast.SqlWithoutOverlapSpecification
				where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref overlapsSpecification);
			}

			public void SetOverlapsSpecificationBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : ast.SqlWithoutOverlapSpecification {
				overlapsSpecification.SetBuilder(builder, this);
			}
			public MemberProxy<ast.SqlWithoutOverlapSpecification> GetOverlapsSpecificationSlot() {
				return CreateMemberProxy(this, new MemberAccessor<ast.SqlWithoutOverlapSpecification, Builder>(b => ref b.overlapsSpecification));
			}
			private bool? rpar;
			public bool? Rpar {
				get { return rpar; }
				set {
					rpar = value;
					SetModified();
				}
			}
			private Member<TSqlUniqueColumnConstraintWith> uniqueColumnConstraintWith;
			public TSqlUniqueColumnConstraintWith UniqueColumnConstraintWith {
				get { return uniqueColumnConstraintWith.Value; }
				set {
					uniqueColumnConstraintWith.SetValue(value, this);
				}
			}
			public TBuilder GetUniqueColumnConstraintWithBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TSqlUniqueColumnConstraintWith
				where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref uniqueColumnConstraintWith);
			}

			public void SetUniqueColumnConstraintWithBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TSqlUniqueColumnConstraintWith {
				uniqueColumnConstraintWith.SetBuilder(builder, this);
			}
			public MemberProxy<TSqlUniqueColumnConstraintWith> GetUniqueColumnConstraintWithSlot() {
				return CreateMemberProxy(this, new MemberAccessor<TSqlUniqueColumnConstraintWith, Builder>(b => ref b.uniqueColumnConstraintWith));
			}
			private Member<TSqlOnPartitionOrExpr> onPartitionOrExpr;
			public TSqlOnPartitionOrExpr OnPartitionOrExpr {
				get { return onPartitionOrExpr.Value; }
				set {
					onPartitionOrExpr.SetValue(value, this);
				}
			}
			public TBuilder GetOnPartitionOrExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TSqlOnPartitionOrExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref onPartitionOrExpr);
			}

			public void SetOnPartitionOrExprBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TSqlOnPartitionOrExpr {
				onPartitionOrExpr.SetBuilder(builder, this);
			}
			public MemberProxy<TSqlOnPartitionOrExpr> GetOnPartitionOrExprSlot() {
				return CreateMemberProxy(this, new MemberAccessor<TSqlOnPartitionOrExpr, Builder>(b => ref b.onPartitionOrExpr));
			}
			/// <summary>
			/// Each member uses its sub-builder's output if one exists, else the stored value. With
			/// an origin, the values are wrapped by Option.New and passed to Copy along with the
			/// copy tracker token. Without one, the unwrapped values and Comments go to TSqlEmit.
			/// There, an ArgumentNullException for a missing required member becomes
			/// GetMissingMemberException's exception.
			/// </summary>
			protected override TSqlUniqueConstraintDefinition BuildImpl() {
				if( Origin != null ) {
					return Origin.Copy(
						unique.GetValue(),
						Option.New<TSqlClusteredNonClusteredKeyword>(keyword.Builder?.Build() ?? keyword.Value),
				lpar, 
				columnListBuilder?.Build() ?? columnList,
						Option.New<ast.SqlWithoutOverlapSpecification>(overlapsSpecification.Builder?.Build() ?? overlapsSpecification.Value),
				rpar, 
						Option.New<TSqlUniqueColumnConstraintWith>(uniqueColumnConstraintWith.Builder?.Build() ?? uniqueColumnConstraintWith.Value),
						Option.New<TSqlOnPartitionOrExpr>(onPartitionOrExpr.Builder?.Build() ?? onPartitionOrExpr.Value),
						CopyTrackerToken);
				}
				try {
					return TSqlEmit.Instance.UniqueConstraintDefinition(
						unique.GetValue(),
						keyword.Builder?.Build() ?? keyword.Value,
				lpar, 
				columnListBuilder?.Build() ?? columnList,
						overlapsSpecification.Builder?.Build() ?? overlapsSpecification.Value,
				rpar, 
						uniqueColumnConstraintWith.Builder?.Build() ?? uniqueColumnConstraintWith.Value,
						onPartitionOrExpr.Builder?.Build() ?? onPartitionOrExpr.Value,
						Comments);
				} catch(ArgumentNullException e) {
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
