/*
 * Degree or Instances, coded 753 and 867 as in Keyword.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum DegreeOrInstances
  {
		//[dD][eE][gG][rR][eE][eE]
		Degree	= 753,
		//[iI][nN][sS][tT][aA][nN][cC][eE][sS]
		Instances	= 867,
  }
}
