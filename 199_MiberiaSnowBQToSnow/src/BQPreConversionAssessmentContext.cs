/*
 * Supplies a BigQuery-specific type for the pre-conversion assessment context that adds nothing to
 * its base.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow
{
    public class BQPreConversionAssessmentContext : PreConversionAssessmentContext
    {
        /// <summary>
        /// All three arguments are forwarded unchanged. The exception handler may be omitted and
        /// then defaults to null.
        /// </summary>
        public BQPreConversionAssessmentContext(
            AstSourceBuilder sourceBuilder,
            IAnsiSymbolResolver symbolResolver,
            ExceptionHandler exceptionHandler = null) : base(sourceBuilder, symbolResolver, exceptionHandler)
        {
        }
    }
}
