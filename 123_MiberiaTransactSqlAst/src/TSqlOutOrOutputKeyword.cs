/*
 * OUT or OUTPUT spelling, each valued as its Keyword member.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlOutOrOutputKeyword
    {
        Out = Keyword.Out,
        Output = Keyword.Output
    }
}
