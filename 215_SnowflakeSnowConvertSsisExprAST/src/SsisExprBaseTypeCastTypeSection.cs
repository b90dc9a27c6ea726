/*
 * Abstract base for the type section of a cast, holding the opening punctuator and the type name.
 * Copy lets the caller replace only the type name. It delegates to the subclass hook
 * CopyBaseTypeCastTypeSection, which decides what a null typeName produces.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.SsisExpr.AST;

public abstract class SsisExprBaseTypeCastTypeSection: SsisExprExpression
{
  public readonly SsisExprPunctuator Lpar;
  public readonly SsisExprIdent TypeName;
  public new const string NodeName = "BaseTypeCastTypeSection";

  [ExcludeFromCodeCoverage]
  protected abstract SsisExprBaseTypeCastTypeSection CopyBaseTypeCastTypeSection (SsisExprIdent typeName, ICopyTrackerTokenSource trackerTokenSource);

  [ExcludeFromCodeCoverage]
  protected SsisExprBaseTypeCastTypeSection (SsisExprPunctuator lpar, SsisExprIdent typeName, int __filler) : base (0)
  {
    Lpar = lpar;
    TypeName = typeName;
  }

  [ExcludeFromCodeCoverage]
  protected SsisExprBaseTypeCastTypeSection (ref LocationInfo locationInfo, SsisExprPunctuator lpar, SsisExprIdent typeName) : base (ref locationInfo, false)
  {
    Lpar = lpar;
    TypeName = typeName;
  }

  /// <summary>
  /// The error, text and atom constructors assign neither field, so Lpar and TypeName stay null on
  /// such nodes.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected SsisExprBaseTypeCastTypeSection (ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) {}

  [ExcludeFromCodeCoverage]
  protected SsisExprBaseTypeCastTypeSection (Sequence<PlainAtom> text) : base (text) {}

  [ExcludeFromCodeCoverage]
  protected SsisExprBaseTypeCastTypeSection (ref LocationInfo locationInfo) : base (ref locationInfo, true) {}

  [ExcludeFromCodeCoverage]
  protected SsisExprBaseTypeCastTypeSection (PlainAtom node) : base (node) {}

  /// <summary>
  /// Lpar cannot be changed through Copy; the subclass hook decides how the copy gets its
  /// punctuator.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public SsisExprBaseTypeCastTypeSection Copy(SsisExprIdent typeName = null, ICopyTrackerTokenSource trackerTokenSource = null)
    => CopyBaseTypeCastTypeSection(typeName, trackerTokenSource);
}
