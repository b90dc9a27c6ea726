/*
 * Type alias names; First is the literal 232, Cursor and Xml reuse 134 and 637 as in TSqlType, and
 * the other members come from Keyword.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlTypeAlias
    {
        First = 232,
        Bit = Keyword.Bit,
        Image = Keyword.Image,
        Money = Keyword.Money,
        Number = Keyword.Number,
        Smallmoney = Keyword.Smallmoney,
        Ntext = Keyword.Ntext,
        Sql_variant = Keyword.Sql_variant,
        Hierarchyid = Keyword.Hierarchyid,
        Rowversion = Keyword.Rowversion,
        Table = Keyword.Table,
        Uniqueidentifier = Keyword.Uniqueidentifier,
        Xml = 637,
        Text = Keyword.Text,
        Cursor = 134
    }
}
