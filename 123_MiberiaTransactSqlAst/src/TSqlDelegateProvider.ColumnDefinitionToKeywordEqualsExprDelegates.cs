/*
 * Routes traversal callbacks for T-SQL syntax tree nodes to the enclosing provider. Each nested
 * class binds one node type to the generic AstDelegate base and overrides some or all of its
 * hooks: Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode. Each override calls the
 * node-specific method of the owning TSqlDelegateProvider and passes along the node and the
 * caller's context. Apart from the owner reference they call into, the delegates keep no state of
 * their own. Two of them, for apply clauses and cursor properties, cast the node to its ANSI SQL
 * counterpart first, so the owner handles those nodes through methods that take the Sql types.
 */
using Zenletia.Common.Visitor;
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Delegate provider for TSql AST nodes, containing TSql-specific delegates.
    /// Inherits SqlDelegateProvider<T>.
    /// </summary>
    public abstract partial class TSqlDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        #region TSql-specific delegates

        private partial class ColumnDefinitionTableHintDelegate : AstDelegate<TSqlColumnDefinitionTableHint, TContext>
        {
            /// <summary>
            /// Visit passes the TSqlColumnDefinitionTableHint node and the caller's context
            /// straight to the owner's VisitColumnDefinitionTableHint. The delegate adds no logic,
            /// so to change what happens for this node you override that owner method, not this
            /// class.
            /// </summary>
            protected override void Visit(TSqlColumnDefinitionTableHint node, TContext ctx) => owner.VisitColumnDefinitionTableHint(node, ctx);
            /// <summary>
            /// BeforeChildren and AfterChildren forward to owner methods named with the hook name
            /// followed by the node name. Each hook reaches the right handler only because of that
            /// naming pairing, so renaming one side means renaming the other.
            /// </summary>
            protected override void BeforeChildren(TSqlColumnDefinitionTableHint node, TContext ctx) => owner.BeforeChildrenColumnDefinitionTableHint(node, ctx);
            protected override void AfterChildren(TSqlColumnDefinitionTableHint node, TContext ctx) => owner.AfterChildrenColumnDefinitionTableHint(node, ctx);
            /// <summary>
            /// EnterNode and ExitNode follow the same pattern. The context argument is forwarded as
            /// received, without being replaced or wrapped, so a provider sees exactly what the
            /// traversal passed to this hook.
            /// </summary>
            protected override void EnterNode(TSqlColumnDefinitionTableHint node, TContext ctx) => owner.EnterNodeColumnDefinitionTableHint(node, ctx);
            protected override void ExitNode(TSqlColumnDefinitionTableHint node, TContext ctx) => owner.ExitNodeColumnDefinitionTableHint(node, ctx);
        }

        /// <summary>
        /// Binds AstDelegate to TSqlColumnJsonPathHint, so every override below receives the node
        /// already typed and can call the owner without a cast.
        /// </summary>
        private class ColumnJsonPathHintDelegate : AstDelegate<TSqlColumnJsonPathHint, TContext>
        {
            /// <summary>
            /// Assigned only in the constructor and readonly after that. For the delegate's whole
            /// lifetime, every hook calls into the same provider instance that was handed in.
            /// </summary>
            readonly TSqlDelegateProvider<TContext> owner;
            /// <summary>
            /// The VisitorRequest goes to the AstDelegate base constructor untouched; this class
            /// never reads it itself.
            /// </summary>
            public ColumnJsonPathHintDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                // Storing the provider here is what links the delegate back to the provider's
                // per-node handlers. A null owner is not rejected at this point; it would only
                // surface as a NullReferenceException when the first hook runs.
                this.owner = owner;
            }
            /// <summary>
            /// The hook returns void. Any result the provider computes while visiting a JSON path
            /// hint has to travel through the context object or the provider's own state.
            /// </summary>
            protected override void Visit(TSqlColumnJsonPathHint node, TContext ctx) => owner.VisitColumnJsonPathHint(node, ctx);
            protected override void BeforeChildren(TSqlColumnJsonPathHint node, TContext ctx) => owner.BeforeChildrenColumnJsonPathHint(node, ctx);
            protected override void AfterChildren(TSqlColumnJsonPathHint node, TContext ctx) => owner.AfterChildrenColumnJsonPathHint(node, ctx);
            /// <summary>
            /// EnterNode and ExitNode complete the five-hook set for this node type. Every owner
            /// method they reach is named after the node type with its TSql prefix removed.
            /// </summary>
            protected override void EnterNode(TSqlColumnJsonPathHint node, TContext ctx) => owner.EnterNodeColumnJsonPathHint(node, ctx);
            protected override void ExitNode(TSqlColumnJsonPathHint node, TContext ctx) => owner.ExitNodeColumnJsonPathHint(node, ctx);
        }

        /// <summary>
        /// Adapts TSqlColumnPointer nodes using the same owner-forwarding shape as its neighbours.
        /// </summary>
        private class ColumnPointerDelegate : AstDelegate<TSqlColumnPointer, TContext>
        {
            /// <summary>
            /// This is the only field the class declares, so this class keeps no per-node data
            /// between calls; anything remembered across nodes lives in the owner or the context.
            /// </summary>
            readonly TSqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Construction needs both the provider and the request. Nothing here validates either
            /// one before it is stored or passed to the base.
            /// </summary>
            public ColumnPointerDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The owner receives the node under its own TSqlColumnPointer type. Handlers can
            /// therefore use any member that type exposes without casting.
            /// </summary>
            protected override void Visit(TSqlColumnPointer node, TContext ctx) => owner.VisitColumnPointer(node, ctx);
            protected override void BeforeChildren(TSqlColumnPointer node, TContext ctx) => owner.BeforeChildrenColumnPointer(node, ctx);
            protected override void AfterChildren(TSqlColumnPointer node, TContext ctx) => owner.AfterChildrenColumnPointer(node, ctx);
            protected override void EnterNode(TSqlColumnPointer node, TContext ctx) => owner.EnterNodeColumnPointer(node, ctx);
            protected override void ExitNode(TSqlColumnPointer node, TContext ctx) => owner.ExitNodeColumnPointer(node, ctx);
        }

        /// <summary>
        /// Routes TSqlCommitTransaction nodes. Each override calls an owner member by name, so
        /// adding a hook to this delegate requires the matching CommitTransaction method to exist
        /// on the provider first.
        /// </summary>
        private class CommitTransactionDelegate : AstDelegate<TSqlCommitTransaction, TContext>
        {
            /// <summary>
            /// Same owner field as in the other delegates; its type is the enclosing generic
            /// provider, so the context type always matches.
            /// </summary>
            readonly TSqlDelegateProvider<TContext> owner;
            public CommitTransactionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The expression-bodied overrides make each hook a single call. An exception thrown
            /// inside the owner's handler propagates out of the hook unchanged, because nothing
            /// here catches it.
            /// </summary>
            protected override void Visit(TSqlCommitTransaction node, TContext ctx) => owner.VisitCommitTransaction(node, ctx);
            protected override void BeforeChildren(TSqlCommitTransaction node, TContext ctx) => owner.BeforeChildrenCommitTransaction(node, ctx);
            protected override void AfterChildren(TSqlCommitTransaction node, TContext ctx) => owner.AfterChildrenCommitTransaction(node, ctx);
            protected override void EnterNode(TSqlCommitTransaction node, TContext ctx) => owner.EnterNodeCommitTransaction(node, ctx);
            protected override void ExitNode(TSqlCommitTransaction node, TContext ctx) => owner.ExitNodeCommitTransaction(node, ctx);
        }

        /// <summary>
        /// Serves TSqlCompoundSetStatement nodes. TContext is the provider's own type parameter, so
        /// this delegate and its owner always agree on the context type without any conversion.
        /// </summary>
        private class CompoundSetStatementDelegate : AstDelegate<TSqlCompoundSetStatement, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public CompoundSetStatementDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The owner method names drop the TSql prefix from the node type name. For example,
            /// TSqlCompoundSetStatement becomes VisitCompoundSetStatement, and every delegate in
            /// this file follows that rule.
            /// </summary>
            protected override void Visit(TSqlCompoundSetStatement node, TContext ctx) => owner.VisitCompoundSetStatement(node, ctx);
            protected override void BeforeChildren(TSqlCompoundSetStatement node, TContext ctx) => owner.BeforeChildrenCompoundSetStatement(node, ctx);
            protected override void AfterChildren(TSqlCompoundSetStatement node, TContext ctx) => owner.AfterChildrenCompoundSetStatement(node, ctx);
            protected override void EnterNode(TSqlCompoundSetStatement node, TContext ctx) => owner.EnterNodeCompoundSetStatement(node, ctx);
            protected override void ExitNode(TSqlCompoundSetStatement node, TContext ctx) => owner.ExitNodeCompoundSetStatement(node, ctx);
        }

        /// <summary>
        /// Forwards TSqlCreateStatisticsStatement nodes to the provider's CreateStatisticsStatement
        /// handlers with no filtering or conversion.
        /// </summary>
        private class CreateStatisticsStatementDelegate : AstDelegate<TSqlCreateStatisticsStatement, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public CreateStatisticsStatementDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Because the call goes through the owner reference, a provider subclass that
            /// overrides these handlers is the one reached, provided the provider declares them
            /// virtual or abstract.
            /// </summary>
            protected override void Visit(TSqlCreateStatisticsStatement node, TContext ctx) => owner.VisitCreateStatisticsStatement(node, ctx);
            protected override void BeforeChildren(TSqlCreateStatisticsStatement node, TContext ctx) => owner.BeforeChildrenCreateStatisticsStatement(node, ctx);
            protected override void AfterChildren(TSqlCreateStatisticsStatement node, TContext ctx) => owner.AfterChildrenCreateStatisticsStatement(node, ctx);
            protected override void EnterNode(TSqlCreateStatisticsStatement node, TContext ctx) => owner.EnterNodeCreateStatisticsStatement(node, ctx);
            protected override void ExitNode(TSqlCreateStatisticsStatement node, TContext ctx) => owner.ExitNodeCreateStatisticsStatement(node, ctx);
        }

        /// <summary>
        /// Unlike most of its neighbours, this delegate receives TSqlCrossOuterApplyClause nodes
        /// but forwards them as SqlCrossOuterApplyClause.
        /// </summary>
        private class CrossOuterApplyClauseDelegate : AstDelegate<TSqlCrossOuterApplyClause, TContext>
        {
            /// <summary>
            /// Owner reference, set once by the constructor below and used by all five casting
            /// hooks.
            /// </summary>
            readonly TSqlDelegateProvider<TContext> owner;
            public CrossOuterApplyClauseDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The explicit cast hands the owner a SqlCrossOuterApplyClause, so the call binds to
            /// the handler that takes the ANSI SQL node type. A handler written against
            /// SqlCrossOuterApplyClause therefore also runs for this T-SQL node.
            /// </summary>
            protected override void Visit(TSqlCrossOuterApplyClause node, TContext ctx) => owner.VisitCrossOuterApplyClause((SqlCrossOuterApplyClause)node, ctx);
            /// <summary>
            /// Each of the five hooks casts the same way. All of them reach the
            /// SqlCrossOuterApplyClause versions of the owner's handlers, and none sees the node
            /// under its TSql type.
            /// </summary>
            protected override void BeforeChildren(TSqlCrossOuterApplyClause node, TContext ctx) => owner.BeforeChildrenCrossOuterApplyClause((SqlCrossOuterApplyClause)node, ctx);
            protected override void AfterChildren(TSqlCrossOuterApplyClause node, TContext ctx) => owner.AfterChildrenCrossOuterApplyClause((SqlCrossOuterApplyClause)node, ctx);
            protected override void EnterNode(TSqlCrossOuterApplyClause node, TContext ctx) => owner.EnterNodeCrossOuterApplyClause((SqlCrossOuterApplyClause)node, ctx);
            /// <summary>
            /// ExitNode keeps the cast as well, so a handler pair that opens work on entry and
            /// closes it on exit works with the same parameter type.
            /// </summary>
            protected override void ExitNode(TSqlCrossOuterApplyClause node, TContext ctx) => owner.ExitNodeCrossOuterApplyClause((SqlCrossOuterApplyClause)node, ctx);
        }

        /// <summary>
        /// Uses the same casting pattern as the apply-clause delegate above: TSqlCursorProperties
        /// nodes are presented to the owner as SqlCursorProperties.
        /// </summary>
        private class CursorPropertiesDelegate : AstDelegate<TSqlCursorProperties, TContext>
        {
            /// <summary>
            /// Holds the provider whose CursorProperties handlers receive the cast node.
            /// </summary>
            readonly TSqlDelegateProvider<TContext> owner;
            public CursorPropertiesDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Handlers reached this way work with the SqlCursorProperties view of the node. To use
            /// a member declared only on TSqlCursorProperties, they must cast back inside the
            /// owner's method.
            /// </summary>
            protected override void Visit(TSqlCursorProperties node, TContext ctx) => owner.VisitCursorProperties((SqlCursorProperties)node, ctx);
            protected override void BeforeChildren(TSqlCursorProperties node, TContext ctx) => owner.BeforeChildrenCursorProperties((SqlCursorProperties)node, ctx);
            protected override void AfterChildren(TSqlCursorProperties node, TContext ctx) => owner.AfterChildrenCursorProperties((SqlCursorProperties)node, ctx);
            protected override void EnterNode(TSqlCursorProperties node, TContext ctx) => owner.EnterNodeCursorProperties((SqlCursorProperties)node, ctx);
            /// <summary>
            /// ExitNode casts too, so the entry and exit handlers for cursor properties take the
            /// same parameter type.
            /// </summary>
            protected override void ExitNode(TSqlCursorProperties node, TContext ctx) => owner.ExitNodeCursorProperties((SqlCursorProperties)node, ctx);
        }

        /// <summary>
        /// Forwards TSqlDataTypeArgument nodes with no conversion, so its owner handlers take the
        /// T-SQL node type itself.
        /// </summary>
        private class DataTypeArgumentDelegate : AstDelegate<TSqlDataTypeArgument, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public DataTypeArgumentDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Visit and the four following hooks each make exactly one owner call and have no side
            /// effects of their own.
            /// </summary>
            protected override void Visit(TSqlDataTypeArgument node, TContext ctx) => owner.VisitDataTypeArgument(node, ctx);
            protected override void BeforeChildren(TSqlDataTypeArgument node, TContext ctx) => owner.BeforeChildrenDataTypeArgument(node, ctx);
            protected override void AfterChildren(TSqlDataTypeArgument node, TContext ctx) => owner.AfterChildrenDataTypeArgument(node, ctx);
            protected override void EnterNode(TSqlDataTypeArgument node, TContext ctx) => owner.EnterNodeDataTypeArgument(node, ctx);
            protected override void ExitNode(TSqlDataTypeArgument node, TContext ctx) => owner.ExitNodeDataTypeArgument(node, ctx);
        }

        /// <summary>
        /// Binds to TSqlDelete; the owner methods it reaches are VisitDelete and the matching
        /// Before/After/Enter/Exit Delete handlers.
        /// </summary>
        private class DeleteDelegate : AstDelegate<TSqlDelete, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public DeleteDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The node is passed as TSqlDelete, not as a base statement type, so these handlers
            /// are separate from any generic delete handling the base provider may declare.
            /// </summary>
            protected override void Visit(TSqlDelete node, TContext ctx) => owner.VisitDelete(node, ctx);
            protected override void BeforeChildren(TSqlDelete node, TContext ctx) => owner.BeforeChildrenDelete(node, ctx);
            protected override void AfterChildren(TSqlDelete node, TContext ctx) => owner.AfterChildrenDelete(node, ctx);
            protected override void EnterNode(TSqlDelete node, TContext ctx) => owner.EnterNodeDelete(node, ctx);
            protected override void ExitNode(TSqlDelete node, TContext ctx) => owner.ExitNodeDelete(node, ctx);
        }

        /// <summary>
        /// A separate adapter from the insertion-target one further down. Each of the two
        /// table-valued-function-call node types reaches its own set of owner handlers.
        /// </summary>
        private class DeleteTableValuedFunctionCallDelegate : AstDelegate<TSqlDeleteTableValuedFunctionCall, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public DeleteTableValuedFunctionCallDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The forwarded node keeps its TSqlDeleteTableValuedFunctionCall type all the way into
            /// the owner.
            /// </summary>
            protected override void Visit(TSqlDeleteTableValuedFunctionCall node, TContext ctx) => owner.VisitDeleteTableValuedFunctionCall(node, ctx);
            protected override void BeforeChildren(TSqlDeleteTableValuedFunctionCall node, TContext ctx) => owner.BeforeChildrenDeleteTableValuedFunctionCall(node, ctx);
            protected override void AfterChildren(TSqlDeleteTableValuedFunctionCall node, TContext ctx) => owner.AfterChildrenDeleteTableValuedFunctionCall(node, ctx);
            protected override void EnterNode(TSqlDeleteTableValuedFunctionCall node, TContext ctx) => owner.EnterNodeDeleteTableValuedFunctionCall(node, ctx);
            protected override void ExitNode(TSqlDeleteTableValuedFunctionCall node, TContext ctx) => owner.ExitNodeDeleteTableValuedFunctionCall(node, ctx);
        }

        /// <summary>
        /// DotDoubleDotPunctuatorDelegate and DoubleDotIdentifierDelegate below are distinct
        /// adapters for two distinct node types, each with its own five owner handlers.
        /// </summary>
        private class DotDoubleDotPunctuatorDelegate : AstDelegate<TSqlDotDoubleDotPunctuator, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public DotDoubleDotPunctuatorDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Like every uncast delegate here, the node reaches the owner under its own type,
            /// TSqlDotDoubleDotPunctuator.
            /// </summary>
            protected override void Visit(TSqlDotDoubleDotPunctuator node, TContext ctx) => owner.VisitDotDoubleDotPunctuator(node, ctx);
            protected override void BeforeChildren(TSqlDotDoubleDotPunctuator node, TContext ctx) => owner.BeforeChildrenDotDoubleDotPunctuator(node, ctx);
            protected override void AfterChildren(TSqlDotDoubleDotPunctuator node, TContext ctx) => owner.AfterChildrenDotDoubleDotPunctuator(node, ctx);
            protected override void EnterNode(TSqlDotDoubleDotPunctuator node, TContext ctx) => owner.EnterNodeDotDoubleDotPunctuator(node, ctx);
            protected override void ExitNode(TSqlDotDoubleDotPunctuator node, TContext ctx) => owner.ExitNodeDotDoubleDotPunctuator(node, ctx);
        }

        /// <summary>
        /// Routes TSqlDoubleDotIdentifier nodes to the DoubleDotIdentifier handlers; it shares no
        /// code with the punctuator delegate above.
        /// </summary>
        private class DoubleDotIdentifierDelegate : AstDelegate<TSqlDoubleDotIdentifier, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public DoubleDotIdentifierDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TSqlDoubleDotIdentifier node, TContext ctx) => owner.VisitDoubleDotIdentifier(node, ctx);
            protected override void BeforeChildren(TSqlDoubleDotIdentifier node, TContext ctx) => owner.BeforeChildrenDoubleDotIdentifier(node, ctx);
            protected override void AfterChildren(TSqlDoubleDotIdentifier node, TContext ctx) => owner.AfterChildrenDoubleDotIdentifier(node, ctx);
            protected override void EnterNode(TSqlDoubleDotIdentifier node, TContext ctx) => owner.EnterNodeDoubleDotIdentifier(node, ctx);
            protected override void ExitNode(TSqlDoubleDotIdentifier node, TContext ctx) => owner.ExitNodeDoubleDotIdentifier(node, ctx);
        }

        /// <summary>
        /// Forwards all five hooks like the others. Whether any of them does real work is decided
        /// by the owner's EmptyStat handlers.
        /// </summary>
        private class EmptyStatDelegate : AstDelegate<TSqlEmptyStat, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public EmptyStatDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The provider's EmptyStat handlers receive the node even though this class inspects
            /// nothing about it.
            /// </summary>
            protected override void Visit(TSqlEmptyStat node, TContext ctx) => owner.VisitEmptyStat(node, ctx);
            protected override void BeforeChildren(TSqlEmptyStat node, TContext ctx) => owner.BeforeChildrenEmptyStat(node, ctx);
            protected override void AfterChildren(TSqlEmptyStat node, TContext ctx) => owner.AfterChildrenEmptyStat(node, ctx);
            protected override void EnterNode(TSqlEmptyStat node, TContext ctx) => owner.EnterNodeEmptyStat(node, ctx);
            protected override void ExitNode(TSqlEmptyStat node, TContext ctx) => owner.ExitNodeEmptyStat(node, ctx);
        }

        /// <summary>
        /// Routes TSqlEqualDefault nodes to the owner's EqualDefault handlers.
        /// </summary>
        private class EqualDefaultDelegate : AstDelegate<TSqlEqualDefault, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public EqualDefaultDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode here map one-to-one
            /// onto the five EqualDefault methods, with no reordering or skipping.
            /// </summary>
            protected override void Visit(TSqlEqualDefault node, TContext ctx) => owner.VisitEqualDefault(node, ctx);
            protected override void BeforeChildren(TSqlEqualDefault node, TContext ctx) => owner.BeforeChildrenEqualDefault(node, ctx);
            protected override void AfterChildren(TSqlEqualDefault node, TContext ctx) => owner.AfterChildrenEqualDefault(node, ctx);
            protected override void EnterNode(TSqlEqualDefault node, TContext ctx) => owner.EnterNodeEqualDefault(node, ctx);
            protected override void ExitNode(TSqlEqualDefault node, TContext ctx) => owner.ExitNodeEqualDefault(node, ctx);
        }

        /// <summary>
        /// Has its own handler set, separate from ColumnPointerDelegate above. Code written for
        /// TSqlColumnPointer is not invoked for TSqlExprOrColumnPointer nodes through this
        /// delegate.
        /// </summary>
        private class ExprOrColumnPointerDelegate : AstDelegate<TSqlExprOrColumnPointer, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public ExprOrColumnPointerDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The owner sees the combined node type here, not a column pointer or expression
            /// extracted from it.
            /// </summary>
            protected override void Visit(TSqlExprOrColumnPointer node, TContext ctx) => owner.VisitExprOrColumnPointer(node, ctx);
            protected override void BeforeChildren(TSqlExprOrColumnPointer node, TContext ctx) => owner.BeforeChildrenExprOrColumnPointer(node, ctx);
            protected override void AfterChildren(TSqlExprOrColumnPointer node, TContext ctx) => owner.AfterChildrenExprOrColumnPointer(node, ctx);
            protected override void EnterNode(TSqlExprOrColumnPointer node, TContext ctx) => owner.EnterNodeExprOrColumnPointer(node, ctx);
            protected override void ExitNode(TSqlExprOrColumnPointer node, TContext ctx) => owner.ExitNodeExprOrColumnPointer(node, ctx);
        }

        /// <summary>
        /// Together with ForArgumentsCallsOptionsDelegate and ForArgumentsOptionDelegate below,
        /// this gives three related node types three independent handler sets.
        /// </summary>
        private class ForArgumentsDelegate : AstDelegate<TSqlForArguments, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public ForArgumentsDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Handlers for TSqlForArguments are reached only through this delegate's overrides.
            /// </summary>
            protected override void Visit(TSqlForArguments node, TContext ctx) => owner.VisitForArguments(node, ctx);
            protected override void BeforeChildren(TSqlForArguments node, TContext ctx) => owner.BeforeChildrenForArguments(node, ctx);
            protected override void AfterChildren(TSqlForArguments node, TContext ctx) => owner.AfterChildrenForArguments(node, ctx);
            protected override void EnterNode(TSqlForArguments node, TContext ctx) => owner.EnterNodeForArguments(node, ctx);
            protected override void ExitNode(TSqlForArguments node, TContext ctx) => owner.ExitNodeForArguments(node, ctx);
        }

        /// <summary>
        /// Forwards TSqlForArgumentsCallsOptions nodes to handlers named ForArgumentsCallsOptions
        /// on the owner.
        /// </summary>
        private class ForArgumentsCallsOptionsDelegate : AstDelegate<TSqlForArgumentsCallsOptions, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public ForArgumentsCallsOptionsDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TSqlForArgumentsCallsOptions node, TContext ctx) => owner.VisitForArgumentsCallsOptions(node, ctx);
            protected override void BeforeChildren(TSqlForArgumentsCallsOptions node, TContext ctx) => owner.BeforeChildrenForArgumentsCallsOptions(node, ctx);
            protected override void AfterChildren(TSqlForArgumentsCallsOptions node, TContext ctx) => owner.AfterChildrenForArgumentsCallsOptions(node, ctx);
            protected override void EnterNode(TSqlForArgumentsCallsOptions node, TContext ctx) => owner.EnterNodeForArgumentsCallsOptions(node, ctx);
            protected override void ExitNode(TSqlForArgumentsCallsOptions node, TContext ctx) => owner.ExitNodeForArgumentsCallsOptions(node, ctx);
        }

        /// <summary>
        /// Forwards TSqlForArgumentsOption nodes. Note that the singular Option in its handler
        /// names differs from the plural Options in the delegate above.
        /// </summary>
        private class ForArgumentsOptionDelegate : AstDelegate<TSqlForArgumentsOption, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public ForArgumentsOptionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TSqlForArgumentsOption node, TContext ctx) => owner.VisitForArgumentsOption(node, ctx);
            protected override void BeforeChildren(TSqlForArgumentsOption node, TContext ctx) => owner.BeforeChildrenForArgumentsOption(node, ctx);
            protected override void AfterChildren(TSqlForArgumentsOption node, TContext ctx) => owner.AfterChildrenForArgumentsOption(node, ctx);
            protected override void EnterNode(TSqlForArgumentsOption node, TContext ctx) => owner.EnterNodeForArgumentsOption(node, ctx);
            protected override void ExitNode(TSqlForArgumentsOption node, TContext ctx) => owner.ExitNodeForArgumentsOption(node, ctx);
        }

        /// <summary>
        /// Routes TSqlForClause nodes to the provider's ForClause handlers without conversion.
        /// </summary>
        private class ForClauseDelegate : AstDelegate<TSqlForClause, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public ForClauseDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Like the other hooks here, Visit returns nothing, so a provider that collects data
            /// from a FOR clause stores it in the context or its own fields.
            /// </summary>
            protected override void Visit(TSqlForClause node, TContext ctx) => owner.VisitForClause(node, ctx);
            protected override void BeforeChildren(TSqlForClause node, TContext ctx) => owner.BeforeChildrenForClause(node, ctx);
            protected override void AfterChildren(TSqlForClause node, TContext ctx) => owner.AfterChildrenForClause(node, ctx);
            protected override void EnterNode(TSqlForClause node, TContext ctx) => owner.EnterNodeForClause(node, ctx);
            protected override void ExitNode(TSqlForClause node, TContext ctx) => owner.ExitNodeForClause(node, ctx);
        }

        /// <summary>
        /// ForSystemTimeAllDelegate and ForSystemTimeContainedInDelegate are separate adapters, and
        /// each node type reaches only its own owner handlers.
        /// </summary>
        private class ForSystemTimeAllDelegate : AstDelegate<TSqlForSystemTimeAll, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public ForSystemTimeAllDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TSqlForSystemTimeAll node, TContext ctx) => owner.VisitForSystemTimeAll(node, ctx);
            protected override void BeforeChildren(TSqlForSystemTimeAll node, TContext ctx) => owner.BeforeChildrenForSystemTimeAll(node, ctx);
            protected override void AfterChildren(TSqlForSystemTimeAll node, TContext ctx) => owner.AfterChildrenForSystemTimeAll(node, ctx);
            protected override void EnterNode(TSqlForSystemTimeAll node, TContext ctx) => owner.EnterNodeForSystemTimeAll(node, ctx);
            protected override void ExitNode(TSqlForSystemTimeAll node, TContext ctx) => owner.ExitNodeForSystemTimeAll(node, ctx);
        }

        /// <summary>
        /// Forwards TSqlForSystemTimeContainedIn nodes to the ForSystemTimeContainedIn handlers.
        /// </summary>
        private class ForSystemTimeContainedInDelegate : AstDelegate<TSqlForSystemTimeContainedIn, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public ForSystemTimeContainedInDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TSqlForSystemTimeContainedIn node, TContext ctx) => owner.VisitForSystemTimeContainedIn(node, ctx);
            protected override void BeforeChildren(TSqlForSystemTimeContainedIn node, TContext ctx) => owner.BeforeChildrenForSystemTimeContainedIn(node, ctx);
            protected override void AfterChildren(TSqlForSystemTimeContainedIn node, TContext ctx) => owner.AfterChildrenForSystemTimeContainedIn(node, ctx);
            protected override void EnterNode(TSqlForSystemTimeContainedIn node, TContext ctx) => owner.EnterNodeForSystemTimeContainedIn(node, ctx);
            protected override void ExitNode(TSqlForSystemTimeContainedIn node, TContext ctx) => owner.ExitNodeForSystemTimeContainedIn(node, ctx);
        }

        /// <summary>
        /// Routes TSqlIfExists nodes to the provider's IfExists handlers.
        /// </summary>
        private class IfExistsDelegate : AstDelegate<TSqlIfExists, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public IfExistsDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The owner receives the node and context exactly as passed to this hook; no check is
            /// made on either before the call.
            /// </summary>
            protected override void Visit(TSqlIfExists node, TContext ctx) => owner.VisitIfExists(node, ctx);
            protected override void BeforeChildren(TSqlIfExists node, TContext ctx) => owner.BeforeChildrenIfExists(node, ctx);
            protected override void AfterChildren(TSqlIfExists node, TContext ctx) => owner.AfterChildrenIfExists(node, ctx);
            protected override void EnterNode(TSqlIfExists node, TContext ctx) => owner.EnterNodeIfExists(node, ctx);
            protected override void ExitNode(TSqlIfExists node, TContext ctx) => owner.ExitNodeIfExists(node, ctx);
        }

        /// <summary>
        /// Routes TSqlIndexPartition nodes to the owner's IndexPartition handlers.
        /// </summary>
        private class IndexPartitionDelegate : AstDelegate<TSqlIndexPartition, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public IndexPartitionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(TSqlIndexPartition node, TContext ctx) => owner.VisitIndexPartition(node, ctx);
            protected override void BeforeChildren(TSqlIndexPartition node, TContext ctx) => owner.BeforeChildrenIndexPartition(node, ctx);
            protected override void AfterChildren(TSqlIndexPartition node, TContext ctx) => owner.AfterChildrenIndexPartition(node, ctx);
            protected override void EnterNode(TSqlIndexPartition node, TContext ctx) => owner.EnterNodeIndexPartition(node, ctx);
            protected override void ExitNode(TSqlIndexPartition node, TContext ctx) => owner.ExitNodeIndexPartition(node, ctx);
        }

        /// <summary>
        /// The insertion-side counterpart of DeleteTableValuedFunctionCallDelegate, with its own
        /// InsertionTargetTableValuedFunctionCall handlers on the owner.
        /// </summary>
        private class InsertionTargetTableValuedFunctionCallDelegate : AstDelegate<TSqlInsertionTargetTableValuedFunctionCall, TContext>
        {
            readonly TSqlDelegateProvider<TContext> owner;
            public InsertionTargetTableValuedFunctionCallDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The node keeps its TSqlInsertionTargetTableValuedFunctionCall type on the way into
            /// the owner.
            /// </summary>
            protected override void Visit(TSqlInsertionTargetTableValuedFunctionCall node, TContext ctx) => owner.VisitInsertionTargetTableValuedFunctionCall(node, ctx);
            protected override void BeforeChildren(TSqlInsertionTargetTableValuedFunctionCall node, TContext ctx) => owner.BeforeChildrenInsertionTargetTableValuedFunctionCall(node, ctx);
            protected override void AfterChildren(TSqlInsertionTargetTableValuedFunctionCall node, TContext ctx) => owner.AfterChildrenInsertionTargetTableValuedFunctionCall(node, ctx);
            protected override void EnterNode(TSqlInsertionTargetTableValuedFunctionCall node, TContext ctx) => owner.EnterNodeInsertionTargetTableValuedFunctionCall(node, ctx);
            protected override void ExitNode(TSqlInsertionTargetTableValuedFunctionCall node, TContext ctx) => owner.ExitNodeInsertionTargetTableValuedFunctionCall(node, ctx);
        }

        private partial class KeywordEqualsExprDelegate : AstDelegate<TSqlKeywordEqualsExpr, TContext>
        {
            /// <summary>
            /// As in the other delegates, this readonly field holds the provider and is set once by
            /// the constructor.
            /// </summary>
            readonly TSqlDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes to the AstDelegate base, and the provider is kept for the two
            /// forwarding hooks below.
            /// </summary>
            public KeywordEqualsExprDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// This declaration overrides only Visit and BeforeChildren, forwarding both to the
            /// owner's KeywordEqualsExpr handlers with the node and context unchanged.
            /// </summary>
            protected override void Visit(TSqlKeywordEqualsExpr node, TContext ctx) => owner.VisitKeywordEqualsExpr(node, ctx);
            /// <summary>
            /// BeforeChildren follows the same naming rule as everywhere else: the hook name plus
            /// the node type without its TSql prefix.
            /// </summary>
            protected override void BeforeChildren(TSqlKeywordEqualsExpr node, TContext ctx) => owner.BeforeChildrenKeywordEqualsExpr(node, ctx);
        }

        #endregion
    }
}
