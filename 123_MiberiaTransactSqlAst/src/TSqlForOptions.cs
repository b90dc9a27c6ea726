/*
 * FOR clause kinds; Xml is the literal 637, the same value other enums give it.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlForOptions
    {
        Browse = Keyword.Browse,
        Xml = 637,
        Json = Keyword.Json
    }
}
