/*
 * Editionable or Noneditionable; 967 is also EditioningOrNonEditionable.NonEditionable's code.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum EditionableOrNoneditionable
  {
		//[eE][dD][iI][tT][iI][oO][nN][aA][bB][lL][eE]
		Editionable	= 788,
		//[nN][oO][nN][eE][dD][iI][tT][iI][oO][nN][aA][bB][lL][eE]
		Noneditionable	= 967,
  }
}
