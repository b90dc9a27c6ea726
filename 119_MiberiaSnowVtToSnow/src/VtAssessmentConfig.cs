/*
 * Registers the Vertica assessment configuration under the "Vertica" contract. It combines the
 * Vertica setup, validator, report fields and template information with every translation rule
 * exported as "Vt->Snow", and passes the rules lazily to the base. Its own logic decides whether a
 * node counts as supported for assessment.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Constants;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.VtToSnow
{
    [Export("Vertica", typeof(IAssessmentConfiguration))]
    public class VtAssessmentConfig : AssessmentConfiguration
    {
        [ImportingConstructor]
        public VtAssessmentConfig(
            VtAssessmentSetup assessmentSetup,
            VtCodeUnitValidator validator, 
            VtReportFieldDefinition reportFieldDefinition,
            VtDocxTemplateInformation templateInformation,
            [ImportMany("Vt->Snow")]
            IEnumerable<Lazy<IExtensibleAstDelegate>> translationRules
            ) : base(assessmentSetup, validator, reportFieldDefinition, templateInformation, translationRules)
        {
        }

        public override string LanguageSlug => "vertica";

        public override bool IsNodeSupported(Compound node, TargetLanguages target)
        {
            // Uses the runtime simple class name without its namespace. The two name sets are
            // checked first, and the base check runs only when neither set contains the name.
            var type = node.GetType().Name;
            return VtFunctionalEquivalentNodes.VtToSql.Contains(type)
                || VtsFunctionalEquivalentNodes.VtsToSql.Contains(type)
                || base.IsNodeSupported(node, target);
        }
    }
}
