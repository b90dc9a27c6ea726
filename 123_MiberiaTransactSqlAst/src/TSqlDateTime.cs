/*
 * Date and time type names, each valued as its Keyword member, so a type keyword casts directly.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlDateTime
    {
        Date = Keyword.Date,
        Datetime = Keyword.Datetime,
        Datetime2 = Keyword.Datetime2,
        Datetimeoffset = Keyword.Datetimeoffset,
        Smalldatetime = Keyword.Smalldatetime,
        Time = Keyword.Time
    }
}
