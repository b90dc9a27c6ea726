using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Common.Replacers;

/// <summary>
/// Information shared while transforming a DELETE statement.
/// </summary>
public struct DeleteContextStruct
{
    /// <summary>
    /// The setter is internal, so only code in this assembly can replace the list.
    /// </summary>
    public List<JoinElementData> JoinElementDataList { get; internal set; }
    public ISqlName TargetTableName { get; set; }
    public ISqlName TargetTableAlias { get; set; }

    /// <summary>
    /// Records whether the source alias was written with AS.
    /// </summary>
    public bool TargetTableAliasHasAs { get; set; }
    public Dictionary<CommentPos, List<IComment>> TargetTableFromClauseComments { get; set; }
    public bool ContainsFullJoin { get; set; }

    public bool HasOptionLabelHint { get; set; }
}

/// <summary>
/// Stack of information between <see cref="SqlUpdateReplacerDelegate"/> and <see cref="SqlUpdateTargetElementReplacerDelegate"/>
/// </summary>
public struct UpdateContextStruct
{
    /// <summary>
    /// Being a struct, this is copied by value; but the lists and dictionaries inside it are shared
    /// between copies, so changes to their contents are seen by every copy.
    /// </summary>
    public List<SqlName> FromList { get; set; }

    public List<string> NewItemsAdded { get; set; }

    public string TableReferenceName { get; set; }

    public bool IsForwardAlias { get; set; }

    /// <summary>
    /// Position of the target table among the FROM entries.
    /// </summary>
    public int TargetTablePosition { get; set; }

    public string UpdateTargetAlias { get; set; }

    public Dictionary<string, string> FromTableReference { get; set; }

    public List<IComment> EwisFromRemovedNodes { get; set; }
}

