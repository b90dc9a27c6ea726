/*
 * Two abstract bases for prefix transform delegates, one plain and one with a struct local
 * context. All service imports are optional, so EwiProcessor and LocationService return null when
 * nothing is exported. Both accept only compound nodes not marked as errors and take Priority from
 * SCPriority. Both record any exception as a conversion error before reporting it handled.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Ora.Sql.Ast;
using Zenletia.Common.Serialization;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment.Interfaces;

namespace Miberia.Snow.Common;

public abstract class BaseTransformAstDelegate<TDelegator, TContext>
        : PrefixTransformAstDelegate<TDelegator, TContext>
        where TDelegator : class, IAst
        where TContext : IPrefixTransformContext, IAssessmentContext
{
    [Import(AllowDefault = true)]
    private IEwiProcessor ewiProcessor;

    [Import(AllowDefault = true)]
    private ILocationService locationService;

    [Import(AllowDefault = true)]
    protected IAssessmentConfigurationProvider ConfigurationProvider { get; set; }
    
    // Si no ponemos SCPriortyLevel en la entidad de transformacion esta usa Medium
    public sealed override int Priority => (int)SCPriority;

    public virtual PriorityLevel SCPriority => PriorityLevel.Medium;

    #region Common Factories
    protected static JSEmit Js => JSEmit.Instance;
    #endregion

    #region Properties
    protected IEwiProcessor EwiProcessor => ewiProcessor;

    protected virtual ILocationService LocationService => locationService;
    #endregion

    protected override bool IsApplicable(TDelegator delegator, TContext context)
    {
        // Example: a non-compound IAst, or a compound whose IsError is true, makes this return
        // false.
        return delegator is ICompound c && !c.IsError;
    }

    protected override bool HandleException(IAst node, TContext ctx, string methodName, Exception exception)
    {
        // No cast is needed here because TContext is constrained to IAssessmentContext.
        AssessmentUtils.RegisterConversionError(ctx, node);
        return true;
    }
}

public abstract class BaseTransformAstDelegate<TDelegator, TContext, TLocalContext>
        : PrefixTransformAstDelegate<TDelegator, TContext, TLocalContext>
        where TDelegator : class, IAst
        where TContext : IPrefixTransformContext, IAssessmentContext
        where TLocalContext : struct
{
    /// <summary>
    /// Read once per closed generic type when it is initialised, unlike the property in the
    /// two-parameter class, which reads Instance on each access.
    /// </summary>
    protected static readonly JSEmit Js = JSEmit.Instance;

    [Import(AllowDefault = true)]
    private IEwiProcessor ewiProcessor;

    [Import(AllowDefault = true)]
    private ILocationService locationService;

    // Si no ponemos SCPriortyLevel en la entidad de transformacion esta usa Medium
    public sealed override int Priority => (int)SCPriority;


    public virtual PriorityLevel SCPriority => PriorityLevel.Medium;

    /// <summary>
    /// Virtual here, so subclasses may substitute their own processor or location service.
    /// </summary>
    protected virtual IEwiProcessor EwiProcessor => ewiProcessor;

    protected virtual ILocationService LocationService => locationService;

    protected override bool IsApplicable(TDelegator delegator, TContext context, out TLocalContext localCtx)
    {
        // The local context is left at its default value.
        localCtx = default;
        return delegator is ICompound c && !c.IsError;
    }

    protected override bool HandleException(IAst node, TContext ctx, string methodName, Exception exception)
    {
        AssessmentUtils.RegisterConversionError(ctx, node);
        return true;
    }
}
