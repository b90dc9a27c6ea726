/*
 * Replace context holding a CTE name and a view name, both empty by default, and exposing the
 * current item's locator token.
 */
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Interfaces;

namespace Miberia.Snow.T12ToSnow;

public class RecursiveViewContext:
  Zenletia.Common.Tools.Transform.ReplaceContext, 
  ILocationContext
{
  public string CteName { get; set; }=string.Empty;

  public string ViewName { get; set; }=string.Empty;

  public RecursiveViewContext(ExceptionHandler exceptionHandler) : base(exceptionHandler)
  {
  }

  /// <summary>
  /// Null when SourceBuilder or Origin is null; CurrentItem itself is not null-checked.
  /// </summary>
  public Zenletia.Common.AST.AstLocatorToken? LocatorToken =>
    this.CurrentItem.SourceBuilder?.Origin?.GetLocatorToken();
}
