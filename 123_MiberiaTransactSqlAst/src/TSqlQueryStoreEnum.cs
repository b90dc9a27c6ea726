/*
 * Query store settings; every member takes its value from the Keyword member of the same name.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlQueryStoreEnum
    {
        Read_Write = Keyword.Read_Write,
        Read_Only = Keyword.Read_Only,
        Auto = Keyword.Auto,
        Off = Keyword.Off,
        All = Keyword.All,
        Custom = Keyword.Custom,
        None = Keyword.None,
        On = Keyword.On
    }
}
