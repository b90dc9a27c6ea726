/*
 * Chooses Invisible or Visible, each with an explicit integer value.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum VisibleOrInvisible
	{
		Invisible = 871,
		Visible = 1178
	}
}
