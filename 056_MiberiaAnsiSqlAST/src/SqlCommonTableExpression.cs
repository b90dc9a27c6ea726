/*
 * Models one common table expression as an immutable syntax node with nine children in a fixed
 * order: an optional RECURSIVE keyword, the query name, an optional column name list, an optional
 * AS keyword, the parenthesized DML query, and optional search and cycle clauses. Nodes come from
 * the validating internal constructors, from Copy and Replace (both of which go through SqlEmit),
 * from the Serializer, or from the mutable Builder, whose BuildImpl either copies its origin or
 * calls SqlEmit. GetSlot, WriteChildren and CreateObject each walk the children in the same order,
 * so any change to the members must update all three together with SlotCount.
 */
#pragma warning disable 474,169,1591,169,1591,168,3021
namespace Miberia.AnsiSql.AST
{
    using System.Diagnostics.CodeAnalysis;

  using System.ComponentModel.Composition;

  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;

    public class SqlCommonTableExpression : SqlWithElement
    {
      /// <summary>
      /// Empty when the keyword is absent; Copy and the Builder treat it as a bool, where true
      /// recreates Keyword.Recursive.
      /// </summary>
      public readonly global::Zenletia.Common.AST.Option<SqlKeyword> Recursive;

      public readonly SqlName QueryName;

      public readonly global::Zenletia.Common.AST.Option<SqlColumnNameList> WithColumnNameList;

      public readonly global::Zenletia.Common.AST.Option<SqlKeyword> Aas;

      /// <summary>
      /// Lpar and Rpar are always carried over from the original node by Copy, and the Builder has
      /// no setter for them.
      /// </summary>
      public readonly SqlPunctuator Lpar;

      public readonly ISqlDml Query;

      public readonly SqlPunctuator Rpar;

      public readonly global::Zenletia.Common.AST.Option<SqlSearchClause> Search;

      public readonly global::Zenletia.Common.AST.Option<SqlCycleClause> Cycle;

      public const string NodeName = "CommonTableExpression";

      private static NodeFactory factory;

      /// <summary>
      /// Returned by Serializer.Key; changing it changes the key reported for this node type.
      /// </summary>
      private const long uniqueKey = 639276723486233008L;

