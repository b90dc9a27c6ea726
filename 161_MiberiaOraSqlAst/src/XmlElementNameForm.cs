/*
 * Offers Name or EvalName, each with a fixed integer value.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum XmlElementNameForm
	{
		Name = 346,
		EvalName = 802
	}
}
