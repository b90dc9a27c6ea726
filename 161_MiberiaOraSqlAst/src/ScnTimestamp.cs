/*
 * Offers Timestamp or Scn, each with an explicit integer value.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum ScnTimestamp
	{
		Timestamp = 560,
		Scn = 1081
	}
}
