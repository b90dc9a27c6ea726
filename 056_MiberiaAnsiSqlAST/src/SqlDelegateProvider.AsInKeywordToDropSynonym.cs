/*
 * Routes each of a set of SQL syntax-tree node types through five traversal hooks: Visit,
 * BeforeChildren, AfterChildren, EnterNode and ExitNode. A DelegateRequestAttribute tags each hook
 * with its request kind. Every hook here does no work of its own and hands the node and context
 * unchanged to the same hook of a broader category: keyword, compound, statement, loop body, for
 * body or data-definition statement. Overriding one specific hook therefore affects a single node
 * type, while overriding a category hook affects every type that forwards to it. No state is held
 * here; anything shared between calls travels in the TContext argument.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.AnsiSql.AST
{
    [DelegateProviderRoot(0, 992)]
    public abstract partial class SqlDelegateProvider<TContext>:DelegateProviderBase<TContext>
    {
        /// <summary>
        /// All five SqlAsInKeyword hooks share the second attribute value 988 and differ only in
        /// the VisitorRequest member. The other node types in this file each use their own value,
        /// from 768 through 786, repeated across that type's hooks.
        /// </summary>
        [DelegateRequestAttribute(0, 988, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitAsInKeyword(SqlAsInKeyword node, TContext ctx)
        {
            // Forwards to the keyword hook, so an SqlAsInKeyword is handled exactly like any
            // keyword unless this method is overridden. The call compiles only because
            // SqlAsInKeyword is accepted where VisitKeyword takes its node.
            VisitKeyword(node, ctx);
        }
        
        /// <summary>
        /// BeforeChildren for SqlAsInKeyword is routed the same way as Visit. A subclass can change
        /// this one phase for this node type without touching the keyword hook that other keyword
        /// nodes still reach.
        /// </summary>
        [DelegateRequestAttribute(0, 988, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAsInKeyword(SqlAsInKeyword node, TContext ctx)
        {
            // ctx is passed through as received, so whatever the keyword hook records in the
            // context is visible to later hooks that get the same ctx.
            BeforeChildrenKeyword(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 988, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAsInKeyword(SqlAsInKeyword node, TContext ctx)
        {
            // An override of this method that does not call the base version stops
            // AfterChildrenKeyword from running for SqlAsInKeyword nodes, while other keyword
            // nodes are unaffected.
            AfterChildrenKeyword(node, ctx);
        }
        
        /// <summary>
        /// EnterNode and ExitNode follow the same one-line forwarding as the three hooks above,
        /// keeping all five phases of SqlAsInKeyword consistent with the keyword category.
        /// </summary>
        [DelegateRequestAttribute(0, 988, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAsInKeyword(SqlAsInKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 988, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAsInKeyword(SqlAsInKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// SqlByExpr is the first of four node types here whose hooks all forward to the compound
        /// hooks. The others are SqlCursorCall, SqlCaseElseStatement and SqlCaseWhenStatement, so
        /// overriding VisitCompound reaches all four.
        /// </summary>
        [DelegateRequestAttribute(0, 768, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitByExpr(SqlByExpr node, TContext ctx)
        {
            // Passes the node to the compound Visit hook unchanged. Changing how a by-expression
            // is visited alone means overriding this method rather than VisitCompound.
            VisitCompound(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 768, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenByExpr(SqlByExpr node, TContext ctx)
        {
            // The node is accepted as an argument to BeforeChildrenCompound, which is what lets
            // the by-expression share that hook with the other compound-routed types.
            BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 768, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenByExpr(SqlByExpr node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 768, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeByExpr(SqlByExpr node, TContext ctx)
        {
            // Each hook forwards to the hook of the same phase. EnterNode goes to
            // EnterNodeCompound and never to another phase, so phase ordering is whatever the
            // traversal that calls these hooks imposes.
            EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 768, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeByExpr(SqlByExpr node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlCursorCall uses the attribute value 769 on all five hooks, one above SqlByExpr. Each
        /// of its hooks forwards to the compound category.
        /// </summary>
        [DelegateRequestAttribute(0, 769, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitCursorCall(SqlCursorCall node, TContext ctx)
        {
            // A cursor call is visited as a compound node. Overriding VisitCompound therefore
            // changes cursor calls too, unless this method is also overridden without calling
            // base.
            VisitCompound(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 769, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCursorCall(SqlCursorCall node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 769, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCursorCall(SqlCursorCall node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 769, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCursorCall(SqlCursorCall node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 769, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCursorCall(SqlCursorCall node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlForDoLoopBody is one of five body types routed to the BaseLoopBody hooks, along with
        /// SqlLoopBody, SqlRepeatBody, SqlWhileBeginEndBody and SqlWhileDoBody.
        /// </summary>
        [DelegateRequestAttribute(0, 770, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitForDoLoopBody(SqlForDoLoopBody node, TContext ctx)
        {
            // Forwards to the loop-body Visit hook, not the for-body one used by SqlForQueryBody
            // and SqlForRangeBody. Code written against VisitBaseForBody does not see this node
            // type.
            VisitBaseLoopBody(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 770, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenForDoLoopBody(SqlForDoLoopBody node, TContext ctx)
        {
            BeforeChildrenBaseLoopBody(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 770, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenForDoLoopBody(SqlForDoLoopBody node, TContext ctx)
        {
            // The after-children phase of this body goes to AfterChildrenBaseLoopBody, the same
            // target as every other loop-body type in this file.
            AfterChildrenBaseLoopBody(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 770, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForDoLoopBody(SqlForDoLoopBody node, TContext ctx)
        {
            EnterNodeBaseLoopBody(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 770, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForDoLoopBody(SqlForDoLoopBody node, TContext ctx)
        {
            ExitNodeBaseLoopBody(node, ctx);
        }

        /// <summary>
        /// SqlForQueryBody and SqlForRangeBody are the only types here routed to the BaseForBody
        /// hooks, so an override of a BaseForBody hook reaches just these two from this file.
        /// </summary>
        [DelegateRequestAttribute(0, 771, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitForQueryBody(SqlForQueryBody node, TContext ctx)
        {
            // Passes the query form of a for body to the shared for-body Visit hook with ctx
            // untouched.
            VisitBaseForBody(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 771, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenForQueryBody(SqlForQueryBody node, TContext ctx)
        {
            BeforeChildrenBaseForBody(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 771, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenForQueryBody(SqlForQueryBody node, TContext ctx)
        {
            AfterChildrenBaseForBody(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 771, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForQueryBody(SqlForQueryBody node, TContext ctx)
        {
            // EnterNode for the query body joins the for-body category on entry, mirroring the
            // other four phases of this type.
            EnterNodeBaseForBody(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 771, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForQueryBody(SqlForQueryBody node, TContext ctx)
        {
            ExitNodeBaseForBody(node, ctx);
        }

        /// <summary>
        /// SqlForRangeBody, with value 772, mirrors SqlForQueryBody hook for hook. Both reach the
        /// same BaseForBody handlers, and only overriding these methods separates their behavior.
        /// </summary>
        [DelegateRequestAttribute(0, 772, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitForRangeBody(SqlForRangeBody node, TContext ctx)
        {
            // For example, an override of VisitBaseForBody runs for both a range body and a query
            // body, because both Visit hooks forward there.
            VisitBaseForBody(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 772, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenForRangeBody(SqlForRangeBody node, TContext ctx)
        {
            BeforeChildrenBaseForBody(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 772, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenForRangeBody(SqlForRangeBody node, TContext ctx)
        {
            AfterChildrenBaseForBody(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 772, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForRangeBody(SqlForRangeBody node, TContext ctx)
        {
            EnterNodeBaseForBody(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 772, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForRangeBody(SqlForRangeBody node, TContext ctx)
        {
            ExitNodeBaseForBody(node, ctx);
        }

        /// <summary>
        /// SqlForStatement is one of six node types whose hooks forward to the Stat category. The
        /// others are SqlCaseStatement, SqlCompoundStat, SqlLoop, SqlRepeat and SqlWhile.
        /// </summary>
        [DelegateRequestAttribute(0, 773, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitForStatement(SqlForStatement node, TContext ctx)
        {
            // For example, a subclass that overrides only VisitStat gets calls for a for statement
            // through this forwarder, just as it does for the five other statement-routed types.
            VisitStat(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 773, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenForStatement(SqlForStatement node, TContext ctx)
        {
            BeforeChildrenStat(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 773, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenForStatement(SqlForStatement node, TContext ctx)
        {
            // The for statement's after-children phase goes to AfterChildrenStat. Its body node, a
            // separate type, is routed to the body categories instead.
            AfterChildrenStat(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 773, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForStatement(SqlForStatement node, TContext ctx)
        {
            EnterNodeStat(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 773, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForStatement(SqlForStatement node, TContext ctx)
        {
            ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// SqlCaseElseStatement is routed to the compound hooks, unlike SqlCaseStatement, which
        /// goes to the Stat hooks. Overriding VisitStat does not reach the else branch.
        /// </summary>
        [DelegateRequestAttribute(0, 774, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitCaseElseStatement(SqlCaseElseStatement node, TContext ctx)
        {
            // Visits the else branch of a case as a compound node, with the same target as
            // SqlCaseWhenStatement.
            VisitCompound(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 774, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCaseElseStatement(SqlCaseElseStatement node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 774, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCaseElseStatement(SqlCaseElseStatement node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 774, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCaseElseStatement(SqlCaseElseStatement node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 774, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCaseElseStatement(SqlCaseElseStatement node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlCaseStatement, value 775, uses the statement category for all five phases, while its
        /// when and else parts use the compound category.
        /// </summary>
        [DelegateRequestAttribute(0, 775, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitCaseStatement(SqlCaseStatement node, TContext ctx)
        {
            // A statement-level override therefore sees the case statement itself but not its when
            // and else parts, which reach VisitCompound through their own hooks.
            VisitStat(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 775, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCaseStatement(SqlCaseStatement node, TContext ctx)
        {
            BeforeChildrenStat(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 775, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCaseStatement(SqlCaseStatement node, TContext ctx)
        {
            AfterChildrenStat(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 775, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCaseStatement(SqlCaseStatement node, TContext ctx)
        {
            EnterNodeStat(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 775, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCaseStatement(SqlCaseStatement node, TContext ctx)
        {
            ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// SqlCaseWhenStatement, value 776, forwards all five phases to the compound hooks,
        /// matching SqlCaseElseStatement.
        /// </summary>
        [DelegateRequestAttribute(0, 776, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitCaseWhenStatement(SqlCaseWhenStatement node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 776, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCaseWhenStatement(SqlCaseWhenStatement node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 776, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCaseWhenStatement(SqlCaseWhenStatement node, TContext ctx)
        {
            // After the children of a when branch, control goes to AfterChildrenCompound with the
            // same ctx the branch was entered with.
            AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 776, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCaseWhenStatement(SqlCaseWhenStatement node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 776, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCaseWhenStatement(SqlCaseWhenStatement node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlCompoundStat is routed to the Stat hooks, not the Compound hooks, despite its name.
        /// Overriding VisitCompound does not affect it.
        /// </summary>
        [DelegateRequestAttribute(0, 777, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitCompoundStat(SqlCompoundStat node, TContext ctx)
        {
            // Forwards a compound statement to VisitStat, so it is handled alongside loop, repeat,
            // while, for and case statements.
            VisitStat(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 777, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompoundStat(SqlCompoundStat node, TContext ctx)
        {
            BeforeChildrenStat(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 777, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompoundStat(SqlCompoundStat node, TContext ctx)
        {
            AfterChildrenStat(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 777, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompoundStat(SqlCompoundStat node, TContext ctx)
        {
            EnterNodeStat(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 777, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompoundStat(SqlCompoundStat node, TContext ctx)
        {
            ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// SqlLoop, value 778, is a statement-routed type. Its body type, SqlLoopBody, is routed to
        /// the loop-body category under its own value, 779.
        /// </summary>
        [DelegateRequestAttribute(0, 778, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitLoop(SqlLoop node, TContext ctx)
        {
            // A loop node reaches VisitStat directly. Loop-specific handling belongs in an
            // override of this method rather than in the shared statement hook.
            VisitStat(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 778, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLoop(SqlLoop node, TContext ctx)
        {
            BeforeChildrenStat(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 778, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLoop(SqlLoop node, TContext ctx)
        {
            AfterChildrenStat(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 778, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLoop(SqlLoop node, TContext ctx)
        {
            EnterNodeStat(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 778, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLoop(SqlLoop node, TContext ctx)
        {
            ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// SqlLoopBody uses the BaseLoopBody hooks for all five phases, the same targets as the
        /// for-do, repeat and both while body types.
        /// </summary>
        [DelegateRequestAttribute(0, 779, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitLoopBody(SqlLoopBody node, TContext ctx)
        {
            // Passes the body to the loop-body Visit hook so that the bodies of different loop
            // forms can be handled by one override.
            VisitBaseLoopBody(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 779, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLoopBody(SqlLoopBody node, TContext ctx)
        {
            BeforeChildrenBaseLoopBody(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 779, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLoopBody(SqlLoopBody node, TContext ctx)
        {
            AfterChildrenBaseLoopBody(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 779, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLoopBody(SqlLoopBody node, TContext ctx)
        {
            EnterNodeBaseLoopBody(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 779, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLoopBody(SqlLoopBody node, TContext ctx)
        {
            ExitNodeBaseLoopBody(node, ctx);
        }

        /// <summary>
        /// SqlRepeat, value 780, follows the statement-and-body split used by SqlLoop. This node
        /// goes to Stat, and SqlRepeatBody goes to BaseLoopBody.
        /// </summary>
        [DelegateRequestAttribute(0, 780, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitRepeat(SqlRepeat node, TContext ctx)
        {
            // The repeat statement is visited as a statement. Its body reaches the loop-body hook
            // separately through VisitRepeatBody.
            VisitStat(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 780, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRepeat(SqlRepeat node, TContext ctx)
        {
            BeforeChildrenStat(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 780, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRepeat(SqlRepeat node, TContext ctx)
        {
            AfterChildrenStat(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 780, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRepeat(SqlRepeat node, TContext ctx)
        {
            EnterNodeStat(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 780, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRepeat(SqlRepeat node, TContext ctx)
        {
            ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// SqlRepeatBody, value 781, forwards each phase to the matching BaseLoopBody hook.
        /// </summary>
        [DelegateRequestAttribute(0, 781, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitRepeatBody(SqlRepeatBody node, TContext ctx)
        {
            VisitBaseLoopBody(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 781, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRepeatBody(SqlRepeatBody node, TContext ctx)
        {
            BeforeChildrenBaseLoopBody(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 781, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRepeatBody(SqlRepeatBody node, TContext ctx)
        {
            AfterChildrenBaseLoopBody(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 781, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRepeatBody(SqlRepeatBody node, TContext ctx)
        {
            EnterNodeBaseLoopBody(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 781, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRepeatBody(SqlRepeatBody node, TContext ctx)
        {
            // ExitNode for a repeat body ends in ExitNodeBaseLoopBody, the same exit hook as the
            // other loop bodies.
            ExitNodeBaseLoopBody(node, ctx);
        }

        /// <summary>
        /// SqlWhile, value 782, is the last statement-routed type in this file. It has two body
        /// types, SqlWhileBeginEndBody and SqlWhileDoBody, both routed to the loop-body hooks.
        /// </summary>
        [DelegateRequestAttribute(0, 782, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitWhile(SqlWhile node, TContext ctx)
        {
            // A while statement is visited as a statement, and whichever of its two body forms is
            // present reaches VisitBaseLoopBody.
            VisitStat(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 782, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWhile(SqlWhile node, TContext ctx)
        {
            BeforeChildrenStat(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 782, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWhile(SqlWhile node, TContext ctx)
        {
            AfterChildrenStat(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 782, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWhile(SqlWhile node, TContext ctx)
        {
            EnterNodeStat(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 782, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWhile(SqlWhile node, TContext ctx)
        {
            ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// SqlWhileBeginEndBody, value 783, forwards every phase to the BaseLoopBody hooks, so a
        /// loop-body override treats it the same as SqlWhileDoBody.
        /// </summary>
        [DelegateRequestAttribute(0, 783, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitWhileBeginEndBody(SqlWhileBeginEndBody node, TContext ctx)
        {
            // Passes the begin-end form of a while body to the loop-body Visit hook with ctx
            // unchanged.
            VisitBaseLoopBody(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 783, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWhileBeginEndBody(SqlWhileBeginEndBody node, TContext ctx)
        {
            BeforeChildrenBaseLoopBody(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 783, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWhileBeginEndBody(SqlWhileBeginEndBody node, TContext ctx)
        {
            AfterChildrenBaseLoopBody(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 783, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWhileBeginEndBody(SqlWhileBeginEndBody node, TContext ctx)
        {
            EnterNodeBaseLoopBody(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 783, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWhileBeginEndBody(SqlWhileBeginEndBody node, TContext ctx)
        {
            ExitNodeBaseLoopBody(node, ctx);
        }

        /// <summary>
        /// SqlWhileDoBody, value 784, routes like SqlWhileBeginEndBody. Overriding these methods is
        /// the only way to treat the two while-body forms differently.
        /// </summary>
        [DelegateRequestAttribute(0, 784, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitWhileDoBody(SqlWhileDoBody node, TContext ctx)
        {
            VisitBaseLoopBody(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 784, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWhileDoBody(SqlWhileDoBody node, TContext ctx)
        {
            BeforeChildrenBaseLoopBody(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 784, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWhileDoBody(SqlWhileDoBody node, TContext ctx)
        {
            AfterChildrenBaseLoopBody(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 784, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWhileDoBody(SqlWhileDoBody node, TContext ctx)
        {
            EnterNodeBaseLoopBody(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 784, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWhileDoBody(SqlWhileDoBody node, TContext ctx)
        {
            ExitNodeBaseLoopBody(node, ctx);
        }

        /// <summary>
        /// SqlCreateSynonym, value 785, is routed to the DataDefinitionLanguage hooks for all five
        /// phases.
        /// </summary>
        [DelegateRequestAttribute(0, 785, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitCreateSynonym(SqlCreateSynonym node, TContext ctx)
        {
            // Forwards to the data-definition Visit hook, so logic shared by data-definition
            // statements also runs for CREATE SYNONYM nodes.
            VisitDataDefinitionLanguage(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 785, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateSynonym(SqlCreateSynonym node, TContext ctx)
        {
            BeforeChildrenDataDefinitionLanguage(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 785, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateSynonym(SqlCreateSynonym node, TContext ctx)
        {
            AfterChildrenDataDefinitionLanguage(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 785, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateSynonym(SqlCreateSynonym node, TContext ctx)
        {
            EnterNodeDataDefinitionLanguage(node, ctx);
        }
        
        [DelegateRequestAttribute(0, 785, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateSynonym(SqlCreateSynonym node, TContext ctx)
        {
            // On exit, the create-synonym node is handed to ExitNodeDataDefinitionLanguage,
            // matching its other four phases.
            ExitNodeDataDefinitionLanguage(node, ctx);
        }

        /// <summary>
        /// SqlDropSynonym, value 786, routes its Visit hook to the data-definition category, the
        /// same target as SqlCreateSynonym.
        /// </summary>
        [DelegateRequestAttribute(0, 786, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitDropSynonym(SqlDropSynonym node, TContext ctx)
        {
            // A VisitDataDefinitionLanguage override therefore runs for both create and drop
            // synonym nodes unless this method is overridden.
            VisitDataDefinitionLanguage(node, ctx);
        }
    }
}