/// <summary>
/// Base class for delegate replacers that process and replace top-level nodes in the SQL AST.
/// This class provides core functionality for handling top-level SQL constructs like procedures,
/// functions, triggers, and views by managing code unit state, symbol tables, and transformation tracking.
/// </summary>
/// <typeparam name="TDelegator">The delegator type that this delegate processes.</typeparam>
/// <typeparam name="TResult">The resulting node type after transformation.</typeparam>
/// <typeparam name="TContext">The context type containing transformation state.</typeparam>
/// <typeparam name="TLocalContext">The struct type of the aditonal local or internal context.</typeparam>
public abstract class BaseTopLevelReplaceAstDelegate<TDelegator, TResult, TContext, TLocalContext>
        : ScopeReplaceAstDelegate<TDelegator, TResult, TContext, TLocalContext>
    where TDelegator : class, ICompound
    where TResult : class, ICompound
    where TContext : ToSnowContext
    where TLocalContext : struct
{
    /// <summary>
    /// The import allows a default, so this field can stay null when no "Unit" export is present;
    /// CodeUnitStateHandler would then return null, and EnterNode and ReplaceScope would fail on
    /// it.
    /// </summary>
    [System.ComponentModel.Composition.Import("Unit", AllowDefault = true)]
    private ISqlCodeUnitStateHandler codeUnitStateHandler;

    /// <summary>
    /// Gets the Renaming Manager
    /// </summary>
    [System.ComponentModel.Composition.Import("RenamingData", AllowDefault = true)]
    Renaming.RenamingDataObject RenamingData { get; set; }

    /// <summary>
    /// Gets the code unit validator from the configuration.
    /// </summary>
    protected ISqlCodeUnitValidator CodeUnitValidator
        => configurationProvider.Configuration.CodeUnitValidator;

    /// <summary>
    /// Provides the code unit state handler for managing transformation state.
    /// This implementation returns the imported state handler,
    /// allowing for extensibility by allowing derived classes to override this method.
    /// </summary>
    /// <param name="node">The node being processed.</param>
    /// <param name="ctx">The current transformation context.</param>
    /// <returns>The code unit state handler to use for managing transformation state.</returns>
    protected virtual ISqlCodeUnitStateHandler CodeUnitStateHandler(TDelegator node, TContext ctx)
        => codeUnitStateHandler;

    /// <summary>
    /// Gets the top-level node to track for code unit state changes.
    /// This typically returns the same node passed in unless special handling is needed.
    /// </summary>
    /// <param name="node">The node being processed.</param>
    /// <returns>The top-level node to track for state changes.</returns>
    protected virtual ICompound GetTopLevelNode(TDelegator node)
        => node;

    /// <summary>
    /// Handles entering a node in the AST traversal.
    /// This method:
    /// 1. Initializes any top-level dependencies
    /// 2. Adds the node to the active code unit block
    /// 3. Calls any derived class implementation
    /// 4. Calls the base implementation
    /// </summary>
    /// <param name="node">The node being entered.</param>
    /// <param name="ctx">The current transformation context.</param>
    /// <param name="localCtx">The local context for this node.</param>
    protected sealed override void EnterNode(TDelegator node, TContext ctx, ref TLocalContext localCtx)
    {
        // The renaming data is placed on the context before any hook runs, so
        // InitTopLevelDependencies and EnterNodeExt can already read it.
        ctx.RenamingDataObject = RenamingData;
        InitTopLevelDependencies(node, ctx);
        var astNode = GetTopLevelNode(node);
        // The code unit is registered before EnterNodeExt and the base EnterNode run, so they
        // already see it as the active unit.
        CodeUnitStateHandler(node, ctx).AddCodeUnit(astNode, ctx);
        EnterNodeExt(node, ctx, ref localCtx);
        base.EnterNode(node, ctx, ref localCtx);
    }

    /// <summary>
    /// Provides a hook for derived classes to add custom logic when entering a node.
    /// </summary>
    /// <param name="node">The node being entered.</param>
    /// <param name="ctx">The current transformation context.</param>
    /// <param name="localCtx">The local context for this node.</param>
    protected virtual void EnterNodeExt(TDelegator node, TContext ctx, ref TLocalContext localCtx)
    { }

    /// <summary>
    /// Replaces the current scope with a new scope based on the provided node.
    /// This method:
    /// 1. Uses the state handler to replace the scope
    /// 2. Updates code unit context flags
    /// 3. Returns the replacement decision
    /// </summary>
    /// <param name="node">The node being replaced.</param>
    /// <param name="ctx">The current transformation context.</param>
    /// <param name="localCtx">The local context for this node.</param>
    /// <param name="result">The resulting replaced scope.</param>
    /// <returns>True to continue with children, false to skip children.</returns>
    protected sealed override bool ReplaceScope(TDelegator node, TContext ctx, ref TLocalContext localCtx, out TResult result)
    {
        var stateHandler = CodeUnitStateHandler(node, ctx);
        // The state handler wraps ReplaceTopLevel; the context flags are updated afterwards using
        // the produced result, and the handler's return value decides whether children are
        // visited.
        var replaceResult = stateHandler.Replace(ReplaceTopLevel, node, ctx, ref localCtx, out result);
        stateHandler.UpdateCodeUnitContextFlags(GetTopLevelNode(node), result, ctx);
        return replaceResult;
    }

    /// <summary>
    /// Creates a new node to replace the top-level node.
    /// </summary>
    /// <param name="node">The node being replaced.</param>
    /// <param name="ctx">The current transformation context.</param>
    /// <param name="localCtx">The local context for this node.</param>
    /// <param name="result">The resulting replacement node.</param>
    /// <returns>True to continue with children, false to skip children.</returns>
    protected virtual bool ReplaceTopLevel(TDelegator node, TContext ctx, ref TLocalContext localCtx, out TResult result)
    {
        // When the node is a CREATE TABLE and table conversion resources are present, the
        // converted node replaces this result. If the converter's output is not a TResult, the
        // cast with as gives null.
        result = NewNode(node, ctx, ref localCtx);
        /* Once the whole -create table- node is created it can be converted by the table type converter
        of the current table conversion resources, when those resources are present. */
        if (result is SqlCreateTable sqlCreateTable && ctx is ToSnowContext snowContext && snowContext.CurrentTableConversionResources != null)
        {
            result = snowContext.CurrentTableConversionResources.TableTypeConverter.Convert(
                sqlCreateTable, snowContext) as TResult;
        }
        // Always continues into the children; overrides can return false to skip them.
        return true;
    }

    /// <summary>
    /// Provides a hook for derived classes to initialize custom dependencies.
    /// </summary>
    /// <param name="node">The node being processed.</param>
    /// <param name="ctx">The current transformation context.</param>
    protected virtual void InitTopLevelDependencies(TDelegator node, TContext ctx)
    {
    }
}

