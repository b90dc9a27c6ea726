/*
 * Registers a pre-conversion assessment collector, under the key FunctionsWithNestedRoutines at
 * medium priority, that applies the shared nested-routine logic to CREATE FUNCTION statements.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class OraCreateFunctionWithNestedRoutinesCollector
        : OraRoutineWithNestedRoutinesCollector<SqlCreateFunction>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override string Key => "FunctionsWithNestedRoutines";
    }
}
