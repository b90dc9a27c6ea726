/*
 * Picks abbreviation or region, each with an explicit integer value.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum TimezoneAbbrOrRegion
	{
		Timezone_abbr = 1145,
		Timezone_region = 1146
	}
}
