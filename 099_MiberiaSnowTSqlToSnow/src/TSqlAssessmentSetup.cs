/*
 * Declares Transact as the source language of the assessment and registers one custom language,
 * pairing the T-SQL language-services prefix with TSqlConstants. It is exported both under its own
 * type, for TSqlAssessmentConfig to import, and as ILanguageAssessmentSetup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Script.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.SnowFlake.Script.Ast;
using SnowFlake.Common.Script.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Constants;

namespace Miberia.Snow.TSqlToSnow
{
    [Export(typeof(ILanguageAssessmentSetup))]
    [Export(typeof(TSqlAssessmentSetup))]
    public class TSqlAssessmentSetup : LanguageAssessmentSetup
    {

        [ImportingConstructor]
        public TSqlAssessmentSetup([Import("Transact")] IObjectDefinition objectDefinition)
            : base(objectDefinition)
        {
            // The get-only property is filled once here, in the constructor.
            CustomLanguages = new List<(string prefix, Type type)>
            {
                (TSqlLanguageServices.Instance.Prefix, typeof(TSqlConstants))
            };
        }

        public override string SourceLanguage => "Transact";

        protected override IList<(string Prefix, Type ConstantType)> CustomLanguages { get; }
    }
}
