/*
 * Directio or Nodirectio, with Keyword's codes 763 and 959.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum DirectNodirectIO
  {
		//[dD][iI][rR][eE][cC][tT][iI][oO]
		Directio	= 763,
		Nodirectio	= 959,
  }
}
