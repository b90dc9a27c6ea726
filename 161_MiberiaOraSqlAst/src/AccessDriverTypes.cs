/*
 * Holds the four Oracle_ driver choices, reusing Keyword's consecutive codes 998 through 1001.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum AccessDriverTypes
  {
		Oracle_datapump	= 998,
		Oracle_hdfs	= 999,
		Oracle_hive	= 1000,
		Oracle_loader	= 1001,
  }
}
