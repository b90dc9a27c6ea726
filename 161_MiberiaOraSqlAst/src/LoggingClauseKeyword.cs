/*
 * Upper-case names whose codes equal Keyword's Logging, NoLogging and Filesystem_Like_Logging.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum LoggingClauseKeyword
  {
		LOGGING	= 907,
		NOLOGGING	= 964,
		FILESYSTEM_LIKE_LOGGING	= 822,
  }
}
