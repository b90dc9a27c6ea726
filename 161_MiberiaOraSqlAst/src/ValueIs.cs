/*
 * Chooses Value or Is, each with a fixed integer value.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum ValueIs
	{
		Value = 611,
		Is = 277
	}
}
