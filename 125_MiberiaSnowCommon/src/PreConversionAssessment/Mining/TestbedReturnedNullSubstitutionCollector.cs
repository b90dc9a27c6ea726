using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;
using SqlExpr = Miberia.AnsiSql.AST.SqlExpr;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// The value a return hands back, read for the substitutions its own subexpressions carry.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public sealed class TestbedReturnedNullSubstitutionCollector : TestbedNullSubstitutionCollectorBase<SqlReturnStatement>
{
    /// <summary>
    /// MEF resolves these three services from the same contract catalog the other collectors use.
    /// </summary>
    [ImportingConstructor]
    public TestbedReturnedNullSubstitutionCollector(
        
        ITestbedMiningStore store,
        IMigrationDataService migrationDataService,
        IValueExpressionClassifier classifier) : base(store, migrationDataService, classifier) { }

    protected override IEnumerable<SqlExpr> ReadValues(SqlReturnStatement node)
    {
        // The return value is an option: read it only when present.
        if (node.ReturnValue.HasValue)
        {
            // A return value that is not a SqlExpr yields null here; the base is expected to skip
            // it.
            yield return node.ReturnValue.Value as SqlExpr;
        }
    }
}
