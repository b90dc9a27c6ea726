/*
 * Feeds the base null-substitution collector the assigned values of each variable assignment;
 * detection and recording happen in the base class, and this type only chooses which expressions
 * are read.
 */
#nullable enable

using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

// Null substitutions spelled in a variable assignment's assigned values, mined on every ISqlVariableAssignment.
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public sealed class TestbedAssignedNullSubstitutionCollector : TestbedNullSubstitutionCollectorBase<ISqlVariableAssignment>
{
    [ImportingConstructor]
    public TestbedAssignedNullSubstitutionCollector(
        ITestbedMiningStore store,
        IMigrationDataService migrationDataService,
        IValueExpressionClassifier classifier)
        : base(store, migrationDataService, classifier) { }

    /// <summary>
    /// Every assigned value is offered, whatever variable it targets.
    /// </summary>
    protected override IEnumerable<SqlExpr> ReadValues(ISqlVariableAssignment node) => node.GetAssignedValues();
}
