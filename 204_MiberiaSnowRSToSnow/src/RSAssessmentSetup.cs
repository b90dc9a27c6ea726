/*
 * Assessment setup for Redshift source code, built on a Redshift object definition. It registers
 * the PostgreSQL and Redshift language prefixes, each paired with its constants type, as custom
 * languages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;


namespace Miberia.Snow.RSToSnow
{
    [Export(typeof(ILanguageAssessmentSetup))]
    [Export(typeof(RSAssessmentSetup))]
    public class RSAssessmentSetup : LanguageAssessmentSetup
    {
        [ImportingConstructor]
        public RSAssessmentSetup([Import("RedShift")] IObjectDefinition objectDefinition)
            : base(objectDefinition)
        {
            // The PostgreSQL entry comes first, then the Redshift one. Each tuple pairs a language
            // prefix with its constants type.
            this.CustomLanguages = new[] {
                (Pg.Sql.Ast.PgLanguageServices.Instance.Prefix, typeof(Pg.Sql.Ast.PgConstants)),
                (RS.Sql.Ast.RSLanguageServices.Instance.Prefix, typeof(RS.Sql.Ast.RSConstants))
            };
        }


        public override string SourceLanguage => "RedShift";

        protected override IList<(string, Type)> CustomLanguages { get; }
    }
}
