/*
 * The No forms of BadDiscardLogfile, coded 955, 960 and 963 as in Keyword.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum NoBadDiscardLogfile
  {
		Nobadfile	= 955,
		Nodiscardfile	= 960,
		Nologfile	= 963,
  }
}
