/*
 * Lists privilege names with fixed values; Read and Write reuse the numbers that ReadWrite gives
 * them.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum PrivilegesKeywords
	{
		Advisor = 654,
		Debug = 153,
		Logmining = 909,
		Read = 449,
		Resumable = 1061,
		Sysbackup = 1128,
		Sysdba = 1130,
		Sysdg = 1131,
		Syskm = 1133,
		Sysoper = 1134,
		Under = 594,
		Use = 607,
		Write = 636
	}
}
