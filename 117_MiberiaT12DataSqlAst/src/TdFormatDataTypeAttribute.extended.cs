/*
 * Adds FormatValue, which is the quoted literal's Text, or an empty string when either the literal
 * or its Text is null. It also tags the class with FORMAT grammar and category attributes.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode.Attributes;

    [GrammarElement("FORMAT", true, false)]
    [Category("Functions & Expressions", true, false)]
    public partial class TdFormatDataTypeAttribute : TdDataTypeAttribute, ISqlColumnFormatOption
    {
        public string FormatValue => this.QuotedString?.Text ?? string.Empty;
    }
}
