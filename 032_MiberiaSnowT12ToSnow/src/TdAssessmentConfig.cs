/*
 * Configures the Teradata assessment through MEF composition, where the constructor hands the
 * imported setup, validator, report fields, Word template and translation rules to the base
 * configuration. Scripting is turned on, and IsNodeSupported decides for each target language
 * whether an AST node counts as supported.
 */
using Miberia.Snow.Assessment;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using System;
using Zenletia.Common.AST;
using Miberia.Snow.Constants;

namespace Miberia.Snow.T12ToSnow
{
    [Export("Teradata", typeof(IAssessmentConfiguration))]
    public class TdAssessmentConfig : AssessmentConfiguration
    {
        /// <summary>
        /// Translation rules are imported under the T12-&gt;SqlSnow contract and wrapped in Lazy,
        /// so a rule is only created when its Value is first read.
        /// </summary>
        [ImportingConstructor]
        public TdAssessmentConfig
            (
            TdAssessmentSetup assessmentSetup,
            TeradataCodeUnitValidator validator,
            TeradataReportFieldDefinition fieldDefinition,
            TdDocxTemplateInformation templateInformation,
            [ImportMany("T12->SqlSnow")] IEnumerable<Lazy<IExtensibleAstDelegate>> translationRules
            )
            : base
            (
                  assessmentSetup,
                  validator,
                  fieldDefinition,
                  templateInformation,
                  translationRules,
                  null)
        {
        }

        public override string LanguageSlug => "for-teradata";
        
        /// <summary>
        /// Script language for Teradata (BTEQ) should be enabled
        /// </summary>
        /// <value>
        ///   <c>true</c> if is scripting enabled false otherwise.
        /// </value>
        public override bool IsScriptingEnabled => true;

        /// <summary>
        /// Support is decided by the node's runtime type name, and a node counts if a name list
        /// matches, the base check passes, or a translation rule replaces it.
        /// </summary>
        public override bool IsNodeSupported(Compound node, TargetLanguages target)
        {
            var nodeName = node.GetType().Name;

            bool isSupportedWithDecoration;

            switch (target)
            {
                // JavaScript checks only the TdToJs list, while the other two branches each check
                // one Tds list and one Td list.
                case TargetLanguages.JavaScript:
                    isSupportedWithDecoration = TdFunctionalEquivalentNodes.TdToJs.Contains(nodeName);
                    break;
                case TargetLanguages.SnowScript:
                    isSupportedWithDecoration = TdsFunctionalEquivalentNodes.TdsToSs.Contains(nodeName) || TdFunctionalEquivalentNodes.TdToSs.Contains(nodeName);
                    break;
                // Every target other than JavaScript and SnowScript is checked against the two Sql
                // lists.
                default:
                    isSupportedWithDecoration = TdsFunctionalEquivalentNodes.TdsToSql.Contains(nodeName) || TdFunctionalEquivalentNodes.TdToSql.Contains(nodeName);
                    break;
            }

            // Because || short-circuits, the base check and the rule lookup only run when no name
            // list matched.
            return (isSupportedWithDecoration || base.IsNodeSupported(node, target) || IsReplacedByTranslationRule(node));
        }
    }
}
