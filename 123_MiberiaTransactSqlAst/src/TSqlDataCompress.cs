/*
 * Compression levels from NONE to COLUMNSTORE_ARCHIVE, each sharing the numeric value of its
 * Keyword member.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlDataCompress
    {
        None = Keyword.None,
        Row = Keyword.Row,
        Page = Keyword.Page,
        Columnstore = Keyword.Columnstore,
        Columnstore_Archive = Keyword.Columnstore_Archive
    }
}
