/*
 * Beginning or End; End's 187 is Keyword.End_, whose name ends in an underscore.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum BeginningEnd
  {
		Beginning	= 681,
		End	= 187,
  }
}
