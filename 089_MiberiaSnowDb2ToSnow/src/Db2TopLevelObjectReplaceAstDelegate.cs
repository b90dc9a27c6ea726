/*
 * Binds the generic top-level replace delegate to Db2ToSnowContext, so DB2 replacers only supply
 * their node and result types.
 */
using Zenletia.Common.AST;
using Miberia.Snow.Common.Replacers;

namespace Miberia.Snow.Db2ToSnow
{
    public abstract class Db2TopLevelObjectReplaceAstDelegate<TDelegator, TResult> : BaseTopLevelReplaceAstDelegate<TDelegator, TResult, Db2ToSnowContext>
        where TDelegator : class, ICompound
        where TResult : class, ICompound
    {
    }
}
