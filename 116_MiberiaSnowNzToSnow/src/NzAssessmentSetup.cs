using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Assessment.AssessmentMode;
using Miberia.Netezza.Loader;
using Miberia.Netezza.Script.Parser;
using Miberia.Netezza.Script.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;
using Miberia.Snow.PgToSnow;
using ValueTuple = System.ValueTuple;

namespace Miberia.Snow.NzToSnow
{
    /// <summary>
    /// Exported both as the general setup interface and as its own type, so the importing
    /// constructor of the assessment config can ask for it directly.
    /// </summary>
    [Export(typeof(ILanguageAssessmentSetup))]
    [Export(typeof(NzAssessmentSetup))]
    public class NzAssessmentSetup : PgAssessmentSetup
    {
        [ImportingConstructor]
        public NzAssessmentSetup([Import("Netezza")] IObjectDefinition objectDefinition) : base(objectDefinition)
        {
        }

        public override string SourceLanguage => "Netezza";

        /// <summary>
        /// Adds the Netezza grammar to the languages the base setup registers. (The first commit names an
        /// "ObjectName" grammar, NzObjectNames, that no file holds; the Netezza SQL AST's constants stand for it.)
        /// </summary>
        protected override IList<(string Prefix, Type ConstantType)> CustomLanguages { get; } = new List<(string, Type)>
            {
                (
                    Miberia.Netezza.Sql.Ast.NzLanguageServices.Instance.Prefix,
                    typeof(Miberia.Netezza.Sql.Ast.NzConstants)
                ),
                (Miberia.Pg.Sql.Ast.PgLanguageServices.Instance.Prefix, typeof(Miberia.Pg.Sql.Ast.PgConstants)),
            };
    }
}
