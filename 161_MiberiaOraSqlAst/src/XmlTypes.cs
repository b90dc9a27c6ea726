/*
 * Holds one member, XMLType, matching OraTypeAlias.XMLType's number for casts.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum XmlTypes
	{
		XMLType = 1195
	}

}
