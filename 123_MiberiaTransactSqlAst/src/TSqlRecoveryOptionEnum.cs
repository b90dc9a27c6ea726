/*
 * Recovery model names together with CHECKSUM, TORN_PAGE_DETECTION and NONE, all valued by Keyword
 * members.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlRecoveryOptionEnum
    {
        Full = Keyword.Full,
        Bulk_Logged = Keyword.Bulk_Logged,
        Simple = Keyword.Simple,
        Checksum = Keyword.Checksum,
        Torn_Page_Detection = Keyword.Torn_Page_Detection,
        None = Keyword.None
    }
}
