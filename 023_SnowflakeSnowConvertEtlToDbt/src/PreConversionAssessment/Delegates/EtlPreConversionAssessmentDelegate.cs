using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Common;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Delegates;

/// <summary>
/// Etl-neutral delegate base for the PRE assessment collectors; the transformation
/// priority is taken from <see cref="SCPriority"/>.
/// </summary>
public abstract class EtlPreConversionAssessmentDelegate<TDelegator, TContext> :
        SearchAstDelegate<TDelegator, TContext>
    where TDelegator : class, IAst
    where TContext : SearchContext, IExtensibleAstDelegateContext
{
    /// <summary>
    /// Sealed so every collector's priority comes from SCPriority; subclasses override that
    /// property instead of Priority.
    /// </summary>
    public override sealed int Priority => (int)SCPriority;

    /// <summary>
    /// Without an override this is the default PriorityLevel value.
    /// </summary>
    protected virtual PriorityLevel SCPriority { get; }
}
