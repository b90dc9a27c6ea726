/*
 * Gives each of three alternatives a fixed value; none is zero.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum OverridingOrFinalOrInstantiable
	{
		Overriding = 406,
		Final = 209,
		Instantiable = 267
	}
}
