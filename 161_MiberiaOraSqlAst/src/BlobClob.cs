/*
 * Blob or Clob, coded 45 and 77, and Keyword has neither value.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum BlobClob
  {
		Blob	= 45,
		Clob	= 77,
  }
}
