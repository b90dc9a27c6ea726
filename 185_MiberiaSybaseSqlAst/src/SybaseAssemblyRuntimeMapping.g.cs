using Miberia.AnsiSql.AST.BinaryOperators;

namespace Miberia.Sybase.Sql.Ast
{
    public enum BinaryOperator
    {
        LAST = 0}
}
