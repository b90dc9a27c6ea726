/*
 * Dependency extractor context; the parameterless constructor passes a null exception handler to
 * the base.
 */
using Zenletia.Common.Tools;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

public class T12DependenciesExtractorContext:DependenciesExtractorContext
{
  public T12DependenciesExtractorContext() : base(null)
  {
  }
  public T12DependenciesExtractorContext(ExceptionHandler e) : base(e)
  {
  }
}
