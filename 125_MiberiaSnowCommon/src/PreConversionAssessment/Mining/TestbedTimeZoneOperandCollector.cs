/*
 * Collects time-zone operands inside mineable object scopes. The interval expression of each
 * time-zone specifier is split into value arms. An arm that resolves to a named column is traced
 * to a base table and column and recorded as a time-zone name column. An unqualified bare name is
 * normalized and recorded as a variable. Other arms add nothing.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class TestbedTimeZoneOperandCollector : TestbedMiningCollectorBase<SqlIntervalTimeZoneSpecifier>
{
    private readonly IColumnOriginResolver originResolver;

    [ImportingConstructor]
    public TestbedTimeZoneOperandCollector(
        ITestbedMiningStore store,
        IMigrationDataService migrationDataService,
        IColumnOriginResolver originResolver) : base(store, migrationDataService)
    {
        this.originResolver = originResolver;
    }

    /// <inheritdoc />
    protected override void Visit(SqlIntervalTimeZoneSpecifier node, PreConversionAssessmentContext ctx)
    {
        // Without a mineable object scope or a symbol resolver, nothing is recorded.
        if (!ctx.IsMineableObjectScope || ctx.SymbolResolver is not { } resolver)
        {
            return;
        }

        MiningObjectRecord record = this.GetObjectRecord(ctx);
        foreach (SqlExpr arm in ValueArmDetector.Arms(node.Interval))
        {
            if (MiningResolution.ResolveNamedColumnOperand(arm, resolver) is { } column)
            {
                // The record's temp column origins are passed in so the origin lookup can use
                // them.
                ColumnOrigin origin = originResolver.ResolveBaseTableAndColumn(column, record.TempColumnOrigins);
                string? table = origin.Table;
                // Columns whose origin has no table are dropped.
                if (!string.IsNullOrEmpty(table))
                {
                    record.TimeZoneNameColumns.Add(new TimeZoneNameColumnRef(origin.Table!, origin.Column));
                }
            }
            else if (arm is ISqlName name and not ISqlQualifiedName)
            {
                // Reached only when the arm did not resolve as a column; a name that normalizes to
                // empty is skipped.
                string variableName = MiningResolution.NormalizeVariableName(name.GetName(NameFormat.SimpleQualified));
                if (!string.IsNullOrEmpty(variableName))
                {
                    record.TimeZoneVariables.Add(variableName);
                }
            }
        }
    }
}
