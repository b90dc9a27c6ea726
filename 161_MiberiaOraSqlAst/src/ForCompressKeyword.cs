/*
 * Archive, Capacity and Oltp match Keyword, but no Keyword member has Query's 443.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum ForCompressKeyword
  {
		Archive	= 665,
		Capacity	= 701,
		Query	= 443,
		Oltp	= 991,
  }
}
