/*
 * Chooses To_Timestamp or To_Timestamp_TZ, each with a fixed value.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum ToTimestamp
	{
		To_Timestamp = 1149,
		To_Timestamp_TZ = 1150
	}
}
