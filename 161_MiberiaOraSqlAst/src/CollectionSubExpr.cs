/*
 * Joins the four no-parameter members with Next and Prior, leaving out Exists, and keeps their
 * codes.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum CollectionSubExpr
  {
		Count	= 118,
		First	= 211,
		Last	= 289,
		Limit	= 300,
		Next	= 360,
		Prior	= 435,
  }
}
