/*
 * Offers Unique, Bitmap or Multivalue, each with a fixed number.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum UnirqueOrBitmapOrMultivalue
	{
		Unique = 597,
		Bitmap = 688,
		Multivalue = 948
	}
}
