/*
 * Names four attributes, PCTFREE to MAXTRANS, each with a fixed integer.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum PhysicalAttributeType
	{
		PCTFREE = 1014,
		PCTUSED = 1017,
		INITRANS = 864,
		MAXTRANS = 930
	}
}
