/*
 * Represents a generated-column clause as an immutable syntax node with three children in fixed
 * order: a keyword in Aas, a parenthesized expression in Expr and a PgKeyword in Stored. Internal
 * constructors reject null children, while the protected and serializer paths assign them
 * unchecked; error constructors build a node from a location or raw text instead. GetSlot, the
 * serializer and Replace all walk the children as 0 Aas, 1 Expr, 2 Stored, so a change to one must
 * be mirrored in the others. New nodes come from PgEmit directly, through Copy, or through the
 * nested Builder, where only the expression can be changed.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
public class PgGeneratedAsStored: SqlGeneratedClauseValue, ISqlComputedColumnOption, IPgAst
{
  public readonly SqlKeyword Aas;
  public readonly SqlParenthesizedExpr Expr;
  public readonly PgKeyword Stored;
  
  public const string NodeName = "GeneratedAsStored";
  private static readonly Nil InitToken;
  /// <summary>
  /// Returns whatever Expr.GetExpr() yields, so callers of the computed-column interface get that
  /// value rather than the parenthesized node itself.
  /// </summary>
  public SqlExpr GetComputedExpression => Expr.GetExpr();
  
  static PgGeneratedAsStored()
  {
    // Reading PgLanguageServices.InitToken here makes the runtime initialize PgLanguageServices
    // before the first node of this type is constructed.
    InitToken = PgLanguageServices.InitToken;
  }

  #region Constructors
  
  internal PgGeneratedAsStored(SqlKeyword aas, SqlParenthesizedExpr expr, PgKeyword stored)
    : this(MemberValidation (aas, expr, stored) ? aas : null, expr, stored, 0) {}
  
  static bool MemberValidation(SqlKeyword aas, SqlParenthesizedExpr expr, PgKeyword stored)
  {
    // Checks run in field order and report only the first null: with aas set and both expr and
    // stored null, the exception names "Expr".
    var param = aas == null ? "Aas"
              : expr == null ? "Expr"
              : stored == null ? "Stored"
              : null;
    if (param != null)
    {
      throw new ArgumentNullException (param, "PgGeneratedAsStored must not contain null members.");
    }
    return true;
  }

  /// <summary>
  /// The unused int parameter only separates this unchecked overload from the validating one with
  /// the same three children; the serializer calls it with 0.
  /// </summary>
  protected PgGeneratedAsStored(SqlKeyword aas, SqlParenthesizedExpr expr, PgKeyword stored, int __filler)
    : base(0)
  {
    _ = InitToken;
    Aas = aas;
    Expr = expr;
    Stored = stored;
  }
  
  internal PgGeneratedAsStored(SqlKeyword aas, SqlParenthesizedExpr expr, PgKeyword stored, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(aas, expr, stored) ? aas : null, expr, stored) {}

  protected PgGeneratedAsStored(ref LocationInfo locationInfo, SqlKeyword aas, SqlParenthesizedExpr expr, PgKeyword stored)
    : base(ref locationInfo, false)
  {
    _ = InitToken;
    Aas = aas;
    Expr = expr;
    Stored = stored;
  }

  protected PgGeneratedAsStored(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError)
  {
    _ = InitToken;
  }

  protected internal PgGeneratedAsStored(Sequence<PlainAtom> text)
    : base(text)
  {
    _ = InitToken;
  }

  protected internal PgGeneratedAsStored(ref LocationInfo locationInfo)
    : base(ref locationInfo, true)
  {
    _ = InitToken;
  }

  protected PgGeneratedAsStored(PlainAtom node)
    : base(node)
  {
    _ = InitToken;
  }
  #endregion

  #region InternalAPI

  protected override int AstType => PgConstants.GeneratedAsStored;

  /// <summary>
  /// Maps child positions to members; any index outside 0 to 2 throws, which matches SlotCount of
  /// 3.
  /// </summary>
  protected override int GetSlot(int index, ref Slot slot)
  {
    switch (index)
    {
      case 0:
        return slot.Fill(Aas);
      case 1:
        return slot.Fill(Expr);
      case 2:
        return slot.Fill(Stored);
      default:
        throw new ArgumentException("Index out of bounds");
    }
  }

  protected override int SlotCount => 3;

  public override LanguageServices Services => PgLanguageServices.Instance;
  #endregion

  #region Factory

  private class NodeFactory : Factory<PgGeneratedAsStored, Builder>
  {
    protected override PgGeneratedAsStored CreateErrorNode(ref LocationInfo location)
    {
      return new PgGeneratedAsStored(ref location);
    }

    protected override PgGeneratedAsStored CreateErrorNode(Sequence<PlainAtom> text)
    {
      return new PgGeneratedAsStored(text);
    }

    public override Builder CreateBuilder(PgGeneratedAsStored node)
    {
      return new Builder(node);
    }
  }

  /// <summary>
  /// The factory is created on first access and reused afterwards through the static field.
  /// </summary>
  public static Factory<PgGeneratedAsStored, Builder> Factory =>
    factory ?? (factory = new NodeFactory());
  
  static NodeFactory factory;
  
  #endregion

  #region Copy
  
  /// <summary>
  /// Aas and Stored are always reused and a null expr keeps the current Expr, so Copy() duplicates
  /// all three children and Copy(e) replaces only the expression; TrackCopy then records the new
  /// node against the optional tracker source.
  /// </summary>
  public PgGeneratedAsStored Copy(
    SqlParenthesizedExpr expr = null,
    ICopyTrackerTokenSource trackerTokenSource = null)
  {
    var node = PgEmit.Instance.CreateGeneratedAsStored(
      Aas,
      expr ?? Expr,
      Stored);
    
    TrackCopy(node, trackerTokenSource);

    return node;
  }
  
  /// <summary>
  /// Each child passes through ctx.Apply and the results form a new node via PgEmit; this node's
  /// readonly fields stay unchanged.
  /// </summary>
  protected override Compound Replace(ReplacerContext ctx)
  {
    return PgEmit.Instance.CreateGeneratedAsStored(
      ctx.Apply(Aas),
      ctx.Apply(Expr),
      ctx.Apply(Stored));
  }
  #endregion

  #region Serializer
  private const long uniqueKey = 639276723731724254L;

  /// <summary>
  /// The Export attribute lets a MEF composition container discover this serializer as an
  /// ISerializerDelegate, and it reports uniqueKey as its Key.
  /// </summary>
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<PgGeneratedAsStored>
  {
    public override long Key => uniqueKey;

    protected override void WriteChildren(PgGeneratedAsStored node, SerializerContext ctx)
    {
      ctx.Write(node.Aas);
      ctx.Write(node.Expr);
      ctx.Write(node.Stored);
    }

    protected override PgGeneratedAsStored CreateObject(SerializerContext ctx)
    {
      // Reads the children back in the order WriteChildren wrote them and uses the unchecked
      // constructor, so no null check runs on deserialized members.
      return new PgGeneratedAsStored(
        (SqlKeyword)ctx.Read(),
        (SqlParenthesizedExpr)ctx.Read(),
        (PgKeyword)ctx.Read(),
        0);
    }
  }
  #endregion

  #region Builder

  public class Builder: CompoundBuilder<PgGeneratedAsStored>
  {
    /// <summary>
    /// Only the expression is editable; the builder holds neither keyword.
    /// </summary>
    private Member<SqlParenthesizedExpr> expr;

    public Builder(PgGeneratedAsStored origin = null): base(origin)
    {
      if (origin != null)
      {
        // With an origin the builder starts from that node's expression, so building without
        // changes reproduces the same children.
        expr.Value = origin.Expr;
      }
    }

    public override int TypeId => PgConstants.GeneratedAsStored;

    public SqlParenthesizedExpr Expr
    {
      get => expr.Value;
      // Assigning null throws at once instead of failing later in BuildImpl.
      set => expr.SetValue(value ?? throw new ArgumentNullException (nameof (value), $"{nameof (Expr)} value can't be null."), this);
    }

    public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode: SqlParenthesizedExpr
      where TBuilder: BaseBuilder, IAstBuilder<TNode>
        => ((IBaseBuilder)this).GetBuilder(factory, ref expr);

    public SqlParenthesizedExpr.Builder GetExprBuilder()
        => GetExprBuilder(SqlParenthesizedExpr.Factory);

    public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
      where TNode: SqlParenthesizedExpr
        => expr.SetBuilder((IAstBuilder<SqlParenthesizedExpr>)builder, this);
    
    public MemberProxy<SqlParenthesizedExpr> GetExprSlot()
        => CreateMemberProxy(this, static (builder) => ref builder.expr);

    protected override PgGeneratedAsStored BuildImpl()
    {
      // In both branches a nested expression builder, when present, takes precedence over the
      // stored expression value.
      if (Origin != null)
      {
        return Origin.Copy((expr.Builder?.Build()) ?? expr.Value, CopyTrackerToken);
      }

      try
      {
        return PgEmit.Instance.GeneratedAsStored(
          (expr.Builder?.Build()) ?? expr.Value,
          Comments);
      }
      catch (ArgumentNullException ex)
      {
        // An ArgumentNullException from PgEmit is turned by GetMissingMemberException into the
        // exception the caller sees.
        throw GetMissingMemberException(ex);
      }
    }
  }
  #endregion
}
}
