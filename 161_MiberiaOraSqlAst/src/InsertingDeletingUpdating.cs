/*
 * Updating, Inserting or Deleting, each value taken from Keyword.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum InsertingDeletingUpdating
  {
		Updating	= 1165,
		Inserting	= 866,
		Deleting	= 755,
  }
}
