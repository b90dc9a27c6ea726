/*
 * Only Persistable matches Keyword; Final's 209 and Instantiable's 267 have no member there.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum CreateTypeOptionsKeywords
  {
		//[fF][iI][nN][aA][lL]
		Final	= 209,
		Instantiable	= 267,
		Persistable	= 1019,
  }
}
