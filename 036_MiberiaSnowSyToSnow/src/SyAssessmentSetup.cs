using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Design;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.TSqlToSnow;

namespace Miberia.Snow.SyToSnow
{
    /// <summary>
    /// Exported under both the interface and its own type, because SyAssessmentConfig imports the
    /// concrete type.
    /// </summary>
    [Export(typeof(ILanguageAssessmentSetup))]
    [Export(typeof(SyAssessmentSetup))]

    public class SyAssessmentSetup : TSqlAssessmentSetup
    {
        [ImportingConstructor]
        public SyAssessmentSetup([Import("Sybase")] IObjectDefinition objectDefinition)
            : base(objectDefinition)
        {
        }

        /// <summary>
        /// Same "Sybase" name that keys this plug-in's exports.
        /// </summary>
        public override string SourceLanguage => "Sybase";

        protected override IList<(string Prefix, Type ConstantType)> CustomLanguages { get; }
    }
}
