/*
 * Defines an immutable syntax-tree node for a query that adds optional qualify and fetch-limit
 * clauses to the order-by, offset and fetch-first clauses inherited from SqlSetQuery. The internal
 * constructors check that Query is not null and then chain to protected constructors that store
 * the members. Copy, Replace and the Builder all create new nodes through SfEmit.Instance instead
 * of changing an existing one. GetSlot, Replace, the Serializer's write and read order and the
 * Builder all handle the six children in one fixed order: Query, Qualify, OrderBy, ResultOffset,
 * FetchFirstClause, FetchLimit.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Sequence = Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom>;

namespace Miberia.SnowFlake.Sql.Ast
{
  public class SfQuerySyntax : SqlSetQuery
  {
    #region Children Accessors
    /// <summary>
    /// The one required child. It is slot 0 in GetSlot and the first thing the Serializer writes,
    /// and the validating constructors reject null for it.
    /// </summary>
    [First] public readonly ISqlQuery Query;

    /// <summary>
    /// Optional child, exposed as slot 1 right after Query.
    /// </summary>
    [After("Query")] public readonly Option<SqlQualify> Qualify;

    /// <summary>
    /// Optional child that follows the inherited FetchFirstClause and is the last slot, index 5.
    /// </summary>
    [After("FetchFirstClause")] public readonly Option<SfFetchLimit> FetchLimit;
    #endregion

    #region Public Constants
    public const string NodeName = "QuerySyntax";
    #endregion
    #region Initialization Token
    /// <summary>
    /// Set once by the static constructor; the instance constructors read it only for effect.
    /// </summary>
    private static readonly Nil InitToken;

    static SfQuerySyntax()
    {
      // Reading SfLanguageServices.InitToken here makes the static initialization of
      // SfLanguageServices run no later than this type's own.
      InitToken = SfLanguageServices.InitToken;
    }
    #endregion

    /// <summary>
    /// Check members to assign during constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfQuerySyntax(
        ISqlQuery query,
        Option<SqlQualify> qualify,
        Option<SqlOrderBy> orderBy,
        Option<SqlResultOffsetClause> resultOffset,
        Option<SqlFetchFirstClause> fetchFirstClause,
        Option<SfFetchLimit> fetchLimit)
        : this(
              MemberValidation(query) ? query : default,
              qualify,
              orderBy,
              resultOffset,
              fetchFirstClause,
              fetchLimit,
              default)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(ISqlQuery query)
    {
      // A constructor initializer cannot hold statements, so the check runs as an expression that
      // either throws or returns true; the default branch of the calling ternary is never taken.
      if(query is null)
        throw new System.ArgumentNullException("Query", "SfQuerySyntax must not contain null members.");

      // Only Query is checked; every other member is an Option and may be empty.
      return true;
    }

    /// <summary>
    /// Constructor for SfQuerySyntax.
    /// </summary>
    /// <see cref="SfQuerySyntax"/>
    [ExcludeFromCodeCoverage]
    protected SfQuerySyntax(
        ISqlQuery query,
        Option<SqlQualify> qualify,
        Option<SqlOrderBy> orderBy,
        Option<SqlResultOffsetClause> resultOffset,
        Option<SqlFetchFirstClause> fetchFirstClause,
        Option<SfFetchLimit> fetchLimit,
        int __filler)
        : base(
              orderBy,
              resultOffset,
              fetchFirstClause,
              default)
    {
      // Each instance constructor touches InitToken so that the static setup above has taken place
      // before the node's members are set.
      _ = InitToken;
      // The trailing int parameter is never read. It only makes this signature differ from the
      // internal validating constructor with the same six members, which chains here by passing
      // default.
      this.Query = query;
      this.Qualify = qualify;
      // The base constructor already received orderBy, resultOffset and fetchFirstClause, so this
      // class stores only the three members the base type does not know.
      this.FetchLimit = fetchLimit;
    }

    /// <summary>
    /// Check members to assign during constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfQuerySyntax(
        ISqlQuery query,
        Option<SqlQualify> qualify,
        Option<SqlOrderBy> orderBy,
        Option<SqlResultOffsetClause> resultOffset,
        Option<SqlFetchFirstClause> fetchFirstClause,
        Option<SfFetchLimit> fetchLimit,
        ref LocationInfo locationInfo)
        : this(
              ref locationInfo,
              MemberValidation(query) ? query : default,
              qualify,
              orderBy,
              resultOffset,
              fetchFirstClause,
              fetchLimit)
    {
    }

    /// <summary>
    /// Constructor for SfQuerySyntax.
    /// </summary>
    /// <see cref="SfQuerySyntax"/>
    [ExcludeFromCodeCoverage]
    protected SfQuerySyntax(
        ref LocationInfo locationInfo,
        ISqlQuery query,
        Option<SqlQualify> qualify,
        Option<SqlOrderBy> orderBy,
        Option<SqlResultOffsetClause> resultOffset,
        Option<SqlFetchFirstClause> fetchFirstClause,
        Option<SfFetchLimit> fetchLimit)
        : base(
              ref locationInfo,
              orderBy,
              resultOffset,
              fetchFirstClause)
    {
      // Same as the constructor above, but also passes the source location on to the base by
      // reference.
      _ = InitToken;
      this.Query = query;
      this.Qualify = qualify;
      this.FetchLimit = fetchLimit;
    }

    /// <summary>
    /// Constructor with error flag.
    /// </summary>
    /// <see cref="SqlASTNode"/>
    [ExcludeFromCodeCoverage]
    protected SfQuerySyntax(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
      // Error node: Query, Qualify and FetchLimit keep their default values here, so Query may be
      // null on such a node.
      _ = InitToken;
    }

    /// <summary>
    /// For internal use only. Error token constructor. Ignores signature.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SfQuerySyntax(Sequence text)
        : base(text)
    {
      // Error node built from the raw text sequence; the members are not set.
      _ = InitToken;
    }

    /// <summary>
    /// Internal use only. Error token constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SfQuerySyntax(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
      // Always marks the node as an error by passing true to the base.
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected SfQuerySyntax(PlainAtom node)
        : base(node)
    {
      // Builds from a PlainAtom through the base constructor and leaves this class's members
      // unset.
      _ = InitToken;
    }
    #region Public Properties
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      // Must match Builder.TypeId, which returns the same constant.
      get { return SfConstants.QuerySyntax; }
    }
    #endregion

    #region Overrides of CompoundASTNode
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Maps a child index to its member. Index 0 fills the slot from Query directly because it is
      // not optional, while the Options fill it themselves. Any index outside 0 to 5 throws
      // ArgumentException.
      switch(index)
      {
        case 0:
          return slot.Fill(this.Query);
        case 1:
          return this.Qualify.Fill(ref slot);
        case 2:
          return this.OrderBy.Fill(ref slot);
        case 3:
          return this.ResultOffset.Fill(ref slot);
        case 4:
          return this.FetchFirstClause.Fill(ref slot);
        case 5:
          return this.FetchLimit.Fill(ref slot);
        default:
          throw new System.ArgumentException(@"Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      // Must equal the number of cases handled in GetSlot.
      get { return 6; }
    }
    #endregion

    #region Factory
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SfQuerySyntax, Builder>
    {
      /// <summary>
      /// Error nodes from a location go through the constructor that always sets the error flag.
      /// </summary>
      protected override SfQuerySyntax CreateErrorNode(ref LocationInfo location)
      {
        return new SfQuerySyntax(ref location);
      }

      /// <summary>
      /// Error nodes from raw text go through the Sequence constructor.
      /// </summary>
      protected override SfQuerySyntax CreateErrorNode(Sequence text)
      {
        return new SfQuerySyntax(text);
      }

      /// <summary>
      /// Returns a builder seeded with the given node, so BuildImpl will copy it.
      /// </summary>
      public override Builder CreateBuilder(SfQuerySyntax node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<SfQuerySyntax, Builder> Factory
    {
      // The factory is created on first access and cached in the field below.
      get { return factory ?? (factory = new NodeFactory()); }
    }

    private static NodeFactory factory;
    #endregion

    #region Copy Methods
    [ExcludeFromCodeCoverage]
    protected override SqlSetQuery CopySetQuery(
      Option<SqlOrderBy>? orderBy,
      Option<SqlResultOffsetClause>? resultOffset,
      Option<SqlFetchFirstClause>? fetchFirstClause,
      ICopyTrackerTokenSource trackerTokenSource)
    {
      // Base-class copy hook that changes only inherited clauses. Query, Qualify and FetchLimit
      // are passed as null, so Copy keeps this node's values for them.
      return this.Copy(
        orderBy: orderBy,
        resultOffset: resultOffset,
        fetchFirstClause: fetchFirstClause,
        trackerTokenSource: trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    public SfQuerySyntax Copy(
        ISqlQuery? query = default,
        Option<SqlQualify>? qualify = default,
        Option<SqlOrderBy>? orderBy = default,
        Option<SqlResultOffsetClause>? resultOffset = default,
        Option<SqlFetchFirstClause>? fetchFirstClause = default,
        Option<SfFetchLimit>? fetchLimit = default,
        ICopyTrackerTokenSource? trackerTokenSource = default)
    {
      // A null argument keeps the current value. The Options are wrapped in Nullable so that "not
      // given" (null) differs from "given as empty": Copy(qualify: an empty Option) clears
      // Qualify, while Copy() keeps it. Query uses ??, so Copy cannot clear it.
      SfQuerySyntax n = SfEmit.Instance.CreateQuerySyntax(
          query ?? this.Query,
          qualify.HasValue ? qualify.Value : this.Qualify,
          orderBy.HasValue ? orderBy.Value : this.OrderBy,
          resultOffset.HasValue ? resultOffset.Value : this.ResultOffset,
          fetchFirstClause.HasValue ? fetchFirstClause.Value : this.FetchFirstClause,
          fetchLimit.HasValue ? fetchLimit.Value : this.FetchLimit);
      // Links the new node to this one through the tracker token source, which may be null.
      TrackCopy(n, trackerTokenSource);
      return n;
    }
    #endregion
    #region Overrides of CompoundASTNode
    /// <summary>
    /// Reimplements Compound::Replace.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Applies the replacer to each child in slot order and builds a new node from the results;
      // this node is left unchanged.
      return SfEmit.Instance.CreateQuerySyntax(
          ctx.Apply(this.Query),
          ctx.Apply(this.Qualify),
          ctx.Apply(this.OrderBy),
          ctx.Apply(this.ResultOffset),
          ctx.Apply(this.FetchFirstClause),
          ctx.Apply(this.FetchLimit));
    }
    #endregion

    /// <summary>
    /// Reimplements Compound::Services.
    /// </summary>
    /// <see cref="Compound.Services"/>
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      // Every instance reports the shared SfLanguageServices instance.
      get { return SfLanguageServices.Instance; }
    }
    #region Serialization

    /// <summary>
    /// Serializes a SfQuerySyntax instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SfQuerySyntax>
    {
      public override long Key
      {
        // Identifies this serializer; it returns the constant uniqueKey declared below.
        get { return uniqueKey; }
      }

      protected override void WriteChildren(SfQuerySyntax node, SerializerContext ctx)
      {
        // The write order must match the read order in CreateObject, or the children will be read
        // into the wrong members.
        ctx.Write(node.Query);
        node.Qualify.Serialize(ctx);
        node.OrderBy.Serialize(ctx);
        node.ResultOffset.Serialize(ctx);
        node.FetchFirstClause.Serialize(ctx);
        node.FetchLimit.Serialize(ctx);
      }

      protected override SfQuerySyntax CreateObject(SerializerContext ctx)
      {
        // Uses the unvalidated constructor by passing default for the filler, so a null Query read
        // from the stream is not rejected here. The cast throws if the object read back is not an
        // ISqlQuery.
        return new SfQuerySyntax(
            (ISqlQuery)ctx.Read(),
            Option<SqlQualify>.Read(ctx),
            Option<SqlOrderBy>.Read(ctx),
            Option<SqlResultOffsetClause>.Read(ctx),
            Option<SqlFetchFirstClause>.Read(ctx),
            Option<SfFetchLimit>.Read(ctx),
            default);
      }
    }

    /// <summary>
    /// Returned by Serializer.Key.
    /// </summary>
    private const long uniqueKey = 639276724022954448L;
    #endregion

    #region Builder
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SfQuerySyntax>
    {
      /// <summary>
      /// Each Member holds either a finished node or a nested builder. BuildImpl prefers the
      /// builder's result over the value.
      /// </summary>
      private Member<ISqlQuery> query;
      private Member<SqlQualify> qualify;
      private Member<SqlOrderBy> orderBy;
      private Member<SqlResultOffsetClause> resultOffset;
      private Member<SqlFetchFirstClause> fetchFirstClause;
      private Member<SfFetchLimit> fetchLimit;

      public Builder(SfQuerySyntax origin = null)
          : base(origin)
      {
        // Query is always copied from origin. The optional clauses are copied only when present,
        // so empty Options leave their members unset.
        if(origin is object)
        {
          this.query.Value = origin.Query;
          if(origin.Qualify.HasValue) this.qualify.Value = origin.Qualify.Value;
          if(origin.OrderBy.HasValue) this.orderBy.Value = origin.OrderBy.Value;
          if(origin.ResultOffset.HasValue) this.resultOffset.Value = origin.ResultOffset.Value;
          if(origin.FetchFirstClause.HasValue) this.fetchFirstClause.Value = origin.FetchFirstClause.Value;
          if(origin.FetchLimit.HasValue) this.fetchLimit.Value = origin.FetchLimit.Value;
        }
      }

      public override int TypeId
      {
        get { return SfConstants.QuerySyntax; }
      }

      #region Children Accessors
      public ISqlQuery Query
      {
        get { return this.query.Value; }

        // Query is the only setter that rejects null; the optional clauses accept null to mean
        // absent.
        set { this.query.SetValue(value ?? throw new System.ArgumentNullException("value", "Query value can't be null."), this); }
      }

      public TBuilder GetQueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode : class, ISqlQuery
          where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        // Fetches a nested builder for the query through the given factory and stores it in the
        // query member.
        return GetBuilder<ISqlQuery, TNode, TBuilder>(factory, ref this.query);
      }

      public void SetQueryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlQuery
      {
        query.SetBuilder(builder, this);
      }

      public MemberProxy<ISqlQuery> GetQuerySlot()
      {
        // The ref-returning lambda lets the proxy read and write the member field in place.
        return CreateMemberProxy<Builder, ISqlQuery>(this, b => ref b.query);
      }

      public SqlQualify Qualify
      {
        get { return this.qualify.Value; }

        set { this.qualify.SetValue(value, this); }
      }

      public TBuilder GetQualifyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode : SqlQualify
          where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder<SqlQualify, TNode, TBuilder>(factory, ref this.qualify);
      }

      public void SetQualifyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlQualify
      {
        qualify.SetBuilder(builder, this);
      }

      public MemberProxy<SqlQualify> GetQualifySlot()
      {
        return CreateMemberProxy<Builder, SqlQualify>(this, b => ref b.qualify);
      }

      public SqlOrderBy OrderBy
      {
        get { return this.orderBy.Value; }

        set { this.orderBy.SetValue(value, this); }
      }

      public TBuilder GetOrderByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode : SqlOrderBy
          where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder<SqlOrderBy, TNode, TBuilder>(factory, ref this.orderBy);
      }

      /// <summary>
      /// Shortcut that uses SqlOrderBy.Factory, so the caller does not need to name the types.
      /// </summary>
      public SqlOrderBy.Builder GetOrderByBuilder()
      {
        return GetOrderByBuilder<SqlOrderBy, SqlOrderBy.Builder>(SqlOrderBy.Factory);
      }

      public void SetOrderByBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOrderBy
      {
        orderBy.SetBuilder(builder, this);
      }

      public MemberProxy<SqlOrderBy> GetOrderBySlot()
      {
        return CreateMemberProxy<Builder, SqlOrderBy>(this, b => ref b.orderBy);
      }

      public SqlResultOffsetClause ResultOffset
      {
        get { return this.resultOffset.Value; }

        set { this.resultOffset.SetValue(value, this); }
      }

      public TBuilder GetResultOffsetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode : SqlResultOffsetClause
          where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder<SqlResultOffsetClause, TNode, TBuilder>(factory, ref this.resultOffset);
      }

      public void SetResultOffsetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlResultOffsetClause
      {
        resultOffset.SetBuilder(builder, this);
      }

      public MemberProxy<SqlResultOffsetClause> GetResultOffsetSlot()
      {
        return CreateMemberProxy<Builder, SqlResultOffsetClause>(this, b => ref b.resultOffset);
      }

      public SqlFetchFirstClause FetchFirstClause
      {
        get { return this.fetchFirstClause.Value; }

        set { this.fetchFirstClause.SetValue(value, this); }
      }

      public TBuilder GetFetchFirstClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode : SqlFetchFirstClause
          where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder<SqlFetchFirstClause, TNode, TBuilder>(factory, ref this.fetchFirstClause);
      }

      public SqlFetchFirstClause.Builder GetFetchFirstClauseBuilder()
      {
        // Shortcut that uses SqlFetchFirstClause.Factory.
        return GetFetchFirstClauseBuilder<SqlFetchFirstClause, SqlFetchFirstClause.Builder>(SqlFetchFirstClause.Factory);
      }

      public void SetFetchFirstClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlFetchFirstClause
      {
        fetchFirstClause.SetBuilder(builder, this);
      }

      public MemberProxy<SqlFetchFirstClause> GetFetchFirstClauseSlot()
      {
        return CreateMemberProxy<Builder, SqlFetchFirstClause>(this, b => ref b.fetchFirstClause);
      }

      public SfFetchLimit FetchLimit
      {
        get { return this.fetchLimit.Value; }

        set { this.fetchLimit.SetValue(value, this); }
      }

      public TBuilder GetFetchLimitBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode : SfFetchLimit
          where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder<SfFetchLimit, TNode, TBuilder>(factory, ref this.fetchLimit);
      }

      public void SetFetchLimitBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SfFetchLimit
      {
        fetchLimit.SetBuilder(builder, this);
      }

      public MemberProxy<SfFetchLimit> GetFetchLimitSlot()
      {
        return CreateMemberProxy<Builder, SfFetchLimit>(this, b => ref b.fetchLimit);
      }
      #endregion
      #region IAstBuilder<SfQuerySyntax> Members
      protected override SfQuerySyntax BuildImpl()
      {
        // With an origin, the node is rebuilt through Copy so that the copy is tracked with this
        // builder's CopyTrackerToken. Without an origin, a fresh node is emitted. For each
        // optional clause, a nested builder's result is preferred, and its stored value is used
        // otherwise.
        if(Origin is object)
          return Origin.Copy(
              query: this.query.GetValue(),
              qualify: qualify.Builder?.Build() ?? qualify.Value,
              orderBy: orderBy.Builder?.Build() ?? orderBy.Value,
              resultOffset: resultOffset.Builder?.Build() ?? resultOffset.Value,
              fetchFirstClause: fetchFirstClause.Builder?.Build() ?? fetchFirstClause.Value,
              fetchLimit: fetchLimit.Builder?.Build() ?? fetchLimit.Value,
              trackerTokenSource: this.CopyTrackerToken);
        {
          try
          {
            // Fresh node with no origin to copy from or track.
            return SfEmit.Instance.QuerySyntax(
                query: this.query.GetValue(),
                qualify: qualify.Builder?.Build() ?? qualify.Value,
                orderBy: orderBy.Builder?.Build() ?? orderBy.Value,
                resultOffset: resultOffset.Builder?.Build() ?? resultOffset.Value,
                fetchFirstClause: fetchFirstClause.Builder?.Build() ?? fetchFirstClause.Value,
                fetchLimit: fetchLimit.Builder?.Build() ?? fetchLimit.Value);
          }
          catch(System.ArgumentNullException ex)
          {
            // A null member, such as an unset Query, surfaces as ArgumentNullException; it is
            // converted here into the builder's missing-member exception.
            throw GetMissingMemberException(ex);
          }
        }
      }
      #endregion
    }
    #endregion
  }
}
