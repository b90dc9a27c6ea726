using Miberia.Snow.Assessment;
using System.ComponentModel.Composition;

namespace Miberia.Snow.DrToSnow
{
    [Export(typeof(DrAssessmentSetup))]
    [Export(typeof(ILanguageAssessmentSetup))]
    public class DrAssessmentSetup : LanguageAssessmentSetup
    {
        /// <summary>
        /// Must stay "Druid" to agree with the object definition and the import keys used
        /// elsewhere.
        /// </summary>
        public override string SourceLanguage => "Druid";
        protected override IList<(string, Type)> CustomLanguages { get; }        
    }
}
