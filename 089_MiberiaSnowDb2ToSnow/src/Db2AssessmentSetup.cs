/*
 * Supplies "DB2" as the source language to the shared assessment setup. It is exported through the
 * general setup interface and also as its own type, so the DB2 configuration can import it
 * directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.DB2.Sql.Ast;
using Zenletia.Common.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.Db2ToSnow
{
    [Export(typeof(ILanguageAssessmentSetup))]
    [Export(typeof(Db2AssessmentSetup))]
    public class Db2AssessmentSetup : LanguageAssessmentSetup
    {
        [ImportingConstructor]
        public Db2AssessmentSetup(
            [Import("DB2")] IObjectDefinition objectDefinition
           ) : base(objectDefinition)
        {
            // Built once here, it pairs the DB2 language service prefix with the DB2 constants
            // type.
            CustomLanguages = [
                (Db2LanguageServices.Instance.Prefix, typeof(Db2Constants))
            ];
        }
        public override string SourceLanguage => "DB2";

        protected override IList<(string, Type)> CustomLanguages { get; }

    }
}
