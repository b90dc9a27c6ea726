/*
 * Delete, Extend or Trim, each carrying its Keyword code.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum CollectionMethodOptionalParam
  {
		Delete	= 155,
		Extend	= 810,
		Trim	= 585,
  }
}
