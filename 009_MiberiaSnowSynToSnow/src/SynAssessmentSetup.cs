/*
 * Registers the Azure Synapse assessment setup under both ILanguageAssessmentSetup and its own
 * type, so SynAssessmentConfig can import it directly; its object definition is the one exported
 * as "AzureSynapse".
 */
using Miberia.Snow.Assessment;
using Miberia.Snow.TSqlToSnow;
using System.ComponentModel.Composition;

namespace Miberia.Snow.SynToSnow
{
    [Export(typeof(ILanguageAssessmentSetup))]
    [Export(typeof(SynAssessmentSetup))]
    public class SynAssessmentSetup : TSqlAssessmentSetup
    {
        [ImportingConstructor]
        public SynAssessmentSetup(
            [Import("AzureSynapse")]
            IObjectDefinition objectDefinition)
            : base(objectDefinition)
        {
        }

        public override string SourceLanguage => "AzureSynapse";
    }
}
