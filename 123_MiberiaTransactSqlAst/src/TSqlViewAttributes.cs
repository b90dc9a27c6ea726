/*
 * View attributes ENCRYPTION, SCHEMABINDING and VIEW_METADATA, valued as Keyword members.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlViewAttributes
    {
        Encryption = Keyword.Encryption,
        Schemabinding = Keyword.Schemabinding,
        View_metadata = Keyword.View_metadata
    }
}
