/*
 * DNSF_Readbuffers has Keyword.DNFS_Readbuffers's 776; Skip and Date_Cache match Keyword by name
 * too.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum DnfsSkipDateCache
  {
		DNSF_Readbuffers	= 776,
		//[sS][kK][iI][pP]
		Skip	= 515,
		Date_Cache	= 741,
  }
}
