/*
 * Models a Postgres VALUES query as an immutable syntax tree node. The node holds a VALUES
 * keyword, a comma-separated sequence of expressions, and the four optional trailing clauses kept
 * by PgSetQuery. The internal constructors check the two required members through MemberValidation
 * and then chain to protected constructors that only assign fields; the error constructors skip
 * both steps. GetSlot, the Serializer and Replace all visit the six members in the same order.
 * Nodes are never changed in place: Copy, Replace and the nested Builder each return a new node
 * made through PgEmit.Instance.
 */
#nullable enable
namespace Miberia.Pg.Sql.Ast {
	using Zenletia.Common.AST;
	using static Zenletia.Common.AST.Compound;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Miberia.AnsiSql.AST;
	using System;
	using System.ComponentModel.Composition;
	using System.Linq;
	using static Zenletia.Common.AST.BaseBuilder;
	
	/// <summary>Postgres VALUES set query as a standalone query expression.</summary>
	public class PgValuesQuery: PgSetQuery {
		/// <summary>
		/// Marked as the first member, with TableValueConstructor declared after it; this is the
		/// same order as slots 0 and 1 in GetSlot and the first two writes in the Serializer.
		/// </summary>
		[First]
		public readonly SqlKeyword Values;
		
		/// <summary>
		/// The comma-separated expressions after the keyword. Copy can replace this member, but
		/// Copy always keeps Values from the current node.
		/// </summary>
		[After(nameof(Values))]
		public readonly Sequence<SqlExpr, SqlComma> TableValueConstructor;
		
		public const string NodeName = "ValuesQuery";
		
		/// <summary>Create a new <see cref="PgValuesQuery"/> node.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgValuesQuery(
			SqlKeyword values,
			Sequence<SqlExpr, SqlComma> tableValueConstructor,
			Option<SqlOrderBy> orderBy,
			Option<SqlLimitClause> limit,
			Option<SqlResultOffsetClause> resultOffset,
			Option<SqlFetchFirstClause> fetchFirstClause
		) : this(
			MemberValidation(values, tableValueConstructor)
				? values
				: default(SqlKeyword)!,
			tableValueConstructor,
			orderBy,
			limit,
			resultOffset,
			fetchFirstClause,
			0
		) {}
		
