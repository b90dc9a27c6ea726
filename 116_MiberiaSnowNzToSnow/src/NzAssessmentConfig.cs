/*
 * Netezza assessment configuration that reuses the PostgreSQL one. It widens node support with two
 * Netezza name sets and collects every "Nz->Snow" translation rule lazily.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.PgToSnow;

namespace Miberia.Snow.NzToSnow
{
    [Export("Netezza", typeof(IAssessmentConfiguration))]
    public class NzAssessmentConfig : PgAssessmentConfig
    {
        [ImportingConstructor]
        public NzAssessmentConfig(
            NzAssessmentSetup assessmentSetup,
            NzCodeUnitValidator validator,
            NzDocxTemplateInformation templateInformation,
            NzReportFieldDefinition reportFieldDefinition,
            [ImportMany("Nz->Snow")] IEnumerable<Lazy<IExtensibleAstDelegate>> translationRules
            )
            : base(assessmentSetup, validator, reportFieldDefinition, templateInformation, translationRules )
        {
        }

        public override string LanguageSlug => "Netezza";

        /// <summary>
        /// Support is decided by the node's runtime simple type name, without its namespace. For
        /// example, an NzsUnit or NzStat node returns true before the base check runs. Any other
        /// node falls through to the PostgreSQL rules.
        /// </summary>
        public override bool IsNodeSupported(Compound node, TargetLanguages target)
        {
            string nodeName = node.GetType().Name;
            return NzFunctionalEquivalentNodes.NzToSql.Contains(nodeName)
                   || NzsFunctionalEquivalentNodes.NzsToSql.Contains(nodeName)
                   || base.IsNodeSupported(node, target);
        }
    }
}