/// <summary>
/// Base class for delegate replacers that process and replace top-level nodes in the SQL AST.
/// This class provides core functionality for handling top-level SQL constructs like procedures,
/// functions, triggers, and views by managing code unit state, symbol tables, and transformation tracking.
/// </summary>
/// <typeparam name="TDelegator">The delegator type that this delegate processes.</typeparam>
/// <typeparam name="TResult">The resulting node type after transformation.</typeparam>
/// <typeparam name="TContext">The context type containing transformation state.</typeparam>
public abstract class BaseTopLevelReplaceAstDelegate<TDelegator, TResult, TContext>
        : ScopeReplaceAstDelegate<TDelegator, TResult, TContext>
    where TDelegator : class, ICompound
    where TResult : class, ICompound
    where TContext : ToSnowContext
{
    /// <summary>
    /// This import allows a default, so configurationProvider can be null, and then reading
    /// CodeUnitValidator fails.
    /// </summary>
    [System.ComponentModel.Composition.Import(AllowDefault = true)]
    private Assessment.IAssessmentConfigurationProvider configurationProvider;

    [System.ComponentModel.Composition.Import("Unit", AllowDefault = true)]
    private ISqlCodeUnitStateHandler codeUnitStateHandler;

    /// <summary>
    /// Gets the Renaming Manager
    /// </summary>
    [System.ComponentModel.Composition.Import("RenamingData", AllowDefault = true)]
    Renaming.RenamingDataObject RenamingData { get; set; }

    /// <summary>
    /// Gets the code unit validator from the configuration.
    /// </summary>
    protected ISqlCodeUnitValidator CodeUnitValidator
        => configurationProvider.Configuration.CodeUnitValidator;

    /// <summary>
    /// Provides the code unit state handler for managing transformation state.
    /// This implementation returns the imported state handler,
    /// allowing for extensibility by allowing derived classes to override this method.
    /// </summary>
    /// <param name="node">The node being processed.</param>
    /// <param name="ctx">The current transformation context.</param>
    /// <returns>The code unit state handler to use for managing transformation state.</returns>
    protected virtual ISqlCodeUnitStateHandler CodeUnitStateHandler(TDelegator node, TContext ctx)
        => codeUnitStateHandler;

    /// <summary>
    /// Gets the top-level node to track for code unit state changes.
    /// This typically returns the same node passed in unless special handling is needed.
    /// </summary>
    /// <param name="node">The node being processed.</param>
    /// <returns>The top-level node to track for state changes.</returns>
    protected virtual ICompound GetTopLevelNode(TDelegator node)
        => node;

    /// <summary>
    /// Handles entering a node in the AST traversal.
    /// This method:
    /// 1. Initializes any top-level dependencies
    /// 2. Adds the node to the active code unit block
    /// 3. Calls any derived class implementation
    /// 4. Calls the base implementation
    /// </summary>
    /// <param name="node">The node being entered.</param>
    /// <param name="ctx">The current transformation context.</param>
    protected sealed override void EnterNode(TDelegator node, TContext ctx)
    {
        // Same order as the local-context variant: renaming data first, then dependencies,
        // registering the code unit, the derived hook, and finally the base class.
        ctx.RenamingDataObject = RenamingData;
        InitTopLevelDependencies(node, ctx);
        var astNode = GetTopLevelNode(node);
        CodeUnitStateHandler(node, ctx).AddCodeUnit(astNode, ctx);
        EnterNodeExt(node, ctx);
        base.EnterNode(node, ctx);
    }

    /// <summary>
    /// Provides a hook for derived classes to add custom logic when entering a node.
    /// </summary>
    /// <param name="node">The node being entered.</param>
    /// <param name="ctx">The current transformation context.</param>
    protected virtual void EnterNodeExt(TDelegator node, TContext ctx)
    { }

    /// <summary>
    /// Replaces the current scope with a new scope based on the provided node.
    /// This method:
    /// 1. Uses the state handler to replace the scope
    /// 2. Updates code unit context flags
    /// 3. Returns the replacement decision
    /// </summary>
    /// <param name="node">The node being replaced.</param>
    /// <param name="ctx">The current transformation context.</param>
    /// <param name="result">The resulting replaced scope.</param>
    /// <returns>True to continue with children, false to skip children.</returns>
    protected sealed override bool ReplaceScope(TDelegator node, TContext ctx, out TResult result)
    {
        var stateHandler = CodeUnitStateHandler(node, ctx);
        // The state handler decides whether children are visited; the code unit flags are updated
        // with the result in either case.
        var replaceResult = stateHandler.Replace(ReplaceTopLevel, node, ctx, out result);
        stateHandler.UpdateCodeUnitContextFlags(GetTopLevelNode(node), result, ctx);
        return replaceResult;
    }

    /// <summary>
    /// Creates a new node to replace the top-level node.
    /// </summary>
    /// <param name="node">The node being replaced.</param>
    /// <param name="ctx">The current transformation context.</param>
    /// <param name="result">The resulting replacement node.</param>
    /// <returns>True to continue with children, false to skip children.</returns>
    protected virtual bool ReplaceTopLevel(TDelegator node, TContext ctx, out TResult result)
    {
        // When the node is a CREATE TABLE and table conversion resources are present, the table
        // type converter's output replaces the new node; if that output is not a TResult, the cast
        // leaves result null.
        result = NewNode(node, ctx);
        /* Once the whole -create table- node is created it can be converted by the table type converter
        of the current table conversion resources, when those resources are present. */
        if (result is SqlCreateTable sqlCreateTable && ctx is ToSnowContext snowContext && snowContext.CurrentTableConversionResources != null)
        {
            result = snowContext.CurrentTableConversionResources.TableTypeConverter.Convert(
                sqlCreateTable, snowContext) as TResult;
        }
        return true;
    }

    /// <summary>
    /// Provides a hook for derived classes to initialize custom dependencies.
    /// </summary>
    /// <param name="node">The node being processed.</param>
    /// <param name="ctx">The current transformation context.</param>
    protected virtual void InitTopLevelDependencies(TDelegator node, TContext ctx)
    {
    }
}
