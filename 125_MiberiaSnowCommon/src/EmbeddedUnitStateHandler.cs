/*
 * Embedded variant of the code-unit handler, exported and given its calculator under the
 * "Embedded" contract, so it counts a different set of nodes than the "Unit" handler.
 */
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;


namespace Miberia.Snow.Common
{
    [Export("Embedded", typeof(ISqlCodeUnitStateHandler))]
    public class EmbeddedUnitStateHandler : CodeUnitStateHandler
    {
        [ImportingConstructor]
        public EmbeddedUnitStateHandler(MissingDependenciesHelper missingDependenciesHelper,
                                        IAssessmentOverallTopLevelCalculator overallTopLevelCalculator,
                                        [Import("Embedded", AllowDefault = true)] IAssessmentTopLevelCalculator topLevelCalculator,
                                        IAssessmentConfigurationProvider configurationProvider) :
            base(missingDependenciesHelper, overallTopLevelCalculator, topLevelCalculator, configurationProvider)
        { }

        /// <summary>
        /// Swaps the top-level rule for ShouldCountAsEmbedded, which then gates both AddCodeUnit
        /// and UpdateCodeUnitContextFlags in the base class.
        /// </summary>
        protected override  bool ShouldCount(ICompound node, ISnowReportContext ctx)
        {
            return CodeUnitValidator.ShouldCountAsEmbedded(node, ctx);
        }
    }
}
