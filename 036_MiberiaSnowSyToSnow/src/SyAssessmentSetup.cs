/*
 * Assessment setup for Sybase sources. It reports "Sybase" as the source language and lists the
 * language prefixes with their constant types, from both T-SQL and Sybase, for the inherited setup
 * logic to use.
 */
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
    [Export(typeof(ILanguageAssessmentSetup))]
    [Export(typeof(SyAssessmentSetup))]

    public class SyAssessmentSetup : TSqlAssessmentSetup
    {
        [ImportingConstructor]
        public SyAssessmentSetup([Import("Sybase")] IObjectDefinition objectDefinition)
            : base(objectDefinition)
        {
            // As the other derived dialects' setups do: the base dialect's prefix and the own one.
            CustomLanguages = new List<(string Prefix, Type ConstantType)>
            {
                (Miberia.Transact.Sql.Ast.TSqlLanguageServices.Instance.Prefix, typeof(Miberia.Transact.Sql.Ast.TSqlConstants)),
                (Miberia.Sybase.Sql.Ast.SyLanguageServices.Instance.Prefix, typeof(Miberia.Sybase.Sql.Ast.SyConstants))
            };
        }

        public override string SourceLanguage => "Sybase";

        protected override IList<(string Prefix, Type ConstantType)> CustomLanguages { get; }
    }
}
