using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Constants;
using System.Runtime.CompilerServices;

namespace Miberia.Snow.T12ToSnow
{
    [Export(typeof(TdAssessmentSetup))]
    [Export(typeof(ILanguageAssessmentSetup))]
    public class TdAssessmentSetup : LanguageAssessmentSetup
    {
        [ImportingConstructor]
        public TdAssessmentSetup([Import("Teradata")] IObjectDefinition objectDefinition)
            : base(objectDefinition, new TeradataFileDefinition())
        { }

        public override string SourceLanguage => "Teradata";

        /// <summary>
        /// The grammars whose node kinds make the node name universe of the report (see the base class).
        /// </summary>
        protected override IList<(string, Type)> CustomLanguages { get; } = new (string, Type)[]
        {
            // The node kinds of the Teradata SQL and script (BTEQ, MultiLoad, FastLoad ...) grammars.
            (Miberia.T12Data.Sql.Ast.TdLanguageServices.Instance.Prefix, typeof(Miberia.T12Data.Sql.Ast.TdConstants)),
            (Miberia.T12Data.Script.Ast.TdsLanguageServices.Instance.Prefix, typeof(Miberia.T12Data.Script.Ast.TdsConstants))
        };
    }
}
