/*
 * Spark syntax node for the INSERT branch of a MERGE, built from an INSERT keyword and a following
 * punctuator. The internal constructors reject null children, while the protected __filler
 * constructor stores them without checking. The node exposes its two children as slots 0 and 1,
 * can be serialized, and can be rebuilt through a Builder, Copy or Replace. Each of these new
 * nodes comes from SparkEmit rather than from a direct constructor call.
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
[GrammarElementAttribute("INSERT POINTER")]
public class SparkMergeInsertSpecification : SqlMergeQuerySpecification {
    public const string NodeName = "MergeInsertSpecification";
  private static readonly Nil InitToken = SparkLanguageServices.InitToken;
  public readonly SqlKeyword Insert;
  public readonly SqlPunctuator Pointer;

  public override MergeAction Type =>
    MergeAction.INSERT;

    /// <summary>
    /// Validation runs inside the constructor initializer, so a null child throws before any
    /// constructor body runs.
    /// </summary>
    [ExcludeFromCodeCoverage]
  internal SparkMergeInsertSpecification(Miberia.AnsiSql.AST.SqlKeyword insert, Miberia.AnsiSql.AST.SqlPunctuator pointer)
    : this(MemberValidation(insert, pointer) ? insert : null, pointer, 0) {
  }

  /// <summary>
  /// Checks the children in declaration order and reports only the first null. For example, a
  /// non-null insert with a null pointer throws with parameter name "Pointer". It returns true so
  /// that it can sit in a conditional expression within a constructor initializer.
  /// </summary>
  [ExcludeFromCodeCoverage]
  private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword insert, Miberia.AnsiSql.AST.SqlPunctuator pointer) {
    #pragma warning disable CS0162
    var paramName =
            insert == null ? "Insert" :
                pointer == null ? "Pointer" :
      null;

    if (paramName != null)
      throw new System.ArgumentNullException(paramName, "SparkMergeInsertSpecification must not contain null members.");
    #pragma warning restore CS0162

    return true;
  }

  /// <summary>
  /// Assigns without validation; the serializer rebuilds nodes through this overload.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected SparkMergeInsertSpecification(Miberia.AnsiSql.AST.SqlKeyword insert, Miberia.AnsiSql.AST.SqlPunctuator pointer, int __filler)
    : base(0) {
    _ = InitToken;
    this.Insert = insert;
    this.Pointer = pointer;
  }

    [ExcludeFromCodeCoverage]
  internal SparkMergeInsertSpecification(
      Miberia.AnsiSql.AST.SqlKeyword insert,
      Miberia.AnsiSql.AST.SqlPunctuator pointer,
      ref Zenletia.Common.AST.LocationInfo locationInfo)
    : this(
            ref locationInfo,
            MemberValidation(insert, pointer) ? insert : null, 
            pointer) {
  }

  [ExcludeFromCodeCoverage]
  protected SparkMergeInsertSpecification(
      ref Zenletia.Common.AST.LocationInfo locationInfo,
      Miberia.AnsiSql.AST.SqlKeyword insert,
      Miberia.AnsiSql.AST.SqlPunctuator pointer)
    : base(ref locationInfo, false) {
    _ = InitToken;
    this.Insert = insert;
    this.Pointer = pointer;
  }

  [ExcludeFromCodeCoverage]
  protected SparkMergeInsertSpecification(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError) {
    _ = InitToken;
  }

  [ExcludeFromCodeCoverage]
  protected internal SparkMergeInsertSpecification(Zenletia.Common.AST.Sequence<PlainAtom> text)
    : base(text) {
    _ = InitToken;
  }

  [ExcludeFromCodeCoverage]
  protected internal SparkMergeInsertSpecification(ref Zenletia.Common.AST.LocationInfo locationInfo)
    : base(ref locationInfo, true) {
    _ = InitToken;
  }

  [ExcludeFromCodeCoverage]
  protected SparkMergeInsertSpecification(PlainAtom node)
    : base(node) {
    _ = InitToken;
  }

  [ExcludeFromCodeCoverage]
  protected override int AstType =>
    SparkConstants.MergeInsertSpecification;

  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
    return
      index == 0 ? slot.Fill(this.Insert) :
          
      index == 1 ? slot.Fill(this.Pointer) :
      

      throw new System.ArgumentException("Index out of bounds");
  }

  [ExcludeFromCodeCoverage]
  protected override int SlotCount =>
    2;

  /// <summary>
  /// Created lazily on first read of Factory and reused afterwards.
  /// </summary>
  private static NodeFactory factory;
  [ExcludeFromCodeCoverage]
  public static new Zenletia.Common.AST.Factory<SparkMergeInsertSpecification, Builder> Factory =>
    factory ?? (factory = new NodeFactory());

  [ExcludeFromCodeCoverage]
  private class NodeFactory : Zenletia.Common.AST.Factory<SparkMergeInsertSpecification, Builder> {
    /// <summary>
    /// Error nodes come from the location or text constructors, which leave Insert and Pointer
    /// null.
    /// </summary>
    protected override SparkMergeInsertSpecification CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
      => new SparkMergeInsertSpecification(ref location);

    protected override SparkMergeInsertSpecification CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
      => new SparkMergeInsertSpecification(text);

    public override Builder CreateBuilder(SparkMergeInsertSpecification node) =>
      new Builder(node);
  }

  [ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SparkMergeInsertSpecification> {
    public override long Key =>
      uniqueKey;

    private const long uniqueKey = 639276723765252286L;

    /// <summary>
    /// The write order, Insert then Pointer, must stay in step with the read order in CreateObject.
    /// </summary>
    protected override void WriteChildren(SparkMergeInsertSpecification node, SerializerContext ctx) {
      ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.Insert);
      ctx.Write<Miberia.AnsiSql.AST.SqlPunctuator>(node.Pointer);
    }

    /// <summary>
    /// C# evaluates arguments left to right, so the first Read yields Insert and the second yields
    /// Pointer.
    /// </summary>
    protected override SparkMergeInsertSpecification CreateObject(SerializerContext ctx) =>
      new SparkMergeInsertSpecification((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), 0);
  }
  #pragma warning restore 1591

  [ExcludeFromCodeCoverage]
  public new class Builder : CompoundBuilder<SparkMergeInsertSpecification> {
    public Builder(SparkMergeInsertSpecification origin = null) :
      base(origin)
    {}

    public override int TypeId =>
      SparkConstants.MergeInsertSpecification;

    /// <summary>
    /// A builder started from an existing node just copies it. Otherwise it asks SparkEmit for a
    /// fresh node with the collected comments, and turns an ArgumentNullException into a
    /// missing-member error.
    /// </summary>
    protected override SparkMergeInsertSpecification BuildImpl() {
      if (this.Origin !=  null)
        return this.Origin.Copy( this.CopyTrackerToken);

      try {
    return SparkEmit.Instance.MergeInsertSpecification(this.Comments);
      }
      catch (ArgumentNullException ex) {
        throw this.GetMissingMemberException(ex);
      }
    }
  }

  /// <summary>
  /// Rebuilds from the same two children through SparkEmit, then records the copy through TrackCopy
  /// using the given token source.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public SparkMergeInsertSpecification Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
    var ret = SparkEmit.Instance.CreateMergeInsertSpecification(this.Insert, this.Pointer);
    this.TrackCopy(ret, trackerTokenSource);
    return ret;
  }

  /// <summary>
  /// Applies the replacer to each child and builds a new node from the results.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx) =>
    SparkEmit.Instance.CreateMergeInsertSpecification(ctx.Apply(this.Insert), ctx.Apply(this.Pointer));
  
  [ExcludeFromCodeCoverage]
  public override Zenletia.Common.AST.LanguageServices Services =>
    SparkLanguageServices.Instance;
}
} // namespace
