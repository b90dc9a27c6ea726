/*
 * Enumeration of the Cascaded and Local keywords, with explicit integer values.
 */
namespace Miberia.GP.Sql.Ast;

public enum CascadedLocal
{
    Cascaded = 60,
    Local = 302,
}
