using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;


namespace Miberia.Ora.Sql.Ast.AMG
{
	[System.ComponentModel.Composition.Export(typeof(ASTMatcherFactory))]
	public partial class ASTMatcherFactory
	{
       
	}
}
