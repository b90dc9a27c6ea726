/*
 * Chooses Return or Returning, each with a fixed integer value.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum ReturnReturning
	{
		Return = 471,
		Returning = 473
	}
}
