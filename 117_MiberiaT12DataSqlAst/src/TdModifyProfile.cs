/*
 * Declares the immutable syntax node for a MODIFY PROFILE statement: two keyword tokens, the
 * profile name, and an optional AS-profile options clause.
 */
namespace Miberia.T12Data.Sql.Ast;

using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;

[Category("DDL")]
[GrammarElement("MODIFY PROFILE")]
public partial class TdModifyProfile : SqlDataDefinitionLanguage, IT12DataAst
{
    public readonly SqlKeyword Modify;
    public readonly SqlKeyword Profile;
    public readonly SqlName Name;
    public readonly Option<TdAsProfileOptions> AsProfileOptions;
}
