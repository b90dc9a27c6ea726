/*
 * Represents one branch of a SQL MERGE statement as an immutable syntax-tree node: the WHEN and
 * MATCHED keywords, an optional NOT, an optional BY TARGET/SOURCE part, an optional AND search
 * condition, the THEN keyword and the merge action. The public constructors check the required
 * members and then pass them to protected constructors that set the fields. Other constructors
 * create error nodes from a location or from raw text. GetSlot, Serializer and Replace all visit
 * the eight children in the same fixed order, so any change to that order must be made in all
 * three. The nested Builder collects optional members as plain values or as nested builders, and
 * BuildImpl either copies an origin node through Copy or creates a new node through SqlEmit.
 */
using System.CodeDom.Compiler;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
#pragma warning disable 1591
namespace Miberia.AnsiSql.AST {
	[CategoryAttribute("Query", true, false)]
	public class SqlMergeWhenMatchedClause: SqlCompound, IDynamicGrammarElement, ISqlMergeMatchOperation, ISql {
		/// <summary>
		/// When, Matched, Then and MergeQuerySpecification are required, and the validating
		/// constructors reject null for them. The four Option-wrapped fields may be empty, as in
		/// "WHEN MATCHED THEN UPDATE", which has no NOT, BY part or AND condition.
		/// </summary>
		public readonly SqlKeyword When;
		public readonly Option<SqlNotKeywordBase> Not;
		public readonly SqlKeyword Matched;
		public readonly Option<SqlByTargetSource> ByTargetSource;
		public readonly Option<SqlKeyword> And;
		public readonly Option<SqlExpr> SearchCondition;
		public readonly SqlKeyword Then;
		public readonly SqlMergeQuerySpecification MergeQuerySpecification;
		public const string NodeName = "MergeWhenMatchedClause";
		/// <summary>
		/// The Factory property creates this on first access and reuses it afterwards.
		/// </summary>
		private static NodeFactory factory;

		public string GetGrammarElement(IElementsContext elementsContext)
		{
			// Only the presence of Not decides between the two labels. ByTargetSource plays no
			// part here, so a BY SOURCE branch still gets "WHEN NOT MATCHED", unlike in
			// GetBranchKind.
			return Not.HasValue ? "WHEN NOT MATCHED" : "WHEN MATCHED" ;
		}
		public SqlBranchKind GetBranchKind() {
			// Without NOT the branch is a matched branch. With NOT, the branch is by source only
			// when there is an explicit BY part whose keyword is Source. Any other case is by
			// target, for example "WHEN NOT MATCHED THEN INSERT" with no BY part at all.
			if (!Not.HasValue)
			{
				return SqlBranchKind.MERGE_WHEN_MATCHED;
			}
			else if (ByTargetSource.HasValue && ByTargetSource.Value.TargetSource.Kind == Keyword.Source)
			{
				return SqlBranchKind.MERGE_WHEN_NOT_MATCHED_BY_SOURCE;
			}
			else
			{
				return SqlBranchKind.MERGE_WHEN_NOT_MATCHED_BY_TARGET;
			}
		}
		#pragma warning disable 414
		private const long uniqueKey = 639276723486056234L;

		#pragma warning restore 414

		/// <summary>
		/// Constructor of the class 
		/// </summary>
		[ExcludeFromCodeCoverage()]
		internal SqlMergeWhenMatchedClause(SqlKeyword when, Option<SqlNotKeywordBase> not, SqlKeyword matched, Option<SqlByTargetSource> byTargetSource, Option<SqlKeyword> and, Option<SqlExpr> searchCondition, SqlKeyword then, SqlMergeQuerySpecification mergeQuerySpecification)
		: this(MemberValidation(when, matched, then, mergeQuerySpecification)? when : default, not, matched, byTargetSource, and, searchCondition, then, mergeQuerySpecification, 0)
		{
		}

