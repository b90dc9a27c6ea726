/*
 * Offers Partial or Full, each pinned to an explicit integer.
 */
namespace Miberia.Ora.Sql.Ast
{
		public enum PartialFull
		{
			Partial = 417,
			Full = 224
		}
}
