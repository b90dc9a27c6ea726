/*
 * Four members, of which only Limit's 300 is absent from Keyword.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum CollectionMethodNoParam
  {
		Count	= 118,
		First	= 211,
		Last	= 289,
		Limit	= 300,
  }
}
