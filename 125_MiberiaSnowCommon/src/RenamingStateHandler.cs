/*
 * Exports the unchanged base code-unit handling under the "Renaming" contract, paired with the
 * calculator imported as "Renaming". When no such calculator exists, no counting is done, though
 * semantic-error checks and result post-processing still run.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;


namespace Miberia.Snow.Common
{
    [Export("Renaming", typeof(ISqlCodeUnitStateHandler))]
    public class RenamingStateHandler : CodeUnitStateHandler
    {
        [ImportingConstructor]
        public RenamingStateHandler(MissingDependenciesHelper missingDependenciesHelper,
                                    IAssessmentOverallTopLevelCalculator overallTopLevelCalculator,
                                    [Import("Renaming", AllowDefault = true)] IAssessmentTopLevelCalculator topLevelCalculator,
                                    IAssessmentConfigurationProvider configurationProvider) :
            base(missingDependenciesHelper, overallTopLevelCalculator, topLevelCalculator, configurationProvider) { }
    }
}