		/// <summary>
		/// Checks When, Matched, Then and MergeQuerySpecification in that order and throws
		/// ArgumentNullException naming the first one that is null. Otherwise it returns true.
		/// Because it can only return true or throw, the ternary in the constructor initializers
		/// always passes `when` through, and its `default` branch is never chosen.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		private static bool MemberValidation(SqlKeyword when, SqlKeyword matched, SqlKeyword then, SqlMergeQuerySpecification mergeQuerySpecification) => 
			when is null ? throw new System.ArgumentNullException("When", "SqlMergeWhenMatchedClause must not contain null members.") :
			matched is null ? throw new System.ArgumentNullException("Matched", "SqlMergeWhenMatchedClause must not contain null members.") :
			then is null ? throw new System.ArgumentNullException("Then", "SqlMergeWhenMatchedClause must not contain null members.") :
			mergeQuerySpecification is null ? throw new System.ArgumentNullException("MergeQuerySpecification", "SqlMergeWhenMatchedClause must not contain null members.") :
			true;

		/// <summary>
		/// Constructor of the class 
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected SqlMergeWhenMatchedClause(SqlKeyword when, Option<SqlNotKeywordBase> not, SqlKeyword matched, Option<SqlByTargetSource> byTargetSource, Option<SqlKeyword> and, Option<SqlExpr> searchCondition, SqlKeyword then, SqlMergeQuerySpecification mergeQuerySpecification, int __filler)
		 : base(0)
		{
			// This overload runs no null checks. The __filler argument is never read and only
			// gives the overload a signature distinct from the validating one.
			// Serializer.CreateObject uses it, so deserialized nodes are not null-checked.
			When = when;
			Not = not;
			Matched = matched;
			ByTargetSource = byTargetSource;
			And = and;
			SearchCondition = searchCondition;
			Then = then;
			MergeQuerySpecification = mergeQuerySpecification;
		}

		/// <summary>
		/// Constructor of the class taking a <see cref="Zenletia.Common.AST.LocationInfo"/>.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		internal SqlMergeWhenMatchedClause(SqlKeyword when, Option<SqlNotKeywordBase> not, SqlKeyword matched, Option<SqlByTargetSource> byTargetSource, Option<SqlKeyword> and, Option<SqlExpr> searchCondition, SqlKeyword then, SqlMergeQuerySpecification mergeQuerySpecification, ref LocationInfo locationInfo)
		 : this(ref locationInfo, MemberValidation(when, matched, then, mergeQuerySpecification)? when : default, not, matched, byTargetSource, and, searchCondition, then, mergeQuerySpecification)  
		{
		}

		/// <summary>
		/// Constructor of the class 
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected SqlMergeWhenMatchedClause(ref LocationInfo locationInfo, SqlKeyword when, Option<SqlNotKeywordBase> not, SqlKeyword matched, Option<SqlByTargetSource> byTargetSource, Option<SqlKeyword> and, Option<SqlExpr> searchCondition, SqlKeyword then, SqlMergeQuerySpecification mergeQuerySpecification)
		 : base(ref locationInfo, false)
		{
			// This constructor passes false as the base flag, where the error-node constructor
			// taking only a location passes true.
			When = when;
			Not = not;
			Matched = matched;
			ByTargetSource = byTargetSource;
			And = and;
			SearchCondition = searchCondition;
			Then = then;
			MergeQuerySpecification = mergeQuerySpecification;
		}

		/// <summary>
		/// Leaves every member field unassigned and passes the caller's isError flag to the base.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected SqlMergeWhenMatchedClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// NodeFactory uses this to build an error node from raw text. The member fields stay
		/// unassigned, so When, Matched, Then and MergeQuerySpecification are null on such a node.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected internal SqlMergeWhenMatchedClause(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// NodeFactory uses this for error nodes built from a location. It passes true to the base
		/// and assigns no member fields.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected internal SqlMergeWhenMatchedClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage()]
		protected SqlMergeWhenMatchedClause(PlainAtom node)
		 : base(node)
		{
		}

		/// <summary>
		/// The same constant as Builder.TypeId, so nodes and builders share one type id.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected override int AstType => SqlConstants.MergeWhenMatchedClause;

