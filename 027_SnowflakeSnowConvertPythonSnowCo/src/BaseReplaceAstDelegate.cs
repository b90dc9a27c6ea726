/*
 * Empty abstract base over ReplaceAstDelegate that only narrows the generic constraints shared by
 * replacement delegates.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using IExtensibleAstDelegateContext = Zenletia.Common.Tools.Composition.IExtensibleAstDelegateContext;

namespace Snowflake.SnowConvert.PythonSnow.Common
{
    /// <summary>
    /// The context must implement both the replace and the extensible-delegate context interfaces.
    /// </summary>
    public abstract class BaseReplaceAstDelegate<TDelegator, TResult, TContext> : ReplaceAstDelegate<TDelegator, TResult, TContext>
        where TDelegator : class, IAst
        where TResult : class, IAst
        where TContext : IReplaceContext, IExtensibleAstDelegateContext
    {
    }
}
