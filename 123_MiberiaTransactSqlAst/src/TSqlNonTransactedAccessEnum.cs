/*
 * Non-transacted access levels OFF, FULL and READ_ONLY, with values taken from Keyword.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlNonTransactedAccessEnum
    {
        Off = Keyword.Off,
        Full = Keyword.Full,
        Read_Only = Keyword.Read_Only
    }
}
