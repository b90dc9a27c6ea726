/*
 * Contract for top-level objects that expose their declared typed parameters.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
namespace Miberia.AnsiSql.AST
{ 
	public interface INodeWithSignature : ITopLevelObject
	{
		IEnumerable<ITypedParameter> StatementParameters { get; }
	}
}
