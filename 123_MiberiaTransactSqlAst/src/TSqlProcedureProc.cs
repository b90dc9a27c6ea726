/*
 * The long PROCEDURE and short PROC spellings, each with its Keyword value.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlProcedureProc
    {
        Procedure = Keyword.Procedure,
        Proc = Keyword.Proc
    }
}
