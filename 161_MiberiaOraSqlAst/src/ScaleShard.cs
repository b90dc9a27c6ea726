/*
 * Chooses Scale or Shard, each pinned to a fixed integer.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum ScaleShard
	{
		Scale = 490,
		Shard = 1094
	}

}
