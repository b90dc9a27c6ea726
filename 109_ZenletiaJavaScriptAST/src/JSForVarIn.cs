/*
 * Immutable syntax node for a JavaScript for-in loop with a declaration keyword. It holds the
 * keyword, iteration variable, in keyword and collection expression, while the base JSBaseFor
 * holds for, the parentheses and the body. Internal constructors check that no member is null
 * before delegating to protected ones that only assign; the serializer calls the protected form
 * directly. GetSlot exposes the eight children by index in source order, and Copy and Replace
 * build new nodes through JSEmit instead of changing this one.
 */
using System;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Tools;

namespace Zenletia.JavaScript.AST;

public partial class JSForVarIn : JSBaseFor
{
  [AfterAttribute("Lpar")]
  public readonly JSVarDeclarationKeyword VarDeclarationKeyword;

  public readonly JSVarDecl IterationVar;
  public readonly JSKeyword In;
  public readonly JSExpr CollectionExpr;

  public const string NodeName = "ForVarIn";

  /// <summary>
  /// Created on first access of Factory and cached afterwards.
  /// </summary>
  private static NodeFactory factory;

  /// <summary>
  /// Returned as the serializer's Key.
  /// </summary>
  private const long uniqueKey = 635931956086040254L;

  #region Constructor

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal JSForVarIn(
      JSKeyword @for,
      JSPunctuator lpar,
      JSVarDeclarationKeyword varDeclarationKeyword,
      JSVarDecl iterationVar,
      JSKeyword @in,
      JSExpr collectionExpr,
      JSPunctuator rpar,
      JSStat body)
      : this(
          MemberValidation(
              @for, lpar, varDeclarationKeyword, iterationVar, @in, collectionExpr, rpar, body) ? @for : null,
          lpar,
          varDeclarationKeyword,
          iterationVar,
          @in,
          collectionExpr,
          rpar,
          body,
          0)
  {
  }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  private static bool MemberValidation(
      JSKeyword @for,
      JSPunctuator lpar,
      JSVarDeclarationKeyword varDeclarationKeyword,
      JSVarDecl iterationVar,
      JSKeyword @in,
      JSExpr collectionExpr, JSPunctuator rpar, JSStat body)
  {
    // Checks members in source order and reports only the first null one. For example, a null lpar
    // and a null body give an exception naming Lpar.
    var nullField = @for == null ? "For"
        : lpar == null ? "Lpar"
        : varDeclarationKeyword == null ? "VarDeclarationKeyword"
        : iterationVar == null ? "IterationVar"
        : @in == null ? "In"
        : collectionExpr == null ? "CollectionExpr"
        : rpar == null ? "Rpar"
        : body == null ? "Body" : null;
    if (nullField != null)
    {
      throw new System.ArgumentNullException(nullField, "JSForVarIn must not contain null members.");
    }

    return true;
  }

