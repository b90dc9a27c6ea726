/*
 * Routes traversal hooks for the Td node types in this namespace to the matching hooks of broader
 * node kinds, so each such node gets the generic handling of its kind unless a derived class
 * overrides its own hook. Every method is protected virtual and tagged with
 * DelegateRequestAttribute, whose first argument is (byte)1, whose second is a number shared by
 * one node type's group of hooks, and whose VisitorRequest value names the moment served: Visit,
 * BeforeChildren, AfterChildren, EnterNode or ExitNode. Each body makes a single call to the hook
 * of the same moment on the broader kind, passing the node and ctx as received. The methods here
 * keep no state of their own.
 */
namespace Miberia.T12Data.Sql.Ast;

using static Zenletia.Common.Tools.DelegateProviderBase;

public abstract partial class TdDelegateProvider<TContext> : global::Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
{
    /// <summary>
    /// BeforeChildren hook for TdCurrentTimestampLiteral: it adds nothing of its own and runs the
    /// SqlLiteralExpr handling for that moment. The four hooks of this node type in this file all
    /// carry 253 as the second attribute argument, and only the VisitorRequest value tells them
    /// apart, so keep that number equal across the group when editing one hook.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 253, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCurrentTimestampLiteral(global::Miberia.T12Data.Sql.Ast.TdCurrentTimestampLiteral node, TContext ctx)
    {
        // The explicit cast fixes at compile time that the SqlLiteralExpr overload of
        // BeforeChildrenLiteralExpr is called; ctx is forwarded as received, so whatever the
        // caller has put in it reaches the generic hook.
        this.BeforeChildrenLiteralExpr((global::Miberia.AnsiSql.AST.SqlLiteralExpr)node, ctx);
    }
    
    /// <summary>
    /// AfterChildren partner of the hook above; because both go to the SqlLiteralExpr hooks, any
    /// work split between the before and after moments is done there, and an override of only one
    /// of the two Td hooks leaves the other still on the generic path.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 253, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCurrentTimestampLiteral(global::Miberia.T12Data.Sql.Ast.TdCurrentTimestampLiteral node, TContext ctx)
    {
        // Nothing is kept between the BeforeChildren and AfterChildren calls here, so a derived
        // class that needs data from one moment in the other has to carry it in ctx or in its own
        // fields.
        this.AfterChildrenLiteralExpr((global::Miberia.AnsiSql.AST.SqlLiteralExpr)node, ctx);
    }
    
    /// <summary>
    /// EnterNode hook for the timestamp literal. A derived class that overrides it replaces this
    /// forwarding entirely, so an override that also wants the generic literal behaviour has to
    /// call base.EnterNodeCurrentTimestampLiteral or EnterNodeLiteralExpr itself.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 253, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCurrentTimestampLiteral(global::Miberia.T12Data.Sql.Ast.TdCurrentTimestampLiteral node, TContext ctx)
    {
        this.EnterNodeLiteralExpr((global::Miberia.AnsiSql.AST.SqlLiteralExpr)node, ctx);
    }
    
    /// <summary>
    /// ExitNode hook; with no override, entering and leaving a TdCurrentTimestampLiteral produce
    /// the same calls as entering and leaving a node passed as SqlLiteralExpr.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 253, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCurrentTimestampLiteral(global::Miberia.T12Data.Sql.Ast.TdCurrentTimestampLiteral node, TContext ctx)
    {
        this.ExitNodeLiteralExpr((global::Miberia.AnsiSql.AST.SqlLiteralExpr)node, ctx);
    }
    
    /// <summary>
    /// Visit hook for TdHexadecimalByteLiteral, group number 254. Like the timestamp literal it
    /// goes to the SqlLiteralExpr hooks, whereas TdHexadecimalCharacterLiteral below goes to the
    /// character string literal hooks, so the hexadecimal forms in this file do not share one
    /// generic path.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 254, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitHexadecimalByteLiteral(global::Miberia.T12Data.Sql.Ast.TdHexadecimalByteLiteral node, TContext ctx)
    {
        this.VisitLiteralExpr((global::Miberia.AnsiSql.AST.SqlLiteralExpr)node, ctx);
    }
    
