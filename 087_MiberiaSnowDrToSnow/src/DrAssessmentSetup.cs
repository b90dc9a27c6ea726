/*
 * Druid assessment setup, exported both as itself and as ILanguageAssessmentSetup, and built on
 * the object definition imported under "Druid".
 */
using Miberia.Druid.Sql.Ast;
using Miberia.Snow.Assessment;
using System.ComponentModel.Composition;

namespace Miberia.Snow.DrToSnow
{
    [Export(typeof(DrAssessmentSetup))]
    [Export(typeof(ILanguageAssessmentSetup))]
    public class DrAssessmentSetup : LanguageAssessmentSetup
    {
        [ImportingConstructor]
        public DrAssessmentSetup([Import("Druid")] IObjectDefinition objectDefinition)
            : base(objectDefinition)
        {
            // Registers a single custom language that pairs the Druid language-services prefix
            // with the DrConstants type, which the CustomLanguages override then exposes.
            CustomLanguages = [(DrLanguageServices.Instance.Prefix, typeof(DrConstants))];
        }

        public override string SourceLanguage => "Druid";
        protected override IList<(string Prefix, Type ConstantType)> CustomLanguages { get; }        
    }
}
