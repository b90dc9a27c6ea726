/*
 * Adapts each T-SQL AST node type to the provider's per-node callbacks: every nested class is an
 * AstDelegate bound to one node type, and each hook it overrides forwards the node and the
 * traversal context unchanged to the owner method named after that hook and node kind. No delegate
 * keeps state of its own, so any data gathered during a walk must live in TContext or in the owner
 * provider. The routine body, select body and stat delegates cast their node to the ANSI base
 * types SqlRoutineBody, SqlSelectBody and SqlStat before forwarding. When each hook runs, and
 * whether children are walked, is left to the AstDelegate base and the VisitorRequest it receives.
 */
using Zenletia.Common;
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast;

[DelegateProviderRoot(1, 609)]
public abstract partial class TSqlDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    private partial class RangeOptionStatementDelegate : AstDelegate<TSqlRangeOptionStatement, TContext>
    {
        /// <summary>
        /// In this class body only three hooks are overridden, AfterChildren, EnterNode and
        /// ExitNode, and each hands the range option statement and context straight to the owner
        /// method with the same hook name, with no null check on the node.
        /// </summary>
        protected override void AfterChildren(TSqlRangeOptionStatement node, TContext ctx)
        {
            owner.AfterChildrenRangeOptionStatement(node, ctx);
        }

        /// <summary>
        /// The delegate stores nothing, so anything EnterNodeRangeOptionStatement wants to carry to
        /// a later hook has to be kept in ctx or on the owner.
        /// </summary>
        protected override void EnterNode(TSqlRangeOptionStatement node, TContext ctx)
        {
            owner.EnterNodeRangeOptionStatement(node, ctx);
        }

        /// <summary>
        /// Nothing runs here besides the owner call, so changing what happens on exit from a range
        /// option statement means changing ExitNodeRangeOptionStatement, not this class.
        /// </summary>
        protected override void ExitNode(TSqlRangeOptionStatement node, TContext ctx)
        {
            owner.ExitNodeRangeOptionStatement(node, ctx);
        }
    }

    /// <summary>
    /// Primary constructor: request goes straight to the AstDelegate base constructor, while owner
    /// is captured and kept for the delegate's lifetime so every hook can call back into that
    /// provider; the same shape is repeated by every delegate class below.
    /// </summary>
    private class ReconfigureStatementDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlReconfigureStatement, TContext>(request)
    {
        /// <summary>
        /// The node keeps its static type TSqlReconfigureStatement here, so the owner method gets
        /// T-SQL specific members without a cast, unlike the routine body, select body and stat
        /// delegates.
        /// </summary>
        protected override void Visit(TSqlReconfigureStatement node, TContext ctx)
        {
            owner.VisitReconfigureStatement(node, ctx);
        }

        /// <summary>
        /// Each hook maps one to one onto an owner method, so BeforeChildren never triggers
        /// AfterChildren or any other owner call on its own; the base class decides which hooks run
        /// and when.
        /// </summary>
        protected override void BeforeChildren(TSqlReconfigureStatement node, TContext ctx)
        {
            owner.BeforeChildrenReconfigureStatement(node, ctx);
        }

        protected override void AfterChildren(TSqlReconfigureStatement node, TContext ctx)
        {
            owner.AfterChildrenReconfigureStatement(node, ctx);
        }

        /// <summary>
        /// A null node is not rejected here; whatever the base passes in reaches
        /// EnterNodeReconfigureStatement as is, so any null handling belongs in the owner.
        /// </summary>
        protected override void EnterNode(TSqlReconfigureStatement node, TContext ctx)
        {
            owner.EnterNodeReconfigureStatement(node, ctx);
        }

        protected override void ExitNode(TSqlReconfigureStatement node, TContext ctx)
        {
            owner.ExitNodeReconfigureStatement(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for rename statements, built like the reconfigure delegate: the request configures
    /// the base, and the owner receives all five hook calls for TSqlRenameObjectStatement nodes.
    /// </summary>
    private class RenameObjectStatementDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlRenameObjectStatement, TContext>(request)
    {
        /// <summary>
        /// Returns nothing, so any result of visiting a rename statement has to be written into ctx
        /// or kept by the owner; this method cannot pass a value back to the walker.
        /// </summary>
        protected override void Visit(TSqlRenameObjectStatement node, TContext ctx)
        {
            owner.VisitRenameObjectStatement(node, ctx);
        }

        protected override void BeforeChildren(TSqlRenameObjectStatement node, TContext ctx)
        {
            owner.BeforeChildrenRenameObjectStatement(node, ctx);
        }

        protected override void AfterChildren(TSqlRenameObjectStatement node, TContext ctx)
        {
            owner.AfterChildrenRenameObjectStatement(node, ctx);
        }

        protected override void EnterNode(TSqlRenameObjectStatement node, TContext ctx)
        {
            owner.EnterNodeRenameObjectStatement(node, ctx);
        }

        protected override void ExitNode(TSqlRenameObjectStatement node, TContext ctx)
        {
            owner.ExitNodeRenameObjectStatement(node, ctx);
        }
    }

    /// <summary>
    /// Routes the five hooks for TSqlReturnsTableType nodes to owner methods with the
    /// ReturnsTableType suffix; the node keeps its T-SQL type throughout.
    /// </summary>
    private class ReturnsTableTypeDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlReturnsTableType, TContext>(request)
    {
        protected override void Visit(TSqlReturnsTableType node, TContext ctx)
        {
            owner.VisitReturnsTableType(node, ctx);
        }

        /// <summary>
        /// BeforeChildren and AfterChildren both pass the same ctx instance they are given, so work
        /// split between them, such as opening and closing a scope, must be coordinated through
        /// that context.
        /// </summary>
        protected override void BeforeChildren(TSqlReturnsTableType node, TContext ctx)
        {
            owner.BeforeChildrenReturnsTableType(node, ctx);
        }

        protected override void AfterChildren(TSqlReturnsTableType node, TContext ctx)
        {
            owner.AfterChildrenReturnsTableType(node, ctx);
        }

        protected override void EnterNode(TSqlReturnsTableType node, TContext ctx)
        {
            owner.EnterNodeReturnsTableType(node, ctx);
        }

        protected override void ExitNode(TSqlReturnsTableType node, TContext ctx)
        {
            owner.ExitNodeReturnsTableType(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for TSqlRevertStatement nodes; each override is a single forwarding call, so adding
    /// behaviour for revert statements belongs in the owner's RevertStatement methods.
    /// </summary>
    private class RevertStatementDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlRevertStatement, TContext>(request)
    {
        /// <summary>
        /// No try or catch surrounds the call, so an exception thrown by VisitRevertStatement
        /// propagates out of this hook to whatever invoked it.
        /// </summary>
        protected override void Visit(TSqlRevertStatement node, TContext ctx)
        {
            owner.VisitRevertStatement(node, ctx);
        }

        protected override void BeforeChildren(TSqlRevertStatement node, TContext ctx)
        {
            owner.BeforeChildrenRevertStatement(node, ctx);
        }

        protected override void AfterChildren(TSqlRevertStatement node, TContext ctx)
        {
            owner.AfterChildrenRevertStatement(node, ctx);
        }

        protected override void EnterNode(TSqlRevertStatement node, TContext ctx)
        {
            owner.EnterNodeRevertStatement(node, ctx);
        }

        protected override void ExitNode(TSqlRevertStatement node, TContext ctx)
        {
            owner.ExitNodeRevertStatement(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for TSqlRollbackName nodes, forwarding Visit, BeforeChildren, AfterChildren,
    /// EnterNode and ExitNode to the owner methods with the RollbackName suffix.
    /// </summary>
    private class RollbackNameDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlRollbackName, TContext>(request)
    {
        /// <summary>
        /// The owner and the node are the only inputs; this delegate reads no field of the node, so
        /// a rollback name with empty parts is forwarded the same as any other.
        /// </summary>
        protected override void Visit(TSqlRollbackName node, TContext ctx)
        {
            owner.VisitRollbackName(node, ctx);
        }

        protected override void BeforeChildren(TSqlRollbackName node, TContext ctx)
        {
            owner.BeforeChildrenRollbackName(node, ctx);
        }

        protected override void AfterChildren(TSqlRollbackName node, TContext ctx)
        {
            owner.AfterChildrenRollbackName(node, ctx);
        }

        protected override void EnterNode(TSqlRollbackName node, TContext ctx)
        {
            owner.EnterNodeRollbackName(node, ctx);
        }

        protected override void ExitNode(TSqlRollbackName node, TContext ctx)
        {
            owner.ExitNodeRollbackName(node, ctx);
        }
    }

    /// <summary>
    /// Unlike most delegates here, this one widens its node to the ANSI SqlRoutineBody before every
    /// call, so the owner handles T-SQL routine bodies through its RoutineBody methods typed for
    /// the ANSI base.
    /// </summary>
    private class RoutineBodyDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlRoutineBody, TContext>(request)
    {
        protected override void Visit(TSqlRoutineBody node, TContext ctx)
        {
            // Trace: a TSqlRoutineBody arriving here is passed as (SqlRoutineBody)node, so inside
            // VisitRoutineBody it is typed as SqlRoutineBody; code there must test the runtime
            // type to reach members only TSqlRoutineBody declares.
            owner.VisitRoutineBody((SqlRoutineBody)node, ctx);
        }

        protected override void BeforeChildren(TSqlRoutineBody node, TContext ctx)
        {
            // The same cast is applied in all five hooks; changing the target type in one hook but
            // not the others would make a routine body reach the owner through differently typed
            // methods in one walk.
            owner.BeforeChildrenRoutineBody((SqlRoutineBody)node, ctx);
        }

        protected override void AfterChildren(TSqlRoutineBody node, TContext ctx)
        {
            owner.AfterChildrenRoutineBody((SqlRoutineBody)node, ctx);
        }

        protected override void EnterNode(TSqlRoutineBody node, TContext ctx)
        {
            owner.EnterNodeRoutineBody((SqlRoutineBody)node, ctx);
        }

        protected override void ExitNode(TSqlRoutineBody node, TContext ctx)
        {
            // The last of the five casts; the exit hook also sees the node only as SqlRoutineBody.
            owner.ExitNodeRoutineBody((SqlRoutineBody)node, ctx);
        }
    }

    /// <summary>
    /// Delegate for TSqlSaveTransaction nodes; the node is forwarded with its T-SQL type, with no
    /// cast as in the routine body delegate above.
    /// </summary>
    private class SaveTransactionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlSaveTransaction, TContext>(request)
    {
        /// <summary>
        /// The Visit hook forwards to VisitSaveTransaction; whether this runs before, after or
        /// instead of EnterNode is set by AstDelegate, not here.
        /// </summary>
        protected override void Visit(TSqlSaveTransaction node, TContext ctx)
        {
            owner.VisitSaveTransaction(node, ctx);
        }

        protected override void BeforeChildren(TSqlSaveTransaction node, TContext ctx)
        {
            owner.BeforeChildrenSaveTransaction(node, ctx);
        }

        protected override void AfterChildren(TSqlSaveTransaction node, TContext ctx)
        {
            owner.AfterChildrenSaveTransaction(node, ctx);
        }

        protected override void EnterNode(TSqlSaveTransaction node, TContext ctx)
        {
            owner.EnterNodeSaveTransaction(node, ctx);
        }

        protected override void ExitNode(TSqlSaveTransaction node, TContext ctx)
        {
            owner.ExitNodeSaveTransaction(node, ctx);
        }
    }

    /// <summary>
    /// Like the routine body delegate, this one casts its node, here TSqlSelectBody to the ANSI
    /// SqlSelectBody, so the owner's SelectBody methods take it in its ANSI form.
    /// </summary>
    private class SelectBodyDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlSelectBody, TContext>(request)
    {
        protected override void Visit(TSqlSelectBody node, TContext ctx)
        {
            // Trace: for a TSqlSelectBody node, this call becomes
            // VisitSelectBody((SqlSelectBody)node, ctx), so the handler's parameter is typed
            // SqlSelectBody rather than TSqlSelectBody.
            owner.VisitSelectBody((SqlSelectBody)node, ctx);
        }

        protected override void BeforeChildren(TSqlSelectBody node, TContext ctx)
        {
            // Every SelectBody hook uses the same cast, so overriding any one of the owner's
            // SelectBody methods means working against SqlSelectBody.
            owner.BeforeChildrenSelectBody((SqlSelectBody)node, ctx);
        }

        protected override void AfterChildren(TSqlSelectBody node, TContext ctx)
        {
            owner.AfterChildrenSelectBody((SqlSelectBody)node, ctx);
        }

        protected override void EnterNode(TSqlSelectBody node, TContext ctx)
        {
            owner.EnterNodeSelectBody((SqlSelectBody)node, ctx);
        }

        protected override void ExitNode(TSqlSelectBody node, TContext ctx)
        {
            // Exit is forwarded with the same widening as the other SelectBody hooks, so the
            // owner's enter and exit methods share one parameter type.
            owner.ExitNodeSelectBody((SqlSelectBody)node, ctx);
        }
    }

    /// <summary>
    /// Delegate for TSqlSendStatement nodes; each of the five hooks forwards node and ctx to the
    /// owner method with the SendStatement suffix and does nothing else.
    /// </summary>
    private class SendStatementDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlSendStatement, TContext>(request)
    {
        protected override void Visit(TSqlSendStatement node, TContext ctx)
        {
            owner.VisitSendStatement(node, ctx);
        }

        protected override void BeforeChildren(TSqlSendStatement node, TContext ctx)
        {
            owner.BeforeChildrenSendStatement(node, ctx);
        }

        protected override void AfterChildren(TSqlSendStatement node, TContext ctx)
        {
            owner.AfterChildrenSendStatement(node, ctx);
        }

        protected override void EnterNode(TSqlSendStatement node, TContext ctx)
        {
            owner.EnterNodeSendStatement(node, ctx);
        }

        protected override void ExitNode(TSqlSendStatement node, TContext ctx)
        {
            owner.ExitNodeSendStatement(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for TSqlSessionSettings nodes, forwarding the five hooks to the owner's
    /// SessionSettings methods; the argument node type is handled by its own delegate below.
    /// </summary>
    private class SessionSettingsDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlSessionSettings, TContext>(request)
    {
        protected override void Visit(TSqlSessionSettings node, TContext ctx)
        {
            // Visiting the settings node calls only VisitSessionSettings; its
            // TSqlSessionSettingsArgument children, if the walker reaches them, arrive through the
            // separate argument delegate.
            owner.VisitSessionSettings(node, ctx);
        }

        protected override void BeforeChildren(TSqlSessionSettings node, TContext ctx)
        {
            owner.BeforeChildrenSessionSettings(node, ctx);
        }

        protected override void AfterChildren(TSqlSessionSettings node, TContext ctx)
        {
            owner.AfterChildrenSessionSettings(node, ctx);
        }

        protected override void EnterNode(TSqlSessionSettings node, TContext ctx)
        {
            owner.EnterNodeSessionSettings(node, ctx);
        }

        protected override void ExitNode(TSqlSessionSettings node, TContext ctx)
        {
            owner.ExitNodeSessionSettings(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for TSqlSessionSettingsArgument nodes; each hook forwards to the owner method with
    /// the SessionSettingsArgument suffix.
    /// </summary>
    private class SessionSettingsArgumentDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlSessionSettingsArgument, TContext>(request)
    {
        protected override void Visit(TSqlSessionSettingsArgument node, TContext ctx)
        {
            // No argument value is inspected or checked here; the node goes to
            // VisitSessionSettingsArgument whatever it holds.
            owner.VisitSessionSettingsArgument(node, ctx);
        }

        protected override void BeforeChildren(TSqlSessionSettingsArgument node, TContext ctx)
        {
            owner.BeforeChildrenSessionSettingsArgument(node, ctx);
        }

        protected override void AfterChildren(TSqlSessionSettingsArgument node, TContext ctx)
        {
            owner.AfterChildrenSessionSettingsArgument(node, ctx);
        }

        protected override void EnterNode(TSqlSessionSettingsArgument node, TContext ctx)
        {
            owner.EnterNodeSessionSettingsArgument(node, ctx);
        }

        protected override void ExitNode(TSqlSessionSettingsArgument node, TContext ctx)
        {
            owner.ExitNodeSessionSettingsArgument(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for TSqlSetDateformatStatement nodes, a one to one mapping of the five hooks onto
    /// the owner's SetDateformatStatement methods.
    /// </summary>
    private class SetDateformatStatementDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlSetDateformatStatement, TContext>(request)
    {
        protected override void Visit(TSqlSetDateformatStatement node, TContext ctx)
        {
            owner.VisitSetDateformatStatement(node, ctx);
        }

        protected override void BeforeChildren(TSqlSetDateformatStatement node, TContext ctx)
        {
            owner.BeforeChildrenSetDateformatStatement(node, ctx);
        }

        protected override void AfterChildren(TSqlSetDateformatStatement node, TContext ctx)
        {
            owner.AfterChildrenSetDateformatStatement(node, ctx);
        }

        protected override void EnterNode(TSqlSetDateformatStatement node, TContext ctx)
        {
            owner.EnterNodeSetDateformatStatement(node, ctx);
        }

        protected override void ExitNode(TSqlSetDateformatStatement node, TContext ctx)
        {
            owner.ExitNodeSetDateformatStatement(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for TSqlSetDeadlockPriority nodes; each hook forwards node and ctx unchanged to the
    /// owner method with the SetDeadlockPriority suffix.
    /// </summary>
    private class SetDeadlockPriorityDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlSetDeadlockPriority, TContext>(request)
    {
        protected override void Visit(TSqlSetDeadlockPriority node, TContext ctx)
        {
            owner.VisitSetDeadlockPriority(node, ctx);
        }

        protected override void BeforeChildren(TSqlSetDeadlockPriority node, TContext ctx)
        {
            owner.BeforeChildrenSetDeadlockPriority(node, ctx);
        }

        protected override void AfterChildren(TSqlSetDeadlockPriority node, TContext ctx)
        {
            owner.AfterChildrenSetDeadlockPriority(node, ctx);
        }

        protected override void EnterNode(TSqlSetDeadlockPriority node, TContext ctx)
        {
            owner.EnterNodeSetDeadlockPriority(node, ctx);
        }

        protected override void ExitNode(TSqlSetDeadlockPriority node, TContext ctx)
        {
            owner.ExitNodeSetDeadlockPriority(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for TSqlSetIdentityInsertStatement nodes; it holds no state, so several walks can
    /// share it only as far as the owner and each ctx allow.
    /// </summary>
    private class SetIdentityInsertStatementDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlSetIdentityInsertStatement, TContext>(request)
    {
        protected override void Visit(TSqlSetIdentityInsertStatement node, TContext ctx)
        {
            owner.VisitSetIdentityInsertStatement(node, ctx);
        }

        protected override void BeforeChildren(TSqlSetIdentityInsertStatement node, TContext ctx)
        {
            owner.BeforeChildrenSetIdentityInsertStatement(node, ctx);
        }

        protected override void AfterChildren(TSqlSetIdentityInsertStatement node, TContext ctx)
        {
            owner.AfterChildrenSetIdentityInsertStatement(node, ctx);
        }

        protected override void EnterNode(TSqlSetIdentityInsertStatement node, TContext ctx)
        {
            owner.EnterNodeSetIdentityInsertStatement(node, ctx);
        }

        protected override void ExitNode(TSqlSetIdentityInsertStatement node, TContext ctx)
        {
            owner.ExitNodeSetIdentityInsertStatement(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for TSqlSetIsolationLevelStatement nodes, forwarding all five hooks without any
    /// cast or check to the owner's SetIsolationLevelStatement methods.
    /// </summary>
    private class SetIsolationLevelStatementDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlSetIsolationLevelStatement, TContext>(request)
    {
        protected override void Visit(TSqlSetIsolationLevelStatement node, TContext ctx)
        {
            owner.VisitSetIsolationLevelStatement(node, ctx);
        }

        protected override void BeforeChildren(TSqlSetIsolationLevelStatement node, TContext ctx)
        {
            owner.BeforeChildrenSetIsolationLevelStatement(node, ctx);
        }

        protected override void AfterChildren(TSqlSetIsolationLevelStatement node, TContext ctx)
        {
            owner.AfterChildrenSetIsolationLevelStatement(node, ctx);
        }

        protected override void EnterNode(TSqlSetIsolationLevelStatement node, TContext ctx)
        {
            owner.EnterNodeSetIsolationLevelStatement(node, ctx);
        }

        protected override void ExitNode(TSqlSetIsolationLevelStatement node, TContext ctx)
        {
            owner.ExitNodeSetIsolationLevelStatement(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for TSqlSetLocalVariableStatement nodes; forwarding keeps the T-SQL node type, so
    /// the owner can read the statement's own members directly.
    /// </summary>
    private class SetLocalVariableStatementDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlSetLocalVariableStatement, TContext>(request)
    {
        protected override void Visit(TSqlSetLocalVariableStatement node, TContext ctx)
        {
            owner.VisitSetLocalVariableStatement(node, ctx);
        }

        protected override void BeforeChildren(TSqlSetLocalVariableStatement node, TContext ctx)
        {
            owner.BeforeChildrenSetLocalVariableStatement(node, ctx);
        }

        protected override void AfterChildren(TSqlSetLocalVariableStatement node, TContext ctx)
        {
            owner.AfterChildrenSetLocalVariableStatement(node, ctx);
        }

        protected override void EnterNode(TSqlSetLocalVariableStatement node, TContext ctx)
        {
            owner.EnterNodeSetLocalVariableStatement(node, ctx);
        }

        protected override void ExitNode(TSqlSetLocalVariableStatement node, TContext ctx)
        {
            owner.ExitNodeSetLocalVariableStatement(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for TSqlSetStatisticsStatement nodes; each hook forwards to the owner method of the
    /// same hook name with the SetStatisticsStatement suffix.
    /// </summary>
    private class SetStatisticsStatementDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlSetStatisticsStatement, TContext>(request)
    {
        protected override void Visit(TSqlSetStatisticsStatement node, TContext ctx)
        {
            owner.VisitSetStatisticsStatement(node, ctx);
        }

        protected override void BeforeChildren(TSqlSetStatisticsStatement node, TContext ctx)
        {
            owner.BeforeChildrenSetStatisticsStatement(node, ctx);
        }

        protected override void AfterChildren(TSqlSetStatisticsStatement node, TContext ctx)
        {
            owner.AfterChildrenSetStatisticsStatement(node, ctx);
        }

        protected override void EnterNode(TSqlSetStatisticsStatement node, TContext ctx)
        {
            owner.EnterNodeSetStatisticsStatement(node, ctx);
        }

        protected override void ExitNode(TSqlSetStatisticsStatement node, TContext ctx)
        {
            owner.ExitNodeSetStatisticsStatement(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for TSqlSetUserStatement nodes, built from the same owner and request pair as the
    /// others and forwarding five hooks.
    /// </summary>
    private class SetUserStatementDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlSetUserStatement, TContext>(request)
    {
        protected override void Visit(TSqlSetUserStatement node, TContext ctx)
        {
            owner.VisitSetUserStatement(node, ctx);
        }

        protected override void BeforeChildren(TSqlSetUserStatement node, TContext ctx)
        {
            owner.BeforeChildrenSetUserStatement(node, ctx);
        }

        protected override void AfterChildren(TSqlSetUserStatement node, TContext ctx)
        {
            owner.AfterChildrenSetUserStatement(node, ctx);
        }

        protected override void EnterNode(TSqlSetUserStatement node, TContext ctx)
        {
            owner.EnterNodeSetUserStatement(node, ctx);
        }

        protected override void ExitNode(TSqlSetUserStatement node, TContext ctx)
        {
            owner.ExitNodeSetUserStatement(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for TSqlSetVariableMethod nodes; each hook is a single call to the owner method
    /// with the SetVariableMethod suffix.
    /// </summary>
    private class SetVariableMethodDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlSetVariableMethod, TContext>(request)
    {
        protected override void Visit(TSqlSetVariableMethod node, TContext ctx)
        {
            owner.VisitSetVariableMethod(node, ctx);
        }

        protected override void BeforeChildren(TSqlSetVariableMethod node, TContext ctx)
        {
            owner.BeforeChildrenSetVariableMethod(node, ctx);
        }

        protected override void AfterChildren(TSqlSetVariableMethod node, TContext ctx)
        {
            owner.AfterChildrenSetVariableMethod(node, ctx);
        }

        protected override void EnterNode(TSqlSetVariableMethod node, TContext ctx)
        {
            owner.EnterNodeSetVariableMethod(node, ctx);
        }

        protected override void ExitNode(TSqlSetVariableMethod node, TContext ctx)
        {
            owner.ExitNodeSetVariableMethod(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for TSqlSignedNumericELiteral nodes; the literal is forwarded as a node, and no
    /// value is read or converted here.
    /// </summary>
    private class SignedNumericELiteralDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlSignedNumericELiteral, TContext>(request)
    {
        protected override void Visit(TSqlSignedNumericELiteral node, TContext ctx)
        {
            owner.VisitSignedNumericELiteral(node, ctx);
        }

        protected override void BeforeChildren(TSqlSignedNumericELiteral node, TContext ctx)
        {
            owner.BeforeChildrenSignedNumericELiteral(node, ctx);
        }

        protected override void AfterChildren(TSqlSignedNumericELiteral node, TContext ctx)
        {
            owner.AfterChildrenSignedNumericELiteral(node, ctx);
        }

        protected override void EnterNode(TSqlSignedNumericELiteral node, TContext ctx)
        {
            owner.EnterNodeSignedNumericELiteral(node, ctx);
        }

        protected override void ExitNode(TSqlSignedNumericELiteral node, TContext ctx)
        {
            owner.ExitNodeSignedNumericELiteral(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for TSqlSimpleSetStatement nodes, forwarding the five hooks to the owner's
    /// SimpleSetStatement methods unchanged.
    /// </summary>
    private class SimpleSetStatementDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlSimpleSetStatement, TContext>(request)
    {
        protected override void Visit(TSqlSimpleSetStatement node, TContext ctx)
        {
            owner.VisitSimpleSetStatement(node, ctx);
        }

        protected override void BeforeChildren(TSqlSimpleSetStatement node, TContext ctx)
        {
            owner.BeforeChildrenSimpleSetStatement(node, ctx);
        }

        protected override void AfterChildren(TSqlSimpleSetStatement node, TContext ctx)
        {
            owner.AfterChildrenSimpleSetStatement(node, ctx);
        }

        protected override void EnterNode(TSqlSimpleSetStatement node, TContext ctx)
        {
            owner.EnterNodeSimpleSetStatement(node, ctx);
        }

        protected override void ExitNode(TSqlSimpleSetStatement node, TContext ctx)
        {
            owner.ExitNodeSimpleSetStatement(node, ctx);
        }
    }

    /// <summary>
    /// The third delegate that widens its node: each hook casts TSqlStat to the ANSI SqlStat before
    /// calling the owner's Stat methods.
    /// </summary>
    private class StatDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlStat, TContext>(request)
    {
        protected override void Visit(TSqlStat node, TContext ctx)
        {
            // Trace: a TSqlStat reaching Visit becomes VisitStat((SqlStat)node, ctx), so that
            // handler sees an SqlStat and must test the runtime type for T-SQL-only members.
            owner.VisitStat((SqlStat)node, ctx);
        }

        protected override void BeforeChildren(TSqlStat node, TContext ctx)
        {
            // The cast repeats in every Stat hook, keeping one parameter type across all five
            // owner calls for the same node.
            owner.BeforeChildrenStat((SqlStat)node, ctx);
        }

        protected override void AfterChildren(TSqlStat node, TContext ctx)
        {
            owner.AfterChildrenStat((SqlStat)node, ctx);
        }

        protected override void EnterNode(TSqlStat node, TContext ctx)
        {
            owner.EnterNodeStat((SqlStat)node, ctx);
        }

        /// <summary>
        /// Exit also widens to SqlStat, matching EnterNodeStat above.
        /// </summary>
        protected override void ExitNode(TSqlStat node, TContext ctx)
        {
            owner.ExitNodeStat((SqlStat)node, ctx);
        }
    }

    /// <summary>
    /// Delegate for TSqlTableHintLimited nodes; each hook forwards to the owner method with the
    /// TableHintLimited suffix and keeps the T-SQL type.
    /// </summary>
    private class TableHintLimitedDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlTableHintLimited, TContext>(request)
    {
        protected override void Visit(TSqlTableHintLimited node, TContext ctx)
        {
            owner.VisitTableHintLimited(node, ctx);
        }

        protected override void BeforeChildren(TSqlTableHintLimited node, TContext ctx)
        {
            owner.BeforeChildrenTableHintLimited(node, ctx);
        }

        protected override void AfterChildren(TSqlTableHintLimited node, TContext ctx)
        {
            owner.AfterChildrenTableHintLimited(node, ctx);
        }

        protected override void EnterNode(TSqlTableHintLimited node, TContext ctx)
        {
            owner.EnterNodeTableHintLimited(node, ctx);
        }

        protected override void ExitNode(TSqlTableHintLimited node, TContext ctx)
        {
            owner.ExitNodeTableHintLimited(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for TSqlTableValueConstructor nodes; the table factor form below has its own
    /// delegate and its own owner methods, so each node type is handled separately.
    /// </summary>
    private class TableValueConstructorDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlTableValueConstructor, TContext>(request)
    {
        protected override void Visit(TSqlTableValueConstructor node, TContext ctx)
        {
            // Only VisitTableValueConstructor is called; nothing here dispatches to the
            // TableValueConstructorTableFactor methods even when the nodes are related in the
            // tree.
            owner.VisitTableValueConstructor(node, ctx);
        }

        protected override void BeforeChildren(TSqlTableValueConstructor node, TContext ctx)
        {
            owner.BeforeChildrenTableValueConstructor(node, ctx);
        }

        protected override void AfterChildren(TSqlTableValueConstructor node, TContext ctx)
        {
            owner.AfterChildrenTableValueConstructor(node, ctx);
        }

        protected override void EnterNode(TSqlTableValueConstructor node, TContext ctx)
        {
            owner.EnterNodeTableValueConstructor(node, ctx);
        }

        protected override void ExitNode(TSqlTableValueConstructor node, TContext ctx)
        {
            owner.ExitNodeTableValueConstructor(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for TSqlTableValueConstructorTableFactor nodes, forwarding the five hooks to the
    /// owner's TableValueConstructorTableFactor methods.
    /// </summary>
    private class TableValueConstructorTableFactorDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlTableValueConstructorTableFactor, TContext>(request)
    {
        protected override void Visit(TSqlTableValueConstructorTableFactor node, TContext ctx)
        {
            // Forwarded without a cast, so this visit method receives the table factor node with
            // its T-SQL type.
            owner.VisitTableValueConstructorTableFactor(node, ctx);
        }

        protected override void BeforeChildren(TSqlTableValueConstructorTableFactor node, TContext ctx)
        {
            owner.BeforeChildrenTableValueConstructorTableFactor(node, ctx);
        }

        protected override void AfterChildren(TSqlTableValueConstructorTableFactor node, TContext ctx)
        {
            owner.AfterChildrenTableValueConstructorTableFactor(node, ctx);
        }

        protected override void EnterNode(TSqlTableValueConstructorTableFactor node, TContext ctx)
        {
            owner.EnterNodeTableValueConstructorTableFactor(node, ctx);
        }

        protected override void ExitNode(TSqlTableValueConstructorTableFactor node, TContext ctx)
        {
            // The final exit forward; like every hook in these delegates it returns nothing, so
            // results reach later steps only through ctx or the owner.
            owner.ExitNodeTableValueConstructorTableFactor(node, ctx);
        }
    }
}
