/*
 * Pre-conversion assessment context for Greenplum that keeps all Pg behaviour and only forwards
 * its constructor arguments; the exception handler may be omitted.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.PgToSnow;

namespace Miberia.Snow.GPToSnow
{
    public class GPPreConversionAssessmentContext : PgPreConversionAssessmentContext
    {
        public GPPreConversionAssessmentContext(AstSourceBuilder sourceBuilder, IAnsiSymbolResolver symbolResolver, ExceptionHandler? exceptionHandler = null)
            : base(sourceBuilder, symbolResolver, exceptionHandler) { }
    }
}
