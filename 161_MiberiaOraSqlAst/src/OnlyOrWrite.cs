/*
 * Only or Write, coded 391 and 636, and Keyword has neither value.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum OnlyOrWrite
  {
		Only	= 391,
		Write	= 636,
  }
}
