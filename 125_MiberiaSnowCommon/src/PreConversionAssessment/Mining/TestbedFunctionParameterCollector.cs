using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Records how each parameter of a migrated <see cref="SqlCreateFunction"/> is gathered before the function scope exits.
/// Derived from the routine collector so the two cannot drift on the rules for what counts as a staged value.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public sealed class TestbedFunctionParameterCollector : TestbedRoutineParameterCollector<SqlCreateFunction>
{
    /// <summary>
    /// No logic of its own: the base routine collector supplies all gathering rules for the
    /// function node type.
    /// </summary>
    [ImportingConstructor]
    public TestbedFunctionParameterCollector(ITestbedMiningStore store, TestbedParameterClassifier classifier,
        IMigrationDataService migrationDataService) : base(store, classifier, migrationDataService) { }
}
