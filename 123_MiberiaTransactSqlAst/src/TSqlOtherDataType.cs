/*
 * Miscellaneous data type names; Xml is the literal 637, while the other members reuse Keyword
 * values.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlOtherDataType
    {
        Sql_variant = Keyword.Sql_variant,
        Hierarchyid = Keyword.Hierarchyid,
        Rowversion = Keyword.Rowversion,
        Table = Keyword.Table,
        Uniqueidentifier = Keyword.Uniqueidentifier,
        Xml = 637
    }
}