    /// <summary>
    /// Before the byte literal's children are handled, the generic BeforeChildrenLiteralExpr runs
    /// with the same ctx; no check on the node's value or children is made at this level.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 254, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenHexadecimalByteLiteral(global::Miberia.T12Data.Sql.Ast.TdHexadecimalByteLiteral node, TContext ctx)
    {
        this.BeforeChildrenLiteralExpr((global::Miberia.AnsiSql.AST.SqlLiteralExpr)node, ctx);
    }
    
    /// <summary>
    /// AfterChildren for the byte literal, mirroring the BeforeChildren hook and keeping both
    /// moments on the SqlLiteralExpr route.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 254, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenHexadecimalByteLiteral(global::Miberia.T12Data.Sql.Ast.TdHexadecimalByteLiteral node, TContext ctx)
    {
        this.AfterChildrenLiteralExpr((global::Miberia.AnsiSql.AST.SqlLiteralExpr)node, ctx);
    }
    
    /// <summary>
    /// EnterNode for the byte literal; it only forwards, so overriding it is the way to act on byte
    /// literals at entry without changing the hooks of other literal kinds.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 254, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeHexadecimalByteLiteral(global::Miberia.T12Data.Sql.Ast.TdHexadecimalByteLiteral node, TContext ctx)
    {
        this.EnterNodeLiteralExpr((global::Miberia.AnsiSql.AST.SqlLiteralExpr)node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 254, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeHexadecimalByteLiteral(global::Miberia.T12Data.Sql.Ast.TdHexadecimalByteLiteral node, TContext ctx)
    {
        this.ExitNodeLiteralExpr((global::Miberia.AnsiSql.AST.SqlLiteralExpr)node, ctx);
    }
    
    /// <summary>
    /// Hooks of group 255 send TdHexadecimalCharacterLiteral to the character string literal hooks
    /// without a cast, so the target overload is chosen from the node's static type; adding a more
    /// specific applicable overload of these methods would change which one each call binds to.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 255, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitHexadecimalCharacterLiteral(global::Miberia.T12Data.Sql.Ast.TdHexadecimalCharacterLiteral node, TContext ctx)
    {
        this.VisitCharacterStringLiteral(node, ctx);
    }
    
    /// <summary>
    /// BeforeChildren for the hexadecimal character literal; at this moment the node is handled as
    /// a character string literal, not passed directly to the general literal expression hook.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 255, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenHexadecimalCharacterLiteral(global::Miberia.T12Data.Sql.Ast.TdHexadecimalCharacterLiteral node, TContext ctx)
    {
        this.BeforeChildrenCharacterStringLiteral(node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 255, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenHexadecimalCharacterLiteral(global::Miberia.T12Data.Sql.Ast.TdHexadecimalCharacterLiteral node, TContext ctx)
    {
        this.AfterChildrenCharacterStringLiteral(node, ctx);
    }
    
    /// <summary>
    /// EnterNode for the hexadecimal character literal; override this rather than
    /// EnterNodeCharacterStringLiteral to affect only this node type and leave the character string
    /// literal hook itself unchanged.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 255, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeHexadecimalCharacterLiteral(global::Miberia.T12Data.Sql.Ast.TdHexadecimalCharacterLiteral node, TContext ctx)
    {
        this.EnterNodeCharacterStringLiteral(node, ctx);
    }
    
    /// <summary>
    /// ExitNode closes the group with the same character string literal target as the other four
    /// hooks.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 255, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeHexadecimalCharacterLiteral(global::Miberia.T12Data.Sql.Ast.TdHexadecimalCharacterLiteral node, TContext ctx)
    {
        this.ExitNodeCharacterStringLiteral(node, ctx);
    }
    
    /// <summary>
    /// TdHexadecimalIntegerLiteral, group 256, takes the same SqlLiteralExpr route as the byte
    /// literal; a derived class that must treat the integer and byte forms differently can override
    /// one of the two groups, since left alone both reach identical generic hooks.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 256, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitHexadecimalIntegerLiteral(global::Miberia.T12Data.Sql.Ast.TdHexadecimalIntegerLiteral node, TContext ctx)
    {
        this.VisitLiteralExpr((global::Miberia.AnsiSql.AST.SqlLiteralExpr)node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 256, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenHexadecimalIntegerLiteral(global::Miberia.T12Data.Sql.Ast.TdHexadecimalIntegerLiteral node, TContext ctx)
    {
        this.BeforeChildrenLiteralExpr((global::Miberia.AnsiSql.AST.SqlLiteralExpr)node, ctx);
    }
    
    /// <summary>
    /// AfterChildren for the integer literal, still on the SqlLiteralExpr route.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 256, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenHexadecimalIntegerLiteral(global::Miberia.T12Data.Sql.Ast.TdHexadecimalIntegerLiteral node, TContext ctx)
    {
        this.AfterChildrenLiteralExpr((global::Miberia.AnsiSql.AST.SqlLiteralExpr)node, ctx);
    }
    
    /// <summary>
    /// EnterNode for the integer literal, cast to SqlLiteralExpr like the other literal hooks so
    /// the call binds to the generic overload.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 256, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeHexadecimalIntegerLiteral(global::Miberia.T12Data.Sql.Ast.TdHexadecimalIntegerLiteral node, TContext ctx)
    {
        this.EnterNodeLiteralExpr((global::Miberia.AnsiSql.AST.SqlLiteralExpr)node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 256, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeHexadecimalIntegerLiteral(global::Miberia.T12Data.Sql.Ast.TdHexadecimalIntegerLiteral node, TContext ctx)
    {
        this.ExitNodeLiteralExpr((global::Miberia.AnsiSql.AST.SqlLiteralExpr)node, ctx);
    }
    
    /// <summary>
    /// TdHexadecimalLiteralAlias is handled as a keyword, not as a literal: each of its hooks
    /// forwards to the Keyword hook of the same moment. Its group number, 865, lies outside the 253
    /// to 267 run used by the other groups here, so the order of groups in this file does not
    /// follow their numbers.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 865, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitHexadecimalLiteralAlias(global::Miberia.T12Data.Sql.Ast.TdHexadecimalLiteralAlias node, TContext ctx)
    {
        // No cast here; the call binds to the VisitKeyword overload that best fits the node's
        // static type.
        this.VisitKeyword(node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 865, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenHexadecimalLiteralAlias(global::Miberia.T12Data.Sql.Ast.TdHexadecimalLiteralAlias node, TContext ctx)
    {
        this.BeforeChildrenKeyword(node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 865, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenHexadecimalLiteralAlias(global::Miberia.T12Data.Sql.Ast.TdHexadecimalLiteralAlias node, TContext ctx)
    {
        this.AfterChildrenKeyword(node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 865, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeHexadecimalLiteralAlias(global::Miberia.T12Data.Sql.Ast.TdHexadecimalLiteralAlias node, TContext ctx)
    {
        this.EnterNodeKeyword(node, ctx);
    }
    
    /// <summary>
    /// ExitNode for the alias, ending the keyword route of this group.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 865, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeHexadecimalLiteralAlias(global::Miberia.T12Data.Sql.Ast.TdHexadecimalLiteralAlias node, TContext ctx)
    {
        this.ExitNodeKeyword(node, ctx);
    }
    
    /// <summary>
    /// TdBeginIsolatedLoading, group 257, is handled as a plain statement through the SqlStat
    /// hooks, while the checkpoint and end nodes below go through the BaseIsolatedLoading hooks;
    /// within this file, an override of the BaseIsolatedLoading hooks therefore reaches the
    /// checkpoint and end nodes but not the begin node.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 257, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitBeginIsolatedLoading(global::Miberia.T12Data.Sql.Ast.TdBeginIsolatedLoading node, TContext ctx)
    {
        // The cast selects the SqlStat overload of VisitStat; ctx passes through unchanged.
        this.VisitStat((global::Miberia.AnsiSql.AST.SqlStat)node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 257, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBeginIsolatedLoading(global::Miberia.T12Data.Sql.Ast.TdBeginIsolatedLoading node, TContext ctx)
    {
        this.BeforeChildrenStat((global::Miberia.AnsiSql.AST.SqlStat)node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 257, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBeginIsolatedLoading(global::Miberia.T12Data.Sql.Ast.TdBeginIsolatedLoading node, TContext ctx)
    {
        this.AfterChildrenStat((global::Miberia.AnsiSql.AST.SqlStat)node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 257, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBeginIsolatedLoading(global::Miberia.T12Data.Sql.Ast.TdBeginIsolatedLoading node, TContext ctx)
    {
        this.EnterNodeStat((global::Miberia.AnsiSql.AST.SqlStat)node, ctx);
    }
    
    /// <summary>
    /// ExitNode for the begin node, still on the SqlStat route, so leaving it behaves like leaving
    /// a generic statement unless overridden.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 257, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBeginIsolatedLoading(global::Miberia.T12Data.Sql.Ast.TdBeginIsolatedLoading node, TContext ctx)
    {
        this.ExitNodeStat((global::Miberia.AnsiSql.AST.SqlStat)node, ctx);
    }
    
    /// <summary>
    /// TdCheckpointIsolatedLoading, group 258, forwards without a cast to the BaseIsolatedLoading
    /// hooks, each moment to its namesake: Visit to VisitBaseIsolatedLoading, BeforeChildren to
    /// BeforeChildrenBaseIsolatedLoading, and so on through ExitNode.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 258, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCheckpointIsolatedLoading(global::Miberia.T12Data.Sql.Ast.TdCheckpointIsolatedLoading node, TContext ctx)
    {
        this.VisitBaseIsolatedLoading(node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 258, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCheckpointIsolatedLoading(global::Miberia.T12Data.Sql.Ast.TdCheckpointIsolatedLoading node, TContext ctx)
    {
        this.BeforeChildrenBaseIsolatedLoading(node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 258, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCheckpointIsolatedLoading(global::Miberia.T12Data.Sql.Ast.TdCheckpointIsolatedLoading node, TContext ctx)
    {
        this.AfterChildrenBaseIsolatedLoading(node, ctx);
    }
    
    /// <summary>
    /// EnterNode for the checkpoint node, forwarding to EnterNodeBaseIsolatedLoading so the shared
    /// isolated-loading handling also sees the entry.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 258, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCheckpointIsolatedLoading(global::Miberia.T12Data.Sql.Ast.TdCheckpointIsolatedLoading node, TContext ctx)
    {
        this.EnterNodeBaseIsolatedLoading(node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 258, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCheckpointIsolatedLoading(global::Miberia.T12Data.Sql.Ast.TdCheckpointIsolatedLoading node, TContext ctx)
    {
        this.ExitNodeBaseIsolatedLoading(node, ctx);
    }
    
    /// <summary>
    /// TdEndIsolatedLoading, group 259, uses exactly the targets of the checkpoint group; the two
    /// groups differ only in node type and attribute number, so behaviour common to both sits in
    /// the BaseIsolatedLoading hooks and behaviour that differs goes in overrides of these per-type
    /// hooks.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 259, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitEndIsolatedLoading(global::Miberia.T12Data.Sql.Ast.TdEndIsolatedLoading node, TContext ctx)
    {
        this.VisitBaseIsolatedLoading(node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 259, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenEndIsolatedLoading(global::Miberia.T12Data.Sql.Ast.TdEndIsolatedLoading node, TContext ctx)
    {
        this.BeforeChildrenBaseIsolatedLoading(node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 259, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenEndIsolatedLoading(global::Miberia.T12Data.Sql.Ast.TdEndIsolatedLoading node, TContext ctx)
    {
        this.AfterChildrenBaseIsolatedLoading(node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 259, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeEndIsolatedLoading(global::Miberia.T12Data.Sql.Ast.TdEndIsolatedLoading node, TContext ctx)
    {
        this.EnterNodeBaseIsolatedLoading(node, ctx);
    }
    
    /// <summary>
    /// ExitNode for the end node, the last BaseIsolatedLoading forward in this file.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 259, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeEndIsolatedLoading(global::Miberia.T12Data.Sql.Ast.TdEndIsolatedLoading node, TContext ctx)
    {
        this.ExitNodeBaseIsolatedLoading(node, ctx);
    }
    
    /// <summary>
    /// TdIsolatedLoadingInSession, group 260, is handled as a compound node; the calls carry no
    /// cast, so each binds to the Compound overload best matching the node's static type.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 260, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitIsolatedLoadingInSession(global::Miberia.T12Data.Sql.Ast.TdIsolatedLoadingInSession node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 260, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIsolatedLoadingInSession(global::Miberia.T12Data.Sql.Ast.TdIsolatedLoadingInSession node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 260, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIsolatedLoadingInSession(global::Miberia.T12Data.Sql.Ast.TdIsolatedLoadingInSession node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 260, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIsolatedLoadingInSession(global::Miberia.T12Data.Sql.Ast.TdIsolatedLoadingInSession node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    
    /// <summary>
    /// ExitNode for the in-session node, forwarded to ExitNodeCompound like its other four hooks.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 260, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIsolatedLoadingInSession(global::Miberia.T12Data.Sql.Ast.TdIsolatedLoadingInSession node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    
    /// <summary>
    /// TdOverrideSession, group 261, shares the compound route with the in-session node above, so
    /// whatever the Compound hooks do applies to both unless a derived class overrides one of these
    /// per-type groups.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 261, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitOverrideSession(global::Miberia.T12Data.Sql.Ast.TdOverrideSession node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 261, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOverrideSession(global::Miberia.T12Data.Sql.Ast.TdOverrideSession node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 261, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOverrideSession(global::Miberia.T12Data.Sql.Ast.TdOverrideSession node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 261, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOverrideSession(global::Miberia.T12Data.Sql.Ast.TdOverrideSession node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    
    /// <summary>
    /// ExitNode for the override-session node, ending its compound route.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 261, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOverrideSession(global::Miberia.T12Data.Sql.Ast.TdOverrideSession node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    
    /// <summary>
    /// TdDeclareStamentBody, group 262, forwards to the hooks named DeclareStatementBody after a
    /// cast to SqlDeclareStatementBody; the Td hook names and the target names are spelled
    /// differently, so a search for one name alone does not find the other side of this link.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 262, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitDeclareStamentBody(global::Miberia.T12Data.Sql.Ast.TdDeclareStamentBody node, TContext ctx)
    {
        this.VisitDeclareStatementBody((global::Miberia.AnsiSql.AST.SqlDeclareStatementBody)node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 262, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDeclareStamentBody(global::Miberia.T12Data.Sql.Ast.TdDeclareStamentBody node, TContext ctx)
    {
        this.BeforeChildrenDeclareStatementBody((global::Miberia.AnsiSql.AST.SqlDeclareStatementBody)node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 262, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDeclareStamentBody(global::Miberia.T12Data.Sql.Ast.TdDeclareStamentBody node, TContext ctx)
    {
        this.AfterChildrenDeclareStatementBody((global::Miberia.AnsiSql.AST.SqlDeclareStatementBody)node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 262, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDeclareStamentBody(global::Miberia.T12Data.Sql.Ast.TdDeclareStamentBody node, TContext ctx)
    {
        this.EnterNodeDeclareStatementBody((global::Miberia.AnsiSql.AST.SqlDeclareStatementBody)node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 262, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDeclareStamentBody(global::Miberia.T12Data.Sql.Ast.TdDeclareStamentBody node, TContext ctx)
    {
        this.ExitNodeDeclareStatementBody((global::Miberia.AnsiSql.AST.SqlDeclareStatementBody)node, ctx);
    }
    
    /// <summary>
    /// TdLocalConditionDeclaration, group 263, also goes to the Compound hooks, but unlike the two
    /// session nodes it casts to SqlCompound first, so the SqlCompound overload is chosen even if a
    /// narrower Compound overload accepts the Td type.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 263, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitLocalConditionDeclaration(global::Miberia.T12Data.Sql.Ast.TdLocalConditionDeclaration node, TContext ctx)
    {
        this.VisitCompound((global::Miberia.AnsiSql.AST.SqlCompound)node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 263, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLocalConditionDeclaration(global::Miberia.T12Data.Sql.Ast.TdLocalConditionDeclaration node, TContext ctx)
    {
        this.BeforeChildrenCompound((global::Miberia.AnsiSql.AST.SqlCompound)node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 263, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLocalConditionDeclaration(global::Miberia.T12Data.Sql.Ast.TdLocalConditionDeclaration node, TContext ctx)
    {
        this.AfterChildrenCompound((global::Miberia.AnsiSql.AST.SqlCompound)node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 263, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLocalConditionDeclaration(global::Miberia.T12Data.Sql.Ast.TdLocalConditionDeclaration node, TContext ctx)
    {
        this.EnterNodeCompound((global::Miberia.AnsiSql.AST.SqlCompound)node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 263, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLocalConditionDeclaration(global::Miberia.T12Data.Sql.Ast.TdLocalConditionDeclaration node, TContext ctx)
    {
        this.ExitNodeCompound((global::Miberia.AnsiSql.AST.SqlCompound)node, ctx);
    }
    
    /// <summary>
    /// TdLocalVariableDeclare, group 264, forwards to hooks with the very same names, overloaded on
    /// the node type, and relies on the cast to reach the SqlLocalVariableDeclare versions.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 264, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitLocalVariableDeclare(global::Miberia.T12Data.Sql.Ast.TdLocalVariableDeclare node, TContext ctx)
    {
        // Without this cast the call would bind to this same overload, since the argument's static
        // type TdLocalVariableDeclare matches it best, and the method would call itself until the
        // stack overflows; the cast is what sends it to the generic overload.
        this.VisitLocalVariableDeclare((global::Miberia.AnsiSql.AST.SqlLocalVariableDeclare)node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 264, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLocalVariableDeclare(global::Miberia.T12Data.Sql.Ast.TdLocalVariableDeclare node, TContext ctx)
    {
        // The same cast keeps BeforeChildrenLocalVariableDeclare from calling itself; without it
        // the call resolves to this method.
        this.BeforeChildrenLocalVariableDeclare((global::Miberia.AnsiSql.AST.SqlLocalVariableDeclare)node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 264, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLocalVariableDeclare(global::Miberia.T12Data.Sql.Ast.TdLocalVariableDeclare node, TContext ctx)
    {
        // As above, the cast is needed to reach the SqlLocalVariableDeclare overload of
        // AfterChildrenLocalVariableDeclare rather than this method.
        this.AfterChildrenLocalVariableDeclare((global::Miberia.AnsiSql.AST.SqlLocalVariableDeclare)node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 264, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLocalVariableDeclare(global::Miberia.T12Data.Sql.Ast.TdLocalVariableDeclare node, TContext ctx)
    {
        // EnterNode forwards through the cast to the generic overload; without it this hook would
        // recurse on itself.
        this.EnterNodeLocalVariableDeclare((global::Miberia.AnsiSql.AST.SqlLocalVariableDeclare)node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 264, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLocalVariableDeclare(global::Miberia.T12Data.Sql.Ast.TdLocalVariableDeclare node, TContext ctx)
    {
        // ExitNode likewise depends on the cast to avoid binding back to itself.
        this.ExitNodeLocalVariableDeclare((global::Miberia.AnsiSql.AST.SqlLocalVariableDeclare)node, ctx);
    }
    
    /// <summary>
    /// TdLoggingLimitSqlText (265), TdLoggingLimitSummary (266) and TdLoggingLimitThreshold (267)
    /// all forward uncast to the QueryLoggingLimitCondition hooks, so the generic logging-limit
    /// handling applies to each of them unless a derived class overrides that node's own group.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 265, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitLoggingLimitSqlText(global::Miberia.T12Data.Sql.Ast.TdLoggingLimitSqlText node, TContext ctx)
    {
        this.VisitQueryLoggingLimitCondition(node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 265, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLoggingLimitSqlText(global::Miberia.T12Data.Sql.Ast.TdLoggingLimitSqlText node, TContext ctx)
    {
        this.BeforeChildrenQueryLoggingLimitCondition(node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 265, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLoggingLimitSqlText(global::Miberia.T12Data.Sql.Ast.TdLoggingLimitSqlText node, TContext ctx)
    {
        this.AfterChildrenQueryLoggingLimitCondition(node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 265, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLoggingLimitSqlText(global::Miberia.T12Data.Sql.Ast.TdLoggingLimitSqlText node, TContext ctx)
    {
        this.EnterNodeQueryLoggingLimitCondition(node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 265, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLoggingLimitSqlText(global::Miberia.T12Data.Sql.Ast.TdLoggingLimitSqlText node, TContext ctx)
    {
        this.ExitNodeQueryLoggingLimitCondition(node, ctx);
    }
    
    /// <summary>
    /// TdLoggingLimitSummary takes the same route as the SqlText node; only the node type and group
    /// number 266 differ.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 266, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitLoggingLimitSummary(global::Miberia.T12Data.Sql.Ast.TdLoggingLimitSummary node, TContext ctx)
    {
        this.VisitQueryLoggingLimitCondition(node, ctx);
    }
    
    /// <summary>
    /// BeforeChildren for the summary node goes to the generic logging-limit hook of that moment.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 266, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLoggingLimitSummary(global::Miberia.T12Data.Sql.Ast.TdLoggingLimitSummary node, TContext ctx)
    {
        this.BeforeChildrenQueryLoggingLimitCondition(node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 266, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLoggingLimitSummary(global::Miberia.T12Data.Sql.Ast.TdLoggingLimitSummary node, TContext ctx)
    {
        this.AfterChildrenQueryLoggingLimitCondition(node, ctx);
    }
    
    /// <summary>
    /// EnterNode for the summary node, bound to the QueryLoggingLimitCondition overload chosen from
    /// the node's static type.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 266, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLoggingLimitSummary(global::Miberia.T12Data.Sql.Ast.TdLoggingLimitSummary node, TContext ctx)
    {
        this.EnterNodeQueryLoggingLimitCondition(node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 266, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLoggingLimitSummary(global::Miberia.T12Data.Sql.Ast.TdLoggingLimitSummary node, TContext ctx)
    {
        this.ExitNodeQueryLoggingLimitCondition(node, ctx);
    }
    
    /// <summary>
    /// TdLoggingLimitThreshold, group 267, is routed to the QueryLoggingLimitCondition hooks like
    /// the other two logging-limit nodes.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 267, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitLoggingLimitThreshold(global::Miberia.T12Data.Sql.Ast.TdLoggingLimitThreshold node, TContext ctx)
    {
        this.VisitQueryLoggingLimitCondition(node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 267, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLoggingLimitThreshold(global::Miberia.T12Data.Sql.Ast.TdLoggingLimitThreshold node, TContext ctx)
    {
        this.BeforeChildrenQueryLoggingLimitCondition(node, ctx);
    }
    
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 267, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLoggingLimitThreshold(global::Miberia.T12Data.Sql.Ast.TdLoggingLimitThreshold node, TContext ctx)
    {
        this.AfterChildrenQueryLoggingLimitCondition(node, ctx);
    }
    
    /// <summary>
    /// EnterNode for the threshold node, the last hook in this file, forwarding to
    /// EnterNodeQueryLoggingLimitCondition with ctx unchanged.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 267, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLoggingLimitThreshold(global::Miberia.T12Data.Sql.Ast.TdLoggingLimitThreshold node, TContext ctx)
    {
        this.EnterNodeQueryLoggingLimitCondition(node, ctx);
    }
}
