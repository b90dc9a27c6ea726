/*
 * Routes visitor callbacks for twenty node types, from HashKey through ScheduleInfo, to shared
 * handlers for broader node categories. Each method takes a node and the traversal context and
 * passes both unchanged to the general handler for the same stage. InstanceElement goes to the
 * BasePipelineElement handlers, and every other type here goes to the Compound handlers. Because
 * each method is virtual, a derived provider can replace one stage for one node type while other
 * types and stages keep the general behaviour. The attribute on each method holds the stage's
 * request kind and a number pair shared by all handlers of one node type.
 */
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.InfPc.AST;

public abstract partial class InfPcDelegateProvider<TContext> : Zenletia.Common.Tools.DelegateProviderBase<TContext>
{
    #region HashKey
    /// <summary>
    /// The HashKey handlers carry the pair (0, 16) and differ only in request kind. An override of
    /// this method that skips the base call stops AfterChildrenCompound from running for hash keys,
    /// while every other compound type still reaches it.
    /// </summary>
    [DelegateRequest(0, 16, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenHashKey(InfPcHashKey node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }
    /// <summary>
    /// The context is passed through untouched, so any state kept in ctx is visible to
    /// EnterNodeCompound exactly as the caller left it.
    /// </summary>
    [DelegateRequest(0, 16, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeHashKey(InfPcHashKey node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }
    /// <summary>
    /// ExitNodeCompound gets the same node instance that the entry handler received, so general
    /// code that pairs entry and exit work by node still sees hash keys consistently.
    /// </summary>
    [DelegateRequest(0, 16, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeHashKey(InfPcHashKey node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }
    #endregion

    #region InitProp
    /// <summary>
    /// InitProp maps all five request kinds one to one onto the Compound handler of the same stage
    /// name. That name match is the only link between a type-specific handler and its general one,
    /// so a new stage should follow the same pattern.
    /// </summary>
    [DelegateRequest(0, 17, VisitorRequest.Visit)]
    protected virtual void VisitInitProp(InfPcInitProp node, TContext ctx)
    {
      VisitCompound(node, ctx);
    }
    /// <summary>
    /// Every handler here returns void, so any result of the BeforeChildren stage has to live in
    /// ctx or on the node itself.
    /// </summary>
    [DelegateRequest(0, 17, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenInitProp(InfPcInitProp node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 17, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenInitProp(InfPcInitProp node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }
    /// <summary>
    /// Overriding only this entry handler for InitProp leaves the other four InitProp stages on
    /// their Compound defaults.
    /// </summary>
    [DelegateRequest(0, 17, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeInitProp(InfPcInitProp node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(0, 17, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeInitProp(InfPcInitProp node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }
    #endregion

    #region InstanceElement
    /// <summary>
    /// Unlike the other node types in this class, InstanceElement is routed to the
    /// BasePipelineElement handlers. Changes made to the Compound handlers therefore do not reach
    /// instance elements through these methods. To change how instance elements are handled,
    /// override these methods or the BasePipelineElement ones.
    /// </summary>
    [DelegateRequest(0, 18, VisitorRequest.Visit)]
    protected virtual void VisitInstanceElement(InfPcInstanceElement node, TContext ctx)
    {
      // This call compiles only because an InfPcInstanceElement is accepted where
      // VisitBasePipelineElement expects its node argument.
      VisitBasePipelineElement(node, ctx);
    }
    [DelegateRequest(0, 18, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenInstanceElement(InfPcInstanceElement node, TContext ctx)
    {
      BeforeChildrenBasePipelineElement(node, ctx);
    }
    [DelegateRequest(0, 18, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenInstanceElement(InfPcInstanceElement node, TContext ctx)
    {
      // As with the other InstanceElement stages, the node and context go straight through with no
      // extra work before or after the call.
      AfterChildrenBasePipelineElement(node, ctx);
    }
    [DelegateRequest(0, 18, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeInstanceElement(InfPcInstanceElement node, TContext ctx)
    {
      EnterNodeBasePipelineElement(node, ctx);
    }
    [DelegateRequest(0, 18, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeInstanceElement(InfPcInstanceElement node, TContext ctx)
    {
      ExitNodeBasePipelineElement(node, ctx);
    }
    #endregion

    #region KeyRange
    /// <summary>
    /// Example: a derived provider that overrides VisitKeyRange and first calls
    /// base.VisitKeyRange(node, ctx) still runs VisitCompound and then adds its own work. Without
    /// that base call, key ranges skip the Compound visit entirely.
    /// </summary>
    [DelegateRequest(0, 19, VisitorRequest.Visit)]
    protected virtual void VisitKeyRange(InfPcKeyRange node, TContext ctx)
    {
      VisitCompound(node, ctx);
    }
    [DelegateRequest(0, 19, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenKeyRange(InfPcKeyRange node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }
    /// <summary>
    /// The AfterChildren handler for key ranges adds nothing before or after the general call, so
    /// its behaviour is exactly AfterChildrenCompound's.
    /// </summary>
    [DelegateRequest(0, 19, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenKeyRange(InfPcKeyRange node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 19, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeKeyRange(InfPcKeyRange node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(0, 19, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeKeyRange(InfPcKeyRange node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }
    #endregion

    #region Literal
    /// <summary>
    /// Literals are handled as compound nodes here. Overriding VisitCompound therefore changes
    /// literal handling too, unless VisitLiteral is itself overridden without calling base.
    /// </summary>
    [DelegateRequest(0, 20, VisitorRequest.Visit)]
    protected virtual void VisitLiteral(InfPcLiteral node, TContext ctx)
    {
      VisitCompound(node, ctx);
    }
    [DelegateRequest(0, 20, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLiteral(InfPcLiteral node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 20, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLiteral(InfPcLiteral node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }
    /// <summary>
    /// Each type-specific entry handler forwards to EnterNodeCompound, so one override of
    /// EnterNodeCompound changes entry for the nineteen compound-routed types in this class at
    /// once.
    /// </summary>
    [DelegateRequest(0, 20, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLiteral(InfPcLiteral node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(0, 20, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLiteral(InfPcLiteral node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }
    #endregion

    #region MacroArgument
    /// <summary>
    /// The MacroArgument handlers share the pair (0, 21). Within a node type the pair stays fixed
    /// and only the request kind changes, as it does for every region here.
    /// </summary>
    [DelegateRequest(0, 21, VisitorRequest.Visit)]
    protected virtual void VisitMacroArgument(InfPcMacroArgument node, TContext ctx)
    {
      VisitCompound(node, ctx);
    }
    [DelegateRequest(0, 21, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMacroArgument(InfPcMacroArgument node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 21, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMacroArgument(InfPcMacroArgument node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }
    /// <summary>
    /// The node is passed on with its declared type widened to whatever EnterNodeCompound takes. An
    /// override needing MacroArgument-specific members should read them here, before forwarding.
    /// </summary>
    [DelegateRequest(0, 21, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMacroArgument(InfPcMacroArgument node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(0, 21, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMacroArgument(InfPcMacroArgument node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }
    #endregion

    #region MapDependency
    /// <summary>
    /// MapDependency follows the Compound routing for all five stages, so a derived provider can
    /// hook one stage for dependencies alone without affecting mappings or mapplets.
    /// </summary>
    [DelegateRequest(0, 22, VisitorRequest.Visit)]
    protected virtual void VisitMapDependency(InfPcMapDependency node, TContext ctx)
    {
      VisitCompound(node, ctx);
    }
    [DelegateRequest(0, 22, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMapDependency(InfPcMapDependency node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 22, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMapDependency(InfPcMapDependency node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 22, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMapDependency(InfPcMapDependency node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(0, 22, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMapDependency(InfPcMapDependency node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }
    #endregion

    #region Mapping
    /// <summary>
    /// Mapping nodes use the pair (0, 23) and forward each stage to the Compound handler of the
    /// same name.
    /// </summary>
    [DelegateRequest(0, 23, VisitorRequest.Visit)]
    protected virtual void VisitMapping(InfPcMapping node, TContext ctx)
    {
      VisitCompound(node, ctx);
    }
    [DelegateRequest(0, 23, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMapping(InfPcMapping node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 23, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMapping(InfPcMapping node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }
    /// <summary>
    /// An override here that does its own work and then calls base keeps the general entry step,
    /// but runs it after the added code. Calling base first reverses that order.
    /// </summary>
    [DelegateRequest(0, 23, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMapping(InfPcMapping node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(0, 23, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMapping(InfPcMapping node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }
    #endregion

    #region MappingVariable
    /// <summary>
    /// MappingVariable handlers carry no logic of their own. Any variable-specific treatment
    /// belongs in an override of these methods rather than in the shared Compound handlers, which
    /// all compound types reach.
    /// </summary>
    [DelegateRequest(0, 24, VisitorRequest.Visit)]
    protected virtual void VisitMappingVariable(InfPcMappingVariable node, TContext ctx)
    {
      VisitCompound(node, ctx);
    }
    [DelegateRequest(0, 24, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMappingVariable(InfPcMappingVariable node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 24, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMappingVariable(InfPcMappingVariable node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 24, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMappingVariable(InfPcMappingVariable node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(0, 24, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMappingVariable(InfPcMappingVariable node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }
    #endregion

    #region Mapplet
    /// <summary>
    /// Mapplets use the pair (0, 25) and take the same Compound path as mappings, so general code
    /// cannot tell the two apart from these calls alone and must inspect the node.
    /// </summary>
    [DelegateRequest(0, 25, VisitorRequest.Visit)]
    protected virtual void VisitMapplet(InfPcMapplet node, TContext ctx)
    {
      VisitCompound(node, ctx);
    }
    [DelegateRequest(0, 25, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMapplet(InfPcMapplet node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 25, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMapplet(InfPcMapplet node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 25, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMapplet(InfPcMapplet node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(0, 25, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMapplet(InfPcMapplet node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }
    #endregion

    #region MetadataExtension
    /// <summary>
    /// MetadataExtension handlers forward each stage to the matching Compound handler. Skipping the
    /// base call in an override drops the general behaviour for this type only.
    /// </summary>
    [DelegateRequest(0, 26, VisitorRequest.Visit)]
    protected virtual void VisitMetadataExtension(InfPcMetadataExtension node, TContext ctx)
    {
      VisitCompound(node, ctx);
    }
    [DelegateRequest(0, 26, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMetadataExtension(InfPcMetadataExtension node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 26, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMetadataExtension(InfPcMetadataExtension node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 26, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMetadataExtension(InfPcMetadataExtension node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(0, 26, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMetadataExtension(InfPcMetadataExtension node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }
    #endregion

    #region NamedElement
    /// <summary>
    /// NamedElement gets its own five handlers even though each only forwards, so named elements
    /// can be intercepted separately from the other compound types.
    /// </summary>
    [DelegateRequest(0, 27, VisitorRequest.Visit)]
    protected virtual void VisitNamedElement(InfPcNamedElement node, TContext ctx)
    {
      VisitCompound(node, ctx);
    }
    [DelegateRequest(0, 27, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNamedElement(InfPcNamedElement node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 27, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNamedElement(InfPcNamedElement node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 27, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNamedElement(InfPcNamedElement node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(0, 27, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNamedElement(InfPcNamedElement node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }
    #endregion

    #region NameValuePair
    /// <summary>
    /// NameValuePair uses the pair (0, 28) and routes every stage to Compound.
    /// </summary>
    [DelegateRequest(0, 28, VisitorRequest.Visit)]
    protected virtual void VisitNameValuePair(InfPcNameValuePair node, TContext ctx)
    {
      VisitCompound(node, ctx);
    }
    [DelegateRequest(0, 28, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNameValuePair(InfPcNameValuePair node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 28, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNameValuePair(InfPcNameValuePair node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 28, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNameValuePair(InfPcNameValuePair node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(0, 28, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNameValuePair(InfPcNameValuePair node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }
    #endregion

    #region Partition
    /// <summary>
    /// Partition handlers keep the Compound mapping for all five request kinds and add nothing to
    /// them.
    /// </summary>
    [DelegateRequest(0, 29, VisitorRequest.Visit)]
    protected virtual void VisitPartition(InfPcPartition node, TContext ctx)
    {
      VisitCompound(node, ctx);
    }
    [DelegateRequest(0, 29, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPartition(InfPcPartition node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 29, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPartition(InfPcPartition node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 29, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePartition(InfPcPartition node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(0, 29, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePartition(InfPcPartition node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }
    #endregion

    #region Powrmart
    /// <summary>
    /// Powrmart uses the pair (0, 30). Its handlers pass the same ctx instance that every other
    /// handler in the traversal receives, so state written by a derived override here is available
    /// to handlers of its descendants.
    /// </summary>
    [DelegateRequest(0, 30, VisitorRequest.Visit)]
    protected virtual void VisitPowrmart(InfPcPowrmart node, TContext ctx)
    {
      VisitCompound(node, ctx);
    }
    [DelegateRequest(0, 30, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPowrmart(InfPcPowrmart node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 30, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPowrmart(InfPcPowrmart node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 30, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePowrmart(InfPcPowrmart node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(0, 30, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePowrmart(InfPcPowrmart node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }
    #endregion

    #region Recurring
    /// <summary>
    /// Recurring and Repeat, which follow, both route to the Compound handlers with consecutive
    /// pairs (0, 31) and (0, 32).
    /// </summary>
    [DelegateRequest(0, 31, VisitorRequest.Visit)]
    protected virtual void VisitRecurring(InfPcRecurring node, TContext ctx)
    {
      VisitCompound(node, ctx);
    }
    [DelegateRequest(0, 31, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRecurring(InfPcRecurring node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 31, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRecurring(InfPcRecurring node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 31, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRecurring(InfPcRecurring node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(0, 31, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRecurring(InfPcRecurring node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }
    #endregion

    #region Repeat
    /// <summary>
    /// The Visit stage for Repeat is a plain pass-through. Overriding it is the narrowest way to
    /// change how repeat nodes are visited.
    /// </summary>
    [DelegateRequest(0, 32, VisitorRequest.Visit)]
    protected virtual void VisitRepeat(InfPcRepeat node, TContext ctx)
    {
      VisitCompound(node, ctx);
    }
    [DelegateRequest(0, 32, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRepeat(InfPcRepeat node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 32, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRepeat(InfPcRepeat node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 32, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRepeat(InfPcRepeat node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(0, 32, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRepeat(InfPcRepeat node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }
    #endregion

    #region Repository
    /// <summary>
    /// Repository handlers use the pair (0, 33) and, like the other compound types, leave all
    /// decisions to the general handlers.
    /// </summary>
    [DelegateRequest(0, 33, VisitorRequest.Visit)]
    protected virtual void VisitRepository(InfPcRepository node, TContext ctx)
    {
      VisitCompound(node, ctx);
    }
    [DelegateRequest(0, 33, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRepository(InfPcRepository node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 33, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRepository(InfPcRepository node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 33, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRepository(InfPcRepository node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(0, 33, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRepository(InfPcRepository node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }
    #endregion

    #region ResourceReference
    /// <summary>
    /// ResourceReference forwards every stage unchanged. Because the handlers return nothing, any
    /// resolution of the reference done by a derived override must be stored in ctx.
    /// </summary>
    [DelegateRequest(0, 34, VisitorRequest.Visit)]
    protected virtual void VisitResourceReference(InfPcResourceReference node, TContext ctx)
    {
      VisitCompound(node, ctx);
    }
    [DelegateRequest(0, 34, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenResourceReference(InfPcResourceReference node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 34, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenResourceReference(InfPcResourceReference node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 34, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeResourceReference(InfPcResourceReference node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(0, 34, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeResourceReference(InfPcResourceReference node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }
    #endregion

    #region ScheduleInfo
    /// <summary>
    /// ScheduleInfo, with the pair (0, 35), is the last type in this class and ends the sequence of
    /// pairs that rises by one per node type from 16.
    /// </summary>
    [DelegateRequest(0, 35, VisitorRequest.Visit)]
    protected virtual void VisitScheduleInfo(InfPcScheduleInfo node, TContext ctx)
    {
      VisitCompound(node, ctx);
    }
    [DelegateRequest(0, 35, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenScheduleInfo(InfPcScheduleInfo node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 35, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenScheduleInfo(InfPcScheduleInfo node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(0, 35, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeScheduleInfo(InfPcScheduleInfo node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }
    /// <summary>
    /// As in every region, the exit handler forwards the same node and context as the entry
    /// handler, so state kept per node in ctx can be matched between the two.
    /// </summary>
    [DelegateRequest(0, 35, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeScheduleInfo(InfPcScheduleInfo node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }
    #endregion
}
