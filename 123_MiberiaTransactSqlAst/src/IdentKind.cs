/*
 * Four kinds numbered 0 to 3, so an unset IdentKind equals Normal.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum IdentKind {
        Normal = 0,
        Quoted = 1,
        Bracketed = 2,
        Mixed = 3,
    }
}
