/*
 * Assessment configuration exported for Druid. MEF builds it from the Druid setup, validator,
 * report field definition, docx template and every rule exported under Dr->Snow. It also widens
 * which AST nodes count as supported.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Constants;
using System.ComponentModel.Composition;

namespace Miberia.Snow.DrToSnow
{
    [Export("Druid", typeof(IAssessmentConfiguration))]
    public class DrAssessmentConfig : AssessmentConfiguration
    {
        [ImportingConstructor]
        public DrAssessmentConfig(
            DrAssessmentSetup assessmentSetup,
            DrCodeUnitValidator validator,
            DrReportFieldDefinition reportFieldDefinition,
            DrDocxTemplateInformation templateInformation,            
            [ImportMany("Dr->Snow")] IEnumerable<Lazy<IExtensibleAstDelegate>> translationRules
            ) : base(assessmentSetup, validator, reportFieldDefinition, templateInformation, translationRules)
        {
        }

        public override string LanguageSlug => "druid";

        /// <summary>
        /// This methods allows customization over which nodes should be handled different based on the target language
        /// </summary>
        public override bool IsNodeSupported(Compound node, TargetLanguages target )
        {
            // Matching uses the runtime type's simple name. A node whose type name is listed in
            // DrFunctionalEquivalentNodes.DrToSql is supported for any target; any other node is
            // left to the base class to decide.
            var nodeTypeName = node.GetType().Name;
            return DrFunctionalEquivalentNodes.DrToSql.Contains(nodeTypeName) || base.IsNodeSupported(node, target);
        }
    }
}
