using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Script.Ast.AMG 
{
	public abstract partial class MatcherProcessor 
	{
	}
}
