/*
 * Supplies the base parameter-range collector with a variable assignment's assigned values and the
 * variable name they are keyed under.
 */
#nullable enable

using System.Collections.Generic;
using Miberia.Common.Collections;
using System.Linq;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

// Parameter ranges mined from a variable assignment: its assigned values, keyed by the name of the single variable it assigns.
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public sealed class TestbedAssignedParameterRangeCollector : TestbedParameterRangeCollectorBase<ISqlVariableAssignment>
{
    [ImportingConstructor]
    public TestbedAssignedParameterRangeCollector(
        ITestbedMiningStore store,
        IMigrationDataService migrationDataService,
        IValueExpressionClassifier classifier)
        : base(store, migrationDataService, classifier) { }

    protected override IEnumerable<SqlExpr> ReadValues(ISqlVariableAssignment node) => node.GetAssignedValues();

    protected override string? ReadTarget(ISqlVariableAssignment node)
    {
        // The names are listed once so they can be counted: zero or several assigned variables, or
        // a single null name, give a null target instead of a guessed one.
        var names = node.GetAssignedVariableNames().ToList();
        return names.Count == 1 ? names[0]?.GetName() : null;
    }
}
