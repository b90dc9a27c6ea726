/*
 * Date or Timestamp, with Keyword's codes 138 and 560.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum DateTimestamp
  {
		//[dD][aA][tT][eE]
		Date	= 138,
		//[tT][iI][mM][eE][sS][tT][aA][mM][pP]
		Timestamp	= 560,
  }
}
