/*
 * Supplies the BigQuery language setup for assessment. It is exported both under the general setup
 * contract and as its own type, which is how BQAssessmentConfig imports it.
 */
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Assessment;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow
{
    [Export(typeof(ILanguageAssessmentSetup))]
    [Export(typeof(BQAssessmentSetup))]
    public class BQAssessmentSetup : LanguageAssessmentSetup
    {
        [ImportingConstructor]
        public BQAssessmentSetup([Import("BigQuery")] IObjectDefinition objectDefinition) : base(objectDefinition)
        {
            // Pairs the BigQuery language prefix with its constants type; the property only has a
            // getter, so it is set this once.
            CustomLanguages = [(BQLanguageServices.Instance.Prefix, typeof(Miberia.BQ.Sql.Ast.BQConstants))];
        }
        public override string SourceLanguage => "BigQuery";

        protected override IList<(string Prefix, Type ConstantType)> CustomLanguages { get; }

    }
}
