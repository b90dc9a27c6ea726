/*
 * Database, schema and connector keywords; only Connector shares its number, 653, with a Keyword
 * member.
 */
using Zenletia.Common.AST;

namespace Miberia.Hv.Sql.Ast;

public enum HvDbSchemaConnectorKeywords
{
	Database = 137,
	Schema = 492,
	Connector = 653,
}