		/// <summary>Checks that no required member of a <see cref="PgValuesQuery"/> node is null.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlKeyword values,
			Sequence<SqlExpr, SqlComma> tableValueConstructor
		) {
			// Only the two required members are checked, in declaration order, so if both are null
			// the reported name is "Values". The optional clauses pass through unchecked.
			var emptyMemberError =
				values is null ? "Values" : (
					tableValueConstructor is null ? "TableValueConstructor" :
                        null

                );
			if (emptyMemberError is not null) {
				// The parameter name identifies which member was null, while the message is the
				// same for both.
				throw new ArgumentNullException(emptyMemberError, "PgValuesQuery must not contain null members.");
			}
			// Returning true lets the check run inside a constructor initializer before the
			// chained constructor. When validation fails it throws, so the default(SqlKeyword)!
			// branch of the callers' conditional is never reached.
			return true;
		}
		
		/// <summary>Create a new <see cref="PgValuesQuery"/> node.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgValuesQuery(
			SqlKeyword values,
			Sequence<SqlExpr, SqlComma> tableValueConstructor,
			Option<SqlOrderBy> orderBy,
			Option<SqlLimitClause> limit,
			Option<SqlResultOffsetClause> resultOffset,
			Option<SqlFetchFirstClause> fetchFirstClause,
			int __filler
		) : base(orderBy, limit, resultOffset, fetchFirstClause, 0) {
			// Fields are assigned with no null check, so callers that reach this constructor
			// directly skip MemberValidation. The Serializer's CreateObject is one such caller,
			// through the trailing 0 argument.
			this.Values = values;
			this.TableValueConstructor = tableValueConstructor;
		}
		
		/// <summary>Create a new <see cref="PgValuesQuery"/> node.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgValuesQuery(
			SqlKeyword values,
			Sequence<SqlExpr, SqlComma> tableValueConstructor,
			Option<SqlOrderBy> orderBy,
			Option<SqlLimitClause> limit,
			Option<SqlResultOffsetClause> resultOffset,
			Option<SqlFetchFirstClause> fetchFirstClause,
			ref LocationInfo locationInfo
		) : this(
			ref locationInfo,
			MemberValidation(values, tableValueConstructor)
				? values
				: default(SqlKeyword)!,
			tableValueConstructor,
			orderBy,
			limit,
			resultOffset,
			fetchFirstClause
		) {}
		
		/// <summary>Create a new <see cref="PgValuesQuery"/> node.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgValuesQuery(
			ref LocationInfo locationInfo,
			SqlKeyword values,
			Sequence<SqlExpr, SqlComma> tableValueConstructor,
			Option<SqlOrderBy> orderBy,
			Option<SqlLimitClause> limit,
			Option<SqlResultOffsetClause> resultOffset,
			Option<SqlFetchFirstClause> fetchFirstClause
		) : base(ref locationInfo, orderBy, limit, resultOffset, fetchFirstClause) {
			// Same as the unvalidated constructor above, but the location is passed by reference
			// to the base. The internal overload with locationInfo runs MemberValidation before it
			// chains here.
			this.Values = values;
			this.TableValueConstructor = tableValueConstructor;
		}
		
		/// <summary>Create an error <see cref="PgValuesQuery"/> node.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgValuesQuery(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		
		/// <summary>Create an error node with trivia.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgValuesQuery(Sequence<PlainAtom> text) : base(text) { }
		/// <summary>Create an error node with trivia.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgValuesQuery(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		
		/// <summary>Create an error <see cref="PgValuesQuery"/> node from a <see cref="PlainAtom"/>.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgValuesQuery(PlainAtom node) : base(node) { }
		
		/// <summary>
		/// Same type id that Builder.TypeId reports, so a node and its builder agree on the node
		/// kind.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => PgConstants.ValuesQuery;
		
		/// <inheritdoc/>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// Maps positions 0 to 5 onto the members in declaration order; for example, index 2
			// fills the slot from OrderBy. Any index outside 0 to 5 throws ArgumentException, so
			// this switch must stay in step with SlotCount.
			return index switch {
				0 => slot.Fill(Values)
				, 1 => TableValueConstructor.Fill(ref slot)
				, 2 => OrderBy.Fill(ref slot)
				, 3 => Limit.Fill(ref slot)
				, 4 => ResultOffset.Fill(ref slot)
				, 5 => FetchFirstClause.Fill(ref slot)
				, _ => throw new ArgumentException("Index out of bounds"),
			};
		}
		
		/// <summary>
		/// Counts Values, TableValueConstructor and the four trailing clauses. Adding or removing a
		/// member means updating this value, GetSlot, Replace and both Serializer methods together.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 6;
		
		/// <summary>The factory instance for creating PgValuesQuery nodes.</summary>
		private static NodeFactory? factory;
		
		/// <summary>The factory for creating and serializing PgValuesQuery nodes.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private sealed class NodeFactory: Factory<PgValuesQuery, Builder> {
			
			/// <summary>
			/// Error nodes come from the error constructors, which pass isError as true to the
			/// base. They never assign Values or TableValueConstructor, so both stay null on such
			/// nodes.
			/// </summary>
			protected override PgValuesQuery CreateErrorNode(ref LocationInfo location) => new PgValuesQuery(ref location);
			protected override PgValuesQuery CreateErrorNode(Sequence<PlainAtom> text) => new PgValuesQuery(text);
			
			/// <inheritdoc/>
			public override Builder CreateBuilder(PgValuesQuery node) => new Builder(node);
		}
		
		/// <summary>The factory instance for creating PgValuesQuery nodes.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<PgValuesQuery, Builder> Factory => (factory ??= new NodeFactory());
		
		/// <summary>
		/// Lets PgSetQuery code swap the trailing clauses without knowing the concrete node type.
		/// It forwards to Copy, so Values and TableValueConstructor are carried over unchanged.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override PgSetQuery CopySetQuery(
			Option<SqlOrderBy>? orderBy,
			Option<SqlLimitClause>? limit,
			Option<SqlResultOffsetClause>? resultOffset,
			Option<SqlFetchFirstClause>? fetchFirstClause,
			ICopyTrackerTokenSource trackerTokenSource
		) => Copy(
			orderBy: orderBy,
			limit: limit,
			resultOffset: resultOffset,
			fetchFirstClause: fetchFirstClause,
			trackerTokenSource: trackerTokenSource
		);
		
		/// <summary>
		/// The SqlSetQuery overload has no limit parameter. Passing a null
		/// Option&lt;SqlLimitClause&gt;? makes Copy fall back to this.Limit, so a LIMIT clause
		/// survives calls made through the ANSI base type.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override SqlSetQuery CopySetQuery(
			Option<SqlOrderBy>? orderBy,
			Option<SqlResultOffsetClause>? resultOffset,
			Option<SqlFetchFirstClause>? fetchFirstClause,
			ICopyTrackerTokenSource trackerTokenSource
		) => Copy(
			orderBy: orderBy,
			limit: default(Option<SqlLimitClause>?),
			resultOffset: resultOffset,
			fetchFirstClause: fetchFirstClause,
			trackerTokenSource: trackerTokenSource
		);
		
		/// <summary>Returns a new copy of the node with the modifications specified by the <see cref="Copy"/> function parameters.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgValuesQuery Copy(
			Sequence<SqlExpr, SqlComma>? tableValueConstructor = default,
			Option<SqlOrderBy>? orderBy = default,
			Option<SqlLimitClause>? limit = default,
			Option<SqlResultOffsetClause>? resultOffset = default,
			Option<SqlFetchFirstClause>? fetchFirstClause = default,
			ICopyTrackerTokenSource? trackerTokenSource = null
		) {
			// Each argument left at its default keeps the current member. Values is always taken
			// from this node, because Copy has no parameter for it.
			var result = PgEmit.Instance.CreateValuesQuery(
                values: this.Values,
                tableValueConstructor: tableValueConstructor ?? this.TableValueConstructor,
                orderBy: orderBy.HasValue
                    ? orderBy.Value
                    : this.OrderBy,
                limit: limit.HasValue
                    ? limit.Value
                    : this.Limit,
                resultOffset: resultOffset.HasValue
                    ? resultOffset.Value
                    : this.ResultOffset,
                fetchFirstClause: fetchFirstClause.HasValue
                    ? fetchFirstClause.Value
                    : this.FetchFirstClause
            );
			// Links the new node to this one through the optional token source once it is fully
			// created. The Builder passes its CopyTrackerToken here when it builds from an origin.
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		/// <summary>
		/// Unlike Copy, every member goes through the replacer context, Values included. The call
		/// builds a fresh node even when the context leaves every child as it was.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => PgEmit.Instance.CreateValuesQuery(
            values: ctx.Apply(this.Values),
            tableValueConstructor: ctx.Apply(this.TableValueConstructor),
            orderBy: ctx.Apply(this.OrderBy),
            limit: ctx.Apply(this.Limit),
            resultOffset: ctx.Apply(this.ResultOffset),
            fetchFirstClause: ctx.Apply(this.FetchFirstClause)
        );
		
		/// <summary>
		/// Returned as the Serializer's Key, which identifies this node type's serialized form
		/// among the exported ISerializerDelegate parts.
		/// </summary>
		private const long uniqueKey = 639276723732151079L;
		/// <summary>The serializer implementation for PgValuesQuery.</summary>
		[Export(typeof(ISerializerDelegate))]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal class Serializer: CompoundSerializer<PgValuesQuery> {
			/// <inheritdoc/>
			public override long Key => PgValuesQuery.uniqueKey;
			
			/// <inheritdoc/>
			protected override void WriteChildren(PgValuesQuery node, SerializerContext ctx) {
				// The write order must match the read order in CreateObject exactly: keyword,
				// sequence, then the four optional clauses. Reordering one side without the other
				// would hand each read the wrong child.
				ctx.Write(node.Values);
				node.TableValueConstructor.Serialize(ctx);
				node.OrderBy.Serialize(ctx);
				node.Limit.Serialize(ctx);
				node.ResultOffset.Serialize(ctx);
				node.FetchFirstClause.Serialize(ctx);
			}
			
			/// <inheritdoc/>
			protected override PgValuesQuery CreateObject(SerializerContext ctx) => new PgValuesQuery(
				(SqlKeyword)ctx.Read()
				, Sequence<SqlExpr, SqlComma>.Read(ctx)
				, Option<SqlOrderBy>.Read(ctx)
				, Option<SqlLimitClause>.Read(ctx)
				, Option<SqlResultOffsetClause>.Read(ctx)
				, Option<SqlFetchFirstClause>.Read(ctx)
				, 0
			);
		}
		
		/// <summary>Represents a builder for mutating <see cref="PgValuesQuery"/> nodes.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<PgValuesQuery> {
			/// <summary>
			/// The sequence is kept either as a plain value or through a lazily created sequence
			/// builder; when the builder exists, BuildImpl uses its output instead. The Builder has
			/// no member for the Values keyword.
			/// </summary>
			private Sequence<SqlExpr, SqlComma> tableValueConstructor;
			private SequenceBuilder<SqlExpr, SqlComma>? tableValueConstructorBuilder;
			/// <summary>
			/// Each Member field holds either a plain value or a nested builder. A field stays at
			/// its default when the origin's matching Option has no value.
			/// </summary>
			private Member<SqlOrderBy> orderBy;
			private Member<SqlLimitClause> limit;
			private Member<SqlResultOffsetClause> resultOffset;
			private Member<SqlFetchFirstClause> fetchFirstClause;
			
			/// <summary>Create a new <see cref="PgValuesQuery"/> node builder.</summary>
			public Builder(PgValuesQuery? origin = null): base(origin) {
				// With no origin, every member starts at its default, and BuildImpl then takes the
				// PgEmit.Instance.ValuesQuery path.
				if (origin is not null) {
					this.tableValueConstructor = origin.TableValueConstructor;
					if (origin.OrderBy.HasValue) { this.orderBy.Value = origin.OrderBy.Value; }
					if (origin.Limit.HasValue) { this.limit.Value = origin.Limit.Value; }
					if (origin.ResultOffset.HasValue) { this.resultOffset.Value = origin.ResultOffset.Value; }
					if (origin.FetchFirstClause.HasValue) { this.fetchFirstClause.Value = origin.FetchFirstClause.Value; }
				}
			}
			
			/// <summary>
			/// Matches the node's AstType.
			/// </summary>
			public override int TypeId => PgConstants.ValuesQuery;
			
			/// <summary>Gets the builder for the <see cref="TableValueConstructor"/> member.</summary>
			public SequenceBuilder<SqlExpr, SqlComma> TableValueConstructorBuilder => tableValueConstructorBuilder ??= this.CreateSequenceBuilder(tableValueConstructor);
			/// <summary>Gets or sets the <see cref="TableValueConstructor"/> member.</summary>
			public Sequence<SqlExpr, SqlComma> TableValueConstructor {
				get => tableValueConstructor;
				set {
					// The new value is stored first, then the builder is marked modified. Last,
					// the cached sequence builder is dropped, so a stale builder cannot override
					// this value in BuildImpl or TableValueConstructorBuilder.
					tableValueConstructor = value;
					this.SetModified();
					tableValueConstructorBuilder = null;
				}
			}
			/// <summary>Gets or sets the <see cref="PgValuesQuery.OrderBy">OrderBy</see> member.</summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public SqlOrderBy OrderBy {
				get => orderBy.Value;
				// Goes through Member.SetValue with this builder as owner, not through a plain
				// field write, unlike the TableValueConstructor setter.
				set => orderBy.SetValue(value, this);
			}
			
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public TBuilder GetOrderByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : AnsiSql.AST.SqlOrderBy
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// The field is passed by reference, so a nested builder obtained here is stored in
				// the member. BuildImpl later builds that nested builder in preference to the
				// member's plain value.
				return ((IBaseBuilder)this).GetBuilder(factory, ref this.orderBy);
			}
			
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public AnsiSql.AST.SqlOrderBy.Builder GetOrderByBuilder() {
				// Uses the default SqlOrderBy factory, so the nested builder is a
				// SqlOrderBy.Builder.
				return this.GetOrderByBuilder(AnsiSql.AST.SqlOrderBy.Factory);
			}
			
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public void SetOrderByBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : AnsiSql.AST.SqlOrderBy
			{
				// The given builder is stored in the member, and BuildImpl builds it in place of
				// any plain value.
				this.orderBy.SetBuilder(builder, this);
			}
			
			/// <summary>Gets the member proxy for the <see cref="PgValuesQuery.OrderBy">OrderBy</see> member.</summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public MemberProxy<AnsiSql.AST.SqlOrderBy> GetOrderBySlot() => CreateMemberProxy(
				this,
				MemberAccessors.orderBy ??= new MemberAccessor<AnsiSql.AST.SqlOrderBy, Builder>(static builder => ref builder.orderBy)
			);
			/// <summary>Gets or sets the <see cref="PgValuesQuery.Limit">Limit</see> member.</summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public SqlLimitClause Limit {
				get => limit.Value;
				set => limit.SetValue(value, this);
			}
			
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public TBuilder GetLimitBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : AnsiSql.AST.SqlLimitClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// There is no overload here without a factory, so callers must always supply the
				// factory for the limit node type.
				return ((IBaseBuilder)this).GetBuilder(factory, ref this.limit);
			}
			
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public void SetLimitBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : AnsiSql.AST.SqlLimitClause
			{
				// Stores an existing builder for the limit clause; it is built when this builder
				// is built.
				this.limit.SetBuilder(builder, this);
			}
			
			/// <summary>Gets the member proxy for the <see cref="PgValuesQuery.Limit">Limit</see> member.</summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public MemberProxy<AnsiSql.AST.SqlLimitClause> GetLimitSlot() => CreateMemberProxy(
				this,
				MemberAccessors.limit ??= new MemberAccessor<AnsiSql.AST.SqlLimitClause, Builder>(static builder => ref builder.limit)
			);
			/// <summary>Gets or sets the <see cref="PgValuesQuery.ResultOffset">ResultOffset</see> member.</summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public SqlResultOffsetClause ResultOffset {
				get => resultOffset.Value;
				set => resultOffset.SetValue(value, this);
			}
			
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public TBuilder GetResultOffsetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : AnsiSql.AST.SqlResultOffsetClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Stored by reference in the same way as OrderBy, so the nested offset builder is
				// picked up in BuildImpl.
				return ((IBaseBuilder)this).GetBuilder(factory, ref this.resultOffset);
			}
			
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public void SetResultOffsetBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : AnsiSql.AST.SqlResultOffsetClause
			{
				// Stores the given builder for the offset clause in its member.
				this.resultOffset.SetBuilder(builder, this);
			}
			
			/// <summary>Gets the member proxy for the <see cref="PgValuesQuery.ResultOffset">ResultOffset</see> member.</summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public MemberProxy<AnsiSql.AST.SqlResultOffsetClause> GetResultOffsetSlot() => CreateMemberProxy(
				this,
				MemberAccessors.resultOffset ??= new MemberAccessor<AnsiSql.AST.SqlResultOffsetClause, Builder>(static builder => ref builder.resultOffset)
			);
			/// <summary>Gets or sets the <see cref="PgValuesQuery.FetchFirstClause">FetchFirstClause</see> member.</summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public SqlFetchFirstClause FetchFirstClause {
				get => fetchFirstClause.Value;
				set => fetchFirstClause.SetValue(value, this);
			}
			
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public TBuilder GetFetchFirstClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : AnsiSql.AST.SqlFetchFirstClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Stored by reference in the same way as OrderBy, so the nested fetch-first
				// builder is picked up in BuildImpl.
				return ((IBaseBuilder)this).GetBuilder(factory, ref this.fetchFirstClause);
			}
			
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public AnsiSql.AST.SqlFetchFirstClause.Builder GetFetchFirstClauseBuilder() {
				// Uses the default SqlFetchFirstClause factory.
				return this.GetFetchFirstClauseBuilder(AnsiSql.AST.SqlFetchFirstClause.Factory);
			}
			
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public void SetFetchFirstClauseBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : AnsiSql.AST.SqlFetchFirstClause
			{
				// Stores the given builder for the fetch-first clause in its member.
				this.fetchFirstClause.SetBuilder(builder, this);
			}
			
			/// <summary>Gets the member proxy for the <see cref="PgValuesQuery.FetchFirstClause">FetchFirstClause</see> member.</summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public MemberProxy<AnsiSql.AST.SqlFetchFirstClause> GetFetchFirstClauseSlot() => CreateMemberProxy(
				this,
				MemberAccessors.fetchFirstClause ??= new MemberAccessor<AnsiSql.AST.SqlFetchFirstClause, Builder>(static builder => ref builder.fetchFirstClause)
			);
			
			/// <summary>
			/// Static caches shared by all Builder instances. Each accessor is created on the first
			/// call to its Get...Slot method and reused afterwards; the static lambdas return a
			/// reference to the matching field of whichever builder is passed in.
			/// </summary>
			private sealed class MemberAccessors {
				internal static MemberAccessor<AnsiSql.AST.SqlOrderBy, Builder>? orderBy;
				internal static MemberAccessor<AnsiSql.AST.SqlLimitClause, Builder>? limit;
				internal static MemberAccessor<AnsiSql.AST.SqlResultOffsetClause, Builder>? resultOffset;
				internal static MemberAccessor<AnsiSql.AST.SqlFetchFirstClause, Builder>? fetchFirstClause;
			}
			
			protected override PgValuesQuery BuildImpl() {
				// Origin path: every clause is passed explicitly through Option.New, so Copy takes
				// the builder's current state rather than falling back to the origin's. The
				// origin's Values keyword is kept, because Copy always reuses it.
				if (Origin is not null) {
					return Origin.Copy(
						tableValueConstructor: tableValueConstructorBuilder?.Build() ?? tableValueConstructor,
						orderBy: Option.New(orderBy.Builder?.Build() ?? orderBy.Value),
						limit: Option.New(limit.Builder?.Build() ?? limit.Value),
						resultOffset: Option.New(resultOffset.Builder?.Build() ?? resultOffset.Value),
						fetchFirstClause: Option.New(fetchFirstClause.Builder?.Build() ?? fetchFirstClause.Value),
						trackerTokenSource: CopyTrackerToken
					);
				}
				// Path with no origin: the node is made through PgEmit.Instance.ValuesQuery, with
				// no keyword argument and with the builder's Comments. For each member, a nested
				// builder's output wins over the plain value.
				try {
					return PgEmit.Instance.ValuesQuery(
						tableValueConstructor: tableValueConstructorBuilder?.Build() ?? tableValueConstructor,
						orderBy: orderBy.Builder?.Build() ?? orderBy.Value,
						limit: limit.Builder?.Build() ?? limit.Value,
						resultOffset: resultOffset.Builder?.Build() ?? resultOffset.Value,
						fetchFirstClause: fetchFirstClause.Builder?.Build() ?? fetchFirstClause.Value,
						comments: Comments
					);
				}
				catch (ArgumentNullException @ex) {
					// An ArgumentNullException raised while creating the node is replaced by the
					// exception GetMissingMemberException returns, and that exception is what the
					// caller sees.
					throw GetMissingMemberException(@ex);
				}
			}
		}
	}
}
#nullable restore
