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
    /// Records a variable assigned a single base column in a SELECT select-list. The assignment arm
    /// belongs to the select-list, which the expression/query visitors do not walk as a whole, so its
    /// value source is recorded here at the SELECT body - the same shape the consumer collector uses
    /// for the variable's consumers.
    /// </summary>
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TSqlSelectAssignmentValueSourceCollector : TestbedMiningCollectorBase<SqlSelectBody>
    {
        private readonly IColumnOriginResolver originResolver;

        [ImportingConstructor]
        public TSqlSelectAssignmentValueSourceCollector(
            ITestbedMiningStore store,
            IMigrationDataService migrationDataService,
            IColumnOriginResolver originResolver)
            : base(store, migrationDataService)
        {
            this.originResolver = originResolver;
        }

        protected sealed override void EnterNodeLogic(SqlSelectBody node, PreConversionAssessmentContext ctx)
        {
            // The value-source collector records only plain "=" assignments, the complement of the
            // += pairings kept by the consumer collector.
            if (!ctx.IsMineableObjectScope || ctx.SymbolResolver is not { } resolver)
                return;

            // The ledger is only resolved once an arm is actually recorded.
            MiningObjectRecord ledger = null;
            foreach (var selectColumn in node.Columns)
            {
                if (selectColumn is not TSqlLocalVariableAssignExpression
                    {
                        Variable: ISqlName variable,
                        Operator: null or { Kind: Miberia.Transact.Sql.Ast.Operator.Assignment }
                    } arm ||
                    variable.GetName(NameFormat.CaseInsensitive).TrimStart(new[] { '@', ':' }) is not { Length: > 0 } variableKey)
                    continue;

                // Only a pure column- or literal-valued arm is an authoritative value source.
                foreach (var column in ValueArmDetector.ColumnArms(arm.Expression, resolver))
                {
                    ledger ??= GetObjectRecord(ctx);
                    // Origins pass through temp-table lineage to the base table. A result with no
                    // table, such as a literal arm, is dropped.
                    var origin = originResolver.ResolveBaseTableAndColumn(column, ledger.TempColumnOrigins);
                    if (origin.Table is { Length: > 0 })
                        ledger.VariableValueSources.Add(
                            new VariableValueSourceRef(variableKey, origin.Table, origin.Column));
                }
            }
        }
    }
}
