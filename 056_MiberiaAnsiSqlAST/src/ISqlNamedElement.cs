/*
 * Compound nodes that can report a name; GetName returns null unless an implementer overrides it.
 */
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public interface ISqlNamedElement : ICompound
    {
        ISqlName GetName()
        {
            return null;
        }
    }
}
