/*
 * Conversion context that adds one settable property, the name of a delete target table, which
 * stays null until it is set.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    public class OraForAllToSnowContext : OraToSnowContext
    {
        public OraForAllToSnowContext(Miberia.Snow.Assessment.IEwiProcessor ewiProcessor,
                                        Miberia.Assessment.AssessmentMode.Interfaces.ILocationService locationService,
                                        ExceptionHandler exceptionHandler) : base(ewiProcessor, locationService, exceptionHandler)
        {

        }
        public SqlName DeleteTargetTable { get; set; }
    }
}
