/*
 * Exports the Azure Synapse assessment configuration through MEF under the "AzureSynapse"
 * contract. The importing constructor gathers the Synapse setup, validator, template information,
 * report field definition and all lazy "TSql->Snow" translation rules, then hands them to the
 * T-SQL base.
 */
using Miberia.Snow.Assessment;
using Miberia.Snow.TSqlToSnow;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.SynToSnow
{
    [Export("AzureSynapse", typeof(IAssessmentConfiguration))]
    public class SynAssessmentConfig : TSqlAssessmentConfig
    {
        /// <summary>
        /// The base constructor takes the report field definition before the template information,
        /// the reverse of this constructor's parameter order.
        /// </summary>
        [ImportingConstructor]
        public SynAssessmentConfig(
            SynAssessmentSetup assessmentSetup,
            TransactCodeUnitValidator validator,
            SynDocxTemplateInformation templateInformation,
            TSqlReportFieldDefinition reportFieldDefinition,
            [ImportMany("TSql->Snow")]
            IEnumerable<Lazy<Zenletia.Common.Tools.Composition.IExtensibleAstDelegate>> translationRules)
            : base(assessmentSetup, validator, reportFieldDefinition, templateInformation, translationRules)
        {
        }
    }
}
