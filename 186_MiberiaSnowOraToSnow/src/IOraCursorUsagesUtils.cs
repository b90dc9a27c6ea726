/*
 * Declares a generic warning adder that returns a node of its input type.
 */
using Zenletia.Common.AST;

namespace Miberia.Snow.OraToSnow
{
    public interface IOraCursorUsagesUtils
    {
        TNode AddWarning<TNode>(TNode node, OraForAllToSnowContext context) where TNode : class, ICompound;
    }
}
