/*
 * Models a TABLESAMPLE clause as an immutable syntax-tree node made of the keyword, an optional
 * sampling method, a parenthesized sample expression with an optional unit, and an optional
 * repeatable clause. The keyword, both parentheses and the sample expression are required and are
 * null-checked by the internal constructors, while the three Option members may be empty. Tree
 * walkers see the seven members as slots in declaration order, and the Serializer writes and reads
 * them in that same order. The nested Builder holds editable values for the method, sample
 * expression, unit and repeatable clause. It builds either by calling Copy on its origin or
 * through TSqlEmit.Instance.TableSampleClause.
 */
using Sql = Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using static Miberia.Transact.Sql.Ast.TSqlConstants;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
namespace Miberia.Transact.Sql.Ast;

[GrammarElement("TABLESAMPLE", true, false)]
public class TSqlTableSampleClause : TSqlCompound, ISqlTableFactorOption
{
  public readonly SqlKeyword Tablesample;
  public readonly Option<SqlBernoulliSystemKeyword> SampleMethod;
  public readonly SqlPunctuator Lpar;
  public readonly SqlExpr SampleNumber;
  public readonly Option<TSqlPercentRowsKeyword> Unit;
  public readonly SqlPunctuator Rpar;
  public readonly Option<SqlRepeatableClause> RepeatableClause;

  public const string NodeName = "TableSampleClause";
  /// <summary>
  /// Only the four required members are validated, and the Option arguments pass through untouched.
  /// MemberValidation runs before the storing constructor because it sits in the this(...) argument
  /// list.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal TSqlTableSampleClause(SqlKeyword tablesample, Option<SqlBernoulliSystemKeyword> sampleMethod, SqlPunctuator lpar, SqlExpr sampleNumber, Option<TSqlPercentRowsKeyword> unit, SqlPunctuator rpar, Option<SqlRepeatableClause> repeatableClause) :
      this(MemberValidation(tablesample, lpar, sampleNumber, rpar) ? tablesample : default,
              sampleMethod, lpar, sampleNumber, unit, rpar, repeatableClause, 0)
  {
  }

  [ExcludeFromCodeCoverage]
  private static bool MemberValidation(SqlKeyword tablesample, SqlPunctuator lpar, SqlExpr sampleNumber, SqlPunctuator rpar)
  {
    // The first null in the order Tablesample, Lpar, SampleNumber, Rpar is the one reported. For
    // example, with both parentheses null the exception names Lpar.
    var __missingMemberName = tablesample == null ? "Tablesample" :
          lpar == null ? "Lpar" :
          sampleNumber == null ? "SampleNumber" :
          rpar == null ? "Rpar" : null;
    if (__missingMemberName != null)
      throw new System.ArgumentNullException(__missingMemberName,
          "TSqlTableSampleClause must not contain null members.");
    return true;
  }


  [ExcludeFromCodeCoverage]
  protected TSqlTableSampleClause(SqlKeyword tablesample, Option<SqlBernoulliSystemKeyword> sampleMethod, SqlPunctuator lpar, SqlExpr sampleNumber, Option<TSqlPercentRowsKeyword> unit, SqlPunctuator rpar, Option<SqlRepeatableClause> repeatableClause, int __filler) : base(__filler)
  {
    Tablesample = tablesample;
    SampleMethod = sampleMethod;
    Lpar = lpar;
    SampleNumber = sampleNumber;
    Unit = unit;
    Rpar = rpar;
    RepeatableClause = repeatableClause;
  }

