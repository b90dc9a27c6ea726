/*
 * Equal is 11, not Operator.Equal's 1, and cast to Keyword it reads as Alter.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum ComparisonOperators
  {
		Equal	= 11,
		NotEq	= 32,
  }
}
