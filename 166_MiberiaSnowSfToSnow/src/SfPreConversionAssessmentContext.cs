/*
 * Pre-conversion assessment context that adds nothing to its base. The exception handler is
 * optional and defaults to null.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;

namespace Miberia.Snow.SfToSnow
{
    public class SfPreConversionAssessmentContext : PreConversionAssessmentContext
    {
        public SfPreConversionAssessmentContext(AstSourceBuilder sourceBuilder, IAnsiSymbolResolver symbolResolver, ExceptionHandler exceptionHandler = null) : base(sourceBuilder, symbolResolver, exceptionHandler)
        {
        }
    }
}
