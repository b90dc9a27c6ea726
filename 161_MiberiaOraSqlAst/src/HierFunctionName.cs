/*
 * Six Hier names, coded as Keyword's underscored Hier_ members; 843 and 844 are left out.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum HierFunctionName
  {
		HierCaption	= 840,
		HierDepth	= 841,
		HierDescription	= 842,
		HierLevel	= 845,
		HierMemberName	= 846,
		HierMemberUniqueName	= 847,
  }
}
