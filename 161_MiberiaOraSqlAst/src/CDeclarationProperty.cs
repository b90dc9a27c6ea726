/*
 * Five property names, each coded as the same-named Keyword member.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum CDeclarationProperty
  {
		Charsetform	= 705,
		Charsetid	= 706,
		Duration	= 785,
		//[lL][eE][nN][gG][tT][hH]
		Length	= 297,
		Maxlen	= 925,
  }
}
