/*
 * Names Parent, New and Old, each pinned to a fixed integer.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum ReferencingOption
	{
		Parent = 1011,
		New = 359,
		Old = 388
	}
}
