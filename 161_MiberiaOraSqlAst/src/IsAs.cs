/*
 * Is or As, coded 277 and 21, and Keyword has neither value.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum IsAs
  {
		Is	= 277,
		As	= 21,
  }
}
