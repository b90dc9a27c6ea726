/*
 * Chooses Struct or Tdo, each pinned to a fixed integer.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum TdoStruct
	{
		Struct = 537,
		Tdo = 1140
	}

}
