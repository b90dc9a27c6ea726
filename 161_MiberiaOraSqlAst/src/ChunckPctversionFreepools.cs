/*
 * Chunk, Pctversion or Freepools, each coded as in Keyword.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum ChunckPctversionFreepools
  {
		Chunk	= 709,
		Pctversion	= 1018,
		Freepools	= 834,
  }
}
