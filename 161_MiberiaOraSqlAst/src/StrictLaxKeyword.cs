/*
 * Offers Lax or Strict, each with a fixed integer value.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum StrictLaxKeyword
	{
		Lax = 885,
		Strict = 535
	}
}
