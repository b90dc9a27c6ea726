/*
 * Force or Validate, coded 830 and 1170 as in Keyword.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum ForceValidate
  {
		Force	= 830,
		Validate	= 1170,
  }
}
