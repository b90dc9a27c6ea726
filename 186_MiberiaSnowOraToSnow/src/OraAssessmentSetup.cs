/*
 * Exported both as the general language setup and as its own type, so OraAssessmentConfig can
 * import it directly. It reports Oracle as the source language and registers two custom language
 * prefixes, each paired with its constants type.
 */
using Zenletia.Common.AST;
using Miberia.Ora.Script.Ast;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export(typeof(ILanguageAssessmentSetup))]
    [Export(typeof(OraAssessmentSetup))]
    public class OraAssessmentSetup : LanguageAssessmentSetup
    {
        [ImportingConstructor]
        public OraAssessmentSetup([Import("Oracle")] IObjectDefinition objectDefinition)
            : base(objectDefinition)
        {
        }

        public override string SourceLanguage => "Oracle";

        protected override IList<(string, Type)> CustomLanguages { get; } = new List<(string, Type)>{
                (OraLanguageServices.Instance.Prefix, typeof(OraConstants)),
                (OrasLanguageServices.Instance.Prefix, typeof(OrasConstants))
                };
    }
}
