/*
 * Routes visitor requests for a set of node types to handlers of this provider. Each handler names
 * a request kind (Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode) in its
 * DelegateRequestAttribute. It passes its node and context unchanged to the handler of the same
 * request kind for a broader category: Compound, QueryLoggingOn, BaseQueryLogging, DropStatement,
 * SimpleName, Operations or ComparisonOperation. No handler here holds state; anything carried
 * between calls lives in the TContext. A subclass can change one node type by overriding its
 * handler here, or change a whole category by overriding the broader handler these methods reach.
 */
namespace Miberia.T12Data.Sql.Ast;

#pragma warning disable CS0105
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.T12Data.Sql.Ast;
#pragma warning restore CS0105
using System.Diagnostics.CodeAnalysis;
public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext> {
    /// <summary>
    /// TdQueryCaptureAsWorkload handlers share the second attribute argument 301 and fall through
    /// to the Compound handlers. Entering this node therefore behaves exactly like entering any
    /// compound node. An override that adds work for this type should still call EnterNodeCompound
    /// if the general behaviour is wanted.
    /// </summary>
    [DelegateRequestAttribute(1, 301, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeQueryCaptureAsWorkload(TdQueryCaptureAsWorkload node, TContext ctx) {
        EnterNodeCompound(node, ctx);
    }

    #line default
    /// <summary>
    /// Passes the exit request straight to ExitNodeCompound. Nothing here reads the node, so
    /// whatever node and context arrive, null included, reach the Compound handler as they are and
    /// any check is left to it.
    /// </summary>
    [DelegateRequestAttribute(1, 301, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeQueryCaptureAsWorkload(TdQueryCaptureAsWorkload node, TContext ctx) {
        ExitNodeCompound(node, ctx);
    }

    #line default
    /// <summary>
    /// TdQueryCaptureForIndezalnoTiais handlers share 302 and send all five request kinds to the
    /// matching Compound handler. Changing VisitCompound in a subclass therefore also changes how
    /// this node is visited, unless this method is overridden as well.
    /// </summary>
    [DelegateRequestAttribute(1, 302, VisitorRequest.Visit)]
    protected virtual void VisitQueryCaptureForIndezalnoTiais(TdQueryCaptureForIndezalnoTiais node, TContext ctx) {
        VisitCompound(node, ctx);
    }

    #line default
    /// <summary>
    /// BeforeChildren and AfterChildren for this type both stay on the Compound path. Anything the
    /// Compound pair places in ctx on one side can rely on the other side running the same way,
    /// unless a subclass overrides only one of the two.
    /// </summary>
    [DelegateRequestAttribute(1, 302, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenQueryCaptureForIndezalnoTiais(TdQueryCaptureForIndezalnoTiais node, TContext ctx) {
        BeforeChildrenCompound(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 302, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenQueryCaptureForIndezalnoTiais(TdQueryCaptureForIndezalnoTiais node, TContext ctx) {
        AfterChildrenCompound(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 302, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeQueryCaptureForIndezalnoTiais(TdQueryCaptureForIndezalnoTiais node, TContext ctx) {
        EnterNodeCompound(node, ctx);
    }

    #line default
    /// <summary>
    /// Mirrors EnterNodeQueryCaptureForIndezalnoTiais. If one of the pair is overridden to leave the
    /// Compound path, the other should usually follow so that the enter and exit handling stay
    /// balanced.
    /// </summary>
    [DelegateRequestAttribute(1, 302, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeQueryCaptureForIndezalnoTiais(TdQueryCaptureForIndezalnoTiais node, TContext ctx) {
        ExitNodeCompound(node, ctx);
    }

    #line default
    /// <summary>
    /// TdQueryCaptureInto handlers share 303 and forward each request kind unchanged to its
    /// Compound counterpart. No category between the node and the Compound handlers is involved.
    /// </summary>
    [DelegateRequestAttribute(1, 303, VisitorRequest.Visit)]
    protected virtual void VisitQueryCaptureInto(TdQueryCaptureInto node, TContext ctx) {
        VisitCompound(node, ctx);
    }

    #line default
    /// <summary>
    /// Same pattern as the Visit handler above: the node is not inspected or converted, and ctx is
    /// handed on as the same reference. Any change the Compound handler makes to ctx is therefore
    /// seen by later handlers.
    /// </summary>
    [DelegateRequestAttribute(1, 303, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenQueryCaptureInto(TdQueryCaptureInto node, TContext ctx) {
        BeforeChildrenCompound(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 303, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenQueryCaptureInto(TdQueryCaptureInto node, TContext ctx) {
        AfterChildrenCompound(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 303, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeQueryCaptureInto(TdQueryCaptureInto node, TContext ctx) {
        EnterNodeCompound(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 303, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeQueryCaptureInto(TdQueryCaptureInto node, TContext ctx) {
        ExitNodeCompound(node, ctx);
    }

    #line default
    /// <summary>
    /// TdQueryCaptureWith handlers share 304 and, like the other query capture nodes above, reach
    /// the Compound handlers directly. Overriding one of these methods affects only this node type.
    /// </summary>
    [DelegateRequestAttribute(1, 304, VisitorRequest.Visit)]
    protected virtual void VisitQueryCaptureWith(TdQueryCaptureWith node, TContext ctx) {
        VisitCompound(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 304, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenQueryCaptureWith(TdQueryCaptureWith node, TContext ctx) {
        BeforeChildrenCompound(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 304, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenQueryCaptureWith(TdQueryCaptureWith node, TContext ctx) {
        AfterChildrenCompound(node, ctx);
    }

    #line default
    /// <summary>
    /// Enter and exit for this type both go to Compound handlers, so overriding one without the
    /// other can leave them out of step for TdQueryCaptureWith nodes.
    /// </summary>
    [DelegateRequestAttribute(1, 304, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeQueryCaptureWith(TdQueryCaptureWith node, TContext ctx) {
        EnterNodeCompound(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 304, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeQueryCaptureWith(TdQueryCaptureWith node, TContext ctx) {
        ExitNodeCompound(node, ctx);
    }

    #line default
    /// <summary>
    /// TdQueryLoggingLimit handlers share 305 and go to the Compound handlers. Unlike the
    /// QueryLoggingOn node types below, no logging-specific category sits between them.
    /// </summary>
    [DelegateRequestAttribute(1, 305, VisitorRequest.Visit)]
    protected virtual void VisitQueryLoggingLimit(TdQueryLoggingLimit node, TContext ctx) {
        VisitCompound(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 305, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenQueryLoggingLimit(TdQueryLoggingLimit node, TContext ctx) {
        BeforeChildrenCompound(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 305, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenQueryLoggingLimit(TdQueryLoggingLimit node, TContext ctx) {
        AfterChildrenCompound(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 305, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeQueryLoggingLimit(TdQueryLoggingLimit node, TContext ctx) {
        EnterNodeCompound(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 305, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeQueryLoggingLimit(TdQueryLoggingLimit node, TContext ctx) {
        ExitNodeCompound(node, ctx);
    }

    #line default
    /// <summary>
    /// TdQueryLoggingMode handlers share 306 and forward to Compound as well. An override placed on
    /// any QueryLoggingOn or BaseQueryLogging handler has no effect here.
    /// </summary>
    [DelegateRequestAttribute(1, 306, VisitorRequest.Visit)]
    protected virtual void VisitQueryLoggingMode(TdQueryLoggingMode node, TContext ctx) {
        VisitCompound(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 306, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenQueryLoggingMode(TdQueryLoggingMode node, TContext ctx) {
        BeforeChildrenCompound(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 306, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenQueryLoggingMode(TdQueryLoggingMode node, TContext ctx) {
        AfterChildrenCompound(node, ctx);
    }

    #line default
    /// <summary>
    /// EnterNode and ExitNode for this type follow the same Compound route as Visit and the
    /// children hooks. A change to EnterNodeCompound is felt by all of them at once.
    /// </summary>
    [DelegateRequestAttribute(1, 306, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeQueryLoggingMode(TdQueryLoggingMode node, TContext ctx) {
        EnterNodeCompound(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 306, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeQueryLoggingMode(TdQueryLoggingMode node, TContext ctx) {
        ExitNodeCompound(node, ctx);
    }

    #line default
    /// <summary>
    /// TdQueryLoggingOnAllUser handlers share 307 and forward to the QueryLoggingOn handlers
    /// instead of Compound. The call only compiles if the node converts implicitly to the parameter
    /// type of those handlers. Overriding VisitQueryLoggingOn therefore changes this node and the
    /// 309 and 310 node types together.
    /// </summary>
    [DelegateRequestAttribute(1, 307, VisitorRequest.Visit)]
    protected virtual void VisitQueryLoggingOnAllUser(TdQueryLoggingOnAllUser node, TContext ctx) {
        VisitQueryLoggingOn(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 307, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenQueryLoggingOnAllUser(TdQueryLoggingOnAllUser node, TContext ctx) {
        BeforeChildrenQueryLoggingOn(node, ctx);
    }

    #line default
    /// <summary>
    /// Only the QueryLoggingOn handler is called here. Whether the Compound behaviour is also
    /// reached depends entirely on how AfterChildrenQueryLoggingOn is written.
    /// </summary>
    [DelegateRequestAttribute(1, 307, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenQueryLoggingOnAllUser(TdQueryLoggingOnAllUser node, TContext ctx) {
        AfterChildrenQueryLoggingOn(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 307, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeQueryLoggingOnAllUser(TdQueryLoggingOnAllUser node, TContext ctx) {
        EnterNodeQueryLoggingOn(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 307, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeQueryLoggingOnAllUser(TdQueryLoggingOnAllUser node, TContext ctx) {
        ExitNodeQueryLoggingOn(node, ctx);
    }

    #line default
    /// <summary>
    /// TdQueryLoggingOnAllUserAccount (308) goes straight to Compound and not through
    /// QueryLoggingOn, although its name resembles 307, 309 and 310. Overrides of the
    /// QueryLoggingOn handlers do not reach it.
    /// </summary>
    [DelegateRequestAttribute(1, 308, VisitorRequest.Visit)]
    protected virtual void VisitQueryLoggingOnAllUserAccount(TdQueryLoggingOnAllUserAccount node, TContext ctx) {
        VisitCompound(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 308, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenQueryLoggingOnAllUserAccount(TdQueryLoggingOnAllUserAccount node, TContext ctx) {
        BeforeChildrenCompound(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 308, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenQueryLoggingOnAllUserAccount(TdQueryLoggingOnAllUserAccount node, TContext ctx) {
        AfterChildrenCompound(node, ctx);
    }

    #line default
    /// <summary>
    /// Enter and exit for 308 skip QueryLoggingOn as well. Code that relies on the QueryLoggingOn
    /// handlers seeing every logging-on node will miss this one.
    /// </summary>
    [DelegateRequestAttribute(1, 308, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeQueryLoggingOnAllUserAccount(TdQueryLoggingOnAllUserAccount node, TContext ctx) {
        EnterNodeCompound(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 308, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeQueryLoggingOnAllUserAccount(TdQueryLoggingOnAllUserAccount node, TContext ctx) {
        ExitNodeCompound(node, ctx);
    }

    #line default
    /// <summary>
    /// TdQueryLoggingOnApplName handlers share 309 and route every request kind to QueryLoggingOn,
    /// the same target as 307 and 310. These three node types get identical default handling.
    /// </summary>
    [DelegateRequestAttribute(1, 309, VisitorRequest.Visit)]
    protected virtual void VisitQueryLoggingOnApplName(TdQueryLoggingOnApplName node, TContext ctx) {
        VisitQueryLoggingOn(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 309, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenQueryLoggingOnApplName(TdQueryLoggingOnApplName node, TContext ctx) {
        BeforeChildrenQueryLoggingOn(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 309, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenQueryLoggingOnApplName(TdQueryLoggingOnApplName node, TContext ctx) {
        AfterChildrenQueryLoggingOn(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 309, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeQueryLoggingOnApplName(TdQueryLoggingOnApplName node, TContext ctx) {
        EnterNodeQueryLoggingOn(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 309, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeQueryLoggingOnApplName(TdQueryLoggingOnApplName node, TContext ctx) {
        ExitNodeQueryLoggingOn(node, ctx);
    }

    #line default
    /// <summary>
    /// TdQueryLoggingOnUserOrDatabase handlers share 310 and forward to QueryLoggingOn. Any
    /// per-type difference must be added by overriding these methods.
    /// </summary>
    [DelegateRequestAttribute(1, 310, VisitorRequest.Visit)]
    protected virtual void VisitQueryLoggingOnUserOrDatabase(TdQueryLoggingOnUserOrDatabase node, TContext ctx) {
        VisitQueryLoggingOn(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 310, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenQueryLoggingOnUserOrDatabase(TdQueryLoggingOnUserOrDatabase node, TContext ctx) {
        BeforeChildrenQueryLoggingOn(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 310, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenQueryLoggingOnUserOrDatabase(TdQueryLoggingOnUserOrDatabase node, TContext ctx) {
        AfterChildrenQueryLoggingOn(node, ctx);
    }

    #line default
    /// <summary>
    /// EnterNode and ExitNode here both go through QueryLoggingOn, which keeps the enter and exit
    /// handling for this type on one path.
    /// </summary>
    [DelegateRequestAttribute(1, 310, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeQueryLoggingOnUserOrDatabase(TdQueryLoggingOnUserOrDatabase node, TContext ctx) {
        EnterNodeQueryLoggingOn(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 310, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeQueryLoggingOnUserOrDatabase(TdQueryLoggingOnUserOrDatabase node, TContext ctx) {
        ExitNodeQueryLoggingOn(node, ctx);
    }

    #line default
    /// <summary>
    /// TdReplaceQueryLogging handlers share 311 and forward to the BaseQueryLogging handlers, a
    /// separate category from QueryLoggingOn. Overriding VisitBaseQueryLogging changes this node
    /// and TdShowQueryLogging together.
    /// </summary>
    [DelegateRequestAttribute(1, 311, VisitorRequest.Visit)]
    protected virtual void VisitReplaceQueryLogging(TdReplaceQueryLogging node, TContext ctx) {
        VisitBaseQueryLogging(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 311, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenReplaceQueryLogging(TdReplaceQueryLogging node, TContext ctx) {
        BeforeChildrenBaseQueryLogging(node, ctx);
    }

    #line default
    /// <summary>
    /// Like the Visit handler, the children hook calls only the BaseQueryLogging handler of the
    /// same kind and adds nothing before or after it.
    /// </summary>
    [DelegateRequestAttribute(1, 311, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenReplaceQueryLogging(TdReplaceQueryLogging node, TContext ctx) {
        AfterChildrenBaseQueryLogging(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 311, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeReplaceQueryLogging(TdReplaceQueryLogging node, TContext ctx) {
        EnterNodeBaseQueryLogging(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 311, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeReplaceQueryLogging(TdReplaceQueryLogging node, TContext ctx) {
        ExitNodeBaseQueryLogging(node, ctx);
    }

    #line default
    /// <summary>
    /// TdShowQueryLogging handlers share 312 and take the same BaseQueryLogging route as 311. Both
    /// statements are handled alike unless one of them is overridden here.
    /// </summary>
    [DelegateRequestAttribute(1, 312, VisitorRequest.Visit)]
    protected virtual void VisitShowQueryLogging(TdShowQueryLogging node, TContext ctx) {
        VisitBaseQueryLogging(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 312, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenShowQueryLogging(TdShowQueryLogging node, TContext ctx) {
        BeforeChildrenBaseQueryLogging(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 312, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenShowQueryLogging(TdShowQueryLogging node, TContext ctx) {
        AfterChildrenBaseQueryLogging(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 312, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeShowQueryLogging(TdShowQueryLogging node, TContext ctx) {
        EnterNodeBaseQueryLogging(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 312, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeShowQueryLogging(TdShowQueryLogging node, TContext ctx) {
        ExitNodeBaseQueryLogging(node, ctx);
    }

    #line default
    /// <summary>
    /// TdDropProcedureStatement handlers share 313 and forward to the DropStatement handlers. This
    /// node therefore gets whatever handling every drop statement receives, and changes made for
    /// one drop kind belong here, not in DropStatement.
    /// </summary>
    [DelegateRequestAttribute(1, 313, VisitorRequest.Visit)]
    protected virtual void VisitDropProcedureStatement(TdDropProcedureStatement node, TContext ctx) {
        VisitDropStatement(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 313, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDropProcedureStatement(TdDropProcedureStatement node, TContext ctx) {
        BeforeChildrenDropStatement(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 313, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDropProcedureStatement(TdDropProcedureStatement node, TContext ctx) {
        AfterChildrenDropStatement(node, ctx);
    }

    #line default
    /// <summary>
    /// EnterNode and ExitNode stay on the DropStatement path, so work that the DropStatement pair
    /// splits between them stays balanced for this node too.
    /// </summary>
    [DelegateRequestAttribute(1, 313, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDropProcedureStatement(TdDropProcedureStatement node, TContext ctx) {
        EnterNodeDropStatement(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 313, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDropProcedureStatement(TdDropProcedureStatement node, TContext ctx) {
        ExitNodeDropStatement(node, ctx);
    }

    #line default
    /// <summary>
    /// TdBashTemplatedName handlers share 314 and are handled as a plain SimpleName. By default
    /// nothing about the templated form is treated differently from an ordinary name.
    /// </summary>
    [DelegateRequestAttribute(1, 314, VisitorRequest.Visit)]
    protected virtual void VisitBashTemplatedName(TdBashTemplatedName node, TContext ctx) {
        VisitSimpleName(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 314, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBashTemplatedName(TdBashTemplatedName node, TContext ctx) {
        BeforeChildrenSimpleName(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 314, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBashTemplatedName(TdBashTemplatedName node, TContext ctx) {
        AfterChildrenSimpleName(node, ctx);
    }

    #line default
    /// <summary>
    /// Overriding EnterNodeSimpleName alters this node type as well, because of this forwarding. To
    /// keep the old behaviour for this type alone, override this method too.
    /// </summary>
    [DelegateRequestAttribute(1, 314, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBashTemplatedName(TdBashTemplatedName node, TContext ctx) {
        EnterNodeSimpleName(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 314, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBashTemplatedName(TdBashTemplatedName node, TContext ctx) {
        ExitNodeSimpleName(node, ctx);
    }

    #line default
    /// <summary>
    /// TdAllOperations handlers share 315 and forward to the Operations handlers, the target shared
    /// with 316 and 318.
    /// </summary>
    [DelegateRequestAttribute(1, 315, VisitorRequest.Visit)]
    protected virtual void VisitAllOperations(TdAllOperations node, TContext ctx) {
        VisitOperations(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 315, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAllOperations(TdAllOperations node, TContext ctx) {
        BeforeChildrenOperations(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 315, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAllOperations(TdAllOperations node, TContext ctx) {
        AfterChildrenOperations(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 315, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAllOperations(TdAllOperations node, TContext ctx) {
        EnterNodeOperations(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 315, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAllOperations(TdAllOperations node, TContext ctx) {
        ExitNodeOperations(node, ctx);
    }

    #line default
    /// <summary>
    /// TdGrantOperation handlers share 316 and use the Operations handlers as well. A grant
    /// operation and an operations list get the same default treatment.
    /// </summary>
    [DelegateRequestAttribute(1, 316, VisitorRequest.Visit)]
    protected virtual void VisitGrantOperation(TdGrantOperation node, TContext ctx) {
        VisitOperations(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 316, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenGrantOperation(TdGrantOperation node, TContext ctx) {
        BeforeChildrenOperations(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 316, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenGrantOperation(TdGrantOperation node, TContext ctx) {
        AfterChildrenOperations(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 316, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeGrantOperation(TdGrantOperation node, TContext ctx) {
        EnterNodeOperations(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 316, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeGrantOperation(TdGrantOperation node, TContext ctx) {
        ExitNodeOperations(node, ctx);
    }

    #line default
    /// <summary>
    /// TdOperation handlers share 317 and go to Compound, not to Operations as 315, 316 and 318 do.
    /// Overrides of the Operations handlers never reach a TdOperation node through these methods.
    /// </summary>
    [DelegateRequestAttribute(1, 317, VisitorRequest.Visit)]
    protected virtual void VisitOperation(TdOperation node, TContext ctx) {
        VisitCompound(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 317, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOperation(TdOperation node, TContext ctx) {
        BeforeChildrenCompound(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 317, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOperation(TdOperation node, TContext ctx) {
        AfterChildrenCompound(node, ctx);
    }

    #line default
    /// <summary>
    /// Enter and exit for TdOperation follow Compound, so any ctx set up by the Operations handlers
    /// for a surrounding list is not touched by these calls.
    /// </summary>
    [DelegateRequestAttribute(1, 317, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOperation(TdOperation node, TContext ctx) {
        EnterNodeCompound(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 317, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOperation(TdOperation node, TContext ctx) {
        ExitNodeCompound(node, ctx);
    }

    #line default
    /// <summary>
    /// TdOperationsList handlers share 318 and reach the Operations handlers. A change to
    /// Operations affects lists, 315 nodes and 316 nodes together.
    /// </summary>
    [DelegateRequestAttribute(1, 318, VisitorRequest.Visit)]
    protected virtual void VisitOperationsList(TdOperationsList node, TContext ctx) {
        VisitOperations(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 318, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOperationsList(TdOperationsList node, TContext ctx) {
        BeforeChildrenOperations(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 318, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOperationsList(TdOperationsList node, TContext ctx) {
        AfterChildrenOperations(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 318, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOperationsList(TdOperationsList node, TContext ctx) {
        EnterNodeOperations(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 318, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOperationsList(TdOperationsList node, TContext ctx) {
        ExitNodeOperations(node, ctx);
    }

    #line default
    /// <summary>
    /// TdEql handlers share 319 and are handled as a ComparisonOperation. Equality nodes get the
    /// general comparison behaviour by default, and a VisitComparisonOperation override reaches
    /// them.
    /// </summary>
    [DelegateRequestAttribute(1, 319, VisitorRequest.Visit)]
    protected virtual void VisitEql(TdEql node, TContext ctx) {
        VisitComparisonOperation(node, ctx);
    }

    #line default
    [DelegateRequestAttribute(1, 319, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenEql(TdEql node, TContext ctx) {
        BeforeChildrenComparisonOperation(node, ctx);
    }

    #line default
    /// <summary>
    /// The AfterChildren hook closes the ComparisonOperation pair begun in BeforeChildrenEql.
    /// Overriding only one of the two for TdEql can leave the comparison handling out of step.
    /// </summary>
    [DelegateRequestAttribute(1, 319, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenEql(TdEql node, TContext ctx) {
        AfterChildrenComparisonOperation(node, ctx);
    }

    #line default
}
#pragma warning restore CS0105
