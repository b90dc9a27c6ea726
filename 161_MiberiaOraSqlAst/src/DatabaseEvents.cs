/*
 * Nine database event names, each value equal to the same-named Keyword member's.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum DatabaseEvents
  {
		Startup	= 1112,
		Shutdown	= 1102,
		Db_Role_Change	= 746,
		Servererror	= 1091,
		Logon	= 308,
		Logoff	= 910,
		Suspend	= 1125,
		Clone	= 78,
		Unplug	= 1161,
  }
}
