/*
 * Declares the parameterless constructor of OraCheckOptionMatcher, a BaseTypeMatcher that takes no
 * property matchers.
 */
namespace Miberia.Ora.Sql.Ast.AMG;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using ASTNodes = Miberia.Ora.Sql.Ast;

public abstract partial class MatcherProcessor
{
    public partial class OraCheckOptionMatcher : BaseTypeMatcher
	{
    	public OraCheckOptionMatcher()
		{
		}
	} 
}
