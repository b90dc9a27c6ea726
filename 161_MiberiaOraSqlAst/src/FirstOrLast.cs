/*
 * First or Last, coded 211 and 289 as in Keyword.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum FirstOrLast
  {
		First	= 211,
		Last	= 289,
  }
}
