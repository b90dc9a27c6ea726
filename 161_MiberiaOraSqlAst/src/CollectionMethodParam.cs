/*
 * Exists, Next or Prior, each carrying its Keyword code.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum CollectionMethodParam
  {
		Exists	= 200,
		Next	= 360,
		Prior	= 435,
  }
}
