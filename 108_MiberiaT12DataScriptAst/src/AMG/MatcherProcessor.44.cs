using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.CoreAST;
using Zenletia.Common.CoreAST.Traversal;
using Zenletia.Common.Tools.Matching;
using AMGtdseries = Miberia.T12Data.Script.Ast.AMG.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Script.Ast.AMG 
{
    [ExcludeFromCodeCoverage]
	public abstract partial class MatcherProcessor 
	{
	}
}
