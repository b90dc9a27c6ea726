/*
 * Spark syntax node for the UPDATE branch of a MERGE, extending the base update specification with
 * an optional punctuator placed after SET. Update, Set and SetClauseList come from the base, and
 * the internal constructors reject null for those three; Pointer may be empty. The optional
 * Pointer is handled as a bool? in the Builder and in Copy: true gives the standard pointer
 * punctuator, false gives an empty option, and null keeps the current value. Slots, serialization
 * and Replace all use the order Update, Set, Pointer, SetClauseList.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;
using static Miberia.Spark.Sql.Ast.SparkConstants;

namespace Miberia.Spark.Sql.Ast {

[CategoryAttribute("DDL Content")]
[GrammarElementAttribute("UPDATE POINTER")]
public class SparkMergeUpdateSpecification : SqlMergeUpdateSpecification {
    public const string NodeName = "MergeUpdateSpecification";
  private static readonly Nil InitToken = SparkLanguageServices.InitToken;
  /// <summary>
  /// The After("Set") attribute records where this optional child sits relative to the inherited
  /// Set child.
  /// </summary>
  [Zenletia.Common.AST.Compound.After("Set")]
  public readonly Option<SqlPunctuator> Pointer;

    [ExcludeFromCodeCoverage]
  internal SparkMergeUpdateSpecification(SqlKeyword update, SqlKeyword set, Option<SqlPunctuator> pointer, Zenletia.Common.AST.Sequence<SqlExpr, SqlComma> setClauseList)
    : this(MemberValidation(update, set, setClauseList) ? update : null, set, pointer, setClauseList, 0) {
  }

  /// <summary>
  /// Pointer is not checked because it is optional. The other three children are checked in order
  /// and only the first null one is named; for example, a null set with a null list reports "Set".
  /// </summary>
  [ExcludeFromCodeCoverage]
  private static bool MemberValidation(SqlKeyword update, SqlKeyword set, Zenletia.Common.AST.Sequence<SqlExpr, SqlComma> setClauseList) {
    #pragma warning disable CS0162
    var paramName =
            update == null ? "Update" :
                set == null ? "Set" :
                    setClauseList == null ? "SetClauseList" :
      null;

    if (paramName != null)
      throw new System.ArgumentNullException(paramName, "SparkMergeUpdateSpecification must not contain null members.");
    #pragma warning restore CS0162

    return true;
  }

  /// <summary>
  /// Stores Pointer without validation, and hands the other three children to the base unchanged.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected SparkMergeUpdateSpecification(SqlKeyword update, SqlKeyword set, Option<SqlPunctuator> pointer, Zenletia.Common.AST.Sequence<SqlExpr, SqlComma> setClauseList, int __filler)
    : base(update, set, setClauseList, 0) {
    _ = InitToken;
    this.Pointer = pointer;
  }

    [ExcludeFromCodeCoverage]
  internal SparkMergeUpdateSpecification(
      SqlKeyword update,
      SqlKeyword set,
      Option<SqlPunctuator> pointer,
      Zenletia.Common.AST.Sequence<SqlExpr, SqlComma> setClauseList,
      ref Zenletia.Common.AST.LocationInfo locationInfo)
    : this(
            ref locationInfo,
            MemberValidation(update, set, setClauseList) ? update : null, 
            set, pointer, setClauseList) {
  }

  [ExcludeFromCodeCoverage]
  protected SparkMergeUpdateSpecification(
      ref Zenletia.Common.AST.LocationInfo locationInfo,
      SqlKeyword update,
      SqlKeyword set,
      Option<SqlPunctuator> pointer,
      Zenletia.Common.AST.Sequence<SqlExpr, SqlComma> setClauseList)
    : base(ref locationInfo, update, set, setClauseList) {
    _ = InitToken;
    this.Pointer = pointer;
  }

  [ExcludeFromCodeCoverage]
  protected SparkMergeUpdateSpecification(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError) {
    _ = InitToken;
  }

  [ExcludeFromCodeCoverage]
  protected internal SparkMergeUpdateSpecification(Zenletia.Common.AST.Sequence<PlainAtom> text)
    : base(text) {
    _ = InitToken;
  }

  [ExcludeFromCodeCoverage]
  protected internal SparkMergeUpdateSpecification(ref Zenletia.Common.AST.LocationInfo locationInfo)
    : base(ref locationInfo, true) {
    _ = InitToken;
  }

  [ExcludeFromCodeCoverage]
  protected SparkMergeUpdateSpecification(PlainAtom node)
    : base(node) {
    _ = InitToken;
  }

  [ExcludeFromCodeCoverage]
  protected override int AstType =>
    SparkConstants.MergeUpdateSpecification;

  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
    return
      index == 0 ? slot.Fill(this.Update) :
          
      index == 1 ? slot.Fill(this.Set) :
          
      index == 2 ? this.Pointer.Fill(ref slot) :
          
      index == 3 ? this.SetClauseList.Fill(ref slot) :
      

      throw new System.ArgumentException("Index out of bounds");
  }

  [ExcludeFromCodeCoverage]
  protected override int SlotCount =>
    4;

  private static NodeFactory factory;
  [ExcludeFromCodeCoverage]
  public static new Zenletia.Common.AST.Factory<SparkMergeUpdateSpecification, Builder> Factory =>
    factory ?? (factory = new NodeFactory());

  [ExcludeFromCodeCoverage]
  private class NodeFactory : Zenletia.Common.AST.Factory<SparkMergeUpdateSpecification, Builder> {
    protected override SparkMergeUpdateSpecification CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
      => new SparkMergeUpdateSpecification(ref location);

    protected override SparkMergeUpdateSpecification CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
      => new SparkMergeUpdateSpecification(text);

    public override Builder CreateBuilder(SparkMergeUpdateSpecification node) =>
      new Builder(node);
  }

  [ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SparkMergeUpdateSpecification> {
    public override long Key =>
      uniqueKey;

    private const long uniqueKey = 639276723765254236L;

    /// <summary>
    /// Must match CreateObject: two keywords, then the option, then the sequence.
    /// </summary>
    protected override void WriteChildren(SparkMergeUpdateSpecification node, SerializerContext ctx) {
      ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.Update);
      ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.Set);
      node.Pointer.Serialize(ctx);
      node.SetClauseList.Serialize(ctx);
    }

    /// <summary>
    /// Arguments are evaluated left to right, so the reads come back in the same order the children
    /// were written.
    /// </summary>
    protected override SparkMergeUpdateSpecification CreateObject(SerializerContext ctx) =>
      new SparkMergeUpdateSpecification((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), Option<SqlPunctuator>.Read(ctx), Zenletia.Common.AST.Sequence<SqlExpr, SqlComma>.Read(ctx), 0);
  }
  #pragma warning restore 1591

  [ExcludeFromCodeCoverage]
  public new class Builder : CompoundBuilder<SparkMergeUpdateSpecification> {
    /// <summary>
    /// This stays null unless the origin has a Pointer, in which case it becomes true. Null here
    /// makes Copy keep the origin's own Pointer.
    /// </summary>
    private bool? pointer;
    private Sequence<SqlExpr, SqlComma> setClauseList;
    /// <summary>
    /// Created on first access from setClauseList. Assigning SetClauseList discards it, so the next
    /// access starts from the new list.
    /// </summary>
    private SequenceBuilder<SqlExpr, SqlComma> setClauseListBuilder;

    public Builder(SparkMergeUpdateSpecification origin = null) :
      base(origin)
    {
      if (origin !=  null)
      {
        if (origin.Pointer.HasValue)
    this.pointer = origin.Pointer.HasValue;
        this.setClauseList = origin.SetClauseList;
      }
    }

    public override int TypeId =>
      SparkConstants.MergeUpdateSpecification;

    public bool? Pointer
    {
      get => this.pointer;
      set {
        this.pointer = value;
        this.SetModified();
      }
    }

    public SequenceBuilder<SqlExpr, SqlComma> SetClauseListBuilder =>
      this.setClauseListBuilder ?? (this.setClauseListBuilder = this.CreateSequenceBuilder<SqlExpr, SqlComma>(this.setClauseList));

    public Sequence<SqlExpr, SqlComma> SetClauseList
    {
      get => this.setClauseList;
      set {
        this.setClauseList = value;
        this.SetModified();
        this.setClauseListBuilder = null;
      }
    }

    /// <summary>
    /// An edited list in the builder takes precedence over the stored one. For example, if elements
    /// were appended through SetClauseListBuilder, its Build result is used; otherwise
    /// setClauseList is passed as it is.
    /// </summary>
    protected override SparkMergeUpdateSpecification BuildImpl() {
      if (this.Origin !=  null)
        return this.Origin.Copy( this.pointer, this.setClauseListBuilder?.Build() ?? this.setClauseList, this.CopyTrackerToken);

      try {
    return SparkEmit.Instance.MergeUpdateSpecification(this.pointer, this.setClauseListBuilder?.Build() ?? this.setClauseList, this.Comments);
      }
      catch (ArgumentNullException ex) {
        throw this.GetMissingMemberException(ex);
      }
    }
  }

  [ExcludeFromCodeCoverage]
  public SparkMergeUpdateSpecification Copy(bool? pointer = default, Zenletia.Common.AST.Sequence<SqlExpr, SqlComma> setClauseList = null, ICopyTrackerTokenSource trackerTokenSource = null) {
    // The bool? is turned into the option. A value of true gives the standard pointer punctuator,
    // false gives Option.Empty, and null keeps this.Pointer. For example, Copy(false) drops the
    // pointer, while Copy() keeps both the pointer and the list.
    var ret = SparkEmit.Instance.CreateMergeUpdateSpecification(this.Update, this.Set, pointer.HasValue ? pointer.Value ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>)(Miberia.AnsiSql.AST.SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Pointer : (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>)Zenletia.Common.AST.Option.Empty : this.Pointer, setClauseList ?? this.SetClauseList);
    this.TrackCopy(ret, trackerTokenSource);
    return ret;
  }

  [ExcludeFromCodeCoverage]
  protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx) =>
    SparkEmit.Instance.CreateMergeUpdateSpecification(ctx.Apply(this.Update), ctx.Apply(this.Set), ctx.Apply(this.Pointer), ctx.Apply(this.SetClauseList));
  
  [ExcludeFromCodeCoverage]
  public override Zenletia.Common.AST.LanguageServices Services =>
    SparkLanguageServices.Instance;
}
} // namespace
