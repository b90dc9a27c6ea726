/*
 * Gives a generic visitor over InfPc syntax trees one overridable hook per node kind and visitor
 * phase. Each hook carries a DelegateRequest attribute that pairs a numeric node kind with a
 * VisitorRequest value (Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode). By default
 * every hook passes its node and context unchanged to the base class's handler for the same phase:
 * Ident, Keyword and LiteralValue go to the Atom handlers, and Attribute through HashKey go to the
 * Compound handlers. A subclass therefore overrides only the hooks it needs, and every other node
 * keeps the generic handling. TContext is handed through untouched, so any state a pass carries
 * lives in that object and belongs to the caller.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;


namespace Snowflake.SnowConvert.InfPc.AST
{
[DelegateProviderRootAttribute(0, 89)]
public abstract partial class InfPcDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
	/// <summary>
	/// Hands the shared InfPcLanguageServices.Instance to the base class, so a subclass that needs
	/// no other language setup can chain to this constructor without arguments.
	/// </summary>
	protected InfPcDelegateProvider() : base(InfPcLanguageServices.Instance)
	{
	}
	/// <summary>
	/// Lets a subclass give the base class its own LanguageServices in place of the InfPc
	/// singleton; both constructors are protected, so only subclasses can call them.
	/// </summary>
	protected InfPcDelegateProvider(LanguageServices language) : base(language)
	{
	}

	/*** Ident Delegate Methods**/

	[DelegateRequest(0, 86, VisitorRequest.Visit)]
    protected virtual void VisitIdent(InfPcIdent node, TContext ctx)
    	{ VisitAtom(node, ctx); }
    /// <summary>
    /// All five Ident hooks share node-kind number 86, and only the VisitorRequest value tells them
    /// apart, so a copied attribute must have its phase changed along with the method name.
    /// </summary>
    [DelegateRequest(0, 86, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIdent(InfPcIdent node, TContext ctx)
    	{ BeforeChildrenAtom(node, ctx); }
    /// <summary>
    /// An override that does not call AfterChildrenAtom drops the generic atom handling for Ident
    /// nodes only; Keyword and LiteralValue still reach it through their own defaults.
    /// </summary>
    [DelegateRequest(0, 86, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIdent(InfPcIdent node, TContext ctx)
    	{ AfterChildrenAtom(node, ctx); }
    /// <summary>
    /// The EnterNode phase for Ident nodes, which by default goes to EnterNodeAtom with the same
    /// node and context.
    /// </summary>
    [DelegateRequest(0, 86, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIdent(InfPcIdent node, TContext ctx)
    	{ EnterNodeAtom(node, ctx); }
    /// <summary>
    /// The counterpart of EnterNodeIdent; the two are separate virtuals, so overriding one leaves
    /// the other on the atom default.
    /// </summary>
    [DelegateRequest(0, 86, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIdent(InfPcIdent node, TContext ctx)
    	{ ExitNodeAtom(node, ctx); }

    /*** Keyword Delegate Methods**/

    [DelegateRequest(0, 87, VisitorRequest.Visit)]
    protected virtual void VisitKeyword(InfPcKeyword node, TContext ctx)
    	{ VisitAtom(node, ctx); }
    /// <summary>
    /// Keyword nodes use node-kind number 87 for all five hooks and, like Ident, fall back to the
    /// Atom handlers rather than the Compound ones.
    /// </summary>
    [DelegateRequest(0, 87, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenKeyword(InfPcKeyword node, TContext ctx)
    	{ BeforeChildrenAtom(node, ctx); }
    /// <summary>
    /// The default defers to AfterChildrenAtom, so Keyword and Ident get the same after-children
    /// handling until one of them is overridden.
    /// </summary>
    [DelegateRequest(0, 87, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenKeyword(InfPcKeyword node, TContext ctx)
    	{ AfterChildrenAtom(node, ctx); }
    /// <summary>
    /// Overriding this hook changes entry handling for InfPcKeyword nodes alone, because the
    /// attribute binds it to node kind 87.
    /// </summary>
    [DelegateRequest(0, 87, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeKeyword(InfPcKeyword node, TContext ctx)
    	{ EnterNodeAtom(node, ctx); }
    /// <summary>
    /// The exit hook for keywords; it takes the same context object that the matching entry hook
    /// received, which lets state pass from one to the other.
    /// </summary>
    [DelegateRequest(0, 87, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeKeyword(InfPcKeyword node, TContext ctx)
    	{ ExitNodeAtom(node, ctx); }

    /*** LiteralValue Delegate Methods**/

    [DelegateRequest(0, 88, VisitorRequest.Visit)]
    protected virtual void VisitLiteralValue(InfPcLiteralValue node, TContext ctx)
    	{ VisitAtom(node, ctx); }
    /// <summary>
    /// LiteralValue is the third atom kind, number 88; its hooks mirror the Ident and Keyword ones
    /// and forward to the same Atom handlers.
    /// </summary>
    [DelegateRequest(0, 88, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLiteralValue(InfPcLiteralValue node, TContext ctx)
    	{ BeforeChildrenAtom(node, ctx); }
    /// <summary>
    /// By default it runs AfterChildrenAtom, so a subclass that overrides AfterChildrenAtom changes
    /// literals, identifiers and keywords all at once.
    /// </summary>
    [DelegateRequest(0, 88, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLiteralValue(InfPcLiteralValue node, TContext ctx)
    	{ AfterChildrenAtom(node, ctx); }
    /// <summary>
    /// The entry hook for literal values; the node is typed as InfPcLiteralValue here but widened
    /// to the atom parameter of the fallback.
    /// </summary>
    [DelegateRequest(0, 88, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLiteralValue(InfPcLiteralValue node, TContext ctx)
    	{ EnterNodeAtom(node, ctx); }
    /// <summary>
    /// The last atom hook; every Atom-routed method from here on is gone, and the remaining kinds
    /// use the Compound fallbacks.
    /// </summary>
    [DelegateRequest(0, 88, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLiteralValue(InfPcLiteralValue node, TContext ctx)
    	{ ExitNodeAtom(node, ctx); }

    /*** Attribute Delegate Methods**/

    [DelegateRequest(0, 0, VisitorRequest.Visit)]
    protected virtual void VisitAttribute(InfPcAttribute node, TContext ctx)
    	{ VisitCompound(node, ctx); }
    /// <summary>
    /// Attribute starts the compound kinds at node-kind number 0; from here on each default
    /// forwards to the Compound handler for the same phase.
    /// </summary>
    [DelegateRequest(0, 0, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAttribute(InfPcAttribute node, TContext ctx)
    	{ BeforeChildrenCompound(node, ctx); }
    /// <summary>
    /// An override that still wants the shared compound behaviour has to call AfterChildrenCompound
    /// itself, because this default is the only place that call is made.
    /// </summary>
    [DelegateRequest(0, 0, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAttribute(InfPcAttribute node, TContext ctx)
    	{ AfterChildrenCompound(node, ctx); }
    /// <summary>
    /// The entry hook for InfPcAttribute nodes, bound by node kind 0 and the EnterNode request.
    /// </summary>
    [DelegateRequest(0, 0, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAttribute(InfPcAttribute node, TContext ctx)
    	{ EnterNodeCompound(node, ctx); }
    /// <summary>
    /// The exit hook for attributes; it defaults to ExitNodeCompound with the node and context
    /// unchanged.
    /// </summary>
    [DelegateRequest(0, 0, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAttribute(InfPcAttribute node, TContext ctx)
    	{ ExitNodeCompound(node, ctx); }

    /*** Config Delegate Methods**/

    [DelegateRequest(0, 1, VisitorRequest.Visit)]
    protected virtual void VisitConfig(InfPcConfig node, TContext ctx)
    	{ VisitCompound(node, ctx); }
    /// <summary>
    /// Config nodes use kind number 1; the five hooks differ only in phase and in which Compound
    /// method they forward to.
    /// </summary>
    [DelegateRequest(0, 1, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenConfig(InfPcConfig node, TContext ctx)
    	{ BeforeChildrenCompound(node, ctx); }
    /// <summary>
    /// By default it runs AfterChildrenCompound, so a Config node gets the same after-children
    /// handling as every other compound kind.
    /// </summary>
    [DelegateRequest(0, 1, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenConfig(InfPcConfig node, TContext ctx)
    	{ AfterChildrenCompound(node, ctx); }
    /// <summary>
    /// The entry hook for InfPcConfig; overriding it leaves the other four Config phases on their
    /// defaults.
    /// </summary>
    [DelegateRequest(0, 1, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeConfig(InfPcConfig node, TContext ctx)
    	{ EnterNodeCompound(node, ctx); }
    /// <summary>
    /// The exit hook for Config nodes, paired with EnterNodeConfig through the shared node kind 1.
    /// </summary>
    [DelegateRequest(0, 1, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeConfig(InfPcConfig node, TContext ctx)
    	{ ExitNodeCompound(node, ctx); }

    /*** ConfigReference Delegate Methods**/

    [DelegateRequest(0, 2, VisitorRequest.Visit)]
    protected virtual void VisitConfigReference(InfPcConfigReference node, TContext ctx)
    	{ VisitCompound(node, ctx); }
    /// <summary>
    /// ConfigReference is kind 2, a separate number from Config, so overriding Config hooks does
    /// not reach reference nodes.
    /// </summary>
    [DelegateRequest(0, 2, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenConfigReference(InfPcConfigReference node, TContext ctx)
    	{ BeforeChildrenCompound(node, ctx); }
    /// <summary>
    /// The default goes to AfterChildrenCompound for InfPcConfigReference nodes.
    /// </summary>
    [DelegateRequest(0, 2, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenConfigReference(InfPcConfigReference node, TContext ctx)
    	{ AfterChildrenCompound(node, ctx); }
    /// <summary>
    /// The entry hook for config references, which by default goes to EnterNodeCompound.
    /// </summary>
    [DelegateRequest(0, 2, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeConfigReference(InfPcConfigReference node, TContext ctx)
    	{ EnterNodeCompound(node, ctx); }
    /// <summary>
    /// The exit hook for config references, under node kind 2 and the ExitNode request.
    /// </summary>
    [DelegateRequest(0, 2, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeConfigReference(InfPcConfigReference node, TContext ctx)
    	{ ExitNodeCompound(node, ctx); }

    /*** ConnectionReference Delegate Methods**/

    [DelegateRequest(0, 3, VisitorRequest.Visit)]
    protected virtual void VisitConnectionReference(InfPcConnectionReference node, TContext ctx)
    	{ VisitCompound(node, ctx); }
    /// <summary>
    /// ConnectionReference nodes use kind 3; like the other references, they get the compound
    /// defaults.
    /// </summary>
    [DelegateRequest(0, 3, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenConnectionReference(InfPcConnectionReference node, TContext ctx)
    	{ BeforeChildrenCompound(node, ctx); }
    [DelegateRequest(0, 3, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenConnectionReference(InfPcConnectionReference node, TContext ctx)
    	{ AfterChildrenCompound(node, ctx); }
    /// <summary>
    /// The entry hook for connection references; an override receives the node already typed as
    /// InfPcConnectionReference, so it needs no cast.
    /// </summary>
    [DelegateRequest(0, 3, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeConnectionReference(InfPcConnectionReference node, TContext ctx)
    	{ EnterNodeCompound(node, ctx); }
    /// <summary>
    /// The exit hook for connection references; it defaults to ExitNodeCompound.
    /// </summary>
    [DelegateRequest(0, 3, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeConnectionReference(InfPcConnectionReference node, TContext ctx)
    	{ ExitNodeCompound(node, ctx); }

    /*** Connector Delegate Methods**/

    [DelegateRequest(0, 4, VisitorRequest.Visit)]
    protected virtual void VisitConnector(InfPcConnector node, TContext ctx)
    	{ VisitCompound(node, ctx); }
    /// <summary>
    /// Connector nodes are kind 4 and forward each phase to the matching Compound handler.
    /// </summary>
    [DelegateRequest(0, 4, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenConnector(InfPcConnector node, TContext ctx)
    	{ BeforeChildrenCompound(node, ctx); }
    [DelegateRequest(0, 4, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenConnector(InfPcConnector node, TContext ctx)
    	{ AfterChildrenCompound(node, ctx); }
    /// <summary>
    /// The entry hook for InfPcConnector, bound to node kind 4 with the EnterNode request.
    /// </summary>
    [DelegateRequest(0, 4, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeConnector(InfPcConnector node, TContext ctx)
    	{ EnterNodeCompound(node, ctx); }
    /// <summary>
    /// The exit hook for connectors, which keeps the generic compound handling unless overridden.
    /// </summary>
    [DelegateRequest(0, 4, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeConnector(InfPcConnector node, TContext ctx)
    	{ ExitNodeCompound(node, ctx); }

    /*** ConWfRunInfo Delegate Methods**/

    [DelegateRequest(0, 5, VisitorRequest.Visit)]
    protected virtual void VisitConWfRunInfo(InfPcConWfRunInfo node, TContext ctx)
    	{ VisitCompound(node, ctx); }
    /// <summary>
    /// ConWfRunInfo is kind 5; its name is used here as it stands in the node type
    /// InfPcConWfRunInfo.
    /// </summary>
    [DelegateRequest(0, 5, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenConWfRunInfo(InfPcConWfRunInfo node, TContext ctx)
    	{ BeforeChildrenCompound(node, ctx); }
    [DelegateRequest(0, 5, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenConWfRunInfo(InfPcConWfRunInfo node, TContext ctx)
    	{ AfterChildrenCompound(node, ctx); }
    /// <summary>
    /// The entry hook for ConWfRunInfo nodes, which defaults to EnterNodeCompound.
    /// </summary>
    [DelegateRequest(0, 5, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeConWfRunInfo(InfPcConWfRunInfo node, TContext ctx)
    	{ EnterNodeCompound(node, ctx); }
    /// <summary>
    /// The exit hook for ConWfRunInfo nodes, which defaults to ExitNodeCompound.
    /// </summary>
    [DelegateRequest(0, 5, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeConWfRunInfo(InfPcConWfRunInfo node, TContext ctx)
    	{ ExitNodeCompound(node, ctx); }

    /*** Custom Delegate Methods**/

    [DelegateRequest(0, 6, VisitorRequest.Visit)]
    protected virtual void VisitCustom(InfPcCustom node, TContext ctx)
    	{ VisitCompound(node, ctx); }
    /// <summary>
    /// Custom nodes use kind 6, and their before-children default is BeforeChildrenCompound.
    /// </summary>
    [DelegateRequest(0, 6, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCustom(InfPcCustom node, TContext ctx)
    	{ BeforeChildrenCompound(node, ctx); }
    [DelegateRequest(0, 6, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCustom(InfPcCustom node, TContext ctx)
    	{ AfterChildrenCompound(node, ctx); }
    /// <summary>
    /// The entry hook for InfPcCustom; overriding it affects only node kind 6.
    /// </summary>
    [DelegateRequest(0, 6, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCustom(InfPcCustom node, TContext ctx)
    	{ EnterNodeCompound(node, ctx); }
    /// <summary>
    /// The exit hook for Custom nodes, which forwards to ExitNodeCompound.
    /// </summary>
    [DelegateRequest(0, 6, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCustom(InfPcCustom node, TContext ctx)
    	{ ExitNodeCompound(node, ctx); }

    /*** DailyFrequency Delegate Methods**/

    [DelegateRequest(0, 7, VisitorRequest.Visit)]
    protected virtual void VisitDailyFrequency(InfPcDailyFrequency node, TContext ctx)
    	{ VisitCompound(node, ctx); }
    /// <summary>
    /// DailyFrequency is kind 7; all five of its hooks take InfPcDailyFrequency and forward to the
    /// Compound handlers.
    /// </summary>
    [DelegateRequest(0, 7, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDailyFrequency(InfPcDailyFrequency node, TContext ctx)
    	{ BeforeChildrenCompound(node, ctx); }
    [DelegateRequest(0, 7, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDailyFrequency(InfPcDailyFrequency node, TContext ctx)
    	{ AfterChildrenCompound(node, ctx); }
    /// <summary>
    /// The entry hook for daily-frequency nodes, which defaults to EnterNodeCompound.
    /// </summary>
    [DelegateRequest(0, 7, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDailyFrequency(InfPcDailyFrequency node, TContext ctx)
    	{ EnterNodeCompound(node, ctx); }
    /// <summary>
    /// The exit hook for daily-frequency nodes, under kind 7 and the ExitNode request.
    /// </summary>
    [DelegateRequest(0, 7, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDailyFrequency(InfPcDailyFrequency node, TContext ctx)
    	{ ExitNodeCompound(node, ctx); }

    /*** EndOptions Delegate Methods**/

    [DelegateRequest(0, 8, VisitorRequest.Visit)]
    protected virtual void VisitEndOptions(InfPcEndOptions node, TContext ctx)
    	{ VisitCompound(node, ctx); }
    /// <summary>
    /// EndOptions nodes use kind 8; the before-children default is the compound handler.
    /// </summary>
    [DelegateRequest(0, 8, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenEndOptions(InfPcEndOptions node, TContext ctx)
    	{ BeforeChildrenCompound(node, ctx); }
    [DelegateRequest(0, 8, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenEndOptions(InfPcEndOptions node, TContext ctx)
    	{ AfterChildrenCompound(node, ctx); }
    /// <summary>
    /// The entry hook for InfPcEndOptions nodes.
    /// </summary>
    [DelegateRequest(0, 8, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeEndOptions(InfPcEndOptions node, TContext ctx)
    	{ EnterNodeCompound(node, ctx); }
    /// <summary>
    /// The exit hook for EndOptions, which keeps the compound default unless a subclass replaces
    /// it.
    /// </summary>
    [DelegateRequest(0, 8, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeEndOptions(InfPcEndOptions node, TContext ctx)
    	{ ExitNodeCompound(node, ctx); }

    /*** ErpSrcInfo Delegate Methods**/

    [DelegateRequest(0, 9, VisitorRequest.Visit)]
    protected virtual void VisitErpSrcInfo(InfPcErpSrcInfo node, TContext ctx)
    	{ VisitCompound(node, ctx); }
    /// <summary>
    /// ErpSrcInfo is kind 9 and follows the same compound forwarding as its neighbours.
    /// </summary>
    [DelegateRequest(0, 9, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenErpSrcInfo(InfPcErpSrcInfo node, TContext ctx)
    	{ BeforeChildrenCompound(node, ctx); }
    [DelegateRequest(0, 9, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenErpSrcInfo(InfPcErpSrcInfo node, TContext ctx)
    	{ AfterChildrenCompound(node, ctx); }
    /// <summary>
    /// The entry hook for InfPcErpSrcInfo, bound to node kind 9.
    /// </summary>
    [DelegateRequest(0, 9, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeErpSrcInfo(InfPcErpSrcInfo node, TContext ctx)
    	{ EnterNodeCompound(node, ctx); }
    /// <summary>
    /// The exit hook for ErpSrcInfo nodes, which defaults to ExitNodeCompound.
    /// </summary>
    [DelegateRequest(0, 9, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeErpSrcInfo(InfPcErpSrcInfo node, TContext ctx)
    	{ ExitNodeCompound(node, ctx); }

    /*** ExprMacro Delegate Methods**/

    [DelegateRequest(0, 10, VisitorRequest.Visit)]
    protected virtual void VisitExprMacro(InfPcExprMacro node, TContext ctx)
    	{ VisitCompound(node, ctx); }
    /// <summary>
    /// ExprMacro nodes use kind 10; before children are handled, they defer to
    /// BeforeChildrenCompound.
    /// </summary>
    [DelegateRequest(0, 10, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExprMacro(InfPcExprMacro node, TContext ctx)
    	{ BeforeChildrenCompound(node, ctx); }
    [DelegateRequest(0, 10, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExprMacro(InfPcExprMacro node, TContext ctx)
    	{ AfterChildrenCompound(node, ctx); }
    /// <summary>
    /// The entry hook for expression macros; it leaves the node and context unchanged unless
    /// overridden.
    /// </summary>
    [DelegateRequest(0, 10, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExprMacro(InfPcExprMacro node, TContext ctx)
    	{ EnterNodeCompound(node, ctx); }
    /// <summary>
    /// The exit hook for InfPcExprMacro, which forwards to ExitNodeCompound.
    /// </summary>
    [DelegateRequest(0, 10, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExprMacro(InfPcExprMacro node, TContext ctx)
    	{ ExitNodeCompound(node, ctx); }

    /*** FieldDependency Delegate Methods**/

    [DelegateRequest(0, 11, VisitorRequest.Visit)]
    protected virtual void VisitFieldDependency(InfPcFieldDependency node, TContext ctx)
    	{ VisitCompound(node, ctx); }
    /// <summary>
    /// FieldDependency is kind 11, and its hooks forward to the Compound handlers phase by phase.
    /// </summary>
    [DelegateRequest(0, 11, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFieldDependency(InfPcFieldDependency node, TContext ctx)
    	{ BeforeChildrenCompound(node, ctx); }
    [DelegateRequest(0, 11, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFieldDependency(InfPcFieldDependency node, TContext ctx)
    	{ AfterChildrenCompound(node, ctx); }
    /// <summary>
    /// The entry hook for field-dependency nodes, bound to kind 11 and EnterNode.
    /// </summary>
    [DelegateRequest(0, 11, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFieldDependency(InfPcFieldDependency node, TContext ctx)
    	{ EnterNodeCompound(node, ctx); }
    /// <summary>
    /// The exit hook for FieldDependency, which defaults to the compound exit handler.
    /// </summary>
    [DelegateRequest(0, 11, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFieldDependency(InfPcFieldDependency node, TContext ctx)
    	{ ExitNodeCompound(node, ctx); }

    /*** Filter Delegate Methods**/

    [DelegateRequest(0, 12, VisitorRequest.Visit)]
    protected virtual void VisitFilter(InfPcFilter node, TContext ctx)
    	{ VisitCompound(node, ctx); }
    /// <summary>
    /// Filter nodes use kind 12; this is the before-children phase.
    /// </summary>
    [DelegateRequest(0, 12, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFilter(InfPcFilter node, TContext ctx)
    	{ BeforeChildrenCompound(node, ctx); }
    [DelegateRequest(0, 12, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFilter(InfPcFilter node, TContext ctx)
    	{ AfterChildrenCompound(node, ctx); }
    /// <summary>
    /// The entry hook for InfPcFilter; an override here leaves Filter's other phases on the
    /// compound defaults.
    /// </summary>
    [DelegateRequest(0, 12, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFilter(InfPcFilter node, TContext ctx)
    	{ EnterNodeCompound(node, ctx); }
    /// <summary>
    /// The exit hook for Filter nodes, which defaults to ExitNodeCompound.
    /// </summary>
    [DelegateRequest(0, 12, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFilter(InfPcFilter node, TContext ctx)
    	{ ExitNodeCompound(node, ctx); }

    /*** FlatFile Delegate Methods**/

    [DelegateRequest(0, 13, VisitorRequest.Visit)]
    protected virtual void VisitFlatFile(InfPcFlatFile node, TContext ctx)
    	{ VisitCompound(node, ctx); }
    /// <summary>
    /// FlatFile nodes are kind 13 and forward to the Compound handlers.
    /// </summary>
    [DelegateRequest(0, 13, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFlatFile(InfPcFlatFile node, TContext ctx)
    	{ BeforeChildrenCompound(node, ctx); }
    [DelegateRequest(0, 13, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFlatFile(InfPcFlatFile node, TContext ctx)
    	{ AfterChildrenCompound(node, ctx); }
    /// <summary>
    /// The entry hook for InfPcFlatFile, bound to node kind 13.
    /// </summary>
    [DelegateRequest(0, 13, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFlatFile(InfPcFlatFile node, TContext ctx)
    	{ EnterNodeCompound(node, ctx); }
    /// <summary>
    /// The exit hook for flat-file nodes, which defaults to the compound exit handler.
    /// </summary>
    [DelegateRequest(0, 13, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFlatFile(InfPcFlatFile node, TContext ctx)
    	{ ExitNodeCompound(node, ctx); }

    /*** Folder Delegate Methods**/

    [DelegateRequest(0, 14, VisitorRequest.Visit)]
    protected virtual void VisitFolder(InfPcFolder node, TContext ctx)
    	{ VisitCompound(node, ctx); }
    /// <summary>
    /// Folder nodes use kind 14; before children are handled, they defer to BeforeChildrenCompound.
    /// </summary>
    [DelegateRequest(0, 14, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFolder(InfPcFolder node, TContext ctx)
    	{ BeforeChildrenCompound(node, ctx); }
    [DelegateRequest(0, 14, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFolder(InfPcFolder node, TContext ctx)
    	{ AfterChildrenCompound(node, ctx); }
    /// <summary>
    /// The entry hook for InfPcFolder nodes, which defaults to EnterNodeCompound.
    /// </summary>
    [DelegateRequest(0, 14, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFolder(InfPcFolder node, TContext ctx)
    	{ EnterNodeCompound(node, ctx); }
    /// <summary>
    /// The exit hook for Folder nodes, under kind 14 and the ExitNode request.
    /// </summary>
    [DelegateRequest(0, 14, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFolder(InfPcFolder node, TContext ctx)
    	{ ExitNodeCompound(node, ctx); }

    /*** Group Delegate Methods**/

    [DelegateRequest(0, 15, VisitorRequest.Visit)]
    protected virtual void VisitGroup(InfPcGroup node, TContext ctx)
    	{ VisitCompound(node, ctx); }
    /// <summary>
    /// Group nodes are kind 15 and use the same compound forwarding pattern.
    /// </summary>
    [DelegateRequest(0, 15, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenGroup(InfPcGroup node, TContext ctx)
    	{ BeforeChildrenCompound(node, ctx); }
    [DelegateRequest(0, 15, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenGroup(InfPcGroup node, TContext ctx)
    	{ AfterChildrenCompound(node, ctx); }
    /// <summary>
    /// The entry hook for InfPcGroup, which forwards to EnterNodeCompound.
    /// </summary>
    [DelegateRequest(0, 15, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeGroup(InfPcGroup node, TContext ctx)
    	{ EnterNodeCompound(node, ctx); }
    /// <summary>
    /// The exit hook for Group nodes, which defaults to ExitNodeCompound.
    /// </summary>
    [DelegateRequest(0, 15, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeGroup(InfPcGroup node, TContext ctx)
    	{ ExitNodeCompound(node, ctx); }

    /*** HashKey Delegate Methods**/

    [DelegateRequest(0, 16, VisitorRequest.Visit)]
    protected virtual void VisitHashKey(InfPcHashKey node, TContext ctx)
    	{ VisitCompound(node, ctx); }
    /// <summary>
    /// The before-children hook for HashKey nodes, kind 16; by default it runs
    /// BeforeChildrenCompound with the node and context unchanged.
    /// </summary>
    [DelegateRequest(0, 16, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenHashKey(InfPcHashKey node, TContext ctx)
    	{ BeforeChildrenCompound(node, ctx); }
}
}
