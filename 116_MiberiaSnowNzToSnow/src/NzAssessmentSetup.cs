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
        public override string SourceLanguage => "Netezza";

        /// <summary>
        /// Adds the Netezza object-name grammar under the "ObjectName" key to the languages the
        /// base setup registers.
        /// </summary>
        protected override IList<(string, Type)> CustomLanguages { get; } = new List<(string, Type)>
            {
                (
                    "ObjectName",
                    typeof(NzObjectNames)
                ),
                
            };
    }
}
