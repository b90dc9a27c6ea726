/*
 * Defines syntax-tree nodes for a SQL dialect. One node holds a name followed by a parenthesized,
 * comma-separated expression list. The others each hold a single keyword, with valid-time and
 * transaction-time variants under a shared abstract base. Each concrete node checks its members
 * for null, exposes them by slot index, copies and rewrites itself through TdEmit.Instance, and
 * pairs with a serializer whose write order must match its read order. Nodes are read-only;
 * changes go through a nested Builder, which either copies an origin node with some members
 * replaced or creates a fresh node from its own values.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
  #region UsingSpec

  /// <summary>
  /// Its four readonly members are set once by a constructor and are exposed to slot-based
  /// traversal in the order Name, Lpar, ExpressionList, Rpar.
  /// </summary>
  public class TdUsingSpec: TdCompound, IT12DataAst
  {
    public readonly SqlName Name;
    public readonly SqlPunctuator Lpar;
    public readonly Sequence<SqlExpr, SqlComma> ExpressionList;
    public readonly SqlPunctuator Rpar;

    public const string NodeName = "UsingSpec";

    /// <summary>
    /// MemberValidation either throws or returns true, so the conditional always passes name
    /// through unchanged. It exists only to run the null checks inside the initializer before
    /// chaining to the unchecked constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdUsingSpec(SqlName name, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expressionList, SqlPunctuator rpar) : this(MemberValidation(name, lpar, expressionList, rpar) ? name : null, lpar, expressionList, rpar, 0) { }
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlName name, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expressionList, SqlPunctuator rpar)
    {
      string paramName =
        name == null ? "Name" :
        lpar == null ? "Lpar" :
        expressionList == null ? "ExpressionList" :
        rpar == null ? "Rpar" :
          null;
      if (paramName != null) { throw new ArgumentNullException(paramName, "TdUsingSpec must not contain null members."); }
      return true;
    }
    /// <summary>
    /// Unchecked constructor: the unused int parameter only separates its signature from the
    /// checked overload. The serializer calls it, so deserialized nodes never go through
    /// MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdUsingSpec(SqlName name, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expressionList, SqlPunctuator rpar, int __filler) : base(0) { Name = name; Lpar = lpar; ExpressionList = expressionList; Rpar = rpar; }
    /// <summary>
    /// Same checks as the first constructor, but the node also records source location by chaining
    /// to the protected overload that takes the location first.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdUsingSpec(SqlName name, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expressionList, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name, lpar, expressionList, rpar) ? name : null, lpar, expressionList, rpar) { }
    [ExcludeFromCodeCoverage]
    protected TdUsingSpec(ref LocationInfo locationInfo, SqlName name, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expressionList, SqlPunctuator rpar) : base(ref locationInfo, false) { Name = name; Lpar = lpar; ExpressionList = expressionList; Rpar = rpar; }
    /// <summary>
    /// This constructor and the ones after it assign no members, so Name, Lpar, ExpressionList and
    /// Rpar stay null. The factory uses the location and text forms to build error nodes, so
    /// readers of those nodes must expect null members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdUsingSpec(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {  }
    [ExcludeFromCodeCoverage]
    protected internal TdUsingSpec(Sequence<PlainAtom> text) : base(text) {  }
    [ExcludeFromCodeCoverage]
    protected internal TdUsingSpec(ref LocationInfo locationInfo) : base(ref locationInfo, true) {  }
    [ExcludeFromCodeCoverage]
    protected TdUsingSpec(PlainAtom node) : base(node) {  }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdConstants.UsingSpec; } }
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return slot.Fill(Name);
        case 1: return slot.Fill(Lpar);
        case 2: return ExpressionList.Fill(ref slot);
        case 3: return slot.Fill(Rpar);
        default: throw new ArgumentException("Index out of bounds");
      }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 4; } }
    #region Factory
    [ExcludeFromCodeCoverage]
    private class NodeFactory :Factory<TdUsingSpec, TdUsingSpec.Builder>
    {
      protected override TdUsingSpec CreateErrorNode(ref LocationInfo location) { return new TdUsingSpec(ref location); }
      protected override TdUsingSpec CreateErrorNode(Sequence<PlainAtom> text) { return new TdUsingSpec(text); }
      public override TdUsingSpec.Builder CreateBuilder(TdUsingSpec node) { return new TdUsingSpec.Builder(node); }
    }

    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Factory<TdUsingSpec, TdUsingSpec.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    #endregion



    [ExcludeFromCodeCoverage]
    public TdUsingSpec Copy(SqlName name = null, Sequence<SqlExpr, SqlComma> expressionList = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var _copy = TdEmit.Instance.CreateUsingSpec(name ?? Name, Lpar, expressionList ?? ExpressionList, Rpar);
      TrackCopy(_copy, trackerTokenSource);
      return _copy;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return TdEmit.Instance.CreateUsingSpec(ctx.Apply(Name), ctx.Apply(Lpar), ctx.Apply(ExpressionList), ctx.Apply(Rpar));
    }

    #region Serializer

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdUsingSpec>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }
      protected override void WriteChildren (TdUsingSpec node, SerializerContext ctx)
      {
        ctx.Write(node.Name);
        ctx.Write(node.Lpar);
        node.ExpressionList.Serialize(ctx);
        ctx.Write(node.Rpar);
      }

      protected override TdUsingSpec CreateObject (SerializerContext ctx)
      {
        return new TdUsingSpec((SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<SqlExpr, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
      }
    }
    #endregion
    private const long uniqueKey = 639276723624331146L;

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdUsingSpec>
    {
      private Member<SqlName> name;
      private Sequence<SqlExpr, SqlComma> expressionList;
      private SequenceBuilder<SqlExpr, SqlComma> expressionListBuilder;

      /// <summary>
      /// With an origin, name and list start from the origin's values. Without one, both start
      /// unset.
      /// </summary>
      public Builder(TdUsingSpec origin = null) : base(origin)
      {
        if (origin != null)
        {
          this.name.Value = origin.Name;
          this.expressionList = origin.ExpressionList;
        }
      }

      public override int TypeId
      {
        get { return TdConstants.UsingSpec; }
      }

      public SqlName Name
      {
        get { return this.name.Value; }
        // A null value throws at assignment time rather than when Build is called.
        set { this.name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
      }
      /// <summary>
      /// Returns a builder for the name made by the given factory and attached to the name member,
      /// so its result becomes the name at build time.
      /// </summary>
      public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)  where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name); }
      public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName { this.name.SetBuilder(builder, this); }
      /// <summary>
      /// The proxy reads and writes the name member through a ref-returning accessor, not through
      /// the Name property.
      /// </summary>
      public MemberProxy<SqlName> GetNameSlot() { return CreateMemberProxy<Builder, SqlName>(this, b => ref b.name); }
      public SequenceBuilder<SqlExpr, SqlComma> ExpressionListBuilder
      {
        // Created on first access from the current expressionList, so edits made through it start
        // from that list.
        get { return expressionListBuilder ?? (expressionListBuilder = CreateSequenceBuilder<SqlExpr, SqlComma>(expressionList)); }
      }

      public Sequence<SqlExpr, SqlComma> ExpressionList
      {
        get
        {
          return expressionList;
        }
        // Drops any existing sequence builder. Without this, BuildImpl would still prefer the old
        // builder's result over the newly assigned list.
        set
        {
          this.expressionList = value;
          SetModified();
          this.expressionListBuilder = null;
        }
      }

      protected override TdUsingSpec BuildImpl()
      {
        if (Origin != null)
        {
          // Through Origin.Copy, a null name or list keeps the origin's value, and the parentheses
          // always come from the origin.
          return Origin.Copy(name.GetValue(), expressionListBuilder?.Build() ?? expressionList, CopyTrackerToken);
        }
        else
        {
          try
          {
            // Without an origin, the node is created from the name, the list and the collected
            // comments. An ArgumentNullException caused by an unset member is rethrown as a
            // missing-member exception.
            return TdEmit.Instance.UsingSpec(name.GetValue(), expressionListBuilder?.Build() ?? expressionList, Comments);
          }
          catch (ArgumentNullException e)
          {
            throw GetMissingMemberException(e);
          }
        }
      }
    }
  }
  #endregion


  #region ValidOrTransactionTime

  /// <summary>
  /// Base class for nodes whose only member is a single keyword. Subclasses differ in AST type,
  /// slot handling, serializer key and factory.
  /// </summary>
  public abstract class TdValidOrTransactionTime : SqlCompound, IT12DataAst
  {
    public readonly TdKeyword Keyword;

    public const string NodeName = "ValidOrTransactionTime";
    /// <summary>
    /// The static constructor reads TdLanguageServices.InitToken, and each constructor reads this
    /// field. Together these ensure that initialization has run before any node of this hierarchy
    /// is built.
    /// </summary>
    private static readonly Zenletia.Common.Nil InitToken;
    static TdValidOrTransactionTime() { InitToken = TdLanguageServices.InitToken; }

    [ExcludeFromCodeCoverage]
    protected TdValidOrTransactionTime(TdKeyword keyword, int __filler) : base(0) { _ = InitToken; Keyword = keyword; }
    [ExcludeFromCodeCoverage]
    protected TdValidOrTransactionTime(ref LocationInfo locationInfo, TdKeyword keyword) : base(ref locationInfo, false) { _ = InitToken; Keyword = keyword; }
    /// <summary>
    /// This constructor and the error constructors after it leave Keyword null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdValidOrTransactionTime(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken;  }
    [ExcludeFromCodeCoverage]
    protected TdValidOrTransactionTime(Sequence<PlainAtom> text) : base(text) { _ = InitToken;  }
    [ExcludeFromCodeCoverage]
    protected TdValidOrTransactionTime(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken;  }
    [ExcludeFromCodeCoverage]
    protected TdValidOrTransactionTime(PlainAtom node) : base(node) { _ = InitToken; }



    [ExcludeFromCodeCoverage]
    protected abstract TdValidOrTransactionTime CopyValidOrTransactionTime(ICopyTrackerTokenSource trackerTokenSource);
    [ExcludeFromCodeCoverage]
    public TdValidOrTransactionTime Copy(ICopyTrackerTokenSource trackerTokenSource = null) { return CopyValidOrTransactionTime(trackerTokenSource); }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
  }
  #endregion


  #region ValidTime

  /// <summary>
  /// The ValidTime property is only another name for the inherited Keyword.
  /// </summary>
  public class TdValidTime : TdValidOrTransactionTime
  {
    public TdKeyword ValidTime { get { return Keyword; } }

    public const string NodeName = "ValidTime";

    /// <summary>
    /// Same validate-then-chain pattern as TdUsingSpec: either MemberValidation has already thrown,
    /// or the keyword passes through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdValidTime(TdKeyword keyword) : this(MemberValidation(keyword) ? keyword : null, 0) { }
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TdKeyword keyword)
    {
      string paramName =
        keyword == null ? "Keyword" :
          null;
      if (paramName != null) { throw new ArgumentNullException(paramName, "TdValidTime must not contain null members."); }
      return true;
    }
    [ExcludeFromCodeCoverage]
    protected TdValidTime(TdKeyword keyword, int __filler) : base(keyword, 0) {  }
    [ExcludeFromCodeCoverage]
    internal TdValidTime(TdKeyword keyword, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyword) ? keyword : null) { }
    [ExcludeFromCodeCoverage]
    protected TdValidTime(ref LocationInfo locationInfo, TdKeyword keyword) : base(ref locationInfo, keyword) {  }
    [ExcludeFromCodeCoverage]
    protected TdValidTime(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {  }
    [ExcludeFromCodeCoverage]
    protected internal TdValidTime(Sequence<PlainAtom> text) : base(text) {  }
    [ExcludeFromCodeCoverage]
    protected internal TdValidTime(ref LocationInfo locationInfo) : base(ref locationInfo, true) {  }
    [ExcludeFromCodeCoverage]
    protected TdValidTime(PlainAtom node) : base(node) {  }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdConstants.ValidTime; } }
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return slot.Fill(Keyword);
        default: throw new ArgumentException("Index out of bounds");
      }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }
    #region Factory
    [ExcludeFromCodeCoverage]
    private class NodeFactory :Factory<TdValidTime, TdValidTime.Builder>
    {
      protected override TdValidTime CreateErrorNode(ref LocationInfo location) { return new TdValidTime(ref location); }
      protected override TdValidTime CreateErrorNode(Sequence<PlainAtom> text) { return new TdValidTime(text); }
      public override TdValidTime.Builder CreateBuilder(TdValidTime node) { return new TdValidTime.Builder(node); }
    }

    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Factory<TdValidTime, TdValidTime.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    #endregion

    [ExcludeFromCodeCoverage]
    protected override TdValidOrTransactionTime CopyValidOrTransactionTime(ICopyTrackerTokenSource trackerTokenSource) { return Copy(trackerTokenSource); }

    [ExcludeFromCodeCoverage]
    public TdValidTime Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var _copy = TdEmit.Instance.CreateValidTime(Keyword);
      TrackCopy(_copy, trackerTokenSource);
      return _copy;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return TdEmit.Instance.CreateValidTime(ctx.Apply(Keyword));
    }

    #region Serializer

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdValidTime>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }
      protected override void WriteChildren (TdValidTime node, SerializerContext ctx)
      {
        ctx.Write(node.Keyword);
      }

      protected override TdValidTime CreateObject (SerializerContext ctx)
      {
        return new TdValidTime((TdKeyword)ctx.Read(), 0);
      }
    }
    #endregion
    private const long uniqueKey = 639276723624332853L;

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdValidTime>
    {
      public Builder(TdValidTime origin = null) : base(origin)
      {
      }

      public override int TypeId
      {
        get { return TdConstants.ValidTime; }
      }

      protected override TdValidTime BuildImpl()
      {
        // With an origin, the copy keeps the origin's keyword. Without one,
        // TdEmit.Instance.ValidTime receives only the comments, and an ArgumentNullException is
        // rethrown as a missing-member exception.
        if (this.Origin != null) { return this.Origin.Copy(CopyTrackerToken); }
        else
        {
          try { return TdEmit.Instance.ValidTime(Comments); }
          catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
        }
      }
    }
    #endregion
  }



  #region TransactionTime

  /// <summary>
  /// Mirrors TdValidTime; the Transactiontime property returns the inherited Keyword.
  /// </summary>
  public class TdTransactionTime : TdValidOrTransactionTime
  {
    public TdKeyword Transactiontime { get { return Keyword; } }

    public const string NodeName = "TransactionTime";

    [ExcludeFromCodeCoverage]
    internal TdTransactionTime(TdKeyword keyword) : this(MemberValidation(keyword) ? keyword : null, 0) { }
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TdKeyword keyword)
    {
      string paramName =
        keyword == null ? "Keyword" :
          null;
      if (paramName != null) { throw new ArgumentNullException(paramName, "TdTransactionTime must not contain null members."); }
      return true;
    }
    [ExcludeFromCodeCoverage]
    protected TdTransactionTime(TdKeyword keyword, int __filler) : base(keyword, 0) {  }
    [ExcludeFromCodeCoverage]
    internal TdTransactionTime(TdKeyword keyword, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyword) ? keyword : null) { }
    [ExcludeFromCodeCoverage]
    protected TdTransactionTime(ref LocationInfo locationInfo, TdKeyword keyword) : base(ref locationInfo, keyword) {  }
    [ExcludeFromCodeCoverage]
    protected TdTransactionTime(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {  }
    [ExcludeFromCodeCoverage]
    protected internal TdTransactionTime(Sequence<PlainAtom> text) : base(text) {  }
    [ExcludeFromCodeCoverage]
    protected internal TdTransactionTime(ref LocationInfo locationInfo) : base(ref locationInfo, true) {  }
    [ExcludeFromCodeCoverage]
    protected TdTransactionTime(PlainAtom node) : base(node) {  }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdConstants.TransactionTime; } }
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return slot.Fill(Keyword);
        default: throw new ArgumentException("Index out of bounds");
      }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }
    #region Factory
    [ExcludeFromCodeCoverage]
    private class NodeFactory :Factory<TdTransactionTime, TdTransactionTime.Builder>
    {
      protected override TdTransactionTime CreateErrorNode(ref LocationInfo location) { return new TdTransactionTime(ref location); }
      protected override TdTransactionTime CreateErrorNode(Sequence<PlainAtom> text) { return new TdTransactionTime(text); }
      public override TdTransactionTime.Builder CreateBuilder(TdTransactionTime node) { return new TdTransactionTime.Builder(node); }
    }

    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Factory<TdTransactionTime, TdTransactionTime.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    #endregion

    [ExcludeFromCodeCoverage]
    protected override TdValidOrTransactionTime CopyValidOrTransactionTime(ICopyTrackerTokenSource trackerTokenSource) { return Copy(trackerTokenSource); }

    [ExcludeFromCodeCoverage]
    public TdTransactionTime Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var _copy = TdEmit.Instance.CreateTransactionTime(Keyword);
      TrackCopy(_copy, trackerTokenSource);
      return _copy;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return TdEmit.Instance.CreateTransactionTime(ctx.Apply(Keyword));
    }

    #region Serializer

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdTransactionTime>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }
      protected override void WriteChildren (TdTransactionTime node, SerializerContext ctx)
      {
        ctx.Write(node.Keyword);
      }

      protected override TdTransactionTime CreateObject (SerializerContext ctx)
      {
        return new TdTransactionTime((TdKeyword)ctx.Read(), 0);
      }
    }
    #endregion
    private const long uniqueKey = 639276723624333778L;

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdTransactionTime>
    {
      public Builder(TdTransactionTime origin = null) : base(origin)
      {
      }

      public override int TypeId
      {
        get { return TdConstants.TransactionTime; }
      }

      protected override TdTransactionTime BuildImpl()
      {
        // With an origin, the result is a copy with the same keyword. Without one,
        // TdEmit.Instance.TransactionTime is given only the comments, and a missing member
        // surfaces through GetMissingMemberException.
        if (this.Origin != null) { return this.Origin.Copy(CopyTrackerToken); }
        else
        {
          try { return TdEmit.Instance.TransactionTime(Comments); }
          catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
        }
      }
    }
  }
  #endregion
}
