/*
 * Holds one member, LAST, whose zero is also default(Punctuator).
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum Punctuator
	{
		LAST = 0
	}
}
