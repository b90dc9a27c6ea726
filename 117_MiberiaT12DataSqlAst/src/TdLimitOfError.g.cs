namespace Miberia.T12Data.Sql.Ast;

using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;

// The announcement of the base class
public  class TdLimitOfError : SqlLimitClause, IT12DataAst
{
  // The node factory reference
  private static NodeFactory factory;

  // Initialization token of the grammar
  private static readonly Nil InitToken;

  // Constants
  public const string NodeName = "LimitOfError";
  private const long uniqueKey = 639276723624097363L;

  // Field members
  [AfterAttribute("Limit")]
  public readonly SqlKeyword Of;

  static TdLimitOfError()
  {
    InitToken = TdLanguageServices.InitToken;
  }

  [ExcludeFromCodeCoverage]
  internal TdLimitOfError(
    SqlKeyword limit,
      SqlKeyword of,
      Option<SqlOffsetWithinLimitClause> offsetWithin,
      SqlExpr limitValue)
    : this(MemberValidation(limit, of, limitValue) ? limit : null, of, offsetWithin, limitValue, 0)
  {
  }

  [ExcludeFromCodeCoverage]
  private static bool MemberValidation(SqlKeyword limit, SqlKeyword of, SqlExpr limitValue)
  {
    var nullMemberName =
      limit is null ? "Limit" :
  of is null ? "Of" :
  limitValue is null ? "LimitValue" :
        null;
    if (nullMemberName != null)
      throw new ArgumentNullException(nullMemberName, "TdLimitOfError must not contain null members.");
    return true;
  }

  [ExcludeFromCodeCoverage]
  protected TdLimitOfError(
      SqlKeyword limit,
      SqlKeyword of,
      Option<SqlOffsetWithinLimitClause> offsetWithin,
      SqlExpr limitValue,
      int __filler)
    : base(limit, offsetWithin, limitValue, 0)
  {
        _ = TdLimitOfError.InitToken; // Initialize the grammar language context
        Of = of;
  }

  [ExcludeFromCodeCoverage]
  internal TdLimitOfError(
      SqlKeyword limit,
      SqlKeyword of,
      Option<SqlOffsetWithinLimitClause> offsetWithin,
      SqlExpr limitValue,
      ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(limit, of, limitValue) ? limit : null, of, offsetWithin, limitValue)
  {
  }

  [ExcludeFromCodeCoverage]
  protected TdLimitOfError(
      ref LocationInfo locationInfo,
      SqlKeyword limit,
      SqlKeyword of,
      Option<SqlOffsetWithinLimitClause> offsetWithin,
      SqlExpr limitValue)
    : base(ref locationInfo, limit, offsetWithin, limitValue)
  {
        _ = TdLimitOfError.InitToken; // Initialize the grammar language context
    Of = of;
  }

  [ExcludeFromCodeCoverage]
  ////
  /// This node creation constructor is used by the node factory, which is
  /// unaware of the actual number of child nodes. Therefore, the error flag
  /// remains unused.
  ///
  protected TdLimitOfError(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError)
  {
        _ = TdLimitOfError.InitToken; // Initialize the grammar language context
  }

  [ExcludeFromCodeCoverage]
  ////
  /// <summary>
  /// This constructor creates an escape node from the given tokens.
  ///
  protected internal TdLimitOfError(Sequence<PlainAtom> text)
    : base(text)
  {
        _ = TdLimitOfError.InitToken; // Initialize the grammar language context
  }

  [ExcludeFromCodeCoverage]
  ////
  /// <summary>
  /// An internal constructor that allows bypassing the required initialization
  /// of fields with non-null values, preventing an exception from being thrown.
  /// This constructor also requires the LocationInfo of the component that
  /// triggers the null field validation.
  ///
  protected internal TdLimitOfError(ref LocationInfo locationInfo)
    : base(ref locationInfo, true)
  {
        _ = TdLimitOfError.InitToken; // Initialize the grammar language context
  }

  [ExcludeFromCodeCoverage]
  ////
  /// <summary>
  /// This constructor is required by Siblings node.
  ///
  protected TdLimitOfError(PlainAtom node)
    : base(node)
  {
        _ = TdLimitOfError.InitToken; // Initialize the grammar language context
  }

