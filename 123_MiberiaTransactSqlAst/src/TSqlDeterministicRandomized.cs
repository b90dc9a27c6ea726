/*
 * DETERMINISTIC or RANDOMIZED choice, each value taken from its Keyword member.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlDeterministicRandomized
    {
        Deterministic = Keyword.Deterministic,
        Randomized = Keyword.Randomized
    }
}
