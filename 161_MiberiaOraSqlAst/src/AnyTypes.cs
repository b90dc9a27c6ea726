/*
 * Three Any types with Keyword's codes; Keyword.AnySchema's 662 is not among them.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum AnyTypes
  {
		AnyData	= 660,
		AnyDataSet	= 661,
		AnyType	= 663,
  }
}
