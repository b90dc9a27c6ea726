/*
 * Registers, under the "Snowflake" export name, an assessment configuration that passes its
 * imported setup, validator, template information, report fields and every translation rule
 * exported as "Sf->Snow" to the base class.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Constants;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.SfToSnow
{
    [Export("Snowflake", typeof(IAssessmentConfiguration))]
    public class SfAssessmentConfig : AssessmentConfiguration
    {
        [ImportingConstructor]
        public SfAssessmentConfig(
            SfAssessmentSetup assessmentSetup,
            SfCodeUnitValidator validator,
            SfDocxTemplateInformation templateInformation, 
            SfReportFieldDefinition reportFieldDefinition,
            [ImportMany("Sf->Snow")] IEnumerable<Lazy<IExtensibleAstDelegate>> translationRules
        ) : base(assessmentSetup, validator, reportFieldDefinition, templateInformation, translationRules)
        {

        }

        public override string LanguageSlug => "snowflake";
        /// <summary>
        /// Reports every node as supported for every target, whatever node or target is passed.
        /// </summary>
        public override bool IsNodeSupported(Compound node, TargetLanguages target) => true;
    }
}
