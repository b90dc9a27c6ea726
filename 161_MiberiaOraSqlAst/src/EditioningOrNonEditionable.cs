/*
 * Editioning at 789 or NonEditionable, whose 967 is Keyword's Noneditionable.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum EditioningOrNonEditionable
  {
		//[eE][dD][iI][tT][iI][oO][nN][iI][nN][gG]
		Editioning	= 789,
		NonEditionable	= 967,
  }
}