  [ExcludeFromCodeCoverage]
  protected override int AstType { get => TdConstants.LimitOfError; }

  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot)
  {
    switch (index)
    {
      case 0: return slot.Fill(Limit);
      case 1: return slot.Fill(Of);
      case 2: return OffsetWithin.Fill(ref slot);
      case 3: return slot.Fill(LimitValue);
      default: throw new ArgumentException("Index out of bounds");
    }
  }

  [ExcludeFromCodeCoverage]
  protected override int SlotCount => 4;

  /// <summary>
  /// Node factory used for visitors
  /// </summary>
  [ExcludeFromCodeCoverage]
  public static Factory<TdLimitOfError, TdLimitOfError.Builder> Factory
  {
    get => factory ?? (factory = new NodeFactory());
  }

  [ExcludeFromCodeCoverage]
  public TdLimitOfError Copy(
    Option<SqlOffsetWithinLimitClause>? offsetWithin = null,
     SqlExpr limitValue = null,
    ICopyTrackerTokenSource trackerTokenSource = null)
  {
    var result = TdEmit.Instance.CreateLimitOfError(
      Limit,
      Of,
      (offsetWithin is null ? OffsetWithin : offsetWithin.Value),
      limitValue ?? LimitValue);
    TrackCopy(result, trackerTokenSource);
    return result;
  }

  ///
  /// <summary>
  /// Rebuilds the current node by applying the replacer context to each member.
  ///
  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx)
  {
    return TdEmit.Instance.CreateLimitOfError(
      ctx.Apply<SqlKeyword>(Limit),
      ctx.Apply<SqlKeyword>(Of),
      ctx.Apply<SqlOffsetWithinLimitClause>(OffsetWithin),
      ctx.Apply<SqlExpr>(LimitValue));
  }

  [ExcludeFromCodeCoverage]
  public override LanguageServices Services { get => TdLanguageServices.Instance; }
  

  /// <summary>
  /// Node Factory Implementation
  /// </summary>
  [ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<TdLimitOfError, TdLimitOfError.Builder>
	{
    /// <summary>
    /// Creates an escape node in this grammar merged with the incoming
    /// children in case this grammar doesn't have an specialized escape type.
    /// </summary>
    protected override TdLimitOfError CreateErrorNode(ref LocationInfo location)
      => new TdLimitOfError(ref location);

    /// <summary>
    /// Creates an escape node in this grammar using the tokens passed as argument.
    /// </summary>
    protected override TdLimitOfError CreateErrorNode(Sequence<PlainAtom> text)
      => new TdLimitOfError(text);

    public override TdLimitOfError.Builder CreateBuilder(TdLimitOfError node)
      => new TdLimitOfError.Builder(node);
  }

  /// <summary>
  /// Node Serializer
  /// </summary>
  [
    ExcludeFromCodeCoverage,
    Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<TdLimitOfError>
  {
    public override long Key { get => TdLimitOfError.uniqueKey; }

    protected override void WriteChildren(TdLimitOfError node, SerializerContext ctx)
    {
      ctx.Write(node.Limit);
      ctx.Write(node.Of);
      node.OffsetWithin.Serialize(ctx);
      ctx.Write(node.LimitValue);
    }

    protected override TdLimitOfError CreateObject(SerializerContext ctx)
    {
      return new TdLimitOfError(
        (SqlKeyword)ctx.Read(), // Limit
      (SqlKeyword)ctx.Read(), // Of
      Option<SqlOffsetWithinLimitClause>.Read(ctx), // OffsetWithin
      (SqlExpr)ctx.Read(), // LimitValue
      0);
    }
  }


  /// <summary>
  /// The node builder.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public class Builder : CompoundBuilder<TdLimitOfError>
  {
    private Member<SqlOffsetWithinLimitClause> offsetWithin;
    private Member<SqlExpr> limitValue;

    public Builder(TdLimitOfError origin = null)
      : base(origin)
    {
      if (origin != null)
      {
        if (origin.OffsetWithin.HasValue)
          offsetWithin.Value = origin.OffsetWithin.Value;
        limitValue.Value = origin.LimitValue;
      }
    }

    public override int TypeId { get => TdConstants.LimitOfError; }

    public SqlOffsetWithinLimitClause OffsetWithin
    {
      get => offsetWithin.Value;
      set => offsetWithin.SetValue(value, this);
    }

    public TBuilder GetOffsetWithinBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlOffsetWithinLimitClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
      return GetBuilder(factory, ref offsetWithin);
    }

    public void SetOffsetWithinBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOffsetWithinLimitClause
    {
      offsetWithin.SetBuilder(builder, this);
    }

    public MemberProxy<SqlOffsetWithinLimitClause> GetOffsetWithinSlot() => CreateMemberProxy(this, static builder => ref builder.offsetWithin);

    public SqlExpr LimitValue
    {
      get => limitValue.Value;
      set => limitValue.SetValue(value ?? throw new ArgumentNullException(nameof(value), "LimitValue value can't be null."), this);
    }

    public TBuilder GetLimitValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
      return GetBuilder(factory, ref limitValue);
    }

    public void SetLimitValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
    {
      limitValue.SetBuilder(builder, this);
    }

    public MemberProxy<SqlExpr> GetLimitValueSlot() => CreateMemberProxy(this, static builder => ref builder.limitValue);

    protected override TdLimitOfError BuildImpl()
    {
      if (Origin != null)
        return Origin.Copy(
          offsetWithin: Option.New(offsetWithin.Builder?.Build() ?? offsetWithin.Value),
          limitValue: limitValue.GetValue(),
          trackerTokenSource: CopyTrackerToken);
      try
      {
        return TdEmit.Instance.LimitOfError(
          limitValue.GetValue(),
          offsetWithin.Builder?.Build() ?? offsetWithin.Value,
          Comments);
      }
      catch (ArgumentNullException ex)
      {
        throw GetMissingMemberException(ex);
      }

    }
  }
}
