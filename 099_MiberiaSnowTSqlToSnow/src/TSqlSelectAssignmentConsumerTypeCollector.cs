using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Common;
using Miberia.Snow.Common.PreConversionAssessment;
using Miberia.Snow.Common.PreConversionAssessment.Mining;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Records a numeric variable consuming a numeric result column it is updated from in a SELECT,
    /// e.g. <c>SELECT @total += t.Quantity FROM ...</c>.
    /// The assignment belongs to the select-list, which the expression/query visitors do not walk
    /// as a whole, so the pairing is recorded here at the SELECT body.
    /// </summary>
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TSqlSelectAssignmentConsumerTypeCollector
        : IntegerConsumerCollectorBase<SqlSelectBody>
    {
        [ImportingConstructor]
        public TSqlSelectAssignmentConsumerTypeCollector(
            ITestbedMiningStore store,
            IMigrationDataService migrationDataService,
            IColumnOriginResolver originResolver)
            : base(store, migrationDataService, originResolver)
        {
        }

        protected sealed override void EnterNodeLogic(SqlSelectBody node, PreConversionAssessmentContext ctx)
        {
            if (!ctx.IsMineableObjectScope || ctx.SymbolResolver is not { } resolver)
                return;

            // Every column is checked because one SELECT can update several variables.
            foreach (var selectColumn in node.Columns)
            {
                // `@x = column` (a plain assignment arm) writes a read-elided variable as a
                // whole-value integer store, so it needs no pairing - and force-recording one on a
                // variable of another type would clash. Only an arithmetic update (`@x += column`)
                // is a whole-value integer read for such a variable.
                if (selectColumn is not TSqlLocalVariableAssignExpression
                    {
                        // A null operator means plain assignment, which is skipped here. Any
                        // compound operator other than += is skipped as well.
                        Variable: ISqlName variable,
                        Operator: not null and var compound
                    } assignment ||
                    compound.Kind != Miberia.Transact.Sql.Ast.Operator.AddAssignment)
                {
                    continue;
                }

                // Only a pure column- or literal-valued arm can feed an integer slot.
                foreach (var arm in ValueArmDetector.ColumnArms(assignment.Expression, resolver))
                    AddVariableConsumer(ctx, arm, variable);
            }
        }
    }
}
