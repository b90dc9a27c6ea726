/*
 * Records a variable write for each T-SQL local-variable assignment node that sits inside a
 * mineable object scope, passing the variable's exact name to the base collector's
 * RecordVariableWrite.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Common;
using Miberia.Snow.Common.PreConversionAssessment;
using Miberia.Snow.Common.PreConversionAssessment.Mining;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Records a write to a local variable at each of its T-SQL assignments.
    /// </summary>
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TSqlSelectVariableWriteCollector : TestbedMiningCollectorBase<TSqlLocalVariableAssignExpression>
    {
        [ImportingConstructor]
        public TSqlSelectVariableWriteCollector(ITestbedMiningStore store, IMigrationDataService migrationDataService)
            : base(store, migrationDataService)
        {
        }

        protected sealed override void EnterNodeLogic(TSqlLocalVariableAssignExpression node, PreConversionAssessmentContext ctx)
        {
            // Nothing is recorded outside a mineable object scope, or when the assigned variable
            // is not a plain name.
            if (!ctx.IsMineableObjectScope || node.Variable is not ISqlName variable)
                return;

            // The name goes in its exact format, as written. The select-assignment collectors in
            // this document instead key variables on the case-insensitive name with the sigil
            // trimmed.
            RecordVariableWrite(ctx, variable.GetName(NameFormat.Exact));
        }
    }
}
