using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;
using SqlExpr = Miberia.AnsiSql.AST.SqlExpr;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// The value a function hands back, priced for what each parameter may be, read at the return.
/// The record carries the bound and the jointly reachable count together.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public sealed class TestbedReturnedParameterRangeCollector : TestbedParameterRangeCollectorBase<SqlReturnStatement>
{
    /// <summary>
    /// Shares its reader with the null-substitution collector, but differs by marking the value as
    /// returned.
    /// </summary>
    [ImportingConstructor]
    public TestbedReturnedParameterRangeCollector(
        
        ITestbedMiningStore store,
        IMigrationDataService migrationDataService,
        IValueExpressionClassifier classifier) : base(store, migrationDataService, classifier) { }

    /// <summary>
    /// Turns on the returned-value record in the base, pairing the bound with the jointly reachable
    /// count.
    /// </summary>
    protected override bool IsReturned => true;

    protected override IEnumerable<SqlExpr> ReadValues(SqlReturnStatement node)
    {
        // The return value is an option: read it only when present.
        if (node.ReturnValue.HasValue)
        {
            // A non-SqlExpr value yields null, which the base skips before classifying.
            yield return node.ReturnValue.Value as SqlExpr;
        }
    }
}
