/*
 * Sybase assessment configuration, built on the inherited configuration with Sybase-specific
 * setup, validator, template, report fields and every "Sy->Snow" translation rule. Its
 * node-support check lets a node count as supported through several routes before it is reported
 * as unsupported.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Constants;
using Miberia.Snow.TSqlToSnow;

namespace Miberia.Snow.SyToSnow
{
    [Export("Sybase", typeof(IAssessmentConfiguration))]
    public class SyAssessmentConfig : TSqlAssessmentConfig
    {

        [ImportingConstructor]
        public SyAssessmentConfig(
            SyAssessmentSetup assessmentSetup,
            SyCodeUnitValidator validator,
            SyDocxTemplateInformation templateInformation,
            SyReportFieldDefinition reportFieldDefinition,
            [ImportMany("Sy->Snow")] IEnumerable<Lazy<IExtensibleAstDelegate>> translationRules
            ) : base(assessmentSetup, validator, reportFieldDefinition, templateInformation, translationRules)
        { }

        public override string LanguageSlug => "sybase";

        /// <summary>
        /// The checks run in order and short-circuit. First the exact runtime type name is looked
        /// up in the two equivalent-node sets, then the inherited check runs, then the
        /// translation-rule check, then the logical and/or node types. A SyKeyJoin node, for
        /// example, returns true on the first lookup without calling base. A subclass of a listed
        /// type does not match by name, because GetType().Name gives the subclass name.
        /// </summary>
        public override bool IsNodeSupported(Compound node, TargetLanguages target)
        {
            var nodeName = node.GetType().Name;
            return SyFunctionalEquivalentNodes.SyToSql.Contains(nodeName)
                || SysFunctionalEquivalentNodes.SysToSql.Contains(nodeName)
                || base.IsNodeSupported(node, target)
                || IsReplacedByTranslationRule(node)
                // & and | are converted by TSqlBitwiseReplacer (Sy->Snow), declared over the abstract calculation
                // node, which IsReplacedByTranslationRule does not count: so their operands convert (BITAND(:F, 4)).
                || node is Miberia.AnsiSql.AST.SqlLogicalAnd or Miberia.AnsiSql.AST.SqlLogicalOr;
        }
    }

}
