/*
 * Compress or NoCompress, matching Keyword's Compress and Nocompress codes 717 and 957.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum CompressNoCompress
  {
		//[cC][oO][mM][pP][rR][eE][sS][sS]
		Compress	= 717,
		NoCompress	= 957,
  }
}
