/*
 * Search context that carries a replacer context for use while searching; the constructor only
 * forwards the exception handler.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Snow.T12ToSnow
{
  public class PotentialAliasReferenceContext: SearchContext
  {
    public PotentialAliasReferenceContext(ExceptionHandler exceptionHandler) : base(exceptionHandler)
    {
    }
	  public T12ToSnowReplacerContext TransformationContext { get; set; }
  }
}