  [ExcludeFromCodeCoverage]
  internal TSqlTableSampleClause(SqlKeyword tablesample, Option<SqlBernoulliSystemKeyword> sampleMethod, SqlPunctuator lpar, SqlExpr sampleNumber, Option<TSqlPercentRowsKeyword> unit, SqlPunctuator rpar, Option<SqlRepeatableClause> repeatableClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tablesample, lpar, sampleNumber, rpar) ? tablesample : default, sampleMethod, lpar, sampleNumber, unit, rpar, repeatableClause)
  {
  }

  [ExcludeFromCodeCoverage]
  protected TSqlTableSampleClause(ref LocationInfo locationInfo, SqlKeyword tablesample, Option<SqlBernoulliSystemKeyword> sampleMethod, SqlPunctuator lpar, SqlExpr sampleNumber, Option<TSqlPercentRowsKeyword> unit, SqlPunctuator rpar, Option<SqlRepeatableClause> repeatableClause) : base(ref locationInfo, false)
  {
    Tablesample = tablesample;
    SampleMethod = sampleMethod;
    Lpar = lpar;
    SampleNumber = sampleNumber;
    Unit = unit;
    Rpar = rpar;
    RepeatableClause = repeatableClause;
  }

  /// <summary>
  /// Error-node constructors leave every member at its default.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected TSqlTableSampleClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
  {
  }

  [ExcludeFromCodeCoverage]
  protected internal TSqlTableSampleClause(Sequence<PlainAtom> text) : base(text) { }

  [ExcludeFromCodeCoverage]
  protected internal TSqlTableSampleClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
  {
  }

  [ExcludeFromCodeCoverage]
  protected TSqlTableSampleClause(PlainAtom node) : base(node) { }

  [ExcludeFromCodeCoverage]
  protected override int AstType { get { return TableSampleClause; } }

  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot)
  {
    // Required members fill the slot directly, while the Option members fill it through their own
    // Fill, so the Option decides what an empty member contributes.
    switch (index)
    {
      case 0: return slot.Fill(Tablesample);
      case 1: return SampleMethod.Fill(ref slot);
      case 2: return slot.Fill(Lpar);
      case 3: return slot.Fill(SampleNumber);
      case 4: return Unit.Fill(ref slot);
      case 5: return slot.Fill(Rpar);
      case 6: return RepeatableClause.Fill(ref slot);
      default: throw new System.ArgumentException("Index out of bounds");
    }
  }

  /// <summary>
  /// Must match the seven cases in GetSlot.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override int SlotCount { get { return 7; } }

  private static NodeFactory factory;

  [ExcludeFromCodeCoverage]
  public static new Factory<TSqlTableSampleClause, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

  /// <summary>
  /// Each argument left at null keeps the current member, and Tablesample, Lpar and Rpar are always
  /// kept. The method arrives as a BernoulliSystemKeyword value, is cast to the keyword node and is
  /// wrapped as an Option, so no argument value removes an existing method. Because unit and
  /// repeatableClause are nullable Options, an empty Option is passed on as given while null keeps
  /// the current one. For example, Copy(sampleNumber: e) returns a node that differs only in
  /// SampleNumber.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public TSqlTableSampleClause Copy(BernoulliSystemKeyword? sampleMethod = default,
      SqlExpr sampleNumber = default,
      Option<TSqlPercentRowsKeyword>? unit = default,
      Option<SqlRepeatableClause>? repeatableClause = default, ICopyTrackerTokenSource trackerTokenSource = default)
  {
    var __result = TSqlEmit.Instance.CreateTableSampleClause(
        this.Tablesample,
        sampleMethod != null ? (Option<SqlBernoulliSystemKeyword>)(SqlBernoulliSystemKeyword)sampleMethod.Value : this.SampleMethod,
        this.Lpar,
        sampleNumber ?? this.SampleNumber,
        unit != null ? unit.Value : this.Unit,
        this.Rpar,
        repeatableClause != null ? repeatableClause.Value : this.RepeatableClause);

    TrackCopy(__result, trackerTokenSource);
    return __result;
  }

  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx)
  {
    // Every member, including the optional ones, goes through the replacer context before the node
    // is rebuilt.
    return TSqlEmit.Instance.CreateTableSampleClause(
        ctx.Apply<SqlKeyword>(Tablesample),
        ctx.Apply<SqlBernoulliSystemKeyword>(SampleMethod),
        ctx.Apply<SqlPunctuator>(Lpar),
        ctx.Apply<SqlExpr>(SampleNumber),
        ctx.Apply<TSqlPercentRowsKeyword>(Unit),
        ctx.Apply<SqlPunctuator>(Rpar),
        ctx.Apply<SqlRepeatableClause>(RepeatableClause));
  }

  [ExcludeFromCodeCoverage]
  class NodeFactory : Factory<TSqlTableSampleClause, Builder>
  {
    protected override TSqlTableSampleClause CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) { return new TSqlTableSampleClause(ref location); }

    protected override TSqlTableSampleClause CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) { return new TSqlTableSampleClause(text); }

    public override Builder CreateBuilder(TSqlTableSampleClause node) { return new Builder(node); }
  }

  [Export(typeof(ISerializerDelegate))]
  [ExcludeFromCodeCoverage]
  internal class Serializer : CompoundSerializer<TSqlTableSampleClause>
  {
    public override long Key { get { return uniqueKey; } }

    /// <summary>
    /// Optional members serialize themselves, and this write order must mirror the reads in
    /// CreateObject.
    /// </summary>
    protected override void WriteChildren(TSqlTableSampleClause node, SerializerContext ctx)
    {
      ctx.Write(node.Tablesample);
      node.SampleMethod.Serialize(ctx);
      ctx.Write(node.Lpar);
      ctx.Write(node.SampleNumber);
      node.Unit.Serialize(ctx);
      ctx.Write(node.Rpar);
      node.RepeatableClause.Serialize(ctx);
    }

    protected override TSqlTableSampleClause CreateObject(SerializerContext ctx)
    { return new TSqlTableSampleClause((SqlKeyword)ctx.Read(), Option<SqlBernoulliSystemKeyword>.Read(ctx), (SqlPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), Option<TSqlPercentRowsKeyword>.Read(ctx), (SqlPunctuator)ctx.Read(), Option<SqlRepeatableClause>.Read(ctx), 0); }
  }

  private const long uniqueKey = 639287563617372767L;

  [ExcludeFromCodeCoverage]
  public new class Builder : CompoundBuilder<TSqlTableSampleClause>
  {
    public Builder(TSqlTableSampleClause origin = default) : base(origin)
    {
      // A builder seeded from a node copies only its editable members. The method is kept as its
      // Kind converted to BernoulliSystemKeyword, and empty options leave the builder fields
      // unset.
      if (origin != null)
      {
        if (origin.SampleMethod.HasValue)
          this.sampleMethod = (BernoulliSystemKeyword)origin.SampleMethod.Value.Kind;
        // SampleNumber is required on the node, so it is copied without a presence check.
        this.sampleNumber.Value = origin.SampleNumber;
        if (origin.Unit.HasValue)
          this.unit = origin.Unit.Value;
        if (origin.RepeatableClause.HasValue)
          this.repeatableClause.Value = origin.RepeatableClause.Value;
      }
    }

    public override int TypeId { get { return TableSampleClause; } }

    /// <summary>
    /// Null means no sampling method. The method is held as an enum value rather than as a keyword
    /// node.
    /// </summary>
    System.Nullable<BernoulliSystemKeyword> sampleMethod;
    public System.Nullable<BernoulliSystemKeyword> SampleMethod
    {
      get { return this.sampleMethod; }
      set { this.sampleMethod = value; SetModified(); }
    }

    Member<SqlExpr> sampleNumber;
    public SqlExpr SampleNumber
    {
      get { return this.sampleNumber.Value; }
      // A null value throws at once, so the sample expression cannot be cleared through this
      // setter.
      set { this.sampleNumber.SetValue(value ?? throw new System.ArgumentNullException("value", "SampleNumber value can't be null."), this); }
    }

      /// <summary>
      /// Returns a nested builder tied to the sampleNumber member, using the base GetBuilder on the
      /// field by reference.
      /// </summary>
      public TBuilder GetSampleNumberBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
      this.GetBuilder(factory, ref this.sampleNumber);

    public void SetSampleNumberBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr =>
      this.sampleNumber.SetBuilder(builder, this);

    /// <summary>
    /// The proxy reaches the field through a ref-returning lambda, so its writes land in this
    /// builder's own member.
    /// </summary>
    public MemberProxy<SqlExpr> GetSampleNumberSlot() => CreateMemberProxy(this, builder => ref builder.sampleNumber);

    /// <summary>
    /// Unlike the Member-backed fields, the unit is a plain field, so its setter calls SetModified
    /// itself.
    /// </summary>
    TSqlPercentRowsKeyword unit;
    public TSqlPercentRowsKeyword Unit
    {
      get { return this.unit; }
      set { this.unit = value; SetModified(); }
    }

    Member<SqlRepeatableClause> repeatableClause;
    public SqlRepeatableClause RepeatableClause
    {
      get { return this.repeatableClause.Value; }
      // No null check here, since the repeatable clause is optional.
      set { this.repeatableClause.SetValue(value, this); }
    }

      public TBuilder GetRepeatableClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlRepeatableClause where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
      this.GetBuilder(factory, ref this.repeatableClause);

    public void SetRepeatableClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlRepeatableClause =>
      this.repeatableClause.SetBuilder(builder, this);

    public MemberProxy<SqlRepeatableClause> GetRepeatableClauseSlot() => CreateMemberProxy(this, builder => ref builder.repeatableClause);

    protected override TSqlTableSampleClause BuildImpl()
    {
      // With an origin, the builder's values override the origin's through Copy, and a null
      // sampleMethod keeps the origin's method. For the repeatable clause, a nested builder, when
      // set, is built and its result takes precedence over the stored value.
      if (Origin != null)
        return Origin.Copy(sampleMethod: this.sampleMethod, sampleNumber: this.sampleNumber.GetValue(), unit: this.unit, repeatableClause: this.repeatableClause.Builder?.Build() ?? this.repeatableClause.Value, trackerTokenSource: CopyTrackerToken);
      try
      {
        // Without an origin, the emitter receives the sample expression first and the optional
        // parts after it, together with the builder's comments.
        return TSqlEmit.Instance.TableSampleClause(this.sampleNumber.GetValue(), this.sampleMethod, this.unit, this.repeatableClause.Builder?.Build() ?? this.repeatableClause.Value, this.Comments);
      }
      catch (System.ArgumentNullException cause)
      {
        // An ArgumentNullException for a missing required member is turned into the builder's
        // missing-member exception.
        throw GetMissingMemberException(cause);
      }
    }
  }
}
