/*
 * Three codes equal to Keyword's Found, Isopen and Notfound, with names that differ in case.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum FoundIsOpenNotFound
  {
		Found	= 222,
		IsOpen	= 873,
		NotFound	= 979,
  }
}
