/*
 * Holds the language setup for Hive assessments. The composed constructor pairs the imported
 * "Hive" object definition with a new HiveFileDefinition. Both constructors end up registering the
 * Hive language-services prefix against HvConstants as the single custom language.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Hv.Sql.Ast;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.HvToSnow
{
    [Export(typeof(ILanguageAssessmentSetup))]
    [Export(typeof(HvAssessmentSetup))]
    public class HvAssessmentSetup : LanguageAssessmentSetup
    {
        [ImportingConstructor]
        public HvAssessmentSetup([Import("Hive")] IObjectDefinition objectDefinition)
            : this(objectDefinition, new HiveFileDefinition())
        { }

        protected HvAssessmentSetup(IObjectDefinition objectDefinition, IFileDefinition fileDefinition)
            : base(objectDefinition, fileDefinition)
        {
            CustomLanguages = new List<(string, Type)>
            {
                (HvLanguageServices.Instance.Prefix, typeof(HvConstants))
            };
        }

        public override string SourceLanguage => "Hive";

        /// <summary>
        /// The property is get-only, so the list the constructor assigns is the one every caller
        /// sees.
        /// </summary>
        protected override IList<(string, Type)> CustomLanguages { get; }
    }
}
