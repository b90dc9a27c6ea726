using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;


namespace Miberia.Ora.Sql.Ast.AMG
{
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
	}
}