      [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
      public override string GetName()
      {
        // The node's name is the full-format name of its QueryName, so two CTEs share a name
        // exactly when their query names format the same.
        return this.QueryName.GetName(NameFormat.Fullname);
      }

      [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "Excluded by 'ExcludeFromCodeCoverage' (see docs/ErrorReporting.md)")]
      [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3", Justification = "Excluded by 'ExcludeFromCodeCoverage' (see docs/ErrorReporting.md)")]
      [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Excluded by 'ExcludeFromCodeCoverage' (see docs/ErrorReporting.md)")]
      [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Excluded by 'ExcludeFromCodeCoverage' (see docs/ErrorReporting.md)")]
      [ExcludeFromCodeCoverage]
      private static bool MemberValidation(SqlName queryName, SqlPunctuator lpar, ISqlDml query, SqlPunctuator rpar)
      {
        // Only the four required members are checked, and they are checked in slot order, so the
        // first null wins: if lpar and query are both null, the exception names "Lpar". The Option
        // members are structs and need no check.
        var name =
          queryName == null ? "QueryName" :
          lpar == null ? "Lpar" :
          query == null ? "Query" :
          rpar == null ? "Rpar" :
          (string)null;

        if (name != null)
           throw new System.ArgumentNullException(name, "SqlCommonTableExpression must not contain null members.");

        // Returning true lets the call sit inside a constructor initializer, which cannot contain
        // statements.
        return true;
      }

      /// <summary>
      /// The conditional runs MemberValidation before chaining. It either throws or returns true,
      /// so the default branch is never taken. The trailing 0 selects the assigning constructor,
      /// whose signature differs from this one only by that int.
      /// </summary>
      [ExcludeFromCodeCoverage]
      internal SqlCommonTableExpression(global::Zenletia.Common.AST.Option<SqlKeyword> recursive, SqlName queryName, global::Zenletia.Common.AST.Option<SqlColumnNameList> withColumnNameList, global::Zenletia.Common.AST.Option<SqlKeyword> aas, SqlPunctuator lpar, ISqlDml query, SqlPunctuator rpar, global::Zenletia.Common.AST.Option<SqlSearchClause> search, global::Zenletia.Common.AST.Option<SqlCycleClause> cycle) : this(MemberValidation(queryName, lpar, query, rpar) ? recursive : default, queryName, withColumnNameList, aas, lpar, query, rpar, search, cycle, 0) { }

      /// <summary>
      /// Same validation trick as above, but it chains to the constructor that also records the
      /// source location.
      /// </summary>
      [ExcludeFromCodeCoverage]
      internal SqlCommonTableExpression(global::Zenletia.Common.AST.Option<SqlKeyword> recursive, SqlName queryName, global::Zenletia.Common.AST.Option<SqlColumnNameList> withColumnNameList, global::Zenletia.Common.AST.Option<SqlKeyword> aas, SqlPunctuator lpar, ISqlDml query, SqlPunctuator rpar, global::Zenletia.Common.AST.Option<SqlSearchClause> search, global::Zenletia.Common.AST.Option<SqlCycleClause> cycle, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(queryName, lpar, query, rpar) ? recursive : default, queryName, withColumnNameList, aas, lpar, query, rpar, search, cycle) { }

      [ExcludeFromCodeCoverage]
      [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "Excluded by 'ExcludeFromCodeCoverage' (see docs/ErrorReporting.md)")]
      [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3", Justification = "Excluded by 'ExcludeFromCodeCoverage' (see docs/ErrorReporting.md)")]
      [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Excluded by 'ExcludeFromCodeCoverage' (see docs/ErrorReporting.md)")]
      [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Excluded by 'ExcludeFromCodeCoverage' (see docs/ErrorReporting.md)")]
      protected SqlCommonTableExpression(global::Zenletia.Common.AST.Option<SqlKeyword> recursive, SqlName queryName, global::Zenletia.Common.AST.Option<SqlColumnNameList> withColumnNameList, global::Zenletia.Common.AST.Option<SqlKeyword> aas, SqlPunctuator lpar, ISqlDml query, SqlPunctuator rpar, global::Zenletia.Common.AST.Option<SqlSearchClause> search, global::Zenletia.Common.AST.Option<SqlCycleClause> cycle, int __filler)
        : base(0)
      {
        this.Recursive = recursive;
        this.QueryName = queryName;
        this.WithColumnNameList = withColumnNameList;
        this.Aas = aas;
        this.Lpar = lpar;
        this.Query = query;
        this.Rpar = rpar;
        this.Search = search;
        this.Cycle = cycle;
      }

      /// <summary>
      /// Passes false as the error flag to the base, marking a regular node with a location.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected SqlCommonTableExpression(ref LocationInfo locationInfo, global::Zenletia.Common.AST.Option<SqlKeyword> recursive, SqlName queryName, global::Zenletia.Common.AST.Option<SqlColumnNameList> withColumnNameList, global::Zenletia.Common.AST.Option<SqlKeyword> aas, SqlPunctuator lpar, ISqlDml query, SqlPunctuator rpar, global::Zenletia.Common.AST.Option<SqlSearchClause> search, global::Zenletia.Common.AST.Option<SqlCycleClause> cycle)
        : base(ref locationInfo, false)
      {
        this.Recursive = recursive;
        this.QueryName = queryName;
        this.WithColumnNameList = withColumnNameList;
        this.Aas = aas;
        this.Lpar = lpar;
        this.Query = query;
        this.Rpar = rpar;
        this.Search = search;
        this.Cycle = cycle;
      }

      /// <summary>
      /// Leaves every member at its default, so QueryName, Lpar, Query and Rpar are null on nodes
      /// built this way.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected SqlCommonTableExpression(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
      {
      }

      [ExcludeFromCodeCoverage]
      protected internal SqlCommonTableExpression(Sequence<PlainAtom> text)
        : base(text)
      {
      }

      /// <summary>
      /// Used by NodeFactory.CreateErrorNode; passes true as the error flag and assigns no members.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected internal SqlCommonTableExpression(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
      {
      }

      [ExcludeFromCodeCoverage]
      protected SqlCommonTableExpression(PlainAtom node)
        : base(node)
      {
      }

      [ExcludeFromCodeCoverage]
      protected override int AstType
      {
        // Must match Builder.TypeId so that a builder and the node it produces report the same
        // type.
        get { return SqlConstants.CommonTableExpression; }
      }

      [ExcludeFromCodeCoverage]
      protected override int GetSlot(int index, ref Slot slot)
      {
        // Index 0..8 follows declaration order. Option members fill the slot through their own
        // Fill, while required members go through slot.Fill. Any index outside 0..8, including a
        // negative one, throws ArgumentException.
        return index switch
        {
          0 => this.Recursive.Fill(ref slot),
          1 => slot.Fill(this.QueryName),
          2 => this.WithColumnNameList.Fill(ref slot),
          3 => this.Aas.Fill(ref slot),
          4 => slot.Fill(this.Lpar),
          5 => slot.Fill(this.Query),
          6 => slot.Fill(this.Rpar),
          7 => this.Search.Fill(ref slot),
          8 => this.Cycle.Fill(ref slot),
          _ => throw new System.ArgumentException("Index out of bounds"),
        };
      }

      [ExcludeFromCodeCoverage]
      protected override int SlotCount
      {
        // Must equal the number of cases in GetSlot.
        get { return 9; }
      }

      [ExcludeFromCodeCoverage]
      public static Zenletia.Common.AST.Factory<SqlCommonTableExpression, Builder> Factory
      {
        // Created on first access and cached in the static field for later calls.
        get { return factory ?? (factory = new NodeFactory()); }
      }

      [ExcludeFromCodeCoverage]
      public SqlCommonTableExpression Copy(bool? recursive = null,SqlName queryName = null,global::Zenletia.Common.AST.Option<SqlColumnNameList>? withColumnNameList = null,bool? aas = null,ISqlDml query = null,global::Zenletia.Common.AST.Option<SqlSearchClause>? search = null,global::Zenletia.Common.AST.Option<SqlCycleClause>? cycle = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
      {
        // Each nullable argument set to null keeps the current member. For the two keywords, true
        // inserts a fresh Keyword token and false clears the option: Copy(recursive: false) on a
        // RECURSIVE CTE yields one without it. Passing an empty Option for withColumnNameList,
        // search or cycle clears that clause. queryName and query cannot be cleared this way,
        // because null falls back to the existing value.
        var r = SqlEmit.Instance.CreateCommonTableExpression(
          recursive.HasValue ? recursive.Value ? (global::Zenletia.Common.AST.Option<SqlKeyword>)Keyword.Recursive : global::Zenletia.Common.AST.Option.Empty : this.Recursive,
          queryName ?? this.QueryName,
          withColumnNameList.HasValue ? withColumnNameList.Value : this.WithColumnNameList,
          aas.HasValue ? aas.Value ? (global::Zenletia.Common.AST.Option<SqlKeyword>)Keyword.Aas : global::Zenletia.Common.AST.Option.Empty : this.Aas,
          this.Lpar,
          query ?? this.Query,
          this.Rpar,
          search.HasValue ? search.Value : this.Search,
          cycle.HasValue ? cycle.Value : this.Cycle);

        // Links the new node to this one through the optional token source; it runs after the node
        // is created, since it needs the result.
        TrackCopy(r, trackerTokenSource);

        return r;
      }

      [ExcludeFromCodeCoverage]
      protected override Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
      {
        // Every child, including the punctuators, passes through ctx.Apply in slot order, and the
        // node is rebuilt from the results.
        return SqlEmit.Instance.CreateCommonTableExpression(
          ctx.Apply(this.Recursive),
          ctx.Apply(this.QueryName),
          ctx.Apply(this.WithColumnNameList),
          ctx.Apply(this.Aas),
          ctx.Apply(this.Lpar),
          ctx.Apply(this.Query),
          ctx.Apply(this.Rpar),
          ctx.Apply(this.Search),
          ctx.Apply(this.Cycle));
      }

      [ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<SqlCommonTableExpression, Builder>
    {
        /// <summary>
        /// Error nodes come either from a location alone or from raw text, matching the two
        /// protected internal constructors.
        /// </summary>
        protected override SqlCommonTableExpression CreateErrorNode(ref LocationInfo location)
        {
          return new SqlCommonTableExpression(ref location);
        }

        protected override SqlCommonTableExpression CreateErrorNode(Sequence<PlainAtom> text)
        {
          return new SqlCommonTableExpression(text);
        }

        public override Builder CreateBuilder(SqlCommonTableExpression node)
        {
          return new Builder(node);
        }
      }

      [SuppressMessage("Microsoft.MSInternal", "CA908:AvoidTypesThatRequireJitCompilationInPrecompiledAssemblies", Justification = "This service is run in an external complier, there is no Jit compilation.")]
      [ExcludeFromCodeCoverage]
      [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlCommonTableExpression>
    {
        /// <summary>
        /// The Export attribute above registers this class as an ISerializerDelegate for
        /// composition; this fixed key is what it reports.
        /// </summary>
        public override long Key { get { return uniqueKey; } }

        protected override void WriteChildren(SqlCommonTableExpression node, SerializerContext ctx)
        {
          // Option members write their own presence, while required members are written directly.
          // CreateObject reads them back in exactly this order.
          node.Recursive.Serialize(ctx);
          ctx.Write(node.QueryName);
          node.WithColumnNameList.Serialize(ctx);
          node.Aas.Serialize(ctx);
          ctx.Write(node.Lpar);
          ctx.Write(node.Query);
          ctx.Write(node.Rpar);
          node.Search.Serialize(ctx);
          node.Cycle.Serialize(ctx);
        }

        protected override SqlCommonTableExpression CreateObject(SerializerContext ctx)
        {
          // The trailing 0 selects the assigning constructor directly, so MemberValidation does
          // not run on deserialized members.
          return new SqlCommonTableExpression(
            Zenletia.Common.AST.Option<SqlKeyword>.Read(ctx),
            (SqlName)ctx.Read(),
            Zenletia.Common.AST.Option<SqlColumnNameList>.Read(ctx),
            Zenletia.Common.AST.Option<SqlKeyword>.Read(ctx),
            (SqlPunctuator)ctx.Read(),
            (ISqlDml)ctx.Read(),
            (SqlPunctuator)ctx.Read(),
            Zenletia.Common.AST.Option<SqlSearchClause>.Read(ctx),
            Zenletia.Common.AST.Option<SqlCycleClause>.Read(ctx),
            0);
        }
      }

      [ExcludeFromCodeCoverage]
      public new class Builder : global::Zenletia.Common.AST.CompoundBuilder<SqlCommonTableExpression>
      {
        /// <summary>
        /// Keywords are kept as bool? rather than tokens. Null means "leave unchanged" when
        /// building from an origin and "not given" otherwise.
        /// </summary>
        private bool? recursive;

        /// <summary>
        /// Each Member holds either a finished node or a nested builder; BuildImpl prefers the
        /// nested builder's result when one is set.
        /// </summary>
        private Zenletia.Common.AST.BaseBuilder.Member<SqlName> queryName;

        private Zenletia.Common.AST.BaseBuilder.Member<SqlColumnNameList> withColumnNameList;

        private bool? aas;

        private Zenletia.Common.AST.BaseBuilder.Member<ISqlDml> query;

        private Zenletia.Common.AST.BaseBuilder.Member<SqlSearchClause> search;

        private Zenletia.Common.AST.BaseBuilder.Member<SqlCycleClause> cycle;

        public Builder(SqlCommonTableExpression origin = null)
          : base(origin)
        {
          // Without an origin every member starts unset, and BuildImpl then relies on the
          // queryName and query being supplied.
          if (origin != null)
          {
            if (origin.Recursive.HasValue)
            {
              // This always stores true, because it only runs when the keyword is present. An
              // origin without RECURSIVE leaves the field null, which Copy treats as "keep the
              // current, empty value".
              this.recursive = origin.Recursive.HasValue;
            }
            this.queryName.Value = origin.QueryName;
            if (origin.WithColumnNameList.HasValue)
            {
              this.withColumnNameList.Value = origin.WithColumnNameList.Value;
            }
            if (origin.Aas.HasValue)
            {
              this.aas = origin.Aas.HasValue;
            }
            // Lpar and Rpar are not captured; BuildImpl takes them from the origin through Copy or
            // lets SqlEmit create them.
            this.query.Value = origin.Query;
            if (origin.Search.HasValue)
            {
              this.search.Value = origin.Search.Value;
            }
            if (origin.Cycle.HasValue)
            {
              this.cycle.Value = origin.Cycle.Value;
            }
          }
        }

        public override int TypeId
        {
          get { return SqlConstants.CommonTableExpression; }
        }

        public bool? Recursive
        {
          get { return this.recursive; }
          // SetModified marks the builder as changed, since a plain bool? field cannot report that
          // itself.
          set { this.recursive = value; SetModified(); }
        }

        public SqlName QueryName
        {
          get { return this.queryName.Value; }
          // Required member: null is rejected here instead of failing later at build time.
          set { this.queryName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "QueryName value can't be null."), this); }
        }

      public TBuilder GetQueryNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
      {
        // Returns the nested builder for the query name, creating it through the factory when
        // needed. The member is passed by ref so the slot records the builder.
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.queryName);
      }
      
      public void SetQueryNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlName
      {
        // Attaches an externally created builder; its result replaces the stored value when
        // BuildImpl runs.
        this.queryName.SetBuilder(builder, this);
      }
      
      public Zenletia.Common.AST.MemberProxy<SqlName> GetQueryNameSlot()
      {
        // The ref-returning lambda lets the proxy read and write this builder's field in place.
        return CreateMemberProxy<SqlCommonTableExpression.Builder, SqlName>(this, builder => ref builder.queryName);
      }

      public SqlColumnNameList WithColumnNameList
      {
        get { return this.withColumnNameList.Value; }
        // Unlike QueryName, null is accepted, so the column list can be cleared.
        set { this.withColumnNameList.SetValue(value, this); }
      }

      public TBuilder GetWithColumnNameListBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlColumnNameList where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
      {
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlColumnNameList, TNode, TBuilder>(factory, ref this.withColumnNameList);
      }

      public SqlColumnNameList.Builder GetWithColumnNameListBuilder()
      {
        // Convenience overload that uses the column list's own default factory.
        return GetWithColumnNameListBuilder<SqlColumnNameList, SqlColumnNameList.Builder>(SqlColumnNameList.Factory);
      }
      
      public void SetWithColumnNameListBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlColumnNameList
      {
        // Attaches an external builder for the column list, which BuildImpl builds ahead of any
        // stored value.
        this.withColumnNameList.SetBuilder(builder, this);
      }
      
      public Zenletia.Common.AST.MemberProxy<SqlColumnNameList> GetWithColumnNameListSlot()
      {
        // Proxy over the column list field, read and written in place through the ref-returning
        // lambda.
        return CreateMemberProxy<SqlCommonTableExpression.Builder, SqlColumnNameList>(this, builder => ref builder.withColumnNameList);
      }

        public bool? Aas
        {
          get { return this.aas; }
          // Same tri-state handling as Recursive: true adds AS, false removes it, and null keeps
          // the origin's choice.
          set { this.aas = value; SetModified(); }
        }

        public ISqlDml Query
        {
          get { return this.query.Value; }
          // Required member, so null is rejected just as it is for QueryName.
          set { this.query.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Query value can't be null."), this); }
        }

      public TBuilder GetQueryBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlDml where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
      {
        // Returns the nested builder for the query, created through the factory when needed; the
        // class constraint allows reference-typed builders only.
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<ISqlDml, TNode, TBuilder>(factory, ref this.query);
      }
      
      public void SetQueryBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : class, ISqlDml
      {
        // Attaches an external builder for the query, which BuildImpl builds ahead of any stored
        // value.
        this.query.SetBuilder(builder, this);
      }
      
      public Zenletia.Common.AST.MemberProxy<ISqlDml> GetQuerySlot()
      {
        // Proxy over the query field, read and written in place through the ref-returning lambda.
        return CreateMemberProxy<SqlCommonTableExpression.Builder, ISqlDml>(this, builder => ref builder.query);
      }

      public SqlSearchClause Search
      {
        get { return this.search.Value; }
        // Nullable like the other optional clauses; null clears the search clause.
        set { this.search.SetValue(value, this); }
      }

      public TBuilder GetSearchBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlSearchClause where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
      {
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlSearchClause, TNode, TBuilder>(factory, ref this.search);
      }

      public SqlSearchClause.Builder GetSearchBuilder()
      {
        // Convenience overload that uses the search clause's own default factory.
        return GetSearchBuilder<SqlSearchClause, SqlSearchClause.Builder>(SqlSearchClause.Factory);
      }
      
      public void SetSearchBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlSearchClause
      {
        // Attaches an external builder for the search clause, which BuildImpl builds ahead of any
        // stored value.
        this.search.SetBuilder(builder, this);
      }
      
      public Zenletia.Common.AST.MemberProxy<SqlSearchClause> GetSearchSlot()
      {
        // Proxy over the search field, read and written in place through the ref-returning lambda.
        return CreateMemberProxy<SqlCommonTableExpression.Builder, SqlSearchClause>(this, builder => ref builder.search);
      }

      public SqlCycleClause Cycle
      {
        get { return this.cycle.Value; }
        // Nullable like the other optional clauses; null clears the cycle clause.
        set { this.cycle.SetValue(value, this); }
      }

      public TBuilder GetCycleBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlCycleClause where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
      {
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlCycleClause, TNode, TBuilder>(factory, ref this.cycle);
      }

      public SqlCycleClause.Builder GetCycleBuilder()
      {
        // Convenience overload that uses the cycle clause's own default factory.
        return GetCycleBuilder<SqlCycleClause, SqlCycleClause.Builder>(SqlCycleClause.Factory);
      }
      
      public void SetCycleBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlCycleClause
      {
        // Attaches an external builder for the cycle clause, which BuildImpl builds ahead of any
        // stored value.
        this.cycle.SetBuilder(builder, this);
      }
      
      public Zenletia.Common.AST.MemberProxy<SqlCycleClause> GetCycleSlot()
      {
        // Proxy over the cycle field, read and written in place through the ref-returning lambda.
        return CreateMemberProxy<SqlCommonTableExpression.Builder, SqlCycleClause>(this, builder => ref builder.cycle);
      }

        protected override SqlCommonTableExpression BuildImpl()
        {
          if (this.Origin != null)
          {
            // Editing an existing node goes through Copy, which keeps the origin's parentheses and
            // applies the bool? keywords with Copy's null-means-keep rule. Each optional clause is
            // the nested builder's output if one is attached, otherwise the stored value, wrapped
            // in an Option.
            return this.Origin.Copy(this.recursive, this.queryName.GetValue(), Zenletia.Common.AST.Option.New(this.withColumnNameList.Builder?.Build() ?? this.withColumnNameList.Value), this.aas, this.query.GetValue(), Zenletia.Common.AST.Option.New(this.search.Builder?.Build() ?? this.search.Value), Zenletia.Common.AST.Option.New(this.cycle.Builder?.Build() ?? this.cycle.Value),this.CopyTrackerToken);
          }

          // Only this branch converts exceptions; failures in the Copy branch above propagate
          // unchanged.
          try
          {
            // The two required members are passed positionally and the rest by name, along with
            // any comments gathered on the builder.
            return SqlEmit.Instance.CommonTableExpression(this.queryName.GetValue(), this.query.GetValue(), recursive: this.recursive, withColumnNameList: this.withColumnNameList.Builder?.Build() ?? this.withColumnNameList.Value, aas: this.aas, search: this.search.Builder?.Build() ?? this.search.Value, cycle: this.cycle.Builder?.Build() ?? this.cycle.Value, comments: base.Comments);
          }
          catch (System.ArgumentNullException e)
          {
            // A null required member surfaces from SqlEmit as ArgumentNullException and is
            // rethrown as the builder's missing-member exception.
            throw GetMissingMemberException(e);
          }
        }
      }
    }
}
