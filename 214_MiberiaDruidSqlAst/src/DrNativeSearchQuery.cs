/*
 * Models a search query as an immutable syntax-tree node with one required data-source expression,
 * two required sequences (intervals and comma-separated dimensions), and an optional search
 * predicate and limit. The internal constructors reject null required members, then hand off to
 * protected constructors that only assign fields; the error-node constructors bypass both.
 * GetSlot, the serializer and Replace all visit the five members in one fixed order. Edits never
 * mutate a node: Copy, Replace and the nested Builder each obtain a fresh node from
 * DrEmit.Instance.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Druid.Sql.Ast
{
  public class DrNativeSearchQuery: DrStat, ISqlTopLevelStatement, IScriptTopLevelElement, ISqlCodeUnit, ISqlReferencingElement, ISqlNamedElement
  {
    public const string NodeName = "NativeSearchQuery";

    /// <summary>
    /// Created on the first read of the Factory property and reused for every later read.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Returned by Serializer.Key to tag this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723716777706L;

    public string CodeUnitCategory => "DQL";
    public ElementKind GetElementKind() => ElementKind.DruidNativeQuery;
    public readonly SqlExpr DataSource;
    public readonly Sequence<DrInterval> Intervals;
    public readonly Sequence<SqlExpr, SqlComma> Dimensions;
    public readonly Option<SqlExpr> SearchPredicate;
    public readonly Option<SqlExpr> Limit;

    /// <summary>
    /// Validation runs inside the initializer's argument list because a constructor initializer
    /// cannot be preceded by statements. MemberValidation either throws or returns true, so the
    /// conditional always passes dataSource through. The trailing 0 selects the overload that only
    /// assigns fields.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal DrNativeSearchQuery(SqlExpr dataSource, Sequence<DrInterval> intervals, Sequence<SqlExpr, SqlComma> dimensions, Option<SqlExpr> searchPredicate, Option<SqlExpr> limit)
      : this(MemberValidation(dataSource , intervals , dimensions) ? dataSource : null, intervals, dimensions, searchPredicate, limit, 0)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlExpr dataSource, Sequence<DrInterval> intervals, Sequence<SqlExpr, SqlComma> dimensions)
    {
      // Only the first null is reported, checked in the order DataSource, Intervals, Dimensions.
      // For example, a call where both intervals and dimensions are null throws with ParamName
      // "Intervals". SearchPredicate and Limit are Option values and are not checked.
      var paramName = dataSource == null
        ? nameof(DataSource)
        : intervals == null
        ? nameof(Intervals)
        : dimensions == null
        ? nameof(Dimensions)
        : null;
      if (paramName != null)
        throw new ArgumentNullException(paramName, $"{nameof(DrNativeSearchQuery)} must not contain null members.");
      return true;
    }
    /// <summary>
    /// Assigns fields without any null check. The int parameter exists only to give this overload a
    /// distinct signature. The serializer's CreateObject uses it, so deserialized nodes skip
    /// validation and carry no location.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected DrNativeSearchQuery(SqlExpr dataSource, Sequence<DrInterval> intervals, Sequence<SqlExpr, SqlComma> dimensions, Option<SqlExpr> searchPredicate, Option<SqlExpr> limit, int __filler)
      : base(0)
    {
		DataSource = dataSource;
		Intervals = intervals;
		Dimensions = dimensions;
		SearchPredicate = searchPredicate;
		Limit = limit;
    }

    /// <summary>
    /// Same validation as the location-free constructor, but the source location is passed by ref
    /// to the base.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal DrNativeSearchQuery(SqlExpr dataSource, Sequence<DrInterval> intervals, Sequence<SqlExpr, SqlComma> dimensions, Option<SqlExpr> searchPredicate, Option<SqlExpr> limit, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(dataSource , intervals , dimensions) ? dataSource : null, intervals, dimensions, searchPredicate, limit)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected DrNativeSearchQuery(ref LocationInfo locationInfo, SqlExpr dataSource, Sequence<DrInterval> intervals, Sequence<SqlExpr, SqlComma> dimensions, Option<SqlExpr> searchPredicate, Option<SqlExpr> limit)
      : base(ref locationInfo, false)
    {
		DataSource = dataSource;
		Intervals = intervals;
		Dimensions = dimensions;
		SearchPredicate = searchPredicate;
		Limit = limit;
    }

    /// <summary>
    /// Error-node constructors leave every member at its default, so DataSource and both sequences
    /// are null on such nodes.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected DrNativeSearchQuery(ref LocationInfo locationInfo,  bool isError) : base(ref locationInfo, isError) {}
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal DrNativeSearchQuery(Sequence<PlainAtom> text) : base(text) {}
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal DrNativeSearchQuery(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) {}
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected DrNativeSearchQuery(PlainAtom node) : base(node) {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => DrConstants.NativeSearchQuery;
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Index order here (0 data source through 4 limit) must match SlotCount and the order used
      // by Replace and the serializer.
      switch (index)
      {
        // DataSource is a bare expression and is filled through the slot. The sequences and
        // options fill the slot themselves.
        case 0: return slot.Fill(DataSource);
        case 1: return Intervals.Fill(ref slot);
        case 2: return Dimensions.Fill(ref slot);
        case 3: return SearchPredicate.Fill(ref slot);
        case 4: return Limit.Fill(ref slot);
      }
      // Any index outside 0 to 4 throws.
      throw new ArgumentException("Index out of bounds");
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 5;
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<DrNativeSearchQuery, Builder> Factory => factory ?? (factory = new NodeFactory());
    /// <summary>
    /// A null reference argument keeps the current member, so Copy can never null out DataSource,
    /// Intervals or Dimensions. The Option parameters are nullable wrappers: leaving them null
    /// keeps the current value, while passing any Option replaces it, even one without a value.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public DrNativeSearchQuery Copy(SqlExpr dataSource = null, Sequence<DrInterval> intervals = null, Sequence<SqlExpr, SqlComma> dimensions = null, Option<SqlExpr>? searchPredicate = default(Option<SqlExpr>?), Option<SqlExpr>? limit = default(Option<SqlExpr>?), ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var result = DrEmit.Instance.CreateNativeSearchQuery(dataSource ?? DataSource, intervals ?? Intervals, dimensions ?? Dimensions, searchPredicate.HasValue ? searchPredicate.Value : SearchPredicate, limit.HasValue ? limit.Value : Limit);
      // Runs after creation, with the new node and the optional token source.
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Each member goes through the replacer context in slot order, and a new node is created
      // from the results.
      return DrEmit.Instance.CreateNativeSearchQuery(ctx.Apply(DataSource), ctx.Apply(Intervals), ctx.Apply(Dimensions), ctx.Apply(SearchPredicate), ctx.Apply(Limit));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    class NodeFactory: Factory<DrNativeSearchQuery,Builder>
    {
      /// <summary>
      /// Both overloads back the factory's error nodes with the constructors that set no members.
      /// </summary>
      protected override DrNativeSearchQuery CreateErrorNode(ref LocationInfo location)
         => new DrNativeSearchQuery(ref location);
      protected override DrNativeSearchQuery CreateErrorNode(Sequence<PlainAtom> text)
         => new DrNativeSearchQuery(text);
      public override Builder CreateBuilder(DrNativeSearchQuery node)
        => new Builder(node);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<DrNativeSearchQuery>
    {
      public override long Key => uniqueKey;
      /// <summary>
      /// The write order must match the read order in CreateObject. Reordering either side would
      /// feed members into the wrong constructor parameters.
      /// </summary>
      protected override void WriteChildren(DrNativeSearchQuery node, SerializerContext ctx)
      {
        ctx.Write(node.DataSource);
        node.Intervals.Serialize(ctx);
        node.Dimensions.Serialize(ctx);
        node.SearchPredicate.Serialize(ctx);
        node.Limit.Serialize(ctx);
      }
      protected override DrNativeSearchQuery CreateObject(SerializerContext ctx)
      {
        // Reads in the same order as WriteChildren and uses the non-validating constructor, so
        // null required members are not rejected here.
        return new DrNativeSearchQuery((SqlExpr)ctx.Read(), Sequence<DrInterval>.Read(ctx), Sequence<SqlExpr, SqlComma>.Read(ctx), Option<SqlExpr>.Read(ctx), Option<SqlExpr>.Read(ctx), 0);
      }
    }
    /// <summary>
    /// A NodeBuilder can produce rationalized replacement nodes in a helpful way
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<DrNativeSearchQuery>
    {
      /// <summary>
      /// Each sequence is held both as a plain value and as an optional builder. When the builder
      /// exists, BuildImpl uses its Build result in place of the stored value.
      /// </summary>
      private Sequence<DrInterval> intervals;
      private SequenceBuilder<DrInterval> intervalsBuilder;
      private Sequence<SqlExpr, SqlComma> dimensions;
      private SequenceBuilder<SqlExpr, SqlComma> dimensionsBuilder;
      private Member<SqlExpr> dataSource;
      private Member<SqlExpr> searchPredicate;
      private Member<SqlExpr> limit;
      public Builder(DrNativeSearchQuery origin = null)
        : base(origin)
      {
        // Optional members are copied only when present, so an absent predicate or limit stays
        // unset in the builder.
        if(origin != null)
        {
          dataSource.Value = origin.DataSource;
          intervals = origin.Intervals;
          dimensions = origin.Dimensions;
          if (origin.SearchPredicate.HasValue) searchPredicate.Value = origin.SearchPredicate.Value;
          if (origin.Limit.HasValue) limit.Value = origin.Limit.Value;
        }
      }
      public override int TypeId => DrConstants.NativeSearchQuery;
      public SqlExpr DataSource
      {
        get => dataSource.Value;
        // Only the required member rejects null here; the SearchPredicate and Limit setters accept
        // null.
        set => dataSource.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(DataSource)} value can't be null."), this);
      }
      public TBuilder GetDataSourceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref dataSource); }
      public void SetDataSourceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr { dataSource.SetBuilder(builder, this);}
      public MemberProxy<SqlExpr> GetDataSourceSlot() => CreateMemberProxy(this, builder => ref builder.dataSource);

      /// <summary>
      /// Built from the current intervals on first access. Assigning Intervals later discards it,
      /// so edits made through an older builder are dropped in favour of the assigned sequence.
      /// </summary>
      public SequenceBuilder<DrInterval> IntervalsBuilder => intervalsBuilder ?? (intervalsBuilder = CreateSequenceBuilder(intervals));
      public Sequence<DrInterval> Intervals
      {
        get => intervals;
        set {
          intervals = value;
          // Marks the builder as changed before the stale sequence builder is cleared.
          SetModified();
          intervalsBuilder = null;
        }
      }
      

      /// <summary>
      /// Same lazy pattern as IntervalsBuilder: created from the current dimensions and cleared
      /// whenever Dimensions is assigned.
      /// </summary>
      public SequenceBuilder<SqlExpr, SqlComma> DimensionsBuilder => dimensionsBuilder ?? (dimensionsBuilder = CreateSequenceBuilder(dimensions));
      public Sequence<SqlExpr, SqlComma> Dimensions
      {
        get => dimensions;
        set {
          dimensions = value;
          SetModified();
          dimensionsBuilder = null;
        }
      }
      

      public SqlExpr SearchPredicate
      {
        get => searchPredicate.Value;
        set => searchPredicate.SetValue(value, this);
      }
      public TBuilder GetSearchPredicateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref searchPredicate); }
      public void SetSearchPredicateBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr { searchPredicate.SetBuilder(builder, this);}
      public MemberProxy<SqlExpr> GetSearchPredicateSlot() => CreateMemberProxy(this, builder => ref builder.searchPredicate);
      public SqlExpr Limit
      {
        get => limit.Value;
        set => limit.SetValue(value, this);
      }
      public TBuilder GetLimitBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref limit); }
      public void SetLimitBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr { limit.SetBuilder(builder, this);}
      public MemberProxy<SqlExpr> GetLimitSlot() => CreateMemberProxy(this, builder => ref builder.limit);
      protected override DrNativeSearchQuery BuildImpl()
      {
        // With an origin, Copy fills any null required member from the origin. The predicate and
        // limit are always wrapped with Option.New, so they always replace the origin's values. A
        // nested builder's result wins over a stored value.
        if (this.Origin != null)
        {
          return Origin.Copy(dataSource: dataSource.GetValue(), intervals: intervalsBuilder?.Build() ?? intervals, dimensions: dimensionsBuilder?.Build() ?? dimensions, searchPredicate: Option.New(searchPredicate.Builder?.Build() ?? searchPredicate.Value), limit: Option.New(limit.Builder?.Build() ?? limit.Value), trackerTokenSource: CopyTrackerToken);
        }
        else
        {
          // Without an origin there is no fallback, so a missing required member surfaces as
          // ArgumentNullException. That exception is rethrown as the builder's missing-member
          // exception.
          try
          {
            return DrEmit.Instance.NativeSearchQuery(dataSource: dataSource.GetValue(), intervals: intervalsBuilder?.Build() ?? intervals, dimensions: dimensionsBuilder?.Build() ?? dimensions, searchPredicate: searchPredicate.Builder?.Build() ?? searchPredicate.Value, limit: limit.Builder?.Build() ?? limit.Value);
          }
          catch (ArgumentNullException ex)
          {
            throw GetMissingMemberException(ex);
          }
        }
      }
    }
  }
}
