/*
 * Picks SecureFile or BasicFile, each with a fixed integer value.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum SecureBasicFile
	{
		SecureFile = 1085,
		BasicFile = 678
	}
}
