/*
 * Supplies the Vertica language setup for assessment, built on the object definition exported as
 * "Vertica". It is exported both as its own type, so VtAssessmentConfig can import it, and as
 * ILanguageAssessmentSetup.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Vt.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.VtToSnow
{
    [Export(typeof(VtAssessmentSetup))]
    [Export(typeof(ILanguageAssessmentSetup))]
    public class VtAssessmentSetup : LanguageAssessmentSetup
    {
        [ImportingConstructor]
        public VtAssessmentSetup(
            [Import("Vertica")] IObjectDefinition objectDefinition)
            : base(objectDefinition)
        {
        }

        public override string SourceLanguage => "Vertica";

        /// <summary>
        /// A single entry pairs the Vertica language prefix with the VtConstants type; the list is
        /// created once per instance.
        /// </summary>
        protected override IList<(string Prefix, System.Type ConstantType)> CustomLanguages { get; } = new List<(string prefix, System.Type type)>(1) {
            (
                VtLanguageServices.Instance.Prefix,
                typeof(VtConstants)
            )
        };
    }
}
