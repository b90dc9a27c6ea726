/*
 * Defines the BTEQ COMPILE statement node. It holds an optional leading point, the COMPILE and
 * FILE keywords, an optional equals operator, a file path and an optional WITH parameter.
 * Construction checks only the three required children for null; Point, Equals and With are Option
 * values that may be empty. GetSlot, the serializer and Replace all visit the children in the same
 * order. Copy rebuilds a node through TdsEmit with selected parts changed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Ast;

[CategoryAttribute("BTEQ", true, false)]
[GrammarElement("COMPILE", true, false)]
public partial class TdsCompile : TdsStatWithPoint, IBteqAst, IAst, IVisitable<IAst>, ILocatable, ITdsScriptTopLevelStatement, IScriptTopLevelElement, ICompound, ITdsScriptStatement, IScriptStat, IScriptCompound, IStatement, ITdsCompound
{
  public readonly TdsKeyword Compile;
  public readonly TdsKeyword File;
  public readonly Option<TdsOperator> Equals;
  public readonly TdsPath FileName;
  /// <summary>
  /// Optional WITH parameter, held as an empty Option when absent.
  /// </summary>
  public readonly Option<TdsWithParameter> With;

  public const string NodeName = "Compile";

  private static TdsCompile.NodeFactory factory;

  private const long uniqueKey = 639276723738487784;

  [ExcludeFromCodeCoverage]
  private static bool MemberValidation(TdsKeyword compile, TdsKeyword file, TdsPath fileName)
  {
    // Checks compile, file and fileName in that order and reports the first null. For example, a
    // non-null compile with a null file throws with parameter name "File". The Option members are
    // not checked.
    string paramName = compile == null ? nameof (Compile) : (file == null ? nameof (File) : (fileName == null ? nameof (FileName) : null));
    if (paramName != null)
      throw new ArgumentNullException(paramName, "TdsCompile must not contain null members.");
    return true;
  }

  /// <summary>
  /// Validation runs inside the initializer, before the base constructor. Because it throws or
  /// returns true, point always reaches the chained constructor unchanged.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal TdsCompile(Option<TdsOperator> point, TdsKeyword compile, TdsKeyword file, Option<TdsOperator> equals, TdsPath fileName, Option<TdsWithParameter> with) : this(MemberValidation(compile, file, fileName) ? point : default, compile, file, equals, fileName, with, 0) { }

  [ExcludeFromCodeCoverage]
  internal TdsCompile(Option<TdsOperator> point, TdsKeyword compile, TdsKeyword file, Option<TdsOperator> equals, TdsPath fileName, Option<TdsWithParameter> with, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(compile, file, fileName) ? point : default, compile, file, equals, fileName, with) { }

  /// <summary>
  /// Unvalidated overload, marked by the unused int parameter. The serializer calls it directly.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected TdsCompile(
    Option<TdsOperator> point,
    TdsKeyword compile,
    TdsKeyword file,
    Option<TdsOperator> equals,
    TdsPath fileName,
    Option<TdsWithParameter> with,
    int __filler)
    : base(point, 0)
  {
    this.Compile = compile;
    this.File = file;
    this.Equals = equals;
    this.FileName = fileName;
    this.With = with;
  }

  [ExcludeFromCodeCoverage]
  protected TdsCompile(
    ref LocationInfo locationInfo,
    Option<TdsOperator> point,
    TdsKeyword compile,
    TdsKeyword file,
    Option<TdsOperator> equals,
    TdsPath fileName,
    Option<TdsWithParameter> with)
    : base(ref locationInfo, point)
  {
    this.Compile = compile;
    this.File = file;
    this.Equals = equals;
    this.FileName = fileName;
    this.With = with;
  }

  [ExcludeFromCodeCoverage]
  protected TdsCompile(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError)
  {
  }

  [ExcludeFromCodeCoverage]
  protected internal TdsCompile(Sequence<PlainAtom> text)
    : base(text)
  {
  }

  [ExcludeFromCodeCoverage]
  protected internal TdsCompile(ref LocationInfo locationInfo)
    : base(ref locationInfo, true)
  {
  }

  [ExcludeFromCodeCoverage]
  protected TdsCompile(PlainAtom node)
    : base(node)
  {
  }

  [ExcludeFromCodeCoverage]
  protected override int AstType => TdsConstants.Compile;

  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot)
  {
    // Slot order is Point, Compile, File, Equals, FileName, With. This matches SlotCount 6 and the
    // serializer's order. Option slots fill themselves and may be empty.
    switch (index)
    {
      case 0:
        return this.Point.Fill(ref slot);
      case 1:
        return slot.Fill((Zenletia.Common.AST.Atom) this.Compile);
      case 2:
        return slot.Fill((Zenletia.Common.AST.Atom) this.File);
      case 3:
        return this.Equals.Fill(ref slot);
      case 4:
        return slot.Fill((ICompound) this.FileName);
      case 5:
        return this.With.Fill(ref slot);
      default:
        throw new ArgumentException("Index out of bounds");
    }
  }

  [ExcludeFromCodeCoverage]
  protected override int SlotCount => 6;

  [ExcludeFromCodeCoverage]
  public new static Factory<TdsCompile, TdsCompile.Builder> Factory
  {
    get => TdsCompile.factory ?? (TdsCompile.factory = new TdsCompile.NodeFactory());
  }

  /// <summary>
  /// Lets base-class code change only the point by forwarding to Copy with every other part kept.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override TdsStatWithPoint CopyStatWithPoint(
    bool? point,
    ICopyTrackerTokenSource trackerTokenSource)
  {
    return this.Copy(point, trackerTokenSource: trackerTokenSource);
  }

  [ExcludeFromCodeCoverage]
  public TdsCompile Copy(
    bool? point = null,
    bool? equals = null,
    TdsPath fileName = null,
    Option<TdsWithParameter>? with = null,
    ICopyTrackerTokenSource trackerTokenSource = null)
  {
    // Each bool? works three ways: null keeps this node's operator, true inserts a new Point or
    // Equals operator, and false drops it. For example, Copy(point: false) returns the same
    // statement without its leading point. A null fileName keeps FileName, and With is kept unless
    // a value is given.
    TdsCompile node = TdsEmit.Instance.CreateCompile(point.HasValue ? (point.Value ? (Option<TdsOperator>) (TdsOperator) Operator.Point : Option.Empty) : this.Point, this.Compile, this.File, equals.HasValue ? (equals.Value ? (Option<TdsOperator>) (TdsOperator) Operator.Equals : Option.Empty) : this.Equals, fileName ?? this.FileName, with.HasValue ? with.Value : this.With);
    this.TrackCopy(node, trackerTokenSource);
    return node;
  }

  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx)
  {
    // Every child, including empty Options, passes through ctx.Apply, and a new node is created
    // from the results.
    return TdsEmit.Instance.CreateCompile(ctx.Apply<TdsOperator>(this.Point), ctx.Apply<TdsKeyword>(this.Compile), ctx.Apply<TdsKeyword>(this.File), ctx.Apply<TdsOperator>(this.Equals), ctx.Apply<TdsPath>(this.FileName), ctx.Apply<TdsWithParameter>(this.With));
  }
}
