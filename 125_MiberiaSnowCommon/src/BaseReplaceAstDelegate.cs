/*
 * Two abstract base classes for replace delegates, one plain and one that also carries a per-node
 * struct local context. Each pulls its services in through composition imports and republishes
 * them as protected properties. Each also exposes shared emitter singletons for building
 * replacement nodes. Priority is sealed and comes from SCPriority, every node counts as applicable
 * by default, and an exception thrown while handling a node is recorded as a conversion error and
 * reported as handled by returning true.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.Snow.Assessment;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.SnowFlake.Sql.Ast;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Snow.Common;

public abstract class BaseReplaceAstDelegate<TDelegator, TResult, TContext>
        : ReplaceAstDelegate<TDelegator, TResult, TContext>
        where TDelegator : class, IAst
        where TResult : class, IAst
        where TContext : ReplaceState, IReplaceContext, IExtensibleAstDelegateContext, ILocationContext
{

    /// <summary>
    /// Required import: composition fails when no IEwiProcessor export exists, unlike the
    /// AllowDefault imports, which are left null.
    /// </summary>
    [Import]
    private IEwiProcessor ewiProcessor;

    [Import]
    private ILocationService locationService;

    [Import]
    private IAssessmentSourceCalculator sourceCalculator;

    [Import]
    private IObjectTaggingProvider objectTaggingProvider;

    /// <summary>
    /// Optional, so this is null when no provider is exported and callers must check before use.
    /// </summary>
    [Import(AllowDefault = true)]
    protected IAssessmentConfigurationProvider ConfigurationProvider { get; set; }
    // Si no ponemos SCPriortyLevel en la entidad de transformacion esta usa Medium
    public sealed override int Priority => (int)SCPriority;


    #region Souce code priority
    /// <summary>
    /// Overriding this is the only way to change Priority, which is sealed and returns the enum
    /// value as an int.
    /// </summary>
    public virtual PriorityLevel SCPriority => PriorityLevel.Medium;

    #endregion


    #region Conversion Settings
    public virtual bool AutoPreserveComments => true;
    #endregion

    #region Common Factories
    /// <summary>
    /// These are static, so every instance of every subclass reads the same singleton emitters.
    /// </summary>
    protected static JSEmit Js => JSEmit.Instance;

    protected static SfEmit Sf => SfEmit.Instance;

    protected static SqlEmit Sql => SqlEmit.Instance;

    protected static Miberia.SnowFlake.Script.Ast.SfsEmit Sfs => Miberia.SnowFlake.Script.Ast.SfsEmit.Instance;
    #endregion

    #region Properties
    protected IEwiProcessor EwiProcessor => ewiProcessor;

    protected ILocationService LocationService => locationService;

    protected IAssessmentSourceCalculator SourceCalculator => sourceCalculator;

    protected IObjectTaggingProvider ObjectTaggingProvider => objectTaggingProvider;

    public virtual bool PreserveInnerComments => true;
    #endregion

    protected override bool HandleException(IAst node, TContext ctx, string methodName, Exception exception)
    {
        // ctx must implement IAssessmentContext at run time, because the generic constraint does
        // not require it and any other context makes this cast throw.
        AssessmentUtils.RegisterConversionError((IAssessmentContext)ctx, node);
        return true;
    }

    // by default classes extending from this are applicable
    protected override bool IsApplicable(TDelegator node, TContext context)
    {
        // Filtering is left to subclasses; without an override, every node of type TDelegator is
        // accepted.
        return true;
    }
}

/// <summary>
/// Same contract as the three-parameter class, except that IsApplicable also outputs a
/// TLocalContext value. Here the configuration provider is a field, and the source calculator
/// import is optional, so SourceCalculator may return null.
/// </summary>
public abstract class BaseReplaceAstDelegate<TDelegator, TResult, TContext, TLocalContext>
        : ReplaceAstDelegate<TDelegator, TResult, TContext, TLocalContext>
        where TContext : IReplaceContext, IExtensibleAstDelegateContext, ISymbolResolverContext, ILocationContext
        where TDelegator : class, IAst
        where TResult : class, IAst
        where TLocalContext : struct
{
    [Import(AllowDefault = true)]
    protected IAssessmentConfigurationProvider configurationProvider;

    [Import]
    private IEwiProcessor ewiProcessor;

    [Import]
    private ILocationService locationService;

    [Import(AllowDefault = true)]
    private IAssessmentSourceCalculator sourceCalculator;

    [Import]
    private IObjectTaggingProvider objectTaggingProvider;

    // Si no ponemos SCPriortyLevel en la entidad de transformacion esta usa Medium
    public sealed override int Priority => (int)SCPriority;

    #region Conversion Settings
    /// <summary>
    /// Receives the local context so a subclass can decide per node; the default ignores it and
    /// returns true.
    /// </summary>
    public virtual Boolean AutoPreserveComments(TLocalContext context)
    {
        return true;
    }

    public virtual bool PreserveInnerComments => true;
    #endregion

    #region Souce code priority
    public virtual PriorityLevel SCPriority => PriorityLevel.Medium;
    #endregion

    #region Common Factories
    protected static SfEmit Sf => SfEmit.Instance;
    #endregion

    #region Properties
    protected ILocationService LocationService => locationService;

    protected IEwiProcessor EwiProcessor => ewiProcessor;

    protected IAssessmentSourceCalculator SourceCalculator => sourceCalculator;

    protected IObjectTaggingProvider ObjectTaggingProvider => objectTaggingProvider;

    protected static SqlEmit Sql => SqlEmit.Instance;

    protected static Miberia.Ora.Sql.Ast.OraEmit Ora => Miberia.Ora.Sql.Ast.OraEmit.Instance;

    #endregion

    protected override bool HandleException(IAst node, TContext ctx, string methodName, Exception exception)
    {
        AssessmentUtils.RegisterConversionError((IAssessmentContext)ctx, node);
        return true;
    }

    // by default classes extending from this are applicable
    protected override bool IsApplicable(TDelegator node, TContext context, out TLocalContext localCtx)
    {
        // TLocalContext is a struct, so default gives all-zero fields; a subclass that needs data
        // in it must fill it before returning true.
        localCtx = default;
        return true;
    }
}
