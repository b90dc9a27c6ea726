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
        public override string SourceLanguage => "Teradata";

        /// <summary>
        /// Registers each file kind under its FileLanguage key with the type that describes its
        /// extensions and search pattern.
        /// </summary>
        protected override IList<(string, Type)> CustomLanguages { get; } = new (string, Type)[]
        {
            (FileLanguage.GetKey(FileExtensions.ScriptSql), typeof(ScriptSqlFileLanguage)),
            (FileLanguage.GetKey(FileExtensions.BTEQ), typeof(BteqFileLanguage)),
            (FileLanguage.GetKey(FileExtensions.MultiLoad), typeof(MultiLoadFileLanguage)),
            (FileLanguage.GetKey(FileExtensions.FastLoad), typeof(FastLoadFileLanguage))
        };
    }
}
