/*
 * Base for preprocessing delegates. It seals Priority, so subclasses set their ordering only by
 * overriding SCPriority, whose enum value is cast to the integer priority.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Preprocess.Delegates;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Context;
using Miberia.Snow.Common;

public abstract class EtlPreprocessDelegate<TDelegator, TContext> : SearchAstDelegate<TDelegator, TContext>
    where TDelegator : class, IAst
    where TContext : SearchContext, IExtensibleAstDelegateContext
{
    public sealed override int Priority
    {
        get
        {
            return (int) SCPriority;
        }
    }

    protected virtual PriorityLevel SCPriority { get; }
}
