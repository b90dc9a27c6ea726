/*
 * Adds Readsize and Ignore_Header to DnfsSkipDateCache's three members, with the same codes.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum DnfsSkipDateCacheReadsize
  {
		DNSF_Readbuffers	= 776,
		Skip	= 515,
		Date_Cache	= 741,
		//[rR][eE][aA][dD][sS][iI][zZ][eE]
		Readsize	= 1041,
		Ignore_Header	= 855,
  }
}
