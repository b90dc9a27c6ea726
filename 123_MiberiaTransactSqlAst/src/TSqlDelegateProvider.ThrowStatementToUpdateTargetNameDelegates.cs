/*
 * Routes a generic AST walk to node-specific hooks on TSqlDelegateProvider. Each nested private
 * class binds one T-SQL node type to AstDelegate and turns five generic callbacks (Visit,
 * BeforeChildren, AfterChildren, EnterNode, ExitNode) into calls on the owning provider. The owner
 * method's name is the callback name followed by the node kind. The only state is the owner
 * reference each delegate stores at construction; the node and the TContext value pass through
 * unchanged. Five delegates first cast the node to an AnsiSql AST type, so those nodes reach owner
 * methods whose parameter is that base-dialect type. The delegates set no calling order; when each
 * callback fires is decided on the AstDelegate side.
 */
using System.Runtime;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast {
    public abstract partial class TSqlDelegateProvider<TContext> : global::Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> {
        ///<seealso cref="global::Miberia.Transact.Sql.Ast.TSqlThrowStatement"/>
        private class ThrowStatementDelegate : AstDelegate<TSqlThrowStatement, TContext> {
            /// <summary>
            /// Provider that receives every callback for throw statements. It is readonly and
            /// assigned only in the constructor, so a delegate stays tied to the provider that
            /// built it for its whole life.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            /// <summary>
            /// The request is passed to the AstDelegate base unchanged and is not read here. Owner
            /// is not checked, so passing null only shows up as a NullReferenceException the first
            /// time any callback runs.
            /// </summary>
            public ThrowStatementDelegate (TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
                this.owner = owner;
            }
            /// <summary>
            /// The node already has the static type TSqlThrowStatement through the base class's
            /// generic argument, so no type test is needed. The same ctx instance is passed on,
            /// which lets the owner's hooks share whatever state TContext carries.
            /// </summary>
            protected override void Visit (TSqlThrowStatement node, TContext ctx) {
                owner.VisitThrowStatement(node, ctx);
            }
            protected override void BeforeChildren (TSqlThrowStatement node, TContext ctx) {
                owner.BeforeChildrenThrowStatement(node, ctx);
            }
            protected override void AfterChildren (TSqlThrowStatement node, TContext ctx) {
                owner.AfterChildrenThrowStatement(node, ctx);
            }
            /// <summary>
            /// Names follow a fixed pattern: EnterNode maps to EnterNodeThrowStatement, ExitNode to
            /// ExitNodeThrowStatement, and so on. A provider that overrides one of these owner
            /// methods changes only that callback for this node kind.
            /// </summary>
            protected override void EnterNode (TSqlThrowStatement node, TContext ctx) {
                owner.EnterNodeThrowStatement(node, ctx);
            }
            protected override void ExitNode (TSqlThrowStatement node, TContext ctx) {
                owner.ExitNodeThrowStatement(node, ctx);
            }
        }
        ///<seealso cref="global::Miberia.Transact.Sql.Ast.TSqlTopClause"/>
        private class TopClauseDelegate : AstDelegate<TSqlTopClause, TContext> {
            /// <summary>
            /// Same owner binding, here for TOP clauses. The field is private, so the provider is
            /// reached only through the five callbacks below.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public TopClauseDelegate (TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
                this.owner = owner;
            }
            /// <summary>
            /// The TSqlTopClause is passed with no cast, so VisitTopClause receives it with its
            /// T-SQL static type rather than a base-dialect type.
            /// </summary>
            protected override void Visit (TSqlTopClause node, TContext ctx) {
                owner.VisitTopClause(node, ctx);
            }
            protected override void BeforeChildren (TSqlTopClause node, TContext ctx) {
                owner.BeforeChildrenTopClause(node, ctx);
            }
            protected override void AfterChildren (TSqlTopClause node, TContext ctx) {
                owner.AfterChildrenTopClause(node, ctx);
            }
            protected override void EnterNode (TSqlTopClause node, TContext ctx) {
                owner.EnterNodeTopClause(node, ctx);
            }
            protected override void ExitNode (TSqlTopClause node, TContext ctx) {
                owner.ExitNodeTopClause(node, ctx);
            }
        }
        ///<seealso cref="global::Miberia.Transact.Sql.Ast.TSqlTransactionIsolationLevel"/>
        private class TransactionIsolationLevelDelegate : AstDelegate<TSqlTransactionIsolationLevel, TContext> {
            /// <summary>
            /// Binds isolation-level nodes to the provider. TSqlTransactionIsolationLevel and the
            /// snapshot node below each have their own delegate, so they reach differently named
            /// owner methods.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public TransactionIsolationLevelDelegate (TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
                this.owner = owner;
            }
            protected override void Visit (TSqlTransactionIsolationLevel node, TContext ctx) {
                owner.VisitTransactionIsolationLevel(node, ctx);
            }
            protected override void BeforeChildren (TSqlTransactionIsolationLevel node, TContext ctx) {
                // BeforeChildren and AfterChildren call two distinct owner methods, so a provider
                // can handle the two callbacks for this node kind independently.
                owner.BeforeChildrenTransactionIsolationLevel(node, ctx);
            }
            protected override void AfterChildren (TSqlTransactionIsolationLevel node, TContext ctx) {
                owner.AfterChildrenTransactionIsolationLevel(node, ctx);
            }
            protected override void EnterNode (TSqlTransactionIsolationLevel node, TContext ctx) {
                owner.EnterNodeTransactionIsolationLevel(node, ctx);
            }
            protected override void ExitNode (TSqlTransactionIsolationLevel node, TContext ctx) {
                owner.ExitNodeTransactionIsolationLevel(node, ctx);
            }
        }
        ///<seealso cref="global::Miberia.Transact.Sql.Ast.TSqlTransactionIsolationLevelSnapshot"/>
        private class TransactionIsolationLevelSnapshotDelegate : AstDelegate<TSqlTransactionIsolationLevelSnapshot, TContext> {
            /// <summary>
            /// Snapshot nodes get their own hook family with the TransactionIsolationLevelSnapshot
            /// suffix. Overriding only the TransactionIsolationLevel owner methods therefore does
            /// not affect nodes handled by this delegate.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public TransactionIsolationLevelSnapshotDelegate (TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
                this.owner = owner;
            }
            protected override void Visit (TSqlTransactionIsolationLevelSnapshot node, TContext ctx) {
                // The call passes the node unchanged. Any handling that should apply to both
                // isolation-level node kinds has to be added to both owner method families.
                owner.VisitTransactionIsolationLevelSnapshot(node, ctx);
            }
            protected override void BeforeChildren (TSqlTransactionIsolationLevelSnapshot node, TContext ctx) {
                owner.BeforeChildrenTransactionIsolationLevelSnapshot(node, ctx);
            }
            protected override void AfterChildren (TSqlTransactionIsolationLevelSnapshot node, TContext ctx) {
                owner.AfterChildrenTransactionIsolationLevelSnapshot(node, ctx);
            }
            protected override void EnterNode (TSqlTransactionIsolationLevelSnapshot node, TContext ctx) {
                owner.EnterNodeTransactionIsolationLevelSnapshot(node, ctx);
            }
            protected override void ExitNode (TSqlTransactionIsolationLevelSnapshot node, TContext ctx) {
                owner.ExitNodeTransactionIsolationLevelSnapshot(node, ctx);
            }
        }
        ///<seealso cref="global::Miberia.Transact.Sql.Ast.TSqlTryCatchStatement"/>
        private class TryCatchStatementDelegate : AstDelegate<TSqlTryCatchStatement, TContext> {
            /// <summary>
            /// Owner for try/catch statement callbacks. Like every delegate in this class, it keeps
            /// no other field, so any per-walk state must live in TContext or in the provider.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public TryCatchStatementDelegate (TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
                this.owner = owner;
            }
            protected override void Visit (TSqlTryCatchStatement node, TContext ctx) {
                owner.VisitTryCatchStatement(node, ctx);
            }
            protected override void BeforeChildren (TSqlTryCatchStatement node, TContext ctx) {
                owner.BeforeChildrenTryCatchStatement(node, ctx);
            }
            protected override void AfterChildren (TSqlTryCatchStatement node, TContext ctx) {
                owner.AfterChildrenTryCatchStatement(node, ctx);
            }
            /// <summary>
            /// EnterNode and ExitNode are forwarded one to one, with nothing around the owner call.
            /// An exception thrown by the owner method therefore propagates straight out of this
            /// override.
            /// </summary>
            protected override void EnterNode (TSqlTryCatchStatement node, TContext ctx) {
                owner.EnterNodeTryCatchStatement(node, ctx);
            }
            protected override void ExitNode (TSqlTryCatchStatement node, TContext ctx) {
                owner.ExitNodeTryCatchStatement(node, ctx);
            }
        }
        ///<seealso cref="global::Miberia.Transact.Sql.Ast.TSqlUpdateTableValuedFunctionCall"/>
        private class UpdateTableValuedFunctionCallDelegate : AstDelegate<TSqlUpdateTableValuedFunctionCall, TContext> {
            /// <summary>
            /// Owner for table-valued function call nodes of the update family. It is stored
            /// exactly like the others, and the request goes only to the base class.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public UpdateTableValuedFunctionCallDelegate (TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
                this.owner = owner;
            }
            /// <summary>
            /// The owner receives the node with its static type TSqlUpdateTableValuedFunctionCall,
            /// with no conversion to a base-dialect type.
            /// </summary>
            protected override void Visit (TSqlUpdateTableValuedFunctionCall node, TContext ctx) {
                owner.VisitUpdateTableValuedFunctionCall(node, ctx);
            }
            protected override void BeforeChildren (TSqlUpdateTableValuedFunctionCall node, TContext ctx) {
                owner.BeforeChildrenUpdateTableValuedFunctionCall(node, ctx);
            }
            protected override void AfterChildren (TSqlUpdateTableValuedFunctionCall node, TContext ctx) {
                owner.AfterChildrenUpdateTableValuedFunctionCall(node, ctx);
            }
            protected override void EnterNode (TSqlUpdateTableValuedFunctionCall node, TContext ctx) {
                owner.EnterNodeUpdateTableValuedFunctionCall(node, ctx);
            }
            protected override void ExitNode (TSqlUpdateTableValuedFunctionCall node, TContext ctx) {
                owner.ExitNodeUpdateTableValuedFunctionCall(node, ctx);
            }
        }
        ///<seealso cref="global::Miberia.Transact.Sql.Ast.TSqlUpdatetext"/>
        private class UpdatetextDelegate : AstDelegate<TSqlUpdatetext, TContext> {
            /// <summary>
            /// Owner for TSqlUpdatetext nodes. The node name's casing is kept in every owner method
            /// name (VisitUpdatetext and the rest), so searches for these hooks must use it as
            /// written.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public UpdatetextDelegate (TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
                this.owner = owner;
            }
            protected override void Visit (TSqlUpdatetext node, TContext ctx) {
                owner.VisitUpdatetext(node, ctx);
            }
            protected override void BeforeChildren (TSqlUpdatetext node, TContext ctx) {
                owner.BeforeChildrenUpdatetext(node, ctx);
            }
            protected override void AfterChildren (TSqlUpdatetext node, TContext ctx) {
                owner.AfterChildrenUpdatetext(node, ctx);
            }
            protected override void EnterNode (TSqlUpdatetext node, TContext ctx) {
                // EnterNodeUpdatetext runs each time the base class invokes EnterNode for such a
                // node. The delegate adds no guard or deduplication.
                owner.EnterNodeUpdatetext(node, ctx);
            }
            protected override void ExitNode (TSqlUpdatetext node, TContext ctx) {
                owner.ExitNodeUpdatetext(node, ctx);
            }
        }
        ///<seealso cref="global::Miberia.Transact.Sql.Ast.TSqlUseStatement"/>
        private class UseStatementDelegate : AstDelegate<TSqlUseStatement, TContext> {
            /// <summary>
            /// Binds USE statement nodes to the provider that created this delegate.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public UseStatementDelegate (TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
                this.owner = owner;
            }
            /// <summary>
            /// The owner call is the whole method body and returns void, so the delegate reports
            /// nothing back. Any result of handling a USE statement has to be recorded in ctx or on
            /// the provider.
            /// </summary>
            protected override void Visit (TSqlUseStatement node, TContext ctx) {
                owner.VisitUseStatement(node, ctx);
            }
            protected override void BeforeChildren (TSqlUseStatement node, TContext ctx) {
                owner.BeforeChildrenUseStatement(node, ctx);
            }
            protected override void AfterChildren (TSqlUseStatement node, TContext ctx) {
                owner.AfterChildrenUseStatement(node, ctx);
            }
            protected override void EnterNode (TSqlUseStatement node, TContext ctx) {
                owner.EnterNodeUseStatement(node, ctx);
            }
            protected override void ExitNode (TSqlUseStatement node, TContext ctx) {
                owner.ExitNodeUseStatement(node, ctx);
            }
        }
        ///<seealso cref="global::Miberia.Transact.Sql.Ast.TSqlVariableFactor"/>
        private class VariableFactorDelegate : AstDelegate<TSqlVariableFactor, TContext> {
            /// <summary>
            /// Owner for variable-factor nodes. Set once, like the other delegates' owners.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public VariableFactorDelegate (TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
                this.owner = owner;
            }
            /// <summary>
            /// ctx is passed by value of TContext. If TContext is a struct, the owner works on a
            /// copy, and changes it makes do not flow back to the caller. A class type shares one
            /// instance across all callbacks.
            /// </summary>
            protected override void Visit (TSqlVariableFactor node, TContext ctx) {
                owner.VisitVariableFactor(node, ctx);
            }
            protected override void BeforeChildren (TSqlVariableFactor node, TContext ctx) {
                owner.BeforeChildrenVariableFactor(node, ctx);
            }
            protected override void AfterChildren (TSqlVariableFactor node, TContext ctx) {
                owner.AfterChildrenVariableFactor(node, ctx);
            }
            protected override void EnterNode (TSqlVariableFactor node, TContext ctx) {
                owner.EnterNodeVariableFactor(node, ctx);
            }
            protected override void ExitNode (TSqlVariableFactor node, TContext ctx) {
                owner.ExitNodeVariableFactor(node, ctx);
            }
        }
        ///<seealso cref="global::Miberia.Transact.Sql.Ast.TSqlWithExprSequence"/>
        private class WithExprSequenceDelegate : AstDelegate<TSqlWithExprSequence, TContext> {
            /// <summary>
            /// Owner for WITH expression sequence nodes.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public WithExprSequenceDelegate (TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
                this.owner = owner;
            }
            protected override void Visit (TSqlWithExprSequence node, TContext ctx) {
                owner.VisitWithExprSequence(node, ctx);
            }
            protected override void BeforeChildren (TSqlWithExprSequence node, TContext ctx) {
                owner.BeforeChildrenWithExprSequence(node, ctx);
            }
            /// <summary>
            /// AfterChildrenWithExprSequence is reached through this override for this node type.
            /// It fires every time the base class calls AfterChildren, with no filtering here.
            /// </summary>
            protected override void AfterChildren (TSqlWithExprSequence node, TContext ctx) {
                owner.AfterChildrenWithExprSequence(node, ctx);
            }
            protected override void EnterNode (TSqlWithExprSequence node, TContext ctx) {
                owner.EnterNodeWithExprSequence(node, ctx);
            }
            protected override void ExitNode (TSqlWithExprSequence node, TContext ctx) {
                owner.ExitNodeWithExprSequence(node, ctx);
            }
        }
        ///<seealso cref="global::Miberia.Transact.Sql.Ast.TSqlWithLog"/>
        private class WithLogDelegate : AstDelegate<TSqlWithLog, TContext> {
            /// <summary>
            /// Owner for TSqlWithLog nodes. The delegate holds no data of its own beyond this
            /// reference.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public WithLogDelegate (TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
                this.owner = owner;
            }
            /// <summary>
            /// The node goes through without a cast, so the owner sees it as TSqlWithLog.
            /// </summary>
            protected override void Visit (TSqlWithLog node, TContext ctx) {
                owner.VisitWithLog(node, ctx);
            }
            protected override void BeforeChildren (TSqlWithLog node, TContext ctx) {
                owner.BeforeChildrenWithLog(node, ctx);
            }
            protected override void AfterChildren (TSqlWithLog node, TContext ctx) {
                owner.AfterChildrenWithLog(node, ctx);
            }
            protected override void EnterNode (TSqlWithLog node, TContext ctx) {
                owner.EnterNodeWithLog(node, ctx);
            }
            protected override void ExitNode (TSqlWithLog node, TContext ctx) {
                owner.ExitNodeWithLog(node, ctx);
            }
        }
        ///<seealso cref="global::Miberia.Transact.Sql.Ast.TSqlWithMergeHint"/>
        private class WithMergeHintDelegate : AstDelegate<TSqlWithMergeHint, TContext> {
            /// <summary>
            /// Owner for merge-hint nodes.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public WithMergeHintDelegate (TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
                this.owner = owner;
            }
            protected override void Visit (TSqlWithMergeHint node, TContext ctx) {
                owner.VisitWithMergeHint(node, ctx);
            }
            protected override void BeforeChildren (TSqlWithMergeHint node, TContext ctx) {
                owner.BeforeChildrenWithMergeHint(node, ctx);
            }
            protected override void AfterChildren (TSqlWithMergeHint node, TContext ctx) {
                owner.AfterChildrenWithMergeHint(node, ctx);
            }
            /// <summary>
            /// The node and ctx go through unchanged, so EnterNodeWithMergeHint sees the same
            /// objects as the other four hooks for the same node.
            /// </summary>
            protected override void EnterNode (TSqlWithMergeHint node, TContext ctx) {
                owner.EnterNodeWithMergeHint(node, ctx);
            }
            protected override void ExitNode (TSqlWithMergeHint node, TContext ctx) {
                owner.ExitNodeWithMergeHint(node, ctx);
            }
        }
        ///<seealso cref="global::Miberia.Transact.Sql.Ast.TSqlWithNoDependents"/>
        private class WithNoDependentsDelegate : AstDelegate<TSqlWithNoDependents, TContext> {
            /// <summary>
            /// Owner for TSqlWithNoDependents nodes.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public WithNoDependentsDelegate (TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
                this.owner = owner;
            }
            protected override void Visit (TSqlWithNoDependents node, TContext ctx) {
                owner.VisitWithNoDependents(node, ctx);
            }
            protected override void BeforeChildren (TSqlWithNoDependents node, TContext ctx) {
                owner.BeforeChildrenWithNoDependents(node, ctx);
            }
            /// <summary>
            /// This override only relays the call. Skipping or altering the AfterChildren behaviour
            /// for this node kind has to be done in the owner's AfterChildrenWithNoDependents, not
            /// here.
            /// </summary>
            protected override void AfterChildren (TSqlWithNoDependents node, TContext ctx) {
                owner.AfterChildrenWithNoDependents(node, ctx);
            }
            protected override void EnterNode (TSqlWithNoDependents node, TContext ctx) {
                owner.EnterNodeWithNoDependents(node, ctx);
            }
            protected override void ExitNode (TSqlWithNoDependents node, TContext ctx) {
                owner.ExitNodeWithNoDependents(node, ctx);
            }
        }
        ///<seealso cref="global::Miberia.Transact.Sql.Ast.TSqlWithPartitionsClause"/>
        private class WithPartitionsClauseDelegate : AstDelegate<TSqlWithPartitionsClause, TContext> {
            /// <summary>
            /// Owner for WITH PARTITIONS clause nodes.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public WithPartitionsClauseDelegate (TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
                this.owner = owner;
            }
            protected override void Visit (TSqlWithPartitionsClause node, TContext ctx) {
                owner.VisitWithPartitionsClause(node, ctx);
            }
            protected override void BeforeChildren (TSqlWithPartitionsClause node, TContext ctx) {
                owner.BeforeChildrenWithPartitionsClause(node, ctx);
            }
            protected override void AfterChildren (TSqlWithPartitionsClause node, TContext ctx) {
                owner.AfterChildrenWithPartitionsClause(node, ctx);
            }
            protected override void EnterNode (TSqlWithPartitionsClause node, TContext ctx) {
                owner.EnterNodeWithPartitionsClause(node, ctx);
            }
            /// <summary>
            /// ExitNodeWithPartitionsClause is the last of the five owner methods mapped by this
            /// delegate. Each callback maps to exactly one owner method, and none calls another.
            /// </summary>
            protected override void ExitNode (TSqlWithPartitionsClause node, TContext ctx) {
                owner.ExitNodeWithPartitionsClause(node, ctx);
            }
        }
        ///<seealso cref="global::Miberia.Transact.Sql.Ast.TSqlXmlNameSpaceCTE"/>
        private class XmlNameSpaceCTEDelegate : AstDelegate<TSqlXmlNameSpaceCTE, TContext> {
            /// <summary>
            /// Owner for XML namespace CTE nodes. The node name's capitalisation (NameSpace, CTE)
            /// is repeated in all five owner method names.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public XmlNameSpaceCTEDelegate (TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
                this.owner = owner;
            }
            /// <summary>
            /// The node is passed with its own static type, TSqlXmlNameSpaceCTE.
            /// </summary>
            protected override void Visit (TSqlXmlNameSpaceCTE node, TContext ctx) {
                owner.VisitXmlNameSpaceCTE(node, ctx);
            }
            protected override void BeforeChildren (TSqlXmlNameSpaceCTE node, TContext ctx) {
                owner.BeforeChildrenXmlNameSpaceCTE(node, ctx);
            }
            protected override void AfterChildren (TSqlXmlNameSpaceCTE node, TContext ctx) {
                owner.AfterChildrenXmlNameSpaceCTE(node, ctx);
            }
            protected override void EnterNode (TSqlXmlNameSpaceCTE node, TContext ctx) {
                owner.EnterNodeXmlNameSpaceCTE(node, ctx);
            }
            protected override void ExitNode (TSqlXmlNameSpaceCTE node, TContext ctx) {
                owner.ExitNodeXmlNameSpaceCTE(node, ctx);
            }
        }
        ///<seealso cref="global::Miberia.Transact.Sql.Ast.TSqlDateTimes"/>
        private class DateTimesDelegate : AstDelegate<TSqlDateTimes, TContext> {
            /// <summary>
            /// Owner for TSqlDateTimes nodes. This kind is forwarded without conversion, unlike the
            /// TSqlDateTimeType delegate that follows.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public DateTimesDelegate (TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
                this.owner = owner;
            }
            /// <summary>
            /// The node keeps its T-SQL static type here. VisitDateTimes and VisitDateTimeType are
            /// separate owner methods, so each node kind is handled on its own path.
            /// </summary>
            protected override void Visit (TSqlDateTimes node, TContext ctx) {
                owner.VisitDateTimes(node, ctx);
            }
            protected override void BeforeChildren (TSqlDateTimes node, TContext ctx) {
                owner.BeforeChildrenDateTimes(node, ctx);
            }
            protected override void AfterChildren (TSqlDateTimes node, TContext ctx) {
                owner.AfterChildrenDateTimes(node, ctx);
            }
            protected override void EnterNode (TSqlDateTimes node, TContext ctx) {
                owner.EnterNodeDateTimes(node, ctx);
            }
            protected override void ExitNode (TSqlDateTimes node, TContext ctx) {
                owner.ExitNodeDateTimes(node, ctx);
            }
        }
        ///<seealso cref="global::Miberia.Transact.Sql.Ast.TSqlDateTimeType"/>
        private class DateTimeTypeDelegate : AstDelegate<TSqlDateTimeType, TContext> {
            /// <summary>
            /// Owner for T-SQL date/time type nodes. This is the first delegate in the file that
            /// converts the node before calling the owner.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public DateTimeTypeDelegate (TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
                this.owner = owner;
            }
            protected override void Visit (TSqlDateTimeType node, TContext ctx) {
                // The explicit cast to the AnsiSql SqlDateTimeType makes the owner call bind to
                // the method whose parameter is that base-dialect type. A T-SQL date/time type
                // node thus reaches the VisitDateTimeType handler declared for SqlDateTimeType,
                // and through that parameter the owner sees only SqlDateTimeType's members.
                owner.VisitDateTimeType(((global::Miberia.AnsiSql.AST.SqlDateTimeType)(node)), ctx);
            }
            protected override void BeforeChildren (TSqlDateTimeType node, TContext ctx) {
                owner.BeforeChildrenDateTimeType(((global::Miberia.AnsiSql.AST.SqlDateTimeType)(node)), ctx);
            }
            protected override void AfterChildren (TSqlDateTimeType node, TContext ctx) {
                owner.AfterChildrenDateTimeType(((global::Miberia.AnsiSql.AST.SqlDateTimeType)(node)), ctx);
            }
            protected override void EnterNode (TSqlDateTimeType node, TContext ctx) {
                // The same cast is repeated in each of the five callbacks. If one were dropped,
                // that callback alone could bind to a different owner method than its four
                // siblings.
                owner.EnterNodeDateTimeType(((global::Miberia.AnsiSql.AST.SqlDateTimeType)(node)), ctx);
            }
            protected override void ExitNode (TSqlDateTimeType node, TContext ctx) {
                owner.ExitNodeDateTimeType(((global::Miberia.AnsiSql.AST.SqlDateTimeType)(node)), ctx);
            }
        }
        ///<seealso cref="global::Miberia.Transact.Sql.Ast.TSqlSimpleDataType"/>
        private class SimpleDataTypeDelegate : AstDelegate<TSqlSimpleDataType, TContext> {
            /// <summary>
            /// Owner for T-SQL simple data type nodes, which are also converted before forwarding.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public SimpleDataTypeDelegate (TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
                this.owner = owner;
            }
            protected override void Visit (TSqlSimpleDataType node, TContext ctx) {
                // The node is cast to the AnsiSql SqlSimpleDataType, so VisitSimpleDataType and
                // its four companion hooks receive it as the base-dialect type.
                owner.VisitSimpleDataType(((global::Miberia.AnsiSql.AST.SqlSimpleDataType)(node)), ctx);
            }
            protected override void BeforeChildren (TSqlSimpleDataType node, TContext ctx) {
                owner.BeforeChildrenSimpleDataType(((global::Miberia.AnsiSql.AST.SqlSimpleDataType)(node)), ctx);
            }
            protected override void AfterChildren (TSqlSimpleDataType node, TContext ctx) {
                owner.AfterChildrenSimpleDataType(((global::Miberia.AnsiSql.AST.SqlSimpleDataType)(node)), ctx);
            }
            protected override void EnterNode (TSqlSimpleDataType node, TContext ctx) {
                owner.EnterNodeSimpleDataType(((global::Miberia.AnsiSql.AST.SqlSimpleDataType)(node)), ctx);
            }
            protected override void ExitNode (TSqlSimpleDataType node, TContext ctx) {
                owner.ExitNodeSimpleDataType(((global::Miberia.AnsiSql.AST.SqlSimpleDataType)(node)), ctx);
            }
        }
        ///<seealso cref="global::Miberia.Transact.Sql.Ast.TSqlTypeAliasKeyword"/>
        private class TypeAliasKeywordDelegate : AstDelegate<TSqlTypeAliasKeyword, TContext> {
            /// <summary>
            /// Owner for type alias keyword nodes. It sits between two casting delegates but does
            /// no conversion itself.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public TypeAliasKeywordDelegate (TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
                this.owner = owner;
            }
            /// <summary>
            /// The node is passed as TSqlTypeAliasKeyword. The owner methods for this kind take the
            /// T-SQL type, not an AnsiSql one.
            /// </summary>
            protected override void Visit (TSqlTypeAliasKeyword node, TContext ctx) {
                owner.VisitTypeAliasKeyword(node, ctx);
            }
            protected override void BeforeChildren (TSqlTypeAliasKeyword node, TContext ctx) {
                owner.BeforeChildrenTypeAliasKeyword(node, ctx);
            }
            protected override void AfterChildren (TSqlTypeAliasKeyword node, TContext ctx) {
                owner.AfterChildrenTypeAliasKeyword(node, ctx);
            }
            protected override void EnterNode (TSqlTypeAliasKeyword node, TContext ctx) {
                owner.EnterNodeTypeAliasKeyword(node, ctx);
            }
            protected override void ExitNode (TSqlTypeAliasKeyword node, TContext ctx) {
                owner.ExitNodeTypeAliasKeyword(node, ctx);
            }
        }
        ///<seealso cref="global::Miberia.Transact.Sql.Ast.TSqlUserDefinedType"/>
        private class UserDefinedTypeDelegate : AstDelegate<TSqlUserDefinedType, TContext> {
            /// <summary>
            /// Owner for T-SQL user-defined type nodes. These are converted like the date/time and
            /// simple data type nodes.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public UserDefinedTypeDelegate (TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
                this.owner = owner;
            }
            protected override void Visit (TSqlUserDefinedType node, TContext ctx) {
                // The cast to the AnsiSql SqlUserDefinedType routes the call to the owner's
                // UserDefinedType hooks for that base-dialect type. A provider therefore handles
                // these T-SQL nodes through the SqlUserDefinedType-typed methods.
                owner.VisitUserDefinedType(((global::Miberia.AnsiSql.AST.SqlUserDefinedType)(node)), ctx);
            }
            protected override void BeforeChildren (TSqlUserDefinedType node, TContext ctx) {
                owner.BeforeChildrenUserDefinedType(((global::Miberia.AnsiSql.AST.SqlUserDefinedType)(node)), ctx);
            }
            protected override void AfterChildren (TSqlUserDefinedType node, TContext ctx) {
                owner.AfterChildrenUserDefinedType(((global::Miberia.AnsiSql.AST.SqlUserDefinedType)(node)), ctx);
            }
            protected override void EnterNode (TSqlUserDefinedType node, TContext ctx) {
                owner.EnterNodeUserDefinedType(((global::Miberia.AnsiSql.AST.SqlUserDefinedType)(node)), ctx);
            }
            protected override void ExitNode (TSqlUserDefinedType node, TContext ctx) {
                owner.ExitNodeUserDefinedType(((global::Miberia.AnsiSql.AST.SqlUserDefinedType)(node)), ctx);
            }
        }
        ///<seealso cref="global::Miberia.Transact.Sql.Ast.TSqlXmlType"/>
        private class XmlTypeDelegate : AstDelegate<TSqlXmlType, TContext> {
            /// <summary>
            /// Owner for XML type nodes. Unlike the user-defined type above, these are forwarded
            /// without a cast.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public XmlTypeDelegate (TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
                this.owner = owner;
            }
            /// <summary>
            /// VisitXmlType receives the node with its T-SQL static type, TSqlXmlType.
            /// </summary>
            protected override void Visit (TSqlXmlType node, TContext ctx) {
                owner.VisitXmlType(node, ctx);
            }
            protected override void BeforeChildren (TSqlXmlType node, TContext ctx) {
                owner.BeforeChildrenXmlType(node, ctx);
            }
            protected override void AfterChildren (TSqlXmlType node, TContext ctx) {
                owner.AfterChildrenXmlType(node, ctx);
            }
            protected override void EnterNode (TSqlXmlType node, TContext ctx) {
                owner.EnterNodeXmlType(node, ctx);
            }
            protected override void ExitNode (TSqlXmlType node, TContext ctx) {
                owner.ExitNodeXmlType(node, ctx);
            }
        }
        ///<seealso cref="global::Miberia.Transact.Sql.Ast.TSqlUpdateSetArgumentElement"/>
        private class UpdateSetArgumentElementDelegate : AstDelegate<TSqlUpdateSetArgumentElement, TContext> {
            /// <summary>
            /// Owner for update SET argument element nodes.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public UpdateSetArgumentElementDelegate (TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
                this.owner = owner;
            }
            /// <summary>
            /// This node kind is passed through uncast, while the SET expression element delegate
            /// below converts its node to an AnsiSql type. The two element kinds therefore reach
            /// owner methods typed differently.
            /// </summary>
            protected override void Visit (TSqlUpdateSetArgumentElement node, TContext ctx) {
                owner.VisitUpdateSetArgumentElement(node, ctx);
            }
            protected override void BeforeChildren (TSqlUpdateSetArgumentElement node, TContext ctx) {
                owner.BeforeChildrenUpdateSetArgumentElement(node, ctx);
            }
            protected override void AfterChildren (TSqlUpdateSetArgumentElement node, TContext ctx) {
                owner.AfterChildrenUpdateSetArgumentElement(node, ctx);
            }
            protected override void EnterNode (TSqlUpdateSetArgumentElement node, TContext ctx) {
                owner.EnterNodeUpdateSetArgumentElement(node, ctx);
            }
            protected override void ExitNode (TSqlUpdateSetArgumentElement node, TContext ctx) {
                owner.ExitNodeUpdateSetArgumentElement(node, ctx);
            }
        }
        ///<seealso cref="global::Miberia.Transact.Sql.Ast.TSqlUpdateSetExprElement"/>
        private class UpdateSetExprElementDelegate : AstDelegate<TSqlUpdateSetExprElement, TContext> {
            /// <summary>
            /// Owner for update SET expression element nodes, which are converted before
            /// forwarding.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public UpdateSetExprElementDelegate (TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
                this.owner = owner;
            }
            protected override void Visit (TSqlUpdateSetExprElement node, TContext ctx) {
                // The cast to the AnsiSql SqlUpdateSetExprElement makes each of the five owner
                // calls take the base-dialect parameter type. A T-SQL SET expression element is
                // then handled by the same method family as SqlUpdateSetExprElement nodes.
                owner.VisitUpdateSetExprElement(((global::Miberia.AnsiSql.AST.SqlUpdateSetExprElement)(node)), ctx);
            }
            protected override void BeforeChildren (TSqlUpdateSetExprElement node, TContext ctx) {
                owner.BeforeChildrenUpdateSetExprElement(((global::Miberia.AnsiSql.AST.SqlUpdateSetExprElement)(node)), ctx);
            }
            protected override void AfterChildren (TSqlUpdateSetExprElement node, TContext ctx) {
                owner.AfterChildrenUpdateSetExprElement(((global::Miberia.AnsiSql.AST.SqlUpdateSetExprElement)(node)), ctx);
            }
            protected override void EnterNode (TSqlUpdateSetExprElement node, TContext ctx) {
                owner.EnterNodeUpdateSetExprElement(((global::Miberia.AnsiSql.AST.SqlUpdateSetExprElement)(node)), ctx);
            }
            protected override void ExitNode (TSqlUpdateSetExprElement node, TContext ctx) {
                owner.ExitNodeUpdateSetExprElement(((global::Miberia.AnsiSql.AST.SqlUpdateSetExprElement)(node)), ctx);
            }
        }
        ///<seealso cref="global::Miberia.Transact.Sql.Ast.TSqlUpdateStatement"/>
        private class UpdateStatementDelegate : AstDelegate<TSqlUpdateStatement, TContext> {
            /// <summary>
            /// Owner for T-SQL UPDATE statement nodes. This is the last of the five delegates that
            /// convert their node.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public UpdateStatementDelegate (TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
                this.owner = owner;
            }
            protected override void Visit (TSqlUpdateStatement node, TContext ctx) {
                // The cast to the AnsiSql SqlUpdateStatement sends the node to the owner's
                // UpdateStatement hooks for the base-dialect statement type. Through this
                // parameter, code in those hooks sees only SqlUpdateStatement's members.
                owner.VisitUpdateStatement(((global::Miberia.AnsiSql.AST.SqlUpdateStatement)(node)), ctx);
            }
            protected override void BeforeChildren (TSqlUpdateStatement node, TContext ctx) {
                owner.BeforeChildrenUpdateStatement(((global::Miberia.AnsiSql.AST.SqlUpdateStatement)(node)), ctx);
            }
            protected override void AfterChildren (TSqlUpdateStatement node, TContext ctx) {
                owner.AfterChildrenUpdateStatement(((global::Miberia.AnsiSql.AST.SqlUpdateStatement)(node)), ctx);
            }
            protected override void EnterNode (TSqlUpdateStatement node, TContext ctx) {
                owner.EnterNodeUpdateStatement(((global::Miberia.AnsiSql.AST.SqlUpdateStatement)(node)), ctx);
            }
            /// <summary>
            /// ExitNode uses the same conversion as the other four callbacks, so all five
            /// UpdateStatement owner hooks receive the node under one static type.
            /// </summary>
            protected override void ExitNode (TSqlUpdateStatement node, TContext ctx) {
                owner.ExitNodeUpdateStatement(((global::Miberia.AnsiSql.AST.SqlUpdateStatement)(node)), ctx);
            }
        }
        ///<seealso cref="global::Miberia.Transact.Sql.Ast.TSqlUpdateTargetName"/>
        private partial class UpdateTargetNameDelegate : AstDelegate<TSqlUpdateTargetName, TContext> {
            /// <summary>
            /// In this part of the partial class, the owner field is the only member. Like the
            /// other delegates, it names the provider whose UpdateTargetName hooks get the calls.
            /// Because it is readonly, it can be assigned only in a constructor or initializer of
            /// this class.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
        }
    }
}
