/*
 * Contract for call sites reporting a called node name and parameter expressions.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
namespace Miberia.AnsiSql.AST
{ 
	public interface INodeWithSignatureCall
	{
		string GetNodeName();
		IEnumerable<IParameterExpression> GetParameterExpressions();
	}
}
