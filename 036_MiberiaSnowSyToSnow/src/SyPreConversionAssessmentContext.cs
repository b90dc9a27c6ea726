/*
 * Sybase pre-conversion assessment context. It adds no members and passes the source builder,
 * symbol resolver and optional exception handler straight to the T-SQL context.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Storage;
using Miberia.Snow.Assessment;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Sybase.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow;

namespace Miberia.Snow.SyToSnow
{
    public class SyPreConversionAssessmentContext : TSqlPreConversionAssessmentContext
    {
        /// <summary>
        /// The exception handler defaults to null when callers leave it out.
        /// </summary>
        public SyPreConversionAssessmentContext(
            AstSourceBuilder sourceBuilder,
            IAnsiSymbolResolver symbolResolver,
            Zenletia.Common.Tools.ExceptionHandler exceptionHandler = null
        ) : base(sourceBuilder, symbolResolver, exceptionHandler)
        {
        }
    }
}
