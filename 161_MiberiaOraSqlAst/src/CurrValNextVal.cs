/*
 * Currval or Nextval, reusing Keyword's codes 737 and 952.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum CurrValNextVal
  {
		//[cC][uU][rR][rR][vV][aA][lL]
		Currval	= 737,
		//[nN][eE][xX][tT][vV][aA][lL]
		Nextval	= 952,
  }
}
