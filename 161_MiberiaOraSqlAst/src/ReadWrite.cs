/*
 * Read and Write match PrivilegesKeywords' numbers, so casts between them agree.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum ReadWrite
	{
		Read = 449,
		Write = 636
	}
}
