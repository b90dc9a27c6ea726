/*
 * Abstract base that binds BaseTopLevelReplaceAstDelegate to RSToSnowContext for RS-to-Snow
 * top-level replacers; both the source type and the result type must be compound reference types.
 */
using Zenletia.Common.AST;
using Miberia.Snow.Common.Replacers;

namespace Miberia.Snow.RSToSnow
{
    public abstract class RSTopLevelObjectReplaceAstDelegate<TDelegator, TResult>
        : BaseTopLevelReplaceAstDelegate<TDelegator, TResult, RSToSnowContext>
        where TDelegator : class, ICompound
        where TResult : class, ICompound
    {
        protected RSTopLevelObjectReplaceAstDelegate()
        {
        }
    }
}
