/*
 * A Netezza-named assessment context that adds nothing to PreConversionAssessmentContext. It
 * forwards the source builder, symbol resolver and optional exception handler to the base class,
 * and the handler defaults to null when omitted.
 */
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;


namespace Miberia.Snow.NzToSnow.Contexts
{
    public class NzPreConversionAssessmentContext : PreConversionAssessmentContext
    {
        public NzPreConversionAssessmentContext(       
            AstSourceBuilder sourceBuilder,
            IAnsiSymbolResolver symbolResolver, 
            ExceptionHandler exceptionHandler = null)
            :base(sourceBuilder, symbolResolver, exceptionHandler)
        {        
        }
    }
}
