/*
 * Fixes the base top-level replace delegate's context to VtToSnowContext. Both node types stay
 * generic but must be ICompound classes.
 */
using Zenletia.Common.AST;
using Miberia.Snow.Common.Replacers;

namespace Miberia.Snow.VtToSnow
{
    public abstract class VtTopLevelObjectReplaceAstDelegate<TDelegator, TResult>
        : BaseTopLevelReplaceAstDelegate<TDelegator, TResult, VtToSnowContext>
        where TDelegator : class, ICompound
        where TResult : class, ICompound
    {
    }
}
