/*
 * Declares an empty marker interface with no members.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;


namespace Miberia.GP.Sql.Ast
{
    public interface IGPDeclaredSymbol
    {
    }
}
