/*
 * Exports one assessment setup under both the interface and its own type, built from the object
 * definition exported as "Snowflake".
 */
using Zenletia.Common.AST;
using Miberia.Snow.Assessment;
using Miberia.SnowFlake.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.SfToSnow
{
    [Export(typeof(ILanguageAssessmentSetup))]
    [Export(typeof(SfAssessmentSetup))]
    public class SfAssessmentSetup : LanguageAssessmentSetup
    {
        [ImportingConstructor]
        public SfAssessmentSetup(
            [Import("Snowflake")] IObjectDefinition objectDefinition
            )
            : base(objectDefinition)
        {
            // Pairs the language services prefix with SfConstants. The property has no setter, so
            // this assignment is the only place the list is filled.
            CustomLanguages = [
                (SfLanguageServices.Instance.Prefix, typeof(SfConstants))
            ];
        }

        public override string SourceLanguage => "Snowflake";
        protected override IList<(string Prefix, Type ConstantType)> CustomLanguages { get; }
    }
}
