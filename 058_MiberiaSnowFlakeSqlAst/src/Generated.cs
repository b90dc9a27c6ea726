/*
 * Defines two immutable syntax-tree nodes for a SQL dialect: a LIMIT clause with a required count
 * and an optional offset, and a parenthesised query. Each node rejects null required children in
 * its internal constructors and exposes its children by index through GetSlot and SlotCount. Copy
 * and Replace rebuild a node through SfEmit, while a nested Serializer writes the children in slot
 * order and reads them back in the same order. A mutable Builder holds the replaceable members; it
 * either copies an origin node, keeping its fixed tokens, or asks SfEmit to build a new node.
 */
#nullable enable

using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.Linq;

using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

#pragma warning disable IDE0022
using LanguageServices = Zenletia.Common.AST.LanguageServices;
using AST = Zenletia.Common.AST;

namespace Miberia.SnowFlake.Sql.Ast;
#region SfLimit
/// <summary>
/// A class to represent the LIMIT clause '<c>LIMIT &lt;count&gt; [OFFSET offset]</c>'
/// </summary>
public partial class SfLimit : SfFetchLimit
{
  public new const string NodeName = "Limit";
  private const long uniqueKey = 639276724022949162L;
  /// <summary>
  /// The 'LIMIT' keyword.
  /// </summary>
  public readonly SqlKeyword Limit;
  /// <summary>
  /// The limit row count.
  /// </summary>
  public readonly SqlExpr Count;
  /// <summary>
  /// The <see cref="SfOffset"/> clause.
  /// </summary>
  public readonly Option<SfOffset> Offset;
  /// <summary>
  /// MemberValidation runs inside the this(...) argument list, so it executes before the protected
  /// constructor body. It either throws or returns true, which means the conditional always passes
  /// limit through and the null! branch is never taken.
  /// </summary>
  internal SfLimit(SqlKeyword limit, SqlExpr count, Option<SfOffset> offset) : this(
      MemberValidation(limit, count) ? limit : null!,
      count,
      offset,
      0)
  { }
  /// <summary>
  /// The unused int parameter only separates this overload from the validating one. The
  /// serializer's CreateObject calls it directly, so deserialized nodes skip the null checks.
  /// </summary>
  protected SfLimit(SqlKeyword limit, SqlExpr count, Option<SfOffset> offset, int __filler) : base(0)
  {
    Limit = limit;
    Count = count;
    Offset = offset;
  }
  [MemberNotNullWhen(true, nameof(Limit))]
  [MemberNotNullWhen(true, nameof(Count))]
  private static bool MemberValidation(SqlKeyword limit, SqlExpr count)
  {
    // Members are checked in declaration order, so when both are null the exception names Limit.
    // Offset is an Option and is not checked.
    var msg = limit is null ? nameof(Limit)
            : count is null ? nameof(Count)
            : null;
    if (msg is not null)
    {
      throw new ArgumentNullException(msg, $"{nameof(SfLimit)} must not contain null members.");
    }
    return true;
  }
  /// <summary>
  /// Same validation path as above, but it also records source location and marks the node as not
  /// an error.
  /// </summary>
  internal SfLimit(SqlKeyword limit, SqlExpr count, Option<SfOffset> offset, ref LocationInfo locationInfo) : this(
      ref locationInfo,
      MemberValidation(limit, count) ? limit : null!,
      count,
      offset)
  { }
  protected SfLimit(ref LocationInfo locationInfo, SqlKeyword limit, SqlExpr count, Option<SfOffset> offset) : base(
      ref locationInfo,
      isError: false)
  {
    Limit = limit;
    Count = count;
    Offset = offset;
  }
  /// <summary>
  /// Error-node constructors like this one leave Limit, Count and Offset unassigned (null).
  /// </summary>
  protected SfLimit(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
  {
  }
  protected internal SfLimit(Sequence<PlainAtom> text) : base(text)
  {
  }
  /// <summary>
  /// NodeFactory.CreateErrorNode uses this overload, which passes isError true to the base.
  /// </summary>
  protected internal SfLimit(ref LocationInfo locationInfo) : base(ref locationInfo, true)
  {
  }
  protected SfLimit(PlainAtom node) : base(node)
  {
  }
  protected override int AstType => SfConstants.Limit;

  /// <summary>
  /// Indexes 0–2 map to Limit, Count and Offset, matching SlotCount 3; any other index throws.
  /// Offset fills the slot through its Option, so an absent offset is handled there. Keep this
  /// order in step with WriteChildren.
  /// </summary>
  protected override int GetSlot(int index, ref Slot slot)
  {
    return index switch
    {
      0 => slot.Fill(Limit),
      1 => slot.Fill(Count),
      2 => Offset.Fill(ref slot),
      _ => throw new ArgumentException($"Index out of bounds"),
    };
  }
  protected override int SlotCount => 3;
  /// <summary>
  /// The factory is created on first access and cached in the static field below.
  /// </summary>
  public static Factory<SfLimit, Builder> Factory => factory ??= new();
  static NodeFactory? factory = null;
  /// <summary>
  /// Only Count and Offset can be replaced; the Limit keyword is reused as is. A null argument
  /// keeps the current value, e.g. Copy(count: x) keeps the existing Offset. TrackCopy links the
  /// new node to this one through the optional token source.
  /// </summary>
  public SfLimit Copy(SqlExpr? count = null, Option<SfOffset>? offset = null, ICopyTrackerTokenSource? trackerTokenSource = null)
  {
    var result = SfEmit.Instance.CreateLimit(Limit, count ?? Count, offset ?? Offset);
    TrackCopy(result, trackerTokenSource);
    return result;
  }
  /// <summary>
  /// Unlike Copy, Replace passes every child, the keyword included, through the context.
  /// </summary>
  protected override Compound Replace(ReplacerContext ctx)
  {
    return SfEmit.Instance.CreateLimit(
      ctx.Apply(Limit),
      ctx.Apply(Count),
      ctx.Apply(Offset));
  }
  private sealed class NodeFactory : Factory<SfLimit, Builder>
  {
    protected override SfLimit CreateErrorNode(ref LocationInfo location)
    {
      return new SfLimit(ref location);
    }
    protected override SfLimit CreateErrorNode(Sequence<PlainAtom> text)
    {
      return new SfLimit(text);
    }
    public override Builder CreateBuilder(SfLimit node)
    {
      return new Builder(node);
    }
  }
  #region Serialization

  [ExcludeFromCodeCoverage]
  [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<SfLimit>
  {
    /// <summary>
    /// The serializer reports this key through its Key property.
    /// </summary>
    public override long Key { get { return uniqueKey; } }

    /// <summary>
    /// Write order must match the read order in CreateObject: keyword, count, then offset.
    /// </summary>
    protected override void WriteChildren(SfLimit node, SerializerContext ctx)
    {
      ctx.Write(node.Limit);
      ctx.Write(node.Count);
      node.Offset.Serialize(ctx);
    }

    protected override SfLimit CreateObject(SerializerContext ctx)
    {
      // Casts assume the stream holds a SqlKeyword, then a SqlExpr, then an Option<SfOffset>, in
      // that order.
      return new SfLimit((SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), Option<SfOffset>.Read(ctx), 0);
    }
  }
  #endregion Serialization
#pragma warning disable CS0835,CA2211
  public new class Builder : CompoundBuilder<SfLimit>
  {
    /// <summary>
    /// The builder tracks only Count and Offset. The Limit keyword is never stored here: it comes
    /// from Origin on copy, or from whatever SfEmit.Limit supplies when building from scratch.
    /// </summary>
    AST.BaseBuilder.Member<SqlExpr> count;
    AST.BaseBuilder.Member<SfOffset> offset;
    public Builder(SfLimit? origin = null) : base(origin)
    {
      // When seeding from an origin, Offset is copied only if present, so an absent offset leaves
      // the member unset.
      if (origin is not null)
      {
        count.Value = origin.Count;
        if (origin.Offset.HasValue)
        {
          offset.Value = origin.Offset.Value;
        }
      }
    }
    public override int TypeId => SfConstants.Limit;
    public SqlExpr Count
    {
      get => count.Value;
      // Count rejects null with an ArgumentNullException, while the Offset setter below accepts
      // any value.
      set => count.SetValue(
                 value ?? throw new ArgumentNullException(nameof(value), "Count value can't be null."),
                 this);
    }
    /// <summary>
    /// GetBuilder works on the count member by reference, so the builder it returns is tied to this
    /// builder's field.
    /// </summary>
    public TBuilder GetCountBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode : SqlExpr
      where TBuilder : AST.BaseBuilder, IAstBuilder<TNode>
    {
      return GetBuilder(factory, ref count);
    }
    public void SetCountBuilder<TNode>(IAstBuilder<TNode> builder)
      where TNode : SqlExpr
    {
      count.SetBuilder(builder, this);
    }
    /// <summary>
    /// The static lambda returns a ref to the field, so the proxy can read and write the member
    /// without capturing state.
    /// </summary>
    public MemberProxy<SqlExpr> GetCountSlot() =>
      CreateMemberProxy(this, static (builder) =>
        ref builder.count);
    public SfOffset Offset
    {
      get => offset.Value;
      set => offset.SetValue(value, this);
    }
    public TBuilder GetOffsetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode : SfOffset
      where TBuilder : AST.BaseBuilder, IAstBuilder<TNode>
    {
      return GetBuilder(factory, ref offset);
    }
    public void SetOffsetBuilder<TNode>(IAstBuilder<TNode> builder)
      where TNode : SfOffset
    {
      offset.SetBuilder(builder, this);
    }
    public MemberProxy<SfOffset> GetOffsetSlot() =>
      CreateMemberProxy(this, static (builder) =>
        ref builder.offset);
    /// <summary>
    /// With an origin, Copy keeps its keyword and records the copy with CopyTrackerToken. A pending
    /// offset builder takes precedence over a stored offset value.
    /// </summary>
    protected override SfLimit BuildImpl()
    {
      if (Origin is not null)
      {
        return Origin.Copy(count.GetValue(),
                           offset.Builder?.Build() ?? offset.Value,
                           CopyTrackerToken);
      }
      // Without an origin, a missing Count surfaces as an ArgumentNullException. It is rethrown
      // through GetMissingMemberException.
      try
      {
        return SfEmit.Instance.Limit(count.GetValue(),
                                     offset.Builder?.Build() ?? offset.Value,
                                     Comments);
      }
      catch (ArgumentNullException e)
      {
        throw GetMissingMemberException(e);
      }
    }
  }
#pragma warning restore CS0835,CA2211
}
#endregion SfLimit
#region SfNestedQuerySyntax
/// <summary>
/// A class to represent the query syntax inside parentheses such as '<c>(query_syntax)</c>'.
/// </summary>
public partial class SfNestedQuerySyntax : SqlQuery
{
  public new const string NodeName = "NestedQuerySyntax";
  private const long uniqueKey = 639276724022950752L;
  /// <summary>
  /// The static constructor reads SfLanguageServices.InitToken, so SfLanguageServices is
  /// initialised before any instance of this class is constructed.
  /// </summary>
  private static readonly Nil InitToken;
  /// <summary>
  /// Left parenthesis.
  /// </summary>
  public readonly SqlPunctuator Lpar;
  /// <summary>
  /// The <see cref="SqlQuery"/> syntax.
  /// </summary>
  public readonly SqlQuery QuerySyntax;
  /// <summary>
  /// Right parenthesis.
  /// </summary>
  public readonly SqlPunctuator Rpar;
  static SfNestedQuerySyntax()
  {
    InitToken = SfLanguageServices.InitToken;
  }
  internal SfNestedQuerySyntax(SqlPunctuator lpar, SqlQuery querySyntax, SqlPunctuator rpar) : this(
      MemberValidation(lpar, querySyntax, rpar) ? lpar : null!,
      querySyntax,
      rpar,
      0)
  { }
  protected SfNestedQuerySyntax(SqlPunctuator lpar, SqlQuery querySyntax, SqlPunctuator rpar, int __filler) : base(0)
  {
    _ = InitToken;
    Lpar = lpar;
    QuerySyntax = querySyntax;
    Rpar = rpar;
  }
  [MemberNotNullWhen(true, nameof(Lpar))]
  [MemberNotNullWhen(true, nameof(QuerySyntax))]
  [MemberNotNullWhen(true, nameof(Rpar))]
  private static bool MemberValidation(SqlPunctuator lpar, SqlQuery querySyntax, SqlPunctuator rpar)
  {
    // Checked in order Lpar, QuerySyntax, Rpar; the exception names the first null one.
    var msg = lpar is null ? nameof(Lpar)
            : querySyntax is null ? nameof(QuerySyntax)
            : rpar is null ? nameof(Rpar)
            : null;
    if (msg is not null)
    {
      throw new ArgumentNullException(msg, $"{nameof(SfNestedQuerySyntax)} must not contain null members.");
    }
    return true;
  }
  internal SfNestedQuerySyntax(SqlPunctuator lpar, SqlQuery querySyntax, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(
      ref locationInfo,
      MemberValidation(lpar, querySyntax, rpar) ? lpar : null!,
      querySyntax,
      rpar)
  { }
  protected SfNestedQuerySyntax(ref LocationInfo locationInfo, SqlPunctuator lpar, SqlQuery querySyntax, SqlPunctuator rpar) : base(
      ref locationInfo,
      isError: false)
  {
    _ = InitToken;
    Lpar = lpar;
    QuerySyntax = querySyntax;
    Rpar = rpar;
  }
  protected SfNestedQuerySyntax(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
  {
    _ = InitToken;
  }
  protected internal SfNestedQuerySyntax(Sequence<PlainAtom> text) : base(text)
  {
    _ = InitToken;
  }
  protected internal SfNestedQuerySyntax(ref LocationInfo locationInfo) : base(ref locationInfo, true)
  {
    _ = InitToken;
  }
  protected SfNestedQuerySyntax(PlainAtom node) : base(node)
  {
    _ = InitToken;
  }
  protected override int AstType => SfConstants.NestedQuerySyntax;

  /// <summary>
  /// Slots 0–2 are the left parenthesis, the inner query and the right parenthesis, matching
  /// SlotCount 3 and the serializer's write order.
  /// </summary>
  protected override int GetSlot(int index, ref Slot slot)
  {
    return index switch
    {
      0 => slot.Fill(Lpar),
      1 => slot.Fill(QuerySyntax),
      2 => slot.Fill(Rpar),
      _ => throw new ArgumentException($"Index out of bounds"),
    };
  }
  protected override int SlotCount => 3;
  public static Factory<SfNestedQuerySyntax, Builder> Factory => factory ??= new();
  static NodeFactory? factory = null;
  /// <summary>
  /// Both parentheses are reused; only the inner query can be replaced, and null keeps the current
  /// one.
  /// </summary>
  public SfNestedQuerySyntax Copy(SqlQuery? querySyntax = null, ICopyTrackerTokenSource? trackerTokenSource = null)
  {
    var result = SfEmit.Instance.CreateNestedQuerySyntax(Lpar, querySyntax ?? QuerySyntax, Rpar);
    TrackCopy(result, trackerTokenSource);
    return result;
  }
  /// <summary>
  /// Replace passes all three children, the parentheses included, through the context.
  /// </summary>
  protected override Compound Replace(ReplacerContext ctx)
  {
    return SfEmit.Instance.CreateNestedQuerySyntax(
      ctx.Apply(Lpar),
      ctx.Apply(QuerySyntax),
      ctx.Apply(Rpar));
  }
  /// <summary>
  /// Services is overridden to return SfLanguageServices.Instance; SfLimit has no such override.
  /// </summary>
  public override Zenletia.Common.AST.LanguageServices Services => SfLanguageServices.Instance;
  private sealed class NodeFactory : Factory<SfNestedQuerySyntax, Builder>
  {
    protected override SfNestedQuerySyntax CreateErrorNode(ref LocationInfo location)
    {
      return new SfNestedQuerySyntax(ref location);
    }
    protected override SfNestedQuerySyntax CreateErrorNode(Sequence<PlainAtom> text)
    {
      return new SfNestedQuerySyntax(text);
    }
    public override Builder CreateBuilder(SfNestedQuerySyntax node)
    {
      return new Builder(node);
    }
  }
  #region Serialization

  [ExcludeFromCodeCoverage]
  [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<SfNestedQuerySyntax>
  {
    public override long Key { get { return uniqueKey; } }

    protected override void WriteChildren(SfNestedQuerySyntax node, SerializerContext ctx)
    {
      ctx.Write(node.Lpar);
      ctx.Write(node.QuerySyntax);
      ctx.Write(node.Rpar);
    }

    protected override SfNestedQuerySyntax CreateObject(SerializerContext ctx)
    {
      // Uses the non-validating constructor, reading the children in the order WriteChildren wrote
      // them.
      return new SfNestedQuerySyntax((SqlPunctuator)ctx.Read(), (SqlQuery)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
    }
  }
  #endregion Serialization
#pragma warning disable CS0835,CA2211
  public new class Builder : CompoundBuilder<SfNestedQuerySyntax>
  {
    /// <summary>
    /// Only the inner query is a builder member; the parentheses come from the origin or from
    /// SfEmit.NestedQuerySyntax.
    /// </summary>
    AST.BaseBuilder.Member<SqlQuery> querySyntax;
    public Builder(SfNestedQuerySyntax? origin = null) : base(origin)
    {
      if (origin is not null)
      {
        querySyntax.Value = origin.QuerySyntax;
      }
    }
    public override int TypeId => SfConstants.NestedQuerySyntax;
    public SqlQuery QuerySyntax
    {
      get => querySyntax.Value;
      // A null query is rejected at once rather than at build time.
      set => querySyntax.SetValue(
                 value ?? throw new ArgumentNullException(nameof(value), "QuerySyntax value can't be null."),
                 this);
    }
    public TBuilder GetQuerySyntaxBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode : SqlQuery
      where TBuilder : AST.BaseBuilder, IAstBuilder<TNode>
    {
      return GetBuilder(factory, ref querySyntax);
    }
    public void SetQuerySyntaxBuilder<TNode>(IAstBuilder<TNode> builder)
      where TNode : SqlQuery
    {
      querySyntax.SetBuilder(builder, this);
    }
    public MemberProxy<SqlQuery> GetQuerySyntaxSlot() =>
      CreateMemberProxy(this, static (builder) =>
        ref builder.querySyntax);
    /// <summary>
    /// With an origin, Copy keeps its parentheses; without one, SfEmit builds the node with the
    /// collected Comments. A missing query is rethrown through GetMissingMemberException.
    /// </summary>
    protected override SfNestedQuerySyntax BuildImpl()
    {
      if (Origin is not null)
      {
        return Origin.Copy(querySyntax.GetValue(),
                           CopyTrackerToken);
      }
      try
      {
        return SfEmit.Instance.NestedQuerySyntax(querySyntax.GetValue(),
                                                 Comments);
      }
      catch (ArgumentNullException e)
      {
        throw GetMissingMemberException(e);
      }
    }
  }
#pragma warning restore CS0835,CA2211
}
#endregion SfNestedQuerySyntax
