/*
 * Assessment setup for Greenplum source code that registers the Pg and GP language prefixes with
 * their constant types. It is exported both as the interface and as the concrete type, so
 * GPAssessmentConfig can import it directly.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Assessment;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.GP.Sql.Ast;
using Zenletia.Common.AST;

namespace Miberia.Snow.GPToSnow
{
    [Export(typeof(ILanguageAssessmentSetup))]
    [Export(typeof(GPAssessmentSetup))]
    public class GPAssessmentSetup : LanguageAssessmentSetup
    {
        [ImportingConstructor]
        public GPAssessmentSetup([Import("Greenplum")] IObjectDefinition objectDefinition)
            : base(objectDefinition)
        {
            // Capacity 2 matches the two entries; Pg is listed before GP.
            CustomLanguages = new List<(string Prefix, Type Defintion)>(2)
            {
                (PgLanguageServices.Instance.Prefix, typeof(PgConstants)),
                (GPLanguageServices.Instance.Prefix, typeof(GPConstants))
            };
        }

        public override string SourceLanguage => "Greenplum";

        /// <summary>
        /// Get-only property with no setter, so its only value is the list built in the
        /// constructor.
        /// </summary>
        protected override IList<(string Prefix, Type ConstantType)> CustomLanguages { get; }
    }
}
