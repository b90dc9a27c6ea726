/*
 * Oracle assessment configuration, exported under the "Oracle" contract. It passes the Oracle
 * setup, validator, report field and template objects and the "Ora->Snow" translation rules to the
 * shared base. It also decides which AST nodes count as supported.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.Snow.Constants;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Oracle", typeof(IAssessmentConfiguration))]
    public class OraAssessmentConfig : AssessmentConfiguration
    {
        private const int OraMaxDefinitionNamesNumber = 3;

        [ImportingConstructor]
        public OraAssessmentConfig(
            OraAssessmentSetup assessmentSetup,
            OracleCodeUnitValidator validator,
            OraReportFieldDefinition reportFieldDefinition,
            OraDocxTemplateInformation templateInformation,
            [ImportMany("Ora->Snow")] IEnumerable<Lazy<IExtensibleAstDelegate>> translationRules)
            : base(assessmentSetup, validator, reportFieldDefinition, templateInformation, translationRules, new OraReadmeTemplateInformation())
        {
        }

        public override string LanguageSlug => "for-oracle";

        public override int MaxDefinitionNamesNumber => OraMaxDefinitionNamesNumber;

        /// <summary>
        /// A node is supported when its runtime type name is in the functional-equivalent list for
        /// the target, when the base check accepts it, or when a translation rule replaces it; for
        /// any target other than JavaScript, both the Oras and the Ora SQL lists are checked.
        /// </summary>
        public override bool IsNodeSupported(Compound node, TargetLanguages target)
        {
            string typeName = node.GetType().Name;
            var functionalEquivalentNodes =
                target == TargetLanguages.JavaScript
                ? OraFunctionalEquivalentNodes.OraToJs.Contains(typeName)
                : OrasFunctionalEquivalentNodes.OrasToSql.Contains(typeName) ||
                  OraFunctionalEquivalentNodes.OraToSql.Contains(typeName);

            return functionalEquivalentNodes || base.IsNodeSupported(node, target) || IsReplacedByTranslationRule(node);
        }
    }
}