		[ExcludeFromCodeCoverage()]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot indices follow the field declaration order. Required members fill the slot
			// directly, and optional ones fill it through their Option. Any index outside 0 to 7,
			// including negative ones, throws ArgumentException.
			switch (index)
			{
				case 0: return slot.Fill(When);
				case 1: return (Not).Fill(ref slot);
				case 2: return slot.Fill(Matched);
				case 3: return (ByTargetSource).Fill(ref slot);
				case 4: return (And).Fill(ref slot);
				case 5: return (SearchCondition).Fill(ref slot);
				case 6: return slot.Fill(Then);
				case 7: return slot.Fill(MergeQuerySpecification);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of cases in GetSlot; a mismatch would either skip children or hit
		/// the out-of-bounds throw.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected override int SlotCount => 8;

		/// <summary>
		/// Hides the base Factory so callers get a factory typed to this node and its Builder.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public new static Factory<SqlMergeWhenMatchedClause, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Each nullable parameter left null keeps this node's current value. When, Matched and
		/// Then are always reused from this node.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public SqlMergeWhenMatchedClause Copy(Option<SqlNotKeywordBase>? not = default, Option<SqlByTargetSource>? byTargetSource = default, bool? and = default, Option<SqlExpr>? searchCondition = default, SqlMergeQuerySpecification mergeQuerySpecification = default, ICopyTrackerTokenSource trackerTokenSource = default ) {
			// The `and` flag works three ways: true creates a fresh AND keyword, false gives an
			// empty Option, and null keeps the existing And. For example, Copy(and: false) removes
			// the AND keyword but keeps SearchCondition unless searchCondition is also passed.
			var copy = SqlEmit.Instance.CreateMergeWhenMatchedClause(When, (not != null? not.Value : Not), Matched, (byTargetSource != null? byTargetSource.Value : ByTargetSource), (and != null? and.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.And : (Option<SqlKeyword>)Option.Empty :And), (searchCondition != null? searchCondition.Value : SearchCondition), Then, mergeQuerySpecification ?? MergeQuerySpecification);
			// Registers the new node against this one under the given tracker token before it is
			// returned.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Rebuilds the node with every child passed through ctx.Apply, in the same order as the
		/// slots.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected override Compound Replace(ReplacerContext ctx) => 
			SqlEmit.Instance.CreateMergeWhenMatchedClause(ctx.Apply(When), ctx.Apply(Not), ctx.Apply(Matched), ctx.Apply(ByTargetSource), ctx.Apply(And), ctx.Apply(SearchCondition), ctx.Apply(Then), ctx.Apply(MergeQuerySpecification));

		/// <summary>
		/// Exported as an ISerializerDelegate so the serialization framework can find it; Key links
		/// the written data to this node type.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : SqlMergeWhenMatchedClause.CompoundSerializer<SqlMergeWhenMatchedClause>
		{
			public override long Key {
				get { return uniqueKey; }
			}

			/// <summary>
			/// The write order must match the read order in CreateObject exactly. Required members
			/// go through ctx.Write, and optional ones write themselves through Option.Serialize.
			/// </summary>
			protected override void WriteChildren(SqlMergeWhenMatchedClause node, SerializerContext ctx)
			{
				ctx.Write(node.When);
				node.Not.Serialize(ctx);
				ctx.Write(node.Matched);
				node.ByTargetSource.Serialize(ctx);
				node.And.Serialize(ctx);
				node.SearchCondition.Serialize(ctx);
				ctx.Write(node.Then);
				ctx.Write(node.MergeQuerySpecification);
			}

			/// <summary>
			/// Reads the members back in write order and calls the non-validating filler
			/// constructor, so null checks are skipped.
			/// </summary>
			protected override SqlMergeWhenMatchedClause CreateObject(SerializerContext ctx) => 
			new SqlMergeWhenMatchedClause((SqlKeyword)ctx.Read(), Option<SqlNotKeywordBase>.Read(ctx), (SqlKeyword)ctx.Read(), Option<SqlByTargetSource>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<SqlExpr>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlMergeQuerySpecification)ctx.Read(), 0);
		}

