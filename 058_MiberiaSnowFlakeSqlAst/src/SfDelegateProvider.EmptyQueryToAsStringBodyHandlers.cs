/*
 * Sends each visitor hook of the Sf node types to the handler for a more general SQL node kind, so
 * these nodes are handled as that kind unless a subclass overrides the node-specific handler. Each
 * handler carries a DelegateRequest attribute naming one VisitorRequest phase, and all handlers of
 * one node type share the same numeric arguments. Every handler passes the same node and ctx on
 * and does no work of its own. A target called through base. binds straight to the
 * SqlDelegateProvider implementation. A target called through this. uses normal member lookup, so
 * a subclass override of a virtual target also applies to these nodes.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast;

/// <summary>
/// Delegate provider which supports SnowFlake specific AST nodes.
/// </summary>
public abstract partial class SfDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// SfEmptyQuery is handled as a plain statement. The call uses base., so it reaches
    /// SqlDelegateProvider's AfterChildrenStat even if a subclass overrides that method. To change
    /// empty-query handling alone, override this method instead.
    /// </summary>
    [DelegateRequest(1, 231, VisitorRequest.AfterChildren)]


    protected virtual void AfterChildrenEmptyQuery(SfEmptyQuery node, TContext ctx)
    {
        base.AfterChildrenStat(node, ctx);
    }
    /// <summary>
    /// Same forwarding for the enter phase: the base Stat handler sees the SfEmptyQuery node
    /// exactly as it would see any other statement node.
    /// </summary>
    [DelegateRequest(1, 231, VisitorRequest.EnterNode)]


    protected virtual void EnterNodeEmptyQuery(SfEmptyQuery node, TContext ctx)
    {
        base.EnterNodeStat(node, ctx);
    }
    [DelegateRequest(1, 231, VisitorRequest.ExitNode)]


    protected virtual void ExitNodeEmptyQuery(SfEmptyQuery node, TContext ctx)
    {
        base.ExitNodeStat(node, ctx);
    }

    /// <summary>
    /// SfFetch forwards to the FetchLimit handlers through this., so any override of a virtual
    /// FetchLimit handler also affects FETCH nodes. SfLimit forwards to the same five targets
    /// below. Editing a FetchLimit handler therefore changes both node types at once.
    /// </summary>
    [DelegateRequest(1, 232, VisitorRequest.Visit)]
    protected virtual void VisitFetch(SfFetch node, TContext ctx)
        => this.VisitFetchLimit(node, ctx);
    [DelegateRequest(1, 232, VisitorRequest.BeforeChildren)]

    protected virtual void BeforeChildrenFetch(SfFetch node, TContext ctx)
        => this.BeforeChildrenFetchLimit(node, ctx);
    /// <summary>
    /// As with the other phases, ctx is passed through unchanged. Any state a FetchLimit handler
    /// keeps in it is therefore shared between SfFetch and SfLimit nodes.
    /// </summary>
    [DelegateRequest(1, 232, VisitorRequest.AfterChildren)]

    protected virtual void AfterChildrenFetch(SfFetch node, TContext ctx)
        => this.AfterChildrenFetchLimit(node, ctx);
    [DelegateRequest(1, 232, VisitorRequest.EnterNode)]

    protected virtual void EnterNodeFetch(SfFetch node, TContext ctx)
        => this.EnterNodeFetchLimit(node, ctx);
    [DelegateRequest(1, 232, VisitorRequest.ExitNode)]

    protected virtual void ExitNodeFetch(SfFetch node, TContext ctx)
        => this.ExitNodeFetchLimit(node, ctx);

    /// <summary>
    /// SfLimit uses the same FetchLimit targets as SfFetch. To treat LIMIT differently from FETCH,
    /// override these SfLimit methods, not the shared FetchLimit ones.
    /// </summary>
    [DelegateRequest(1, 233, VisitorRequest.Visit)]
    protected virtual void VisitLimit(SfLimit node, TContext ctx)
        => this.VisitFetchLimit(node, ctx);
    [DelegateRequest(1, 233, VisitorRequest.BeforeChildren)]

    protected virtual void BeforeChildrenLimit(SfLimit node, TContext ctx)
        => this.BeforeChildrenFetchLimit(node, ctx);
    [DelegateRequest(1, 233, VisitorRequest.AfterChildren)]

    protected virtual void AfterChildrenLimit(SfLimit node, TContext ctx)
        => this.AfterChildrenFetchLimit(node, ctx);
    [DelegateRequest(1, 233, VisitorRequest.EnterNode)]

    protected virtual void EnterNodeLimit(SfLimit node, TContext ctx)
        => this.EnterNodeFetchLimit(node, ctx);
    [DelegateRequest(1, 233, VisitorRequest.ExitNode)]

    protected virtual void ExitNodeLimit(SfLimit node, TContext ctx)
        => this.ExitNodeFetchLimit(node, ctx);

    /// <summary>
    /// SfNestedQuerySyntax is handled as a general query. Because base. is used, an override of
    /// VisitQuery or its phase variants further down the hierarchy is not consulted here.
    /// </summary>
    [DelegateRequest(1, 234, VisitorRequest.Visit)]
    protected virtual void VisitNestedQuerySyntax(SfNestedQuerySyntax node, TContext ctx)
        => base.VisitQuery(node, ctx);
    [DelegateRequest(1, 234, VisitorRequest.BeforeChildren)]

    protected virtual void BeforeChildrenNestedQuerySyntax(SfNestedQuerySyntax node, TContext ctx)
        => base.BeforeChildrenQuery(node, ctx);
    [DelegateRequest(1, 234, VisitorRequest.AfterChildren)]

    protected virtual void AfterChildrenNestedQuerySyntax(SfNestedQuerySyntax node, TContext ctx)
        => base.AfterChildrenQuery(node, ctx);
    [DelegateRequest(1, 234, VisitorRequest.EnterNode)]

    protected virtual void EnterNodeNestedQuerySyntax(SfNestedQuerySyntax node, TContext ctx)
        => base.EnterNodeQuery(node, ctx);
    [DelegateRequest(1, 234, VisitorRequest.ExitNode)]

    protected virtual void ExitNodeNestedQuerySyntax(SfNestedQuerySyntax node, TContext ctx)
        => base.ExitNodeQuery(node, ctx);

    /// <summary>
    /// SfOffset is handled through the Compound handlers, the same targets used by
    /// SfWithManagedAccess further down.
    /// </summary>
    [DelegateRequest(1, 235, VisitorRequest.Visit)]
    protected virtual void VisitOffset(SfOffset node, TContext ctx)
        => this.VisitCompound(node, ctx);
    [DelegateRequest(1, 235, VisitorRequest.BeforeChildren)]

    protected virtual void BeforeChildrenOffset(SfOffset node, TContext ctx)
        => this.BeforeChildrenCompound(node, ctx);
    [DelegateRequest(1, 235, VisitorRequest.AfterChildren)]

    protected virtual void AfterChildrenOffset(SfOffset node, TContext ctx)
        => this.AfterChildrenCompound(node, ctx);
    [DelegateRequest(1, 235, VisitorRequest.EnterNode)]

    protected virtual void EnterNodeOffset(SfOffset node, TContext ctx)
        => this.EnterNodeCompound(node, ctx);
    [DelegateRequest(1, 235, VisitorRequest.ExitNode)]

    protected virtual void ExitNodeOffset(SfOffset node, TContext ctx)
        => this.ExitNodeCompound(node, ctx);

    /// <summary>
    /// SfQuerySyntax maps to the SetQuery handlers rather than to the plain Query ones that
    /// SfNestedQuerySyntax uses. The call goes through this., so an overriding SetQuery handler
    /// applies to it.
    /// </summary>
    [DelegateRequest(1, 236, VisitorRequest.Visit)]
    protected virtual void VisitQuerySyntax(SfQuerySyntax node, TContext ctx)
        => this.VisitSetQuery(node, ctx);
    [DelegateRequest(1, 236, VisitorRequest.BeforeChildren)]

    protected virtual void BeforeChildrenQuerySyntax(SfQuerySyntax node, TContext ctx)
        => this.BeforeChildrenSetQuery(node, ctx);
    [DelegateRequest(1, 236, VisitorRequest.AfterChildren)]

    protected virtual void AfterChildrenQuerySyntax(SfQuerySyntax node, TContext ctx)
        => this.AfterChildrenSetQuery(node, ctx);
    [DelegateRequest(1, 236, VisitorRequest.EnterNode)]

    protected virtual void EnterNodeQuerySyntax(SfQuerySyntax node, TContext ctx)
        => this.EnterNodeSetQuery(node, ctx);
    [DelegateRequest(1, 236, VisitorRequest.ExitNode)]

    protected virtual void ExitNodeQuerySyntax(SfQuerySyntax node, TContext ctx)
        => this.ExitNodeSetQuery(node, ctx);

    /// <summary>
    /// Here base. is required, not optional. The handler has the same name as the target, so
    /// this.VisitSelectBody(node, ctx) with an SfSelectBody argument would bind to this very
    /// method. C# prefers an applicable method declared in the more derived class, and the call
    /// would recurse until the stack overflowed. The same holds for the four phase handlers below.
    /// </summary>
    [DelegateRequest(1, 237, VisitorRequest.Visit)]
    protected virtual void VisitSelectBody(SfSelectBody node, TContext ctx)
        => base.VisitSelectBody(node, ctx);
    [DelegateRequest(1, 237, VisitorRequest.BeforeChildren)]

    protected virtual void BeforeChildrenSelectBody(SfSelectBody node, TContext ctx)
        => base.BeforeChildrenSelectBody(node, ctx);
    [DelegateRequest(1, 237, VisitorRequest.AfterChildren)]

    protected virtual void AfterChildrenSelectBody(SfSelectBody node, TContext ctx)
        => base.AfterChildrenSelectBody(node, ctx);
    /// <summary>
    /// As with VisitSelectBody, base. is what keeps this call from resolving back to
    /// EnterNodeSelectBody(SfSelectBody) itself.
    /// </summary>
    [DelegateRequest(1, 237, VisitorRequest.EnterNode)]

    protected virtual void EnterNodeSelectBody(SfSelectBody node, TContext ctx)
        => base.EnterNodeSelectBody(node, ctx);
    [DelegateRequest(1, 237, VisitorRequest.ExitNode)]

    protected virtual void ExitNodeSelectBody(SfSelectBody node, TContext ctx)
        => base.ExitNodeSelectBody(node, ctx);

    /// <summary>
    /// SfTop is treated as a clause of a select body and goes to the SelectBodyClause handlers, not
    /// to the SelectBody ones above.
    /// </summary>
    [DelegateRequest(1, 238, VisitorRequest.Visit)]
    protected virtual void VisitTop(SfTop node, TContext ctx)
        => this.VisitSelectBodyClause(node, ctx);
    [DelegateRequest(1, 238, VisitorRequest.BeforeChildren)]

    protected virtual void BeforeChildrenTop(SfTop node, TContext ctx)
        => this.BeforeChildrenSelectBodyClause(node, ctx);
    [DelegateRequest(1, 238, VisitorRequest.AfterChildren)]

    protected virtual void AfterChildrenTop(SfTop node, TContext ctx)
        => this.AfterChildrenSelectBodyClause(node, ctx);
    [DelegateRequest(1, 238, VisitorRequest.EnterNode)]

    protected virtual void EnterNodeTop(SfTop node, TContext ctx)
        => this.EnterNodeSelectBodyClause(node, ctx);
    [DelegateRequest(1, 238, VisitorRequest.ExitNode)]

    protected virtual void ExitNodeTop(SfTop node, TContext ctx)
        => this.ExitNodeSelectBodyClause(node, ctx);

    /// <summary>
    /// SfViewQuerySyntax forwards to the ViewQuery handlers through this., keeping it apart from
    /// both the Query and the SetQuery mappings.
    /// </summary>
    [DelegateRequest(1, 239, VisitorRequest.Visit)]
    protected virtual void VisitViewQuerySyntax(SfViewQuerySyntax node, TContext ctx)
        => this.VisitViewQuery(node, ctx);
    [DelegateRequest(1, 239, VisitorRequest.BeforeChildren)]

    protected virtual void BeforeChildrenViewQuerySyntax(SfViewQuerySyntax node, TContext ctx)
        => this.BeforeChildrenViewQuery(node, ctx);
    [DelegateRequest(1, 239, VisitorRequest.AfterChildren)]

    protected virtual void AfterChildrenViewQuerySyntax(SfViewQuerySyntax node, TContext ctx)
        => this.AfterChildrenViewQuery(node, ctx);
    [DelegateRequest(1, 239, VisitorRequest.EnterNode)]

    protected virtual void EnterNodeViewQuerySyntax(SfViewQuerySyntax node, TContext ctx)
        => this.EnterNodeViewQuery(node, ctx);
    [DelegateRequest(1, 239, VisitorRequest.ExitNode)]

    protected virtual void ExitNodeViewQuerySyntax(SfViewQuerySyntax node, TContext ctx)
        => this.ExitNodeViewQuery(node, ctx);

    /// <summary>
    /// SfWithManagedAccess shares the Compound handlers with SfOffset. A change to a Compound
    /// handler reaches both node types.
    /// </summary>
    [DelegateRequest(1, 240, VisitorRequest.Visit)]
    protected virtual void VisitWithManagedAccess(SfWithManagedAccess node, TContext ctx)
        => this.VisitCompound(node, ctx);
    [DelegateRequest(1, 240, VisitorRequest.BeforeChildren)]

    protected virtual void BeforeChildrenWithManagedAccess(SfWithManagedAccess node, TContext ctx)
        => this.BeforeChildrenCompound(node, ctx);
    [DelegateRequest(1, 240, VisitorRequest.AfterChildren)]

    protected virtual void AfterChildrenWithManagedAccess(SfWithManagedAccess node, TContext ctx)
        => this.AfterChildrenCompound(node, ctx);
    [DelegateRequest(1, 240, VisitorRequest.EnterNode)]

    protected virtual void EnterNodeWithManagedAccess(SfWithManagedAccess node, TContext ctx)
        => this.EnterNodeCompound(node, ctx);
    [DelegateRequest(1, 240, VisitorRequest.ExitNode)]

    protected virtual void ExitNodeWithManagedAccess(SfWithManagedAccess node, TContext ctx)
        => this.ExitNodeCompound(node, ctx);

    /// <summary>
    /// SfScriptingBlock is handled as a plain statement through base., like SfEmptyQuery and
    /// SfAssignStat. An override of a Stat handler in a subclass does not reach any of the three.
    /// </summary>
    [DelegateRequest(1, 241, VisitorRequest.Visit)]
    protected virtual void VisitScriptingBlock(SfScriptingBlock node, TContext ctx)
        => base.VisitStat(node, ctx);
    [DelegateRequest(1, 241, VisitorRequest.BeforeChildren)]

    protected virtual void BeforeChildrenScriptingBlock(SfScriptingBlock node, TContext ctx)
        => base.BeforeChildrenStat(node, ctx);
    [DelegateRequest(1, 241, VisitorRequest.AfterChildren)]

    protected virtual void AfterChildrenScriptingBlock(SfScriptingBlock node, TContext ctx)
        => base.AfterChildrenStat(node, ctx);
    [DelegateRequest(1, 241, VisitorRequest.EnterNode)]

    protected virtual void EnterNodeScriptingBlock(SfScriptingBlock node, TContext ctx)
        => base.EnterNodeStat(node, ctx);
    [DelegateRequest(1, 241, VisitorRequest.ExitNode)]

    protected virtual void ExitNodeScriptingBlock(SfScriptingBlock node, TContext ctx)
        => base.ExitNodeStat(node, ctx);

    /// <summary>
    /// SfAssignStat also goes to the base Stat handlers. Distinct assignment handling needs an
    /// override of these five methods.
    /// </summary>
    [DelegateRequest(1, 242, VisitorRequest.Visit)]
    protected virtual void VisitAssignStat(SfAssignStat node, TContext ctx)
        => base.VisitStat(node, ctx);
    [DelegateRequest(1, 242, VisitorRequest.BeforeChildren)]

    protected virtual void BeforeChildrenAssignStat(SfAssignStat node, TContext ctx)
        => base.BeforeChildrenStat(node, ctx);
    [DelegateRequest(1, 242, VisitorRequest.AfterChildren)]

    protected virtual void AfterChildrenAssignStat(SfAssignStat node, TContext ctx)
        => base.AfterChildrenStat(node, ctx);
    [DelegateRequest(1, 242, VisitorRequest.EnterNode)]

    protected virtual void EnterNodeAssignStat(SfAssignStat node, TContext ctx)
        => base.EnterNodeStat(node, ctx);
    [DelegateRequest(1, 242, VisitorRequest.ExitNode)]

    protected virtual void ExitNodeAssignStat(SfAssignStat node, TContext ctx)
        => base.ExitNodeStat(node, ctx);

    /// <summary>
    /// SfAsStringBody is handled as a routine body. Through base., the call bypasses any
    /// RoutineBody override further down the hierarchy.
    /// </summary>
    [DelegateRequest(1, 243, VisitorRequest.Visit)]
    protected virtual void VisitAsStringBody(SfAsStringBody node, TContext ctx)
        => base.VisitRoutineBody(node, ctx);
    [DelegateRequest(1, 243, VisitorRequest.BeforeChildren)]

    protected virtual void BeforeChildrenAsStringBody(SfAsStringBody node, TContext ctx)
        => base.BeforeChildrenRoutineBody(node, ctx);
    [DelegateRequest(1, 243, VisitorRequest.AfterChildren)]

    protected virtual void AfterChildrenAsStringBody(SfAsStringBody node, TContext ctx)
        => base.AfterChildrenRoutineBody(node, ctx);
    [DelegateRequest(1, 243, VisitorRequest.EnterNode)]

    protected virtual void EnterNodeAsStringBody(SfAsStringBody node, TContext ctx)
        => base.EnterNodeRoutineBody(node, ctx);
    [DelegateRequest(1, 243, VisitorRequest.ExitNode)]

    protected virtual void ExitNodeAsStringBody(SfAsStringBody node, TContext ctx)
        => base.ExitNodeRoutineBody(node, ctx);

    /// <summary>
    /// SfAtName forwards to the Name handlers through this., so it is handled like any other name
    /// node.
    /// </summary>
    [DelegateRequest(1, 244, VisitorRequest.Visit)]
    protected virtual void VisitAtName(SfAtName node, TContext ctx)
        => this.VisitName(node, ctx);
    [DelegateRequest(1, 244, VisitorRequest.BeforeChildren)]

    protected virtual void BeforeChildrenAtName(SfAtName node, TContext ctx)
        => this.BeforeChildrenName(node, ctx);
    [DelegateRequest(1, 244, VisitorRequest.AfterChildren)]

    protected virtual void AfterChildrenAtName(SfAtName node, TContext ctx)
        => this.AfterChildrenName(node, ctx);
    [DelegateRequest(1, 244, VisitorRequest.EnterNode)]

    protected virtual void EnterNodeAtName(SfAtName node, TContext ctx)
        => this.EnterNodeName(node, ctx);
    [DelegateRequest(1, 244, VisitorRequest.ExitNode)]

    protected virtual void ExitNodeAtName(SfAtName node, TContext ctx)
        => this.ExitNodeName(node, ctx);

    /// <summary>
    /// SfBegin is mapped to the BaseTransaction handlers through this.
    /// </summary>
    [DelegateRequest(1, 245, VisitorRequest.Visit)]
    protected virtual void VisitBegin(SfBegin node, TContext ctx)
        => this.VisitBaseTransaction(node, ctx);
    [DelegateRequest(1, 245, VisitorRequest.BeforeChildren)]

    protected virtual void BeforeChildrenBegin(SfBegin node, TContext ctx)
        => this.BeforeChildrenBaseTransaction(node, ctx);
    [DelegateRequest(1, 245, VisitorRequest.AfterChildren)]

    protected virtual void AfterChildrenBegin(SfBegin node, TContext ctx)
        => this.AfterChildrenBaseTransaction(node, ctx);
    [DelegateRequest(1, 245, VisitorRequest.EnterNode)]

    protected virtual void EnterNodeBegin(SfBegin node, TContext ctx)
        => this.EnterNodeBaseTransaction(node, ctx);
    [DelegateRequest(1, 245, VisitorRequest.ExitNode)]

    protected virtual void ExitNodeBegin(SfBegin node, TContext ctx)
        => this.ExitNodeBaseTransaction(node, ctx);

    /// <summary>
    /// SfCaller and SfOwner share the CallerOrOwner handlers. An override there changes both, while
    /// overriding the SfCaller methods changes only caller nodes.
    /// </summary>
    [DelegateRequest(1, 246, VisitorRequest.Visit)]
    protected virtual void VisitCaller(SfCaller node, TContext ctx)
        => this.VisitCallerOrOwner(node, ctx);
    [DelegateRequest(1, 246, VisitorRequest.BeforeChildren)]

    protected virtual void BeforeChildrenCaller(SfCaller node, TContext ctx)
        => this.BeforeChildrenCallerOrOwner(node, ctx);
    [DelegateRequest(1, 246, VisitorRequest.AfterChildren)]

    protected virtual void AfterChildrenCaller(SfCaller node, TContext ctx)
        => this.AfterChildrenCallerOrOwner(node, ctx);
    [DelegateRequest(1, 246, VisitorRequest.EnterNode)]

    protected virtual void EnterNodeCaller(SfCaller node, TContext ctx)
        => this.EnterNodeCallerOrOwner(node, ctx);
    [DelegateRequest(1, 246, VisitorRequest.ExitNode)]

    protected virtual void ExitNodeCaller(SfCaller node, TContext ctx)
        => this.ExitNodeCallerOrOwner(node, ctx);

    /// <summary>
    /// SfOwner uses the same CallerOrOwner targets as SfCaller. Its handlers differ only in the
    /// node type they accept and in the attribute arguments.
    /// </summary>
    [DelegateRequest(1, 247, VisitorRequest.Visit)]
    protected virtual void VisitOwner(SfOwner node, TContext ctx)
        => this.VisitCallerOrOwner(node, ctx);
    [DelegateRequest(1, 247, VisitorRequest.BeforeChildren)]

    protected virtual void BeforeChildrenOwner(SfOwner node, TContext ctx)
        => this.BeforeChildrenCallerOrOwner(node, ctx);
    /// <summary>
    /// The after-children phase for SfOwner likewise passes node and ctx to the shared
    /// CallerOrOwner handler unchanged.
    /// </summary>
    [DelegateRequest(1, 247, VisitorRequest.AfterChildren)]

    protected virtual void AfterChildrenOwner(SfOwner node, TContext ctx)
        => this.AfterChildrenCallerOrOwner(node, ctx);
}
