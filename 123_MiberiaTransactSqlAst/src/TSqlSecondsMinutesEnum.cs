/*
 * SECONDS or MINUTES unit, each equal to its Keyword member.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlSecondsMinutesEnum
    {
        Seconds = Keyword.Seconds,
        Minutes = Keyword.Minutes
    }
}