		/// <summary>
		/// Gives the shared Factory its error-node creation, from either a location or raw text,
		/// and its builder creation.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		private class NodeFactory : Factory<SqlMergeWhenMatchedClause, Builder>
		{
			protected override SqlMergeWhenMatchedClause CreateErrorNode(ref LocationInfo location) {
				return new SqlMergeWhenMatchedClause(ref location);
			}

			protected override SqlMergeWhenMatchedClause CreateErrorNode(Sequence<PlainAtom> text) {
				return new SqlMergeWhenMatchedClause(text);
			}

			public override Builder CreateBuilder(SqlMergeWhenMatchedClause node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Holds only the optional members and MergeQuerySpecification. When, Matched and Then are
		/// not kept here. BuildImpl copies them from Origin when there is one, and otherwise does
		/// not pass them to SqlEmit.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public new class Builder: Zenletia.Common.AST.CompoundBuilder<SqlMergeWhenMatchedClause>
		{
			private Member<SqlNotKeywordBase> not;
			private Member<SqlByTargetSource> byTargetSource;
			/// <summary>
			/// A flag rather than a keyword node: true or false asks for AND to be present or
			/// absent, and null means not set. It is passed to Copy or SqlEmit with that meaning.
			/// </summary>
			private bool? and;
			private Member<SqlExpr> searchCondition;
			private Member<SqlMergeQuerySpecification> mergeQuerySpecification;

			/// <summary>
			/// Constructor method.
			/// </summary>
			public Builder(SqlMergeWhenMatchedClause origin = default(SqlMergeWhenMatchedClause))
			: base(origin) 
			{
				// With no origin, every member starts unset and must be supplied before building.
				if (null != origin)
				{
					if (origin.Not.HasValue)
					{
						not.Value = origin.Not.Value;
					}
					if (origin.ByTargetSource.HasValue)
					{
						byTargetSource.Value = origin.ByTargetSource.Value;
					}
					if (origin.And.HasValue)
					{
						// Inside this branch HasValue is always true, so `and` becomes true. When
						// the origin has no AND keyword, `and` stays null.
						this.and = origin.And.HasValue;
					}
					if (origin.SearchCondition.HasValue)
					{
						searchCondition.Value = origin.SearchCondition.Value;
					}
					// Copied without a check because the origin's required member has already been
					// validated.
					mergeQuerySpecification.Value = origin.MergeQuerySpecification;
				}
			}

			/// <summary>
			/// Matches the node's AstType constant.
			/// </summary>
			public override int TypeId { get { return SqlConstants.MergeWhenMatchedClause; } }

			#region Member.
			#region Not
			/// <summary>
			/// Defines the <see cref="Not"/>'s <see cref="Option{SqlNotKeywordBase}"/> value-member to be built.
			/// </summary>
			public SqlNotKeywordBase Not
			{
				get { return not.Value; }
				set { not.SetValue(value, this); }
			}

			/// <summary>
			/// Retrieves a builder of <typeparamref name="TNode"/> to build it.
			/// </summary>
			/// <returns>The <see cref="Not"/>'s <see cref="Option{SqlNotKeywordBase}"/> value-member builder instance.</returns>
			public TBuilder GetNotBuilder<TNode,TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlNotKeywordBase where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				// Gets a nested builder tied to the `not` member by reference. The same pattern
				// repeats for the other optional members below.
				return (this as BaseBuilder.IBaseBuilder).GetBuilder<SqlNotKeywordBase,TNode,TBuilder>(factory, ref not);
			}

			/// <summary>
			/// Defines the <see cref="Not"/>'s <see cref="Option{SqlNotKeywordBase}"/> value-member as a <paramref name="builder"/>.
			/// </summary>
			/// <param name="builder"><typeparamref name="TNode"/> builder.</param>
			public void SetNotBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlNotKeywordBase => 
				not.SetBuilder(builder, this);

			/// <summary>
			/// Defines the <see cref="Not"/>'s <see cref="Option{SqlNotKeywordBase}"/> value-member as a <see cref="MemberProxy"/>.
			/// </summary>
			public MemberProxy<SqlNotKeywordBase> GetNotSlot() => 
				CreateMemberProxy<SqlMergeWhenMatchedClause.Builder, SqlNotKeywordBase>(this, new MemberAccessor<SqlNotKeywordBase, SqlMergeWhenMatchedClause.Builder>(static builder => ref builder.not));
			#endregion
			#region ByTargetSource
			/// <summary>
			/// Defines the <see cref="ByTargetSource"/>'s <see cref="Option{SqlByTargetSource}"/> value-member to be built.
			/// </summary>
			public SqlByTargetSource ByTargetSource
			{
				get { return byTargetSource.Value; }
				set { byTargetSource.SetValue(value, this); }
			}

			/// <summary>
			/// Retrieves a builder of <typeparamref name="TNode"/> to build it.
			/// </summary>
			/// <returns>The <see cref="ByTargetSource"/>'s <see cref="Option{SqlByTargetSource}"/> value-member builder instance.</returns>
			public TBuilder GetByTargetSourceBuilder<TNode,TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlByTargetSource where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return (this as BaseBuilder.IBaseBuilder).GetBuilder<SqlByTargetSource,TNode,TBuilder>(factory, ref byTargetSource);
			}

			/// <summary>
			/// Defines the <see cref="ByTargetSource"/>'s <see cref="Option{SqlByTargetSource}"/> value-member as a <paramref name="builder"/>.
			/// </summary>
			/// <param name="builder"><typeparamref name="TNode"/> builder.</param>
			public void SetByTargetSourceBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlByTargetSource => 
				byTargetSource.SetBuilder(builder, this);

			/// <summary>
			/// Defines the <see cref="ByTargetSource"/>'s <see cref="Option{SqlByTargetSource}"/> value-member as a <see cref="MemberProxy"/>.
			/// </summary>
			public MemberProxy<SqlByTargetSource> GetByTargetSourceSlot() => 
				CreateMemberProxy<SqlMergeWhenMatchedClause.Builder, SqlByTargetSource>(this, new MemberAccessor<SqlByTargetSource, SqlMergeWhenMatchedClause.Builder>(static builder => ref builder.byTargetSource));
			#endregion
			#region And
			/// <summary>
			/// Defines the <see cref="And"/>' value-member to be built.
			/// </summary>
			public bool? And
			{
				get { return this.and; }
				set
				{
					this.and = value;
					// `and` is a plain field rather than a Member, so the setter must mark the
					// builder as changed itself.
					SetModified();
				}
			}
			#endregion
			#region SearchCondition
			/// <summary>
			/// Defines the <see cref="SearchCondition"/>'s <see cref="Option{SqlExpr}"/> value-member to be built.
			/// </summary>
			public SqlExpr SearchCondition
			{
				get { return searchCondition.Value; }
				set { searchCondition.SetValue(value, this); }
			}

			/// <summary>
			/// Retrieves a builder of <typeparamref name="TNode"/> to build it.
			/// </summary>
			/// <returns>The <see cref="SearchCondition"/>'s <see cref="Option{SqlExpr}"/> value-member builder instance.</returns>
			public TBuilder GetSearchConditionBuilder<TNode,TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return (this as BaseBuilder.IBaseBuilder).GetBuilder<SqlExpr,TNode,TBuilder>(factory, ref searchCondition);
			}

