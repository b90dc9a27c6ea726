
namespace Miberia.Sybase.Sql.Ast
{
    public enum BinaryOperator
    {
        LAST = 0}
}
