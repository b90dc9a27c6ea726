/*
 * Three time units coded 141, 341 and 642, as in Keyword.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum DaysMonthsYears
  {
		//[dD][aA][yY][sS]
		Days	= 141,
		//[mM][oO][nN][tT][hH][sS]
		Months	= 341,
		//[yY][eE][aA][rR][sS]
		Years	= 642,
  }
}
