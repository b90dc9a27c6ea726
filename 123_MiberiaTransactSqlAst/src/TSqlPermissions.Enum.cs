/*
 * Permission names; Connect is the literal 101, and the others come from Keyword.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlPermissions
    {
        Connect = 101,
        Control = Keyword.Control,
        Receive = Keyword.Receive
    }
}
