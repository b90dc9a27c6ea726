/*
 * Defines two syntax-tree node types for an epoch clause. VtEpochQuery holds an At keyword and an
 * optional statement, and VtEpoch extends it with an Epoch keyword and a choice between a keyword
 * and a signed numeric literal. Each type exposes its children through numbered slots and
 * serializes them in that same order. Each creates error nodes through a factory that is built on
 * first use, and produces new nodes through VtEmit for Copy and Replace. Each has a mutable
 * Builder that starts empty or from an existing node: with an origin it builds by copying that
 * node, and without one it calls VtEmit and turns a missing member into the builder's own
 * exception.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using VT = Miberia.Vt.Sql.Ast;

namespace Miberia.Vt.Sql.Ast;

// Inside the namespace: at file level the alias would lose to the namespace Miberia.AnsiSql.
using AnsiSql = Miberia.AnsiSql.AST;

/// <summary>
/// Node for the At-Epoch form: it adds an Epoch keyword and either a keyword or a signed numeric
/// literal to the At keyword and optional statement inherited from VtEpochQuery, giving four slots
/// in all.
/// </summary>
public class VtEpoch: VtEpochQuery {
  [AfterAttribute("At")] public readonly VtKeyword Epoch;
  [AfterAttribute("Epoch")] public readonly Choice<AnsiSql.SqlKeyword, AnsiSql.SqlSignedNumericLiteral> LatestOrNumericLiteral;

  public const string NodeName = "Epoch";
  private static NodeFactory factory;
  private const long uniqueKey = 639276723730771142L;

  /// <summary>
  /// MemberValidation runs inside the constructor-initializer argument because no statement can run
  /// before a chained constructor. It either throws or returns true, so the ternary always passes
  /// at through unchanged. Query is not checked because it is an Option.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal VtEpoch(
    AnsiSql.SqlKeyword at,
    VtKeyword epoch,
    Choice<AnsiSql.SqlKeyword, AnsiSql.SqlSignedNumericLiteral> latestOrNumericLiteral,
    Option<AnsiSql.SqlStat> query
  ) : this(
    MemberValidation(
      at,
      epoch,
      latestOrNumericLiteral
    ) ? at : null,
    epoch,
    latestOrNumericLiteral,
    query,
    0
  ) { }

  [ExcludeFromCodeCoverage]
  private static bool MemberValidation(
    AnsiSql.SqlKeyword at,
    VtKeyword epoch,
    Choice<AnsiSql.SqlKeyword, AnsiSql.SqlSignedNumericLiteral> latestOrNumericLiteral
  ) {
    // Members are checked in the order At, Epoch, LatestOrNumericLiteral, and only the first null
    // one is named in the exception. The choice counts as null when its Value is null, as for a
    // default Choice.
    string nullMemberName =
      at == null ? nameof(At) :
      epoch == null ? NodeName :
      latestOrNumericLiteral.Value == null ? nameof(LatestOrNumericLiteral) :
    null;

    if (nullMemberName != null) {
      throw new ArgumentNullException(
        nullMemberName,
        "VtEpoch must not contain null members."
      );
    }

    return true;
  }

  /// <summary>
  /// The int parameter only separates this overload from the validating one that has the same
  /// leading parameters. This overload does no null checks, and the Serializer uses it to rebuild a
  /// node from children it has already read.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected VtEpoch(
    AnsiSql.SqlKeyword at,
    VtKeyword epoch,
    Choice<AnsiSql.SqlKeyword, AnsiSql.SqlSignedNumericLiteral> latestOrNumericLiteral,
    Option<AnsiSql.SqlStat> query,
    int __filler
  ) : base(
    at,
    query,
    0
  ) {
    this.Epoch = epoch;
    this.LatestOrNumericLiteral = latestOrNumericLiteral;
  }

  /// <summary>
  /// Same check-then-chain pattern as the first internal constructor, but this one also hands a
  /// source location to the base.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal VtEpoch(
    AnsiSql.SqlKeyword at,
    VtKeyword epoch,
    Choice<AnsiSql.SqlKeyword, AnsiSql.SqlSignedNumericLiteral> latestOrNumericLiteral,
    Option<AnsiSql.SqlStat> query,
    ref LocationInfo locationInfo
  ) : this(
    ref locationInfo,
    MemberValidation(
      at,
      epoch,
      latestOrNumericLiteral
    ) ? at : null,
    epoch,
    latestOrNumericLiteral,
    query
  ) { }

  [ExcludeFromCodeCoverage]
  protected VtEpoch(
    ref LocationInfo locationInfo, 
    AnsiSql.SqlKeyword at, 
    VtKeyword epoch,
    Choice<AnsiSql.SqlKeyword, AnsiSql.SqlSignedNumericLiteral> latestOrNumericLiteral,
    Option<AnsiSql.SqlStat> query
  ) : base(
    ref locationInfo,
    at,
    query
  ) {
    this.Epoch = epoch;
    this.LatestOrNumericLiteral = latestOrNumericLiteral;
  }

  /// <summary>
  /// The error-node constructors leave Epoch and LatestOrNumericLiteral unset. Code that reads them
  /// on such a node gets null and a default Choice.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected VtEpoch(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
  [ExcludeFromCodeCoverage]
  protected internal VtEpoch(Sequence<PlainAtom> text) : base(text) { }
  [ExcludeFromCodeCoverage]
  protected internal VtEpoch(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }

  [ExcludeFromCodeCoverage]
  protected VtEpoch(PlainAtom node) : base(node) { }

  [ExcludeFromCodeCoverage]
  protected override int AstType {
    get {
      return VtConstants.Epoch;
    }
  }

  /// <summary>
  /// Indexes follow the child order At, Epoch, choice, Query, the same order the Serializer writes,
  /// and SlotCount must stay at the highest index plus one. Any index outside 0 to 3 throws
  /// ArgumentException.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot) {
    switch (index) {
      case 0:
        return slot.Fill(At);
      case 1:
        return slot.Fill(Epoch);
      case 2:
        return LatestOrNumericLiteral.Fill(ref slot);
      case 3:
        return Query.Fill(ref slot);
      default:
        throw new ArgumentException("Index out of bounds");
    }
  }

  [ExcludeFromCodeCoverage]
  protected override int SlotCount {
    get {
      return 4;
    }
  }

  /// <summary>
  /// Created on the first read of this property, then reused from the static field.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public static Factory<VtEpoch, Builder> Factory { 
    get {
      if (factory == null) {
        factory = new NodeFactory();
      }

      return factory;
    }
  }

  [ExcludeFromCodeCoverage]
  private class NodeFactory : Factory<VtEpoch, Builder> {

    protected sealed override VtEpoch CreateErrorNode (ref LocationInfo location) {
      return new VtEpoch(ref location);
    }

    protected sealed override VtEpoch CreateErrorNode (Sequence<PlainAtom> text) {
      return new VtEpoch(text);
    }

    public override Builder CreateBuilder(VtEpoch node) {
      return new Builder(node);
    }
  }

  /// <summary>
  /// Exported through MEF as an ISerializerDelegate. Key tells this node type's records apart from
  /// those of other types.
  /// </summary>
  [ExcludeFromCodeCoverage]
  [ExportAttribute(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<VtEpoch> {
    
    public override long Key { get { return uniqueKey; } }
    
    protected override void WriteChildren(VtEpoch node, SerializerContext ctx) {
      ctx.Write(node.At);
      ctx.Write(node.Epoch);
      node.LatestOrNumericLiteral.Serialize(ctx);
      node.Query.Serialize(ctx);       
    }
    
    /// <summary>
    /// Reads the children in exactly the order WriteChildren wrote them, so changing one order
    /// without the other would cast stream entries to the wrong types. It goes through the
    /// non-validating constructor.
    /// </summary>
    protected override VtEpoch CreateObject(SerializerContext ctx) {
      return new VtEpoch(
        (AnsiSql.SqlKeyword)ctx.Read(),
        (VtKeyword)ctx.Read(),
        Choice<AnsiSql.SqlKeyword, AnsiSql.SqlSignedNumericLiteral>.Read(ctx),
        Option<AnsiSql.SqlStat>.Read(ctx), 
        0
      );
    }

  }

  /// <summary>
  /// The defaults mean "keep the current value": a Choice whose Kind is None keeps
  /// LatestOrNumericLiteral, and a null query keeps Query. For example, Copy(query:
  /// Option.New(stat)) gives a node with the same At, Epoch and choice but the new statement. At
  /// and Epoch cannot be changed here. The copy comes from VtEmit and is linked to this node by
  /// TrackCopy.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public new VtEpoch Copy(
    Choice<AnsiSql.SqlKeyword, AnsiSql.SqlSignedNumericLiteral> latestOrNumericLiteral = default(Choice<AnsiSql.SqlKeyword, AnsiSql.SqlSignedNumericLiteral>),
    Option<AnsiSql.SqlStat>? query = null,
    ICopyTrackerTokenSource trackerTokenSource = null
  ) {
    var copy = VtEmit.Instance.CreateEpoch(
      this.At,
      this.Epoch,
      latestOrNumericLiteral.Kind == ChoiceKind.None ? this.LatestOrNumericLiteral : latestOrNumericLiteral,
      query.HasValue ? query.Value : this.Query
    );

    this.TrackCopy(copy, trackerTokenSource);

    return copy;
  }
  
  /// <summary>
  /// With this override, VtEpochQuery.Copy called on a VtEpoch returns a VtEpoch that keeps its
  /// Epoch and choice, not a plain VtEpochQuery.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override VtEpochQuery CopyEpochQuery(Option<AnsiSql.SqlStat>? query, ICopyTrackerTokenSource trackerTokenSource) {
    return Copy(
      default(Choice<AnsiSql.SqlKeyword, AnsiSql.SqlSignedNumericLiteral>),
      query,
      trackerTokenSource
    );
  }

  /// <summary>
  /// Every child goes through the replacer context and a fresh node is built, so a replacement
  /// anywhere below yields a new VtEpoch and leaves this one as it was.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx) {
    return VtEmit.Instance.CreateEpoch(
      ctx.Apply(this.At),
      ctx.Apply(this.Epoch),
      ctx.Apply(this.LatestOrNumericLiteral),
      ctx.Apply(this.Query)
    );
  }

  [ExcludeFromCodeCoverage]
  public class Builder : CompoundBuilder<VtEpoch> {
    private Choice<AnsiSql.SqlKeyword, AnsiSql.SqlSignedNumericLiteral> latestOrNumericLiteral;
    private global::Zenletia.Common.AST.ChoiceBuilder<AnsiSql.SqlKeyword, AnsiSql.SqlSignedNumericLiteral> latestOrNumericLiteralBuilder;
    private Member<AnsiSql.SqlStat> query;

    /// <summary>
    /// Seeds the builder from origin. Query is taken only when the origin has one; otherwise the
    /// member stays unset.
    /// </summary>
    public Builder(VtEpoch origin = null) : base(origin) {
      if (origin != null) {
        this.latestOrNumericLiteral = origin.LatestOrNumericLiteral;
        if (origin.Query.HasValue) {
          query.Value = origin.Query.Value;
        }
      }
    }

    public override int TypeId {
      get { return VtConstants.Epoch; }
    }

    /// <summary>
    /// Created on first use from the current choice value and then cached. BuildImpl prefers this
    /// builder's result over the plain field.
    /// </summary>
    public ChoiceBuilder<AnsiSql.SqlKeyword, AnsiSql.SqlSignedNumericLiteral> LatestOrNumericLiteralBuilder {
      get {
        return this.latestOrNumericLiteralBuilder ?? (this.latestOrNumericLiteralBuilder = this.CreateChoiceBuilder(this.latestOrNumericLiteral));
      }
    }
    
    public Choice<AnsiSql.SqlKeyword, AnsiSql.SqlSignedNumericLiteral> LatestOrNumericLiteral {
      get { return this.latestOrNumericLiteral; }
      // Null is rejected only for a builder without origin; with an origin, a null-valued choice
      // is accepted. Setting a value drops any cached choice builder, so BuildImpl uses the value
      // just set instead of a stale builder.
      set { 
        if (this.Origin == null && value.Value == null) {
          throw new ArgumentNullException("value", "LatestOrNumericLiteral value can't be null.");
        }
        this.latestOrNumericLiteral = value;
        this.SetModified();
        this.latestOrNumericLiteralBuilder = null;
      }
    }

    public AnsiSql.SqlStat Query {
      get { return query.Value; }
      set { query.SetValue(value, this); }
    }
    public TBuilder GetQueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : AnsiSql.SqlStat where TBuilder : BaseBuilder, IAstBuilder<TNode> {
      return GetBuilder(factory, ref this.query);
    }
    public void SetQueryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : AnsiSql.SqlStat {
      query.SetBuilder(builder, this);
    }
    public MemberProxy<AnsiSql.SqlStat> GetQuerySlot() { 
      return CreateMemberProxy(this, b => ref b.query);
    }



    /// <summary>
    /// With an origin, the choice builder's result is also stored back into the field by the
    /// assignment inside the argument. The query is always wrapped with Option.New, so the nullable
    /// Copy argument has a value and the copy takes the builder's query instead of keeping the
    /// origin's.
    /// </summary>
    protected override VtEpoch BuildImpl() {
      if(this.Origin != null) {
        return this.Origin.Copy(
          this.latestOrNumericLiteralBuilder == null ? this.latestOrNumericLiteral : this.latestOrNumericLiteral = this.latestOrNumericLiteralBuilder.Build(),
          Option.New<AnsiSql.SqlStat>(this.query.Builder == null ? this.query.Value : this.query.Builder.Build()),
          this.CopyTrackerToken
        );
      }

      // Without an origin, VtEmit.Epoch receives only the choice, the query and the builder's
      // Comments. An ArgumentNullException from a missing member is rethrown as the exception
      // GetMissingMemberException returns.
      try {
        return VtEmit.Instance.Epoch(
          this.latestOrNumericLiteralBuilder == null ? this.latestOrNumericLiteral : this.latestOrNumericLiteral = this.latestOrNumericLiteralBuilder.Build(),
          this.query.Builder == null ? this.query.Value : this.query.Builder.Build(),
          Comments
        );
      }
      catch (ArgumentNullException e) {
        throw GetMissingMemberException(e);
      }
    }
  }
}

/// <summary>
/// Base node with two slots, the At keyword and an optional statement. VtEpoch derives from it and
/// widens it to four slots.
/// </summary>
public class VtEpochQuery : AnsiSql.SqlQuery, IVtAst {
  public readonly AnsiSql.SqlKeyword At;
  public readonly Option<AnsiSql.SqlStat> Query;

  public const string NodeName = "EpochQuery";
  private static NodeFactory factory;
  private const long uniqueKey = 639276723730772944L;

  
  /// <summary>
  /// Delegates to the virtual CopyEpochQuery so that a derived node can return its own type with
  /// its extra members kept. A null query keeps the current statement.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public new VtEpochQuery Copy(
    Option<AnsiSql.SqlStat>? query = null,
    ICopyTrackerTokenSource trackerTokenSource = null 
  ) {
    return CopyEpochQuery(query, trackerTokenSource);
  }


  [ExcludeFromCodeCoverage]
  protected virtual VtEpochQuery CopyEpochQuery(Option<AnsiSql.SqlStat>? query, ICopyTrackerTokenSource trackerTokenSource) {
    var copy = VtEmit.Instance.CreateEpochQuery(
      this.At,
      query.HasValue ? query.Value : this.Query
    );

    this.TrackCopy(copy, trackerTokenSource);
    
    return copy;
  }

  /// <summary>
  /// Same validate-in-initializer pattern as VtEpoch, here checking only At.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal VtEpochQuery(
    AnsiSql.SqlKeyword at,
    Option<AnsiSql.SqlStat> query
  ) : this(
    MemberValidation(at) ? at : null,
    query,
    0
  ) { }

  [ExcludeFromCodeCoverage]
  private static bool MemberValidation(
    AnsiSql.SqlKeyword at
  ) {
    string nullMemberName =
      at == null ? nameof(At) :
    null;

    if (nullMemberName != null) {
      throw new ArgumentNullException(
        nullMemberName,
        "VtEpochQuery must not contain null members."
      );
    }

    return true;
  }

  [ExcludeFromCodeCoverage]
  protected VtEpochQuery(
    AnsiSql.SqlKeyword at,
    Option<AnsiSql.SqlStat> query,
    int __filler
  ) : base(
    0
  ) {
    // Every constructor reads InitToken and discards it. The static constructor that fills the
    // field reads VtLanguageServices.InitToken, so static initialization of VtLanguageServices has
    // happened before any node of this type is set up.
    _ = InitToken;
    this.At = at;
    this.Query = query;
  }

  [ExcludeFromCodeCoverage]
  internal VtEpochQuery(
    AnsiSql.SqlKeyword at,
    Option<AnsiSql.SqlStat> query,
    ref LocationInfo locationInfo
  ) : this(
    ref locationInfo,
    MemberValidation(at) ? at : null,
    query
  ) { }

  [ExcludeFromCodeCoverage]
  protected VtEpochQuery(
    ref LocationInfo locationInfo, 
    AnsiSql.SqlKeyword at,
    Option<AnsiSql.SqlStat> query
  ) : base(
    ref locationInfo,
    false
  ) {
    _ = InitToken;
    this.At = at;
    this.Query = query;
  }

  [ExcludeFromCodeCoverage]
  protected VtEpochQuery(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    _ = InitToken;
  }
  
  [ExcludeFromCodeCoverage]
  protected internal VtEpochQuery(Sequence<PlainAtom> text) : base(text) {
    _ = InitToken;
  }

  [ExcludeFromCodeCoverage]
  protected internal VtEpochQuery(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) {
    _ = InitToken;
  }


  [ExcludeFromCodeCoverage]
  protected VtEpochQuery(PlainAtom node) : base(node) {
    _ = InitToken;
  }


  [ExcludeFromCodeCoverage]
  protected override int AstType {
    get {
      return VtConstants.EpochQuery;
    }
  }

  /// <summary>
  /// Index 0 is At and index 1 is Query. VtEpoch overrides this and SlotCount, keeps At at 0 and
  /// moves Query to 3.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot) {
    switch (index) {
      case 0:
        return slot.Fill(At);
      case 1:
        return Query.Fill(ref slot);
      default:
        throw new ArgumentException("Index out of bounds");
    }
  }

  [ExcludeFromCodeCoverage]
  protected override int SlotCount {
    get {
      return 2;
    }
  }

  /// <summary>
  /// Built on first access and then reused from the static field, as in VtEpoch.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public static Factory<VtEpochQuery, Builder> Factory { 
    get {
      if (factory == null) {
        factory = new NodeFactory();
      }

      return factory;
    }
  }

  [ExcludeFromCodeCoverage]
  private class NodeFactory : Factory<VtEpochQuery, Builder> {

    protected sealed override VtEpochQuery CreateErrorNode (ref LocationInfo location) {
      return new VtEpochQuery(ref location);
    }

    protected sealed override VtEpochQuery CreateErrorNode (Sequence<PlainAtom> text) {
      return new VtEpochQuery(text);
    }

    public override Builder CreateBuilder(VtEpochQuery node) {
      return new Builder(node);
    }
  }

  /// <summary>
  /// Applies the replacer context to both children and builds a new node through VtEmit instead of
  /// mutating this one.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx) {
    return VtEmit.Instance.CreateEpochQuery(
      ctx.Apply(this.At),
      ctx.Apply(this.Query)
    );
  }

  [ExcludeFromCodeCoverage]
  public override LanguageServices Services {
    get {
      return VtLanguageServices.Instance;
    }
  }


  [ExcludeFromCodeCoverage]
  [ExportAttribute(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<VtEpochQuery> {
    
    public override long Key { get { return uniqueKey; } }
    
    protected override void WriteChildren(VtEpochQuery node, SerializerContext ctx) {
      ctx.Write(node.At);
      node.Query.Serialize(ctx);       
    }
    
    /// <summary>
    /// Reads At and then the optional statement, matching the order of WriteChildren.
    /// </summary>
    protected override VtEpochQuery CreateObject(SerializerContext ctx) {
      return new VtEpochQuery(
        (AnsiSql.SqlKeyword)ctx.Read(),
        Option<AnsiSql.SqlStat>.Read(ctx), 
        0
      );
    }
  }
  
  [ExcludeFromCodeCoverage]
  public class Builder : CompoundBuilder<VtEpochQuery> {
    private Member<AnsiSql.SqlStat> query;

    /// <summary>
    /// Query is copied only when the origin has a statement; otherwise the member stays unset.
    /// </summary>
    public Builder(VtEpochQuery origin = null) : base(origin) {
      if (origin != null) {
        if (origin.Query.HasValue) {
          query.Value = origin.Query.Value;
        }
      }
    }

    public override int TypeId {
      get { return VtConstants.EpochQuery; }
    }


    public AnsiSql.SqlStat Query {
      get { return query.Value; }
      set { query.SetValue(value, this); }
    }
    public TBuilder GetQueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : AnsiSql.SqlStat where TBuilder : BaseBuilder, IAstBuilder<TNode> {
      return GetBuilder(factory, ref this.query);
    }
    public void SetQueryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : AnsiSql.SqlStat {
      query.SetBuilder(builder, this);
    }
    public MemberProxy<AnsiSql.SqlStat> GetQuerySlot() { 
      return CreateMemberProxy(this, b => ref b.query);
    }



    /// <summary>
    /// With an origin, Copy always receives a query wrapped in Option.New, so the copy takes the
    /// builder's statement. Without one, VtEmit.EpochQuery gets the statement and Comments, and a
    /// missing member is reported through GetMissingMemberException.
    /// </summary>
    protected override VtEpochQuery BuildImpl() {
      if(this.Origin != null) {
        return this.Origin.Copy(
          Option.New<AnsiSql.SqlStat>(this.query.Builder == null ? this.query.Value : this.query.Builder.Build()),
          this.CopyTrackerToken
        );
      }

      try {
        return VtEmit.Instance.EpochQuery(
          this.query.Builder == null ? this.query.Value : this.query.Builder.Build(),
          Comments
        );
      }
      catch (ArgumentNullException e) {
        throw GetMissingMemberException(e);
      }
    }
  }
  /// <summary>
  /// An explicit static constructor runs before the first instance is created or any static member
  /// is used, so InitToken is set by the time any constructor reads it.
  /// </summary>
  static VtEpochQuery() {
    InitToken = VtLanguageServices.InitToken;
  }
  private static readonly Nil InitToken;
}
