/*
 * Extends IName with access to the left and right parts of a qualified name.
 */
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
	public interface IQualifiedName : IName
	{
		IName GetLeftPart();
		IName GetRightPart();
	}
}
