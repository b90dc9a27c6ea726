
/*
 * Declares only LAST, whose value 0 is also the enum's default.
 */
namespace Miberia.Vt.Sql.Ast
{
public enum Punctuator // VT-CS
    {
        LAST = 0,
    }
}
