/*
 * Type names that mix literal values (Cursor 134, Null 376, Xml 637) with Keyword values; Cursor
 * and Xml match the values in TSqlTypeAlias.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlType
    {
        Bit = Keyword.Bit,
        Cursor = 134,
        Datetime2 = Keyword.Datetime2,
        Datetimeoffset = Keyword.Datetimeoffset,
        HierarchyId = Keyword.Hierarchyid,
        Image = Keyword.Image,
        Money = Keyword.Money,
        /// <summary>
        /// NText and Ntext share Keyword.Ntext's value, so they compare equal, and converting that
        /// value to text may give either name.
        /// </summary>
        NText = Keyword.Ntext,
        Ntext = Keyword.Ntext,
        Null = 376,
        Number = Keyword.Number,
        RowVersion = Keyword.Rowversion,
        Smalldatetime = Keyword.Smalldatetime,
        Smallmoney = Keyword.Smallmoney,
        Sql_variant = Keyword.Sql_variant,
        Table = Keyword.Table,
        Text = Keyword.Text,
        UniqueIdentifier = Keyword.Uniqueidentifier,
        Xml = 637,
        Sysname = Keyword.Sysname
    }
}