  /// <summary>
  /// The __filler argument only tells this overload apart from the validating internal one. This
  /// constructor assigns its arguments without any null check.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected JSForVarIn(
      JSKeyword @for,
      JSPunctuator lpar,
      JSVarDeclarationKeyword varDeclarationKeyword,
      JSVarDecl iterationVar,
      JSKeyword @in,
      JSExpr collectionExpr,
      JSPunctuator rpar,
      JSStat body,
      int __filler)
      : base(@for, lpar, rpar, body, 0)
  {
    VarDeclarationKeyword = varDeclarationKeyword;
    IterationVar = iterationVar;
    In = @in;
    CollectionExpr = collectionExpr;
  }

  #endregion Constructor

  #region Location Constructors

  /// <summary>
  /// Uses the same validation step as the plain internal constructor and passes the location
  /// information by ref to the base.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal JSForVarIn(
      JSKeyword @for,
      JSPunctuator lpar,
      JSVarDeclarationKeyword varDeclarationKeyword,
      JSVarDecl iterationVar,
      JSKeyword @in,
      JSExpr collectionExpr,
      JSPunctuator rpar,
      JSStat body,
      ref LocationInfo locationInfo)
      : this(
          ref locationInfo,
          MemberValidation(@for, lpar, varDeclarationKeyword, iterationVar, @in, collectionExpr, rpar, body) ? @for : null,
          lpar,
          varDeclarationKeyword,
          iterationVar,
          @in,
          collectionExpr,
          rpar,
          body)
  {
  }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected JSForVarIn(
      ref LocationInfo locationInfo,
      JSKeyword @for,
      JSPunctuator lpar,
      JSVarDeclarationKeyword varDeclarationKeyword,
      JSVarDecl iterationVar,
      JSKeyword @in,
      JSExpr collectionExpr,
      JSPunctuator rpar,
      JSStat body)
      : base(ref locationInfo, @for, lpar, rpar, body)
  {
    VarDeclarationKeyword = varDeclarationKeyword;
    IterationVar = iterationVar;
    In = @in;
    CollectionExpr = collectionExpr;
  }

  /// <summary>
  /// No members are assigned here, so the four fields declared in this class stay null.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected JSForVarIn(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
  {
  }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected internal JSForVarIn(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
      : base(text)
  {
  }

  /// <summary>
  /// Always marks the node as an error. NodeFactory uses this constructor for error nodes built
  /// from a location.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected internal JSForVarIn(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
  {
  }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected JSForVarIn(Zenletia.Common.AST.PlainAtom node) : base(node) { }

  #endregion Location Constructors

  #region Compound Node Overrides

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected override int AstType => JSConstants.ForVarIn;

  /// <summary>
  /// Indices follow source order and must agree with SlotCount (8) and with the serializer's read
  /// and write order. Any other index throws.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) =>
      index switch
      {
        0 => slot.Fill(For),
        1 => slot.Fill(Lpar),
        2 => slot.Fill(VarDeclarationKeyword),
        3 => slot.Fill(IterationVar),
        4 => slot.Fill(In),
        5 => slot.Fill(CollectionExpr),
        6 => slot.Fill(Rpar),
        7 => slot.Fill(Body),
        _ => throw new System.ArgumentException("Index out of bounds")
      };

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected override int SlotCount => 8;

  #endregion Compound Node Overrides

  #region Factory

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public static Zenletia.Common.AST.Factory<JSForVarIn, Builder> Factory => factory ??= new NodeFactory();

  /// <summary>
  /// Lets base-class code swap only the body. Every other member is kept, because Copy treats a
  /// null argument as unchanged.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected override JSBaseFor CopyBaseFor(JSStat body, ICopyTrackerTokenSource trackerTokenSource)
      => Copy(body: body, trackerTokenSource: trackerTokenSource);

  /// <summary>
  /// Each null argument keeps the current member, while a given keyword kind is turned into a fresh
  /// token through JSEmit.VarDeclarationKeyword. For, Lpar, In and Rpar are always reused from this
  /// node, and the result is passed to TrackCopy with the tracker source.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public JSForVarIn Copy(
      VarDeclarationKeyword? varDeclarationKeyword = default,
      JSVarDecl iterationVar = default,
      JSExpr collectionExpr = default,
      JSStat body = default,
      ICopyTrackerTokenSource trackerTokenSource = default)
  {
    var node = JSEmit.Instance.CreateForVarIn(
      For,
      Lpar,
      // VarDeclarationKeyword has no default value.
      !varDeclarationKeyword.HasValue ? this.VarDeclarationKeyword : JSEmit.Instance.VarDeclarationKeyword(varDeclarationKeyword.Value),
      iterationVar ?? IterationVar,
      In,
      collectionExpr ?? CollectionExpr,
      Rpar,
      body ?? Body);
    TrackCopy(node, trackerTokenSource);
    return node;
  }

  /// <summary>
  /// Every child, including the keywords and punctuators, goes through ctx.Apply before the new
  /// node is created, so a replacer can substitute any of the eight slots.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) =>
      JSEmit.Instance.CreateForVarIn(
        ctx.Apply(For),
        ctx.Apply(Lpar),
        ctx.Apply(VarDeclarationKeyword),
        ctx.Apply(IterationVar),
        ctx.Apply(In),
        ctx.Apply(CollectionExpr),
        ctx.Apply(Rpar),
        ctx.Apply(Body));

  /// <summary>
  /// Lets the shared Factory type create error nodes from a location or from raw text, and create
  /// builders seeded from an existing node.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  private class NodeFactory : Zenletia.Common.AST.Factory<JSForVarIn, Builder>
  {
    protected override JSForVarIn CreateErrorNode(ref LocationInfo location)
        => new(ref location);

    protected override JSForVarIn CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        => new(text);

    public override Builder CreateBuilder(JSForVarIn node) => new(node);
  }

  #endregion Factory
}
