/*
 * Exports a collector, composed through MEF as an extensible AST delegate, that applies its base's
 * routine parameter collection to procedure creation nodes.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Procedure parameters to the testbed, read at the procedure's declaration.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public sealed class TestbedProcedureParameterCollector : TestbedRoutineParameterCollector<SqlCreateProcedure>
{
    /// <summary>
    /// MEF builds the collector through this constructor, resolving the store, the parameter
    /// classifier and the migration data service, which pass unchanged to the base.
    /// </summary>
    [ImportingConstructor]
    public TestbedProcedureParameterCollector(
        
        ITestbedMiningStore store,
        TestbedParameterClassifier classifier,
        IMigrationDataService migrationDataService) : base(store, classifier, migrationDataService) { }
}
