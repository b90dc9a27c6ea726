/*
 * Exposes the base code-unit handling under the "Unit" contract, injecting the top-level
 * calculator exported as "Unit". Counting uses the base ShouldCountAsTopLevel rule, and a missing
 * calculator turns counting off.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.Common
{
    [Export("Unit", typeof(ISqlCodeUnitStateHandler))]
    public class CodeUnitUnitStateHandler : CodeUnitStateHandler
    {
        [ImportingConstructor]
        public CodeUnitUnitStateHandler(MissingDependenciesHelper missingDependenciesHelper,
                                        IAssessmentOverallTopLevelCalculator overallTopLevelCalculator,
                                        [Import("Unit", AllowDefault = true)] IAssessmentTopLevelCalculator topLevelCalculator,
                                        IAssessmentConfigurationProvider configurationProvider) :
            base(missingDependenciesHelper, overallTopLevelCalculator, topLevelCalculator, configurationProvider)
        { }
    }
}
