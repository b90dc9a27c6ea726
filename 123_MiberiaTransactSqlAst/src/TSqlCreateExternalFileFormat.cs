/*
 * Defines the CREATE EXTERNAL FILE FORMAT statement node as nine read-only children in source
 * order: four keywords, the name, WITH, parentheses and a comma-separated option list. It reports
 * itself as a code unit in the "FILE FORMAT" category. GetName returns the Name child, which is
 * null on error nodes because their constructors assign no children.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Transact.Sql.Ast
{
    [Category("DDL")]
    [GrammarElement("CREATE EXTERNAL FILE FORMAT")]
    public partial class TSqlCreateExternalFileFormat :
            SqlDataDefinitionLanguage,ITSqlAst,ISqlCodeUnit
    {

        public string CodeUnitCategory => "FILE FORMAT";

        /// <summary>
        /// These fields are assigned only by the constructors, so a node's children never change
        /// after it is created.
        /// </summary>
        public readonly SqlKeyword Create;
        public readonly SqlKeyword External;
        public readonly SqlKeyword File;
        public readonly SqlKeyword Format;
        public readonly SqlName Name;
        public readonly SqlKeyword With;
        public readonly SqlPunctuator Lpar;
        public readonly Sequence<ISqlCreateTableOption,SqlComma> Options;
        public readonly SqlPunctuator Rpar;

        public const string NodeName = "CreateExternalFileFormat";


        public ElementKind GetElementKind() => ElementKind.CreateExternalFileFormat;

        public ISqlName GetName()
        {
            return Name;
        }

    }
}
