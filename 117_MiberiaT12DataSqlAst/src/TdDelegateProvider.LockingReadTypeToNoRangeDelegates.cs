/*
 * Connects a set of Teradata AST node types to the visitor framework by giving each node type a
 * small private AstDelegate subclass with no logic of its own. A delegate is built from the
 * enclosing provider and a VisitorRequest. The request goes to the AstDelegate base, and the
 * provider is kept in a readonly field. When the visitor calls one of the delegate's typed hooks
 * (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode), the delegate at once calls the
 * provider method named after that hook and node type, passing the same node and context. State
 * therefore lives only in the provider and in the TContext value passed through every call. The
 * merge statement delegate is the one that changes what it forwards: it converts its node to the
 * ANSI SqlMergeStatement first.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

/// <summary>
/// Base for the delegate providers on the Teradata dialect.
/// </summary>
public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{

    private partial class LockingReadTypeDelegate : AstDelegate<TdLockingReadType, TContext>
    {
		/// <summary>
		/// Forwards the exit hook for TdLockingReadType to the provider's ExitNodeLockingReadType
		/// with the same node and context. Any work done when leaving that node is therefore done
		/// by the provider, not here.
		/// </summary>
		protected override void ExitNode(TdLockingReadType node, TContext ctx) =>
            owner.ExitNodeLockingReadType(node, ctx);
    }

    /// <summary>
    /// Routes the five visitor hooks for TdLockingWriteType to the matching provider methods. The
    /// class adds no checks, ordering or state of its own, so when each hook fires is decided
    /// entirely by the AstDelegate base and the visitor driving it.
    /// </summary>
    private class LockingWriteTypeDelegate : AstDelegate<TdLockingWriteType, TContext>
    {
        /// <summary>
        /// Assigned once in the constructor and never reassigned. Every hook dereferences it, so a
        /// null provider would not fail at construction but would throw a NullReferenceException on
        /// the first hook call.
        /// </summary>
        private readonly TdDelegateProvider<TContext> owner;
        /// <summary>
        /// The request is handed unchanged to the AstDelegate base, and the provider is kept only
        /// for forwarding. Neither argument is validated here.
        /// </summary>
        public LockingWriteTypeDelegate(TdDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

		/// <summary>
		/// The node arrives already typed as TdLockingWriteType through the AstDelegate generic
		/// argument, so no cast or type test is needed before handing it to the provider.
		/// </summary>
		protected override void Visit(TdLockingWriteType node, TContext ctx) =>
            owner.VisitLockingWriteType(node, ctx);

		/// <summary>
		/// Each hook maps one-to-one onto a provider method with the matching prefix. That mapping
		/// has to stay one-to-one, or a provider method for one hook would be reached from the
		/// wrong point of the traversal.
		/// </summary>
		protected override void BeforeChildren(TdLockingWriteType node, TContext ctx) =>
            owner.BeforeChildrenLockingWriteType(node, ctx);

		/// <summary>
		/// The context is passed by value. When TContext is a struct, changes the provider makes to
		/// its parameter are made on a copy and are not seen by the caller of this hook.
		/// </summary>
		protected override void AfterChildren(TdLockingWriteType node, TContext ctx) =>
            owner.AfterChildrenLockingWriteType(node, ctx);

		/// <summary>
		/// The delegate keeps nothing between EnterNode and ExitNode. Anything that must be matched
		/// across the two calls has to be held by the provider or carried in ctx.
		/// </summary>
		protected override void EnterNode(TdLockingWriteType node, TContext ctx) =>
            owner.EnterNodeLockingWriteType(node, ctx);

		/// <summary>
		/// There is no try/catch around the forwarding, so an exception thrown by the provider hook
		/// propagates to the visitor unchanged.
		/// </summary>
		protected override void ExitNode(TdLockingWriteType node, TContext ctx) =>
            owner.ExitNodeLockingWriteType(node, ctx);
    }

    /// <summary>
    /// Same forwarding shape, bound to TdLockingExclusiveType. It is a separate class from the
    /// TdLockingExclType delegate below because each delegate is tied to one node type by its
    /// generic argument and calls its own set of provider hooks.
    /// </summary>
    private class LockingExclusiveTypeDelegate : AstDelegate<TdLockingExclusiveType, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        /// <summary>
        /// The provider is captured so the expression-bodied hooks below can reach it without any
        /// lookup at call time.
        /// </summary>
        public LockingExclusiveTypeDelegate(TdDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

		protected override void Visit(TdLockingExclusiveType node, TContext ctx) =>
            owner.VisitLockingExclusiveType(node, ctx);

		protected override void BeforeChildren(TdLockingExclusiveType node, TContext ctx) =>
            owner.BeforeChildrenLockingExclusiveType(node, ctx);

		protected override void AfterChildren(TdLockingExclusiveType node, TContext ctx) =>
            owner.AfterChildrenLockingExclusiveType(node, ctx);

		protected override void EnterNode(TdLockingExclusiveType node, TContext ctx) =>
            owner.EnterNodeLockingExclusiveType(node, ctx);

		protected override void ExitNode(TdLockingExclusiveType node, TContext ctx) =>
            owner.ExitNodeLockingExclusiveType(node, ctx);
    }

    /// <summary>
    /// TdLockingExclType gets its own delegate and its own provider hooks (VisitLockingExclType and
    /// the rest), separate from the TdLockingExclusiveType ones above. Changing one set does not
    /// affect the other.
    /// </summary>
    private class LockingExclTypeDelegate : AstDelegate<TdLockingExclType, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public LockingExclTypeDelegate(TdDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

		protected override void Visit(TdLockingExclType node, TContext ctx) =>
            owner.VisitLockingExclType(node, ctx);

		protected override void BeforeChildren(TdLockingExclType node, TContext ctx) =>
            owner.BeforeChildrenLockingExclType(node, ctx);

		protected override void AfterChildren(TdLockingExclType node, TContext ctx) =>
            owner.AfterChildrenLockingExclType(node, ctx);

		protected override void EnterNode(TdLockingExclType node, TContext ctx) =>
            owner.EnterNodeLockingExclType(node, ctx);

		protected override void ExitNode(TdLockingExclType node, TContext ctx) =>
            owner.ExitNodeLockingExclType(node, ctx);
    }

    /// <summary>
    /// Binds TdLockingShareType to the provider's LockingShareType hooks, following the same field,
    /// constructor and five-override pattern as the other locking delegates.
    /// </summary>
    private class LockingShareTypeDelegate : AstDelegate<TdLockingShareType, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public LockingShareTypeDelegate(TdDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

		protected override void Visit(TdLockingShareType node, TContext ctx) =>
            owner.VisitLockingShareType(node, ctx);

		protected override void BeforeChildren(TdLockingShareType node, TContext ctx) =>
            owner.BeforeChildrenLockingShareType(node, ctx);

		protected override void AfterChildren(TdLockingShareType node, TContext ctx) =>
            owner.AfterChildrenLockingShareType(node, ctx);

		protected override void EnterNode(TdLockingShareType node, TContext ctx) =>
            owner.EnterNodeLockingShareType(node, ctx);

		protected override void ExitNode(TdLockingShareType node, TContext ctx) =>
            owner.ExitNodeLockingShareType(node, ctx);
    }

    /// <summary>
    /// Forwards all five hooks for TdLockingLoadCommittedType. A hook a delegate class does not
    /// override falls back to the AstDelegate base implementation. Here every one of the five is
    /// overridden, so each reaches the provider.
    /// </summary>
    private class LockingLoadCommittedTypeDelegate : AstDelegate<TdLockingLoadCommittedType, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public LockingLoadCommittedTypeDelegate(TdDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

		protected override void Visit(TdLockingLoadCommittedType node, TContext ctx) =>
            owner.VisitLockingLoadCommittedType(node, ctx);

		protected override void BeforeChildren(TdLockingLoadCommittedType node, TContext ctx) =>
            owner.BeforeChildrenLockingLoadCommittedType(node, ctx);

		protected override void AfterChildren(TdLockingLoadCommittedType node, TContext ctx) =>
            owner.AfterChildrenLockingLoadCommittedType(node, ctx);

		protected override void EnterNode(TdLockingLoadCommittedType node, TContext ctx) =>
            owner.EnterNodeLockingLoadCommittedType(node, ctx);

		protected override void ExitNode(TdLockingLoadCommittedType node, TContext ctx) =>
            owner.ExitNodeLockingLoadCommittedType(node, ctx);
    }

    /// <summary>
    /// TdLockKeyword and TdLockingKeyword (next class) are distinct node types with distinct
    /// delegates and provider hooks. Their names differ by one word, so check which one an edit
    /// targets.
    /// </summary>
    private class LockKeywordDelegate : AstDelegate<TdLockKeyword, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public LockKeywordDelegate(TdDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

		protected override void Visit(TdLockKeyword node, TContext ctx) =>
            owner.VisitLockKeyword(node, ctx);

		protected override void BeforeChildren(TdLockKeyword node, TContext ctx) =>
            owner.BeforeChildrenLockKeyword(node, ctx);

		protected override void AfterChildren(TdLockKeyword node, TContext ctx) =>
            owner.AfterChildrenLockKeyword(node, ctx);

		protected override void EnterNode(TdLockKeyword node, TContext ctx) =>
            owner.EnterNodeLockKeyword(node, ctx);

		protected override void ExitNode(TdLockKeyword node, TContext ctx) =>
            owner.ExitNodeLockKeyword(node, ctx);
    }

    /// <summary>
    /// Calls the LockingKeyword provider methods, not the LockKeyword ones used by the delegate
    /// just above, even though the two classes are otherwise identical in shape.
    /// </summary>
    private class LockingKeywordDelegate : AstDelegate<TdLockingKeyword, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public LockingKeywordDelegate(TdDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

		protected override void Visit(TdLockingKeyword node, TContext ctx) =>
            owner.VisitLockingKeyword(node, ctx);

		protected override void BeforeChildren(TdLockingKeyword node, TContext ctx) =>
            owner.BeforeChildrenLockingKeyword(node, ctx);

		protected override void AfterChildren(TdLockingKeyword node, TContext ctx) =>
            owner.AfterChildrenLockingKeyword(node, ctx);

		protected override void EnterNode(TdLockingKeyword node, TContext ctx) =>
            owner.EnterNodeLockingKeyword(node, ctx);

		protected override void ExitNode(TdLockingKeyword node, TContext ctx) =>
            owner.ExitNodeLockingKeyword(node, ctx);
    }

    /// <summary>
    /// Binds TdLoggingErrors. Like every delegate here, it keeps no reference to the node after a
    /// hook returns, so one instance can serve any number of nodes of this type.
    /// </summary>
    private class LoggingErrorsDelegate : AstDelegate<TdLoggingErrors, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public LoggingErrorsDelegate(TdDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

		protected override void Visit(TdLoggingErrors node, TContext ctx) =>
            owner.VisitLoggingErrors(node, ctx);

		protected override void BeforeChildren(TdLoggingErrors node, TContext ctx) =>
            owner.BeforeChildrenLoggingErrors(node, ctx);

		protected override void AfterChildren(TdLoggingErrors node, TContext ctx) =>
            owner.AfterChildrenLoggingErrors(node, ctx);

		protected override void EnterNode(TdLoggingErrors node, TContext ctx) =>
            owner.EnterNodeLoggingErrors(node, ctx);

		protected override void ExitNode(TdLoggingErrors node, TContext ctx) =>
            owner.ExitNodeLoggingErrors(node, ctx);
    }

    /// <summary>
    /// Forwards TdLoggingWith hooks. The only field is the readonly provider, so per-traversal
    /// information for these nodes must travel in ctx or live in the provider.
    /// </summary>
    private class LoggingWithDelegate : AstDelegate<TdLoggingWith, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public LoggingWithDelegate(TdDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

		protected override void Visit(TdLoggingWith node, TContext ctx) =>
            owner.VisitLoggingWith(node, ctx);

		protected override void BeforeChildren(TdLoggingWith node, TContext ctx) =>
            owner.BeforeChildrenLoggingWith(node, ctx);

		protected override void AfterChildren(TdLoggingWith node, TContext ctx) =>
            owner.AfterChildrenLoggingWith(node, ctx);

		protected override void EnterNode(TdLoggingWith node, TContext ctx) =>
            owner.EnterNodeLoggingWith(node, ctx);

		protected override void ExitNode(TdLoggingWith node, TContext ctx) =>
            owner.ExitNodeLoggingWith(node, ctx);
    }

    /// <summary>
    /// Binds TdMacroArgument to the provider's MacroArgument hooks. The node and context reach the
    /// provider exactly as the visitor supplied them.
    /// </summary>
    private class MacroArgumentDelegate : AstDelegate<TdMacroArgument, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public MacroArgumentDelegate(TdDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

		protected override void Visit(TdMacroArgument node, TContext ctx) =>
            owner.VisitMacroArgument(node, ctx);

		protected override void BeforeChildren(TdMacroArgument node, TContext ctx) =>
            owner.BeforeChildrenMacroArgument(node, ctx);

		protected override void AfterChildren(TdMacroArgument node, TContext ctx) =>
            owner.AfterChildrenMacroArgument(node, ctx);

		protected override void EnterNode(TdMacroArgument node, TContext ctx) =>
            owner.EnterNodeMacroArgument(node, ctx);

		protected override void ExitNode(TdMacroArgument node, TContext ctx) =>
            owner.ExitNodeMacroArgument(node, ctx);
    }

    /// <summary>
    /// Uses TdMacroArgumentAttributes, not TdMacroArgument, as its AstDelegate node type and calls
    /// the MacroArgumentAttributes provider hooks. The two delegates share no code or state.
    /// </summary>
    private class MacroArgumentAttributesDelegate : AstDelegate<TdMacroArgumentAttributes, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public MacroArgumentAttributesDelegate(TdDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

		protected override void Visit(TdMacroArgumentAttributes node, TContext ctx) =>
            owner.VisitMacroArgumentAttributes(node, ctx);

		protected override void BeforeChildren(TdMacroArgumentAttributes node, TContext ctx) =>
            owner.BeforeChildrenMacroArgumentAttributes(node, ctx);

		protected override void AfterChildren(TdMacroArgumentAttributes node, TContext ctx) =>
            owner.AfterChildrenMacroArgumentAttributes(node, ctx);

		protected override void EnterNode(TdMacroArgumentAttributes node, TContext ctx) =>
            owner.EnterNodeMacroArgumentAttributes(node, ctx);

		protected override void ExitNode(TdMacroArgumentAttributes node, TContext ctx) =>
            owner.ExitNodeMacroArgumentAttributes(node, ctx);
    }

    /// <summary>
    /// Forwards the hooks for TdMacroColumns. As with the others, the return type is void, so any
    /// result has to be recorded through ctx or the provider.
    /// </summary>
    private class MacroColumnsDelegate : AstDelegate<TdMacroColumns, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public MacroColumnsDelegate(TdDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

		protected override void Visit(TdMacroColumns node, TContext ctx) =>
            owner.VisitMacroColumns(node, ctx);

		protected override void BeforeChildren(TdMacroColumns node, TContext ctx) =>
            owner.BeforeChildrenMacroColumns(node, ctx);

		protected override void AfterChildren(TdMacroColumns node, TContext ctx) =>
            owner.AfterChildrenMacroColumns(node, ctx);

		protected override void EnterNode(TdMacroColumns node, TContext ctx) =>
            owner.EnterNodeMacroColumns(node, ctx);

		protected override void ExitNode(TdMacroColumns node, TContext ctx) =>
            owner.ExitNodeMacroColumns(node, ctx);
    }

    /// <summary>
    /// Binds TdMeetsExpression to the MeetsExpression provider hooks. Nothing is evaluated here;
    /// the delegate only dispatches.
    /// </summary>
    private class MeetsExpressionDelegate : AstDelegate<TdMeetsExpression, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public MeetsExpressionDelegate(TdDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

		protected override void Visit(TdMeetsExpression node, TContext ctx) =>
            owner.VisitMeetsExpression(node, ctx);

		protected override void BeforeChildren(TdMeetsExpression node, TContext ctx) =>
            owner.BeforeChildrenMeetsExpression(node, ctx);

		protected override void AfterChildren(TdMeetsExpression node, TContext ctx) =>
            owner.AfterChildrenMeetsExpression(node, ctx);

		protected override void EnterNode(TdMeetsExpression node, TContext ctx) =>
            owner.EnterNodeMeetsExpression(node, ctx);

		protected override void ExitNode(TdMeetsExpression node, TContext ctx) =>
            owner.ExitNodeMeetsExpression(node, ctx);
    }

    /// <summary>
    /// Forwards TdMergeInsertStatement hooks with the node uncast, so the provider methods it
    /// reaches take the Teradata type directly.
    /// </summary>
    private class MergeInsertStatementDelegate : AstDelegate<TdMergeInsertStatement, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public MergeInsertStatementDelegate(TdDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

		protected override void Visit(TdMergeInsertStatement node, TContext ctx) =>
            owner.VisitMergeInsertStatement(node, ctx);

		protected override void BeforeChildren(TdMergeInsertStatement node, TContext ctx) =>
            owner.BeforeChildrenMergeInsertStatement(node, ctx);

		protected override void AfterChildren(TdMergeInsertStatement node, TContext ctx) =>
            owner.AfterChildrenMergeInsertStatement(node, ctx);

		protected override void EnterNode(TdMergeInsertStatement node, TContext ctx) =>
            owner.EnterNodeMergeInsertStatement(node, ctx);

		protected override void ExitNode(TdMergeInsertStatement node, TContext ctx) =>
            owner.ExitNodeMergeInsertStatement(node, ctx);
    }

    /// <summary>
    /// Delegate for TdMergeStatement. Unlike the other delegates, every hook converts the node to
    /// the ANSI SqlMergeStatement type before calling the provider.
    /// </summary>
    private class MergeStatementDelegate : AstDelegate<TdMergeStatement, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public MergeStatementDelegate(TdDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

		/// <summary>
		/// The explicit cast to global::Miberia.AnsiSql.AST.SqlMergeStatement makes overload
		/// resolution pick the provider method whose parameter is SqlMergeStatement. The global::
		/// prefix keeps the name from resolving against anything in the Teradata namespace.
		/// </summary>
		protected override void Visit(TdMergeStatement node, TContext ctx) =>
            owner.VisitMergeStatement(((global::Miberia.AnsiSql.AST.SqlMergeStatement)node), ctx);

		/// <summary>
		/// Same conversion as in Visit. All five hooks have to cast the same way so that every
		/// phase for this node reaches the SqlMergeStatement form of the provider methods.
		/// </summary>
		protected override void BeforeChildren(TdMergeStatement node, TContext ctx) =>
            owner.BeforeChildrenMergeStatement(((global::Miberia.AnsiSql.AST.SqlMergeStatement)node), ctx);

		/// <summary>
		/// Removing the cast here alone would send only the AfterChildren phase to a differently
		/// typed overload, if one exists, splitting this node's handling across two sets of
		/// methods.
		/// </summary>
		protected override void AfterChildren(TdMergeStatement node, TContext ctx) =>
            owner.AfterChildrenMergeStatement(((global::Miberia.AnsiSql.AST.SqlMergeStatement)node), ctx);

		/// <summary>
		/// The cast is repeated per call and nothing is stored. The provider receives the same
		/// object reference seen through the ANSI type.
		/// </summary>
		protected override void EnterNode(TdMergeStatement node, TContext ctx) =>
            owner.EnterNodeMergeStatement(((global::Miberia.AnsiSql.AST.SqlMergeStatement)node), ctx);

		/// <summary>
		/// Exit phase with the same conversion. The provider cannot see, from the parameter type
		/// alone, that the node came from the Teradata delegate.
		/// </summary>
		protected override void ExitNode(TdMergeStatement node, TContext ctx) =>
            owner.ExitNodeMergeStatement(((global::Miberia.AnsiSql.AST.SqlMergeStatement)node), ctx);
    }

    /// <summary>
    /// Unlike the merge statement delegate above, passes TdMergeUpdStatement uncast, so its
    /// provider hooks are typed on the Teradata node.
    /// </summary>
    private class MergeUpdStatementDelegate : AstDelegate<TdMergeUpdStatement, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public MergeUpdStatementDelegate(TdDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

		protected override void Visit(TdMergeUpdStatement node, TContext ctx) =>
            owner.VisitMergeUpdStatement(node, ctx);

		protected override void BeforeChildren(TdMergeUpdStatement node, TContext ctx) =>
            owner.BeforeChildrenMergeUpdStatement(node, ctx);

		protected override void AfterChildren(TdMergeUpdStatement node, TContext ctx) =>
            owner.AfterChildrenMergeUpdStatement(node, ctx);

		protected override void EnterNode(TdMergeUpdStatement node, TContext ctx) =>
            owner.EnterNodeMergeUpdStatement(node, ctx);

		protected override void ExitNode(TdMergeUpdStatement node, TContext ctx) =>
            owner.ExitNodeMergeUpdStatement(node, ctx);
    }

    /// <summary>
    /// Binds TdMergeUsingValuesExpression and forwards each hook to the provider method with the
    /// same suffix.
    /// </summary>
    private class MergeUsingValuesExpressionDelegate : AstDelegate<TdMergeUsingValuesExpression, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public MergeUsingValuesExpressionDelegate(TdDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

		protected override void Visit(TdMergeUsingValuesExpression node, TContext ctx) =>
            owner.VisitMergeUsingValuesExpression(node, ctx);

		protected override void BeforeChildren(TdMergeUsingValuesExpression node, TContext ctx) =>
            owner.BeforeChildrenMergeUsingValuesExpression(node, ctx);

		protected override void AfterChildren(TdMergeUsingValuesExpression node, TContext ctx) =>
            owner.AfterChildrenMergeUsingValuesExpression(node, ctx);

		protected override void EnterNode(TdMergeUsingValuesExpression node, TContext ctx) =>
            owner.EnterNodeMergeUsingValuesExpression(node, ctx);

		protected override void ExitNode(TdMergeUsingValuesExpression node, TContext ctx) =>
            owner.ExitNodeMergeUsingValuesExpression(node, ctx);
    }

    /// <summary>
    /// Forwards the hooks for TdMod to the provider's Mod methods without inspecting the node.
    /// </summary>
    private class ModDelegate : AstDelegate<TdMod, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public ModDelegate(TdDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

		protected override void Visit(TdMod node, TContext ctx) =>
            owner.VisitMod(node, ctx);

		protected override void BeforeChildren(TdMod node, TContext ctx) =>
            owner.BeforeChildrenMod(node, ctx);

		protected override void AfterChildren(TdMod node, TContext ctx) =>
            owner.AfterChildrenMod(node, ctx);

		protected override void EnterNode(TdMod node, TContext ctx) =>
            owner.EnterNodeMod(node, ctx);

		protected override void ExitNode(TdMod node, TContext ctx) =>
            owner.ExitNodeMod(node, ctx);
    }

    /// <summary>
    /// Binds TdMovingFunction. Every hook is a direct call with the same node and context, so any
    /// ordering between phases comes from the visitor.
    /// </summary>
    private class MovingFunctionDelegate : AstDelegate<TdMovingFunction, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public MovingFunctionDelegate(TdDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

		protected override void Visit(TdMovingFunction node, TContext ctx) =>
            owner.VisitMovingFunction(node, ctx);

		protected override void BeforeChildren(TdMovingFunction node, TContext ctx) =>
            owner.BeforeChildrenMovingFunction(node, ctx);

		protected override void AfterChildren(TdMovingFunction node, TContext ctx) =>
            owner.AfterChildrenMovingFunction(node, ctx);

		protected override void EnterNode(TdMovingFunction node, TContext ctx) =>
            owner.EnterNodeMovingFunction(node, ctx);

		protected override void ExitNode(TdMovingFunction node, TContext ctx) =>
            owner.ExitNodeMovingFunction(node, ctx);
    }

    /// <summary>
    /// Delegate for TdMultipleColumns. It is distinct from the partitioning delegate that follows,
    /// and the two call separate provider hooks.
    /// </summary>
    private class MultipleColumnsDelegate : AstDelegate<TdMultipleColumns, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public MultipleColumnsDelegate(TdDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

		protected override void Visit(TdMultipleColumns node, TContext ctx) =>
            owner.VisitMultipleColumns(node, ctx);

		protected override void BeforeChildren(TdMultipleColumns node, TContext ctx) =>
            owner.BeforeChildrenMultipleColumns(node, ctx);

		protected override void AfterChildren(TdMultipleColumns node, TContext ctx) =>
            owner.AfterChildrenMultipleColumns(node, ctx);

		protected override void EnterNode(TdMultipleColumns node, TContext ctx) =>
            owner.EnterNodeMultipleColumns(node, ctx);

		protected override void ExitNode(TdMultipleColumns node, TContext ctx) =>
            owner.ExitNodeMultipleColumns(node, ctx);
    }

    /// <summary>
    /// Binds TdMultipleColumnsPartitioning to its own MultipleColumnsPartitioning provider methods,
    /// not the MultipleColumns ones above.
    /// </summary>
    private class MultipleColumnsPartitioningDelegate : AstDelegate<TdMultipleColumnsPartitioning, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public MultipleColumnsPartitioningDelegate(TdDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

		protected override void Visit(TdMultipleColumnsPartitioning node, TContext ctx) =>
            owner.VisitMultipleColumnsPartitioning(node, ctx);

		protected override void BeforeChildren(TdMultipleColumnsPartitioning node, TContext ctx) =>
            owner.BeforeChildrenMultipleColumnsPartitioning(node, ctx);

		protected override void AfterChildren(TdMultipleColumnsPartitioning node, TContext ctx) =>
            owner.AfterChildrenMultipleColumnsPartitioning(node, ctx);

		protected override void EnterNode(TdMultipleColumnsPartitioning node, TContext ctx) =>
            owner.EnterNodeMultipleColumnsPartitioning(node, ctx);

		protected override void ExitNode(TdMultipleColumnsPartitioning node, TContext ctx) =>
            owner.ExitNodeMultipleColumnsPartitioning(node, ctx);
    }

    /// <summary>
    /// Forwards TdNamedParameter hooks. The delegate never reads the node's contents, so changes to
    /// that node type's shape need no edit here unless the type name changes.
    /// </summary>
    private class NamedParameterDelegate : AstDelegate<TdNamedParameter, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public NamedParameterDelegate(TdDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

		protected override void Visit(TdNamedParameter node, TContext ctx) =>
            owner.VisitNamedParameter(node, ctx);

		protected override void BeforeChildren(TdNamedParameter node, TContext ctx) =>
            owner.BeforeChildrenNamedParameter(node, ctx);

		protected override void AfterChildren(TdNamedParameter node, TContext ctx) =>
            owner.AfterChildrenNamedParameter(node, ctx);

		protected override void EnterNode(TdNamedParameter node, TContext ctx) =>
            owner.EnterNodeNamedParameter(node, ctx);

		protected override void ExitNode(TdNamedParameter node, TContext ctx) =>
            owner.ExitNodeNamedParameter(node, ctx);
    }

    /// <summary>
    /// Binds TdNamespaceXML to the provider's NamespaceXML hooks. The name is used exactly as
    /// spelled in both the node type and the provider methods.
    /// </summary>
    private class NamespaceXMLDelegate : AstDelegate<TdNamespaceXML, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public NamespaceXMLDelegate(TdDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

		protected override void Visit(TdNamespaceXML node, TContext ctx) =>
            owner.VisitNamespaceXML(node, ctx);

		protected override void BeforeChildren(TdNamespaceXML node, TContext ctx) =>
            owner.BeforeChildrenNamespaceXML(node, ctx);

		protected override void AfterChildren(TdNamespaceXML node, TContext ctx) =>
            owner.AfterChildrenNamespaceXML(node, ctx);

		protected override void EnterNode(TdNamespaceXML node, TContext ctx) =>
            owner.EnterNodeNamespaceXML(node, ctx);

		protected override void ExitNode(TdNamespaceXML node, TContext ctx) =>
            owner.ExitNodeNamespaceXML(node, ctx);
    }

    /// <summary>
    /// Forwards TdNoCase hooks. It is a separate class from the TdNoCaseUnknown delegate next, and
    /// each reaches only its own provider methods.
    /// </summary>
    private class NoCaseDelegate : AstDelegate<TdNoCase, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public NoCaseDelegate(TdDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

		protected override void Visit(TdNoCase node, TContext ctx) =>
            owner.VisitNoCase(node, ctx);

		protected override void BeforeChildren(TdNoCase node, TContext ctx) =>
            owner.BeforeChildrenNoCase(node, ctx);

		protected override void AfterChildren(TdNoCase node, TContext ctx) =>
            owner.AfterChildrenNoCase(node, ctx);

		protected override void EnterNode(TdNoCase node, TContext ctx) =>
            owner.EnterNodeNoCase(node, ctx);

		protected override void ExitNode(TdNoCase node, TContext ctx) =>
            owner.ExitNodeNoCase(node, ctx);
    }

    /// <summary>
    /// Binds TdNoCaseUnknown to the NoCaseUnknown provider hooks, following the same one-field,
    /// one-constructor pattern.
    /// </summary>
    private class NoCaseUnknownDelegate : AstDelegate<TdNoCaseUnknown, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public NoCaseUnknownDelegate(TdDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

		protected override void Visit(TdNoCaseUnknown node, TContext ctx) =>
            owner.VisitNoCaseUnknown(node, ctx);

		protected override void BeforeChildren(TdNoCaseUnknown node, TContext ctx) =>
            owner.BeforeChildrenNoCaseUnknown(node, ctx);

		protected override void AfterChildren(TdNoCaseUnknown node, TContext ctx) =>
            owner.AfterChildrenNoCaseUnknown(node, ctx);

		protected override void EnterNode(TdNoCaseUnknown node, TContext ctx) =>
            owner.EnterNodeNoCaseUnknown(node, ctx);

		protected override void ExitNode(TdNoCaseUnknown node, TContext ctx) =>
            owner.ExitNodeNoCaseUnknown(node, ctx);
    }

    /// <summary>
    /// Forwards the hooks for TdNoLimit unchanged to the provider's NoLimit methods.
    /// </summary>
    private class NoLimitDelegate : AstDelegate<TdNoLimit, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public NoLimitDelegate(TdDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

		protected override void Visit(TdNoLimit node, TContext ctx) =>
            owner.VisitNoLimit(node, ctx);

		protected override void BeforeChildren(TdNoLimit node, TContext ctx) =>
            owner.BeforeChildrenNoLimit(node, ctx);

		protected override void AfterChildren(TdNoLimit node, TContext ctx) =>
            owner.AfterChildrenNoLimit(node, ctx);

		protected override void EnterNode(TdNoLimit node, TContext ctx) =>
            owner.EnterNodeNoLimit(node, ctx);

		protected override void ExitNode(TdNoLimit node, TContext ctx) =>
            owner.ExitNodeNoLimit(node, ctx);
    }

    /// <summary>
    /// Delegate for TdNoNamespace, routing each of the five hooks to the matching NoNamespace
    /// provider method.
    /// </summary>
    private class NoNamespaceDelegate : AstDelegate<TdNoNamespace, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public NoNamespaceDelegate(TdDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

		protected override void Visit(TdNoNamespace node, TContext ctx) =>
            owner.VisitNoNamespace(node, ctx);

		protected override void BeforeChildren(TdNoNamespace node, TContext ctx) =>
            owner.BeforeChildrenNoNamespace(node, ctx);

		protected override void AfterChildren(TdNoNamespace node, TContext ctx) =>
            owner.AfterChildrenNoNamespace(node, ctx);

		protected override void EnterNode(TdNoNamespace node, TContext ctx) =>
            owner.EnterNodeNoNamespace(node, ctx);

		protected override void ExitNode(TdNoNamespace node, TContext ctx) =>
            owner.ExitNodeNoNamespace(node, ctx);
    }

    /// <summary>
    /// Binds TdNoRange, the last node type handled here, to the provider's NoRange hooks with the
    /// same pass-through forwarding.
    /// </summary>
    private class NoRangeDelegate : AstDelegate<TdNoRange, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        /// <summary>
        /// As in every delegate, the provider is stored for forwarding and the request goes to the
        /// AstDelegate base.
        /// </summary>
        public NoRangeDelegate(TdDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

		/// <summary>
		/// The node is already typed as TdNoRange, so it is passed on without a cast.
		/// </summary>
		protected override void Visit(TdNoRange node, TContext ctx) =>
            owner.VisitNoRange(node, ctx);

		protected override void BeforeChildren(TdNoRange node, TContext ctx) =>
            owner.BeforeChildrenNoRange(node, ctx);

		protected override void AfterChildren(TdNoRange node, TContext ctx) =>
            owner.AfterChildrenNoRange(node, ctx);

		protected override void EnterNode(TdNoRange node, TContext ctx) =>
            owner.EnterNodeNoRange(node, ctx);

		/// <summary>
		/// Exit hook for TdNoRange. Like the other hooks, it returns nothing and leaves all effects
		/// to the provider and ctx.
		/// </summary>
		protected override void ExitNode(TdNoRange node, TContext ctx) =>
            owner.ExitNodeNoRange(node, ctx);
    }
}
