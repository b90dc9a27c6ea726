/*
 * Offers Precheck or NoPrecheck, each with a fixed integer value.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum PrechekOrNoPrecheck
	{
		NoPrecheck = 972,
		Precheck = 1029
	}
}
