/*
 * Registers an assessment delegate that applies the generic nested-routine collector to
 * SqlCreateProcedure nodes at normal priority.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class OraCreateProcedureWithNestedRoutinesCollector
        : OraRoutineWithNestedRoutinesCollector<SqlCreateProcedure>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Normal;

        /// <summary>
        /// Results from this collector are recorded under this key, separate from other routine
        /// kinds.
        /// </summary>
        protected override string Key => "ProceduresWithNestedRoutines";
    }
}