			/// <summary>
			/// Defines the <see cref="SearchCondition"/>'s <see cref="Option{SqlExpr}"/> value-member as a <paramref name="builder"/>.
			/// </summary>
			/// <param name="builder"><typeparamref name="TNode"/> builder.</param>
			public void SetSearchConditionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlExpr => 
				searchCondition.SetBuilder(builder, this);

			/// <summary>
			/// Defines the <see cref="SearchCondition"/>'s <see cref="Option{SqlExpr}"/> value-member as a <see cref="MemberProxy"/>.
			/// </summary>
			public MemberProxy<SqlExpr> GetSearchConditionSlot() => 
				CreateMemberProxy<SqlMergeWhenMatchedClause.Builder, SqlExpr>(this, new MemberAccessor<SqlExpr, SqlMergeWhenMatchedClause.Builder>(static builder => ref builder.searchCondition));
			#endregion
			#region MergeQuerySpecification
			/// <summary>
			/// Defines the <see cref="MergeQuerySpecification"/>'s <see cref="SqlMergeQuerySpecification"/> value-member to be built.
			/// </summary>
			public SqlMergeQuerySpecification MergeQuerySpecification
			{
				get { return mergeQuerySpecification.Value; }
				// Unlike the optional setters, this rejects null because the merge action is
				// required.
				set { mergeQuerySpecification.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "MergeQuerySpecification value can't be null."), this); }
			}

			/// <summary>
			/// Retrieves a builder of <typeparamref name="TNode"/> to build it.
			/// </summary>
			/// <returns>The <see cref="MergeQuerySpecification"/>'s <see cref="SqlMergeQuerySpecification"/> value-member builder instance.</returns>
			public TBuilder GetMergeQuerySpecificationBuilder<TNode,TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlMergeQuerySpecification where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return (this as BaseBuilder.IBaseBuilder).GetBuilder<SqlMergeQuerySpecification,TNode,TBuilder>(factory, ref mergeQuerySpecification);
			}

			/// <summary>
			/// Defines the <see cref="MergeQuerySpecification"/>'s <see cref="SqlMergeQuerySpecification"/> value-member as a <paramref name="builder"/>.
			/// </summary>
			/// <param name="builder"><typeparamref name="TNode"/> builder.</param>
			public void SetMergeQuerySpecificationBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlMergeQuerySpecification => 
				mergeQuerySpecification.SetBuilder(builder, this);

			/// <summary>
			/// Defines the <see cref="MergeQuerySpecification"/>'s <see cref="SqlMergeQuerySpecification"/> value-member as a <see cref="MemberProxy"/>.
			/// </summary>
			public MemberProxy<SqlMergeQuerySpecification> GetMergeQuerySpecificationSlot() => 
				CreateMemberProxy<SqlMergeWhenMatchedClause.Builder, SqlMergeQuerySpecification>(this, new MemberAccessor<SqlMergeQuerySpecification, SqlMergeWhenMatchedClause.Builder>(static builder => ref builder.mergeQuerySpecification));
			#endregion
			#endregion
			/// <summary>
			/// For each optional member, a nested builder's result comes before the stored value.
			/// </summary>
			protected override SqlMergeWhenMatchedClause BuildImpl()
			{
				// When an origin exists, the result is a Copy of it, so its When, Matched and Then
				// carry over. A null `and` keeps the origin's AND state.
				if (Origin != null)
				{
					return Origin
						.Copy
						( 
							// The builder is prioritized over the node when both are defined.
							@not: Option.New((this.not.Builder as Zenletia.Common.AST.IBuilder<SqlNotKeywordBase>)?.Build() ?? this.not.Value), 
							byTargetSource: Option.New((this.byTargetSource.Builder as Zenletia.Common.AST.IBuilder<SqlByTargetSource>)?.Build() ?? this.byTargetSource.Value), 
							and: this.and, 
							searchCondition: Option.New((this.searchCondition.Builder as Zenletia.Common.AST.IBuilder<SqlExpr>)?.Build() ?? this.searchCondition.Value), 
							// The builder is prioritized over the node when both are defined.
							mergeQuerySpecification: this.mergeQuerySpecification.GetValue(),
							// Explicit copy track token.
							trackerTokenSource: this.CopyTrackerToken
						);
				}
				// Without an origin, a new node is emitted from the collected members together
				// with the builder's Comments.
				try
				{
					return SqlEmit.Instance.MergeWhenMatchedClause
							(
								// The builder is prioritized over the node when both are defined.
								mergeQuerySpecification: this.mergeQuerySpecification.GetValue(),
								// The builder is prioritized over the node when both are defined.
								not: (this.not.Builder as Zenletia.Common.AST.IBuilder<SqlNotKeywordBase>)?.Build() ?? this.not.Value, 
								byTargetSource: (this.byTargetSource.Builder as Zenletia.Common.AST.IBuilder<SqlByTargetSource>)?.Build() ?? this.byTargetSource.Value, 
								and: this.and, 
								searchCondition: (this.searchCondition.Builder as Zenletia.Common.AST.IBuilder<SqlExpr>)?.Build() ?? this.searchCondition.Value, 
								Comments
							)
							; 
				}
				catch(System.ArgumentNullException e)
				{
					// A null required member surfaces here and is turned into the builder's
					// missing-member exception instead of a bare ArgumentNullException.
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
#pragma warning restore 1591
