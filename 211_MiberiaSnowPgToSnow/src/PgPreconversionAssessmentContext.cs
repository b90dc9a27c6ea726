/*
 * Pg-specific pre-conversion assessment context. It adds no members and only forwards its builder,
 * resolver and handler to the base.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;

namespace Miberia.Snow.PgToSnow
{
    public class PgPreConversionAssessmentContext : PreConversionAssessmentContext
    {
        /// <summary>
        /// The exception handler defaults to null and is forwarded to the base as given.
        /// </summary>
        public PgPreConversionAssessmentContext(AstSourceBuilder sourceBuilder, IAnsiSymbolResolver symbolResolver, ExceptionHandler exceptionHandler = null)
            : base(sourceBuilder, symbolResolver, exceptionHandler) { }
    }
}
