/*
 * Routes traversal callbacks for a family of Td syntax-tree node types back to the enclosing
 * TdDelegateProvider. Each nested class derives from AstDelegate for exactly one node type and
 * receives the owning provider and a VisitorRequest through its constructor. Each hook it
 * overrides becomes a single call to the provider method named after that hook and the node type,
 * with the node and context passed through unchanged. The delegates add no logic of their own.
 * When each hook fires is decided by the AstDelegate base, and whatever a handler produces has to
 * be kept in the context or in the provider.
 */
#nullable disable
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    [DelegateProviderBase.DelegateProviderRoot(1, 871)]
    public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        private partial class ExponentiateDelegate : AstDelegate<TdExponentiate, TContext>
        {
            /// <summary>
            /// Forwards the Visit hook for a TdExponentiate node to the provider's
            /// VisitExponentiate with the same node and context. The delegate makes no decision of
            /// its own, so any change in how this node type is handled belongs in the provider.
            /// </summary>
            protected override void Visit(TdExponentiate node, TContext ctx)
            {
                owner.VisitExponentiate(node, ctx);
            }

            /// <summary>
            /// Each hook maps to its own provider method, so a provider can treat BeforeChildren
            /// and AfterChildren differently for this node type. When either fires relative to the
            /// node's children is settled by the AstDelegate base, not here.
            /// </summary>
            protected override void BeforeChildren(TdExponentiate node, TContext ctx)
            {
                owner.BeforeChildrenExponentiate(node, ctx);
            }

            protected override void AfterChildren(TdExponentiate node, TContext ctx)
            {
                owner.AfterChildrenExponentiate(node, ctx);
            }

            /// <summary>
            /// EnterNode and ExitNode follow the same one-call pattern. Keeping each hook paired
            /// with the provider method of the same name and node type is the only rule this class
            /// maintains.
            /// </summary>
            protected override void EnterNode(TdExponentiate node, TContext ctx)
            {
                owner.EnterNodeExponentiate(node, ctx);
            }

            protected override void ExitNode(TdExponentiate node, TContext ctx)
            {
                owner.ExitNodeExponentiate(node, ctx);
            }
        }

        /// <summary>
        /// Handles TdExprCaseSpecific nodes only. It is a separate delegate from ExprDelegate
        /// below, so a provider that customises its TdExpr methods does not change what happens
        /// here. Which delegate a given node reaches is settled by the AstDelegate dispatch.
        /// </summary>
        private class ExprCaseSpecificDelegate : AstDelegate<TdExprCaseSpecific, TContext>
        {
            /// <summary>
            /// Assigned once in the constructor and readonly afterwards, so every hook of this
            /// instance reaches the same provider for the delegate's whole life.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// The request is handed unchanged to the AstDelegate base; this class neither reads
            /// nor keeps it. Nothing checks owner for null, so a null provider surfaces only as a
            /// NullReferenceException when the first hook runs.
            /// </summary>
            public ExprCaseSpecificDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base (request)
            {
                // The this qualifier is required because the parameter shares the field's name.
                // Without it, the assignment would write the parameter to itself and leave the
                // field null.
                this.owner = owner;
            }

            /// <summary>
            /// When TContext is a value type, ctx arrives here as a copy and is copied again into
            /// the owner call. Changes the provider makes to it therefore do not flow back to
            /// whoever invoked this hook. A reference-type context is shared instead.
            /// </summary>
            protected override void Visit(TdExprCaseSpecific node, TContext ctx)
            {
                owner.VisitExprCaseSpecific(node, ctx);
            }

            protected override void BeforeChildren(TdExprCaseSpecific node, TContext ctx)
            {
                owner.BeforeChildrenExprCaseSpecific(node, ctx);
            }

            protected override void AfterChildren(TdExprCaseSpecific node, TContext ctx)
            {
                owner.AfterChildrenExprCaseSpecific(node, ctx);
            }

            protected override void EnterNode(TdExprCaseSpecific node, TContext ctx)
            {
                owner.EnterNodeExprCaseSpecific(node, ctx);
            }

            /// <summary>
            /// ExitNode is the last override in this class. Since every override only forwards, the
            /// order of these methods in the source has no effect at run time.
            /// </summary>
            protected override void ExitNode(TdExprCaseSpecific node, TContext ctx)
            {
                owner.ExitNodeExprCaseSpecific(node, ctx);
            }
        }

        /// <summary>
        /// Covers the TdExpr node type. Because this class is private and nested, only code inside
        /// TdDelegateProvider can construct it. Through owner it may also call the provider's
        /// private and protected members.
        /// </summary>
        private class ExprDelegate : AstDelegate<TdExpr, TContext>
        {
            /// <summary>
            /// Typed as the abstract generic provider, so an instance of any concrete subclass can
            /// be stored here. The calls below are written against
            /// TdDelegateProvider&lt;TContext&gt; members.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            public ExprDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base (request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The hooks return void, so anything the provider works out for a TdExpr must be kept
            /// in ctx or in the provider itself. Nothing is returned through this delegate.
            /// </summary>
            protected override void Visit(TdExpr node, TContext ctx)
            {
                owner.VisitExpr(node, ctx);
            }

            protected override void BeforeChildren(TdExpr node, TContext ctx)
            {
                owner.BeforeChildrenExpr(node, ctx);
            }

            protected override void AfterChildren(TdExpr node, TContext ctx)
            {
                owner.AfterChildrenExpr(node, ctx);
            }

            protected override void EnterNode(TdExpr node, TContext ctx)
            {
                owner.EnterNodeExpr(node, ctx);
            }

            protected override void ExitNode(TdExpr node, TContext ctx)
            {
                owner.ExitNodeExpr(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TdNameAsterisk nodes. The provider instance that constructs a delegate
        /// becomes its owner, so delegates built by two different providers never call into each
        /// other.
        /// </summary>
        private class NameAsteriskDelegate : AstDelegate<TdNameAsterisk, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public NameAsteriskDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base (request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// An exception thrown by VisitNameAsterisk is not caught here. It propagates directly
            /// into the traversal code that invoked the hook.
            /// </summary>
            protected override void Visit(TdNameAsterisk node, TContext ctx)
            {
                owner.VisitNameAsterisk(node, ctx);
            }

            protected override void BeforeChildren(TdNameAsterisk node, TContext ctx)
            {
                owner.BeforeChildrenNameAsterisk(node, ctx);
            }

            protected override void AfterChildren(TdNameAsterisk node, TContext ctx)
            {
                owner.AfterChildrenNameAsterisk(node, ctx);
            }

            protected override void EnterNode(TdNameAsterisk node, TContext ctx)
            {
                owner.EnterNodeNameAsterisk(node, ctx);
            }

            protected override void ExitNode(TdNameAsterisk node, TContext ctx)
            {
                owner.ExitNodeNameAsterisk(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TdExprWithNullTreatment. The node is handed to the provider with its static
        /// type intact, so the provider's handlers need no cast or type test.
        /// </summary>
        private class ExprWithNullTreatmentDelegate : AstDelegate<TdExprWithNullTreatment, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public ExprWithNullTreatmentDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base (request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// A single statement per hook keeps this delegate free of state. Any ordering or
            /// bookkeeping across the five calls for one node must be done by the provider or
            /// carried in ctx.
            /// </summary>
            protected override void Visit(TdExprWithNullTreatment node, TContext ctx)
            {
                owner.VisitExprWithNullTreatment(node, ctx);
            }

            protected override void BeforeChildren(TdExprWithNullTreatment node, TContext ctx)
            {
                owner.BeforeChildrenExprWithNullTreatment(node, ctx);
            }

            protected override void AfterChildren(TdExprWithNullTreatment node, TContext ctx)
            {
                owner.AfterChildrenExprWithNullTreatment(node, ctx);
            }

            protected override void EnterNode(TdExprWithNullTreatment node, TContext ctx)
            {
                owner.EnterNodeExprWithNullTreatment(node, ctx);
            }

            protected override void ExitNode(TdExprWithNullTreatment node, TContext ctx)
            {
                owner.ExitNodeExprWithNullTreatment(node, ctx);
            }
        }

        /// <summary>
        /// Routes TdForCurrent hooks. A delegate for a further node type would follow this same
        /// shape: a readonly owner, a constructor passing the request to the base, and one provider
        /// method per hook.
        /// </summary>
        private class ForCurrentDelegate : AstDelegate<TdForCurrent, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public ForCurrentDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base (request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The compiler checks each forward. VisitForCurrent must accept a TdForCurrent and a
            /// TContext, so pointing this call at a method whose parameter type does not accept
            /// this node type fails to build.
            /// </summary>
            protected override void Visit(TdForCurrent node, TContext ctx)
            {
                owner.VisitForCurrent(node, ctx);
            }

            protected override void BeforeChildren(TdForCurrent node, TContext ctx)
            {
                owner.BeforeChildrenForCurrent(node, ctx);
            }

            protected override void AfterChildren(TdForCurrent node, TContext ctx)
            {
                owner.AfterChildrenForCurrent(node, ctx);
            }

            protected override void EnterNode(TdForCurrent node, TContext ctx)
            {
                owner.EnterNodeForCurrent(node, ctx);
            }

            protected override void ExitNode(TdForCurrent node, TContext ctx)
            {
                owner.ExitNodeForCurrent(node, ctx);
            }
        }

        /// <summary>
        /// TdForeignTable, TdForeignTableSubquery and TdForeignTableSubqueryOrName each have their
        /// own delegate and their own set of provider methods. Customising one of the three in a
        /// provider leaves the other two unchanged.
        /// </summary>
        private class ForeignTableDelegate : AstDelegate<TdForeignTable, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public ForeignTableDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base (request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The Visit forward for TdForeignTable. The node reference and ctx reach
            /// VisitForeignTable exactly as the base passed them in.
            /// </summary>
            protected override void Visit(TdForeignTable node, TContext ctx)
            {
                owner.VisitForeignTable(node, ctx);
            }

            protected override void BeforeChildren(TdForeignTable node, TContext ctx)
            {
                owner.BeforeChildrenForeignTable(node, ctx);
            }

            protected override void AfterChildren(TdForeignTable node, TContext ctx)
            {
                owner.AfterChildrenForeignTable(node, ctx);
            }

            protected override void EnterNode(TdForeignTable node, TContext ctx)
            {
                owner.EnterNodeForeignTable(node, ctx);
            }

            protected override void ExitNode(TdForeignTable node, TContext ctx)
            {
                owner.ExitNodeForeignTable(node, ctx);
            }
        }

        /// <summary>
        /// Like its neighbours, this delegate holds only the owner reference. One instance can
        /// serve repeated hook calls, because the per-call data comes in through the node and ctx
        /// arguments.
        /// </summary>
        private class ForeignTableSubqueryDelegate : AstDelegate<TdForeignTableSubquery, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public ForeignTableSubqueryDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base (request)
            {
                // The base constructor runs before this assignment. A hook triggered during
                // AstDelegate construction would therefore find owner still null.
                this.owner = owner;
            }

            protected override void Visit(TdForeignTableSubquery node, TContext ctx)
            {
                owner.VisitForeignTableSubquery(node, ctx);
            }

            protected override void BeforeChildren(TdForeignTableSubquery node, TContext ctx)
            {
                owner.BeforeChildrenForeignTableSubquery(node, ctx);
            }

            protected override void AfterChildren(TdForeignTableSubquery node, TContext ctx)
            {
                owner.AfterChildrenForeignTableSubquery(node, ctx);
            }

            protected override void EnterNode(TdForeignTableSubquery node, TContext ctx)
            {
                owner.EnterNodeForeignTableSubquery(node, ctx);
            }

            protected override void ExitNode(TdForeignTableSubquery node, TContext ctx)
            {
                owner.ExitNodeForeignTableSubquery(node, ctx);
            }
        }

        /// <summary>
        /// Handles TdForeignTableSubqueryOrName. It pairs with the provider methods carrying that
        /// exact suffix, for example VisitForeignTableSubqueryOrName for Visit.
        /// </summary>
        private class ForeignTableSubqueryOrNameDelegate : AstDelegate<TdForeignTableSubqueryOrName, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public ForeignTableSubqueryOrNameDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base (request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdForeignTableSubqueryOrName node, TContext ctx)
            {
                owner.VisitForeignTableSubqueryOrName(node, ctx);
            }

            protected override void BeforeChildren(TdForeignTableSubqueryOrName node, TContext ctx)
            {
                owner.BeforeChildrenForeignTableSubqueryOrName(node, ctx);
            }

            protected override void AfterChildren(TdForeignTableSubqueryOrName node, TContext ctx)
            {
                owner.AfterChildrenForeignTableSubqueryOrName(node, ctx);
            }

            protected override void EnterNode(TdForeignTableSubqueryOrName node, TContext ctx)
            {
                owner.EnterNodeForeignTableSubqueryOrName(node, ctx);
            }

            protected override void ExitNode(TdForeignTableSubqueryOrName node, TContext ctx)
            {
                owner.ExitNodeForeignTableSubqueryOrName(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TdFromHelpTableName, built the same way as the others: the constructor
        /// stores the provider, and each override makes one call on it.
        /// </summary>
        private class FromHelpTableNameDelegate : AstDelegate<TdFromHelpTableName, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public FromHelpTableNameDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base (request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Because TContext is the enclosing class's type parameter, a delegate created by
            /// TdDelegateProvider of some context type accepts only that context type here.
            /// </summary>
            protected override void Visit(TdFromHelpTableName node, TContext ctx)
            {
                owner.VisitFromHelpTableName(node, ctx);
            }

            protected override void BeforeChildren(TdFromHelpTableName node, TContext ctx)
            {
                owner.BeforeChildrenFromHelpTableName(node, ctx);
            }

            protected override void AfterChildren(TdFromHelpTableName node, TContext ctx)
            {
                owner.AfterChildrenFromHelpTableName(node, ctx);
            }

            protected override void EnterNode(TdFromHelpTableName node, TContext ctx)
            {
                owner.EnterNodeFromHelpTableName(node, ctx);
            }

            protected override void ExitNode(TdFromHelpTableName node, TContext ctx)
            {
                owner.ExitNodeFromHelpTableName(node, ctx);
            }
        }

        /// <summary>
        /// TdFromHelpErrorTable and TdHelpErrorTable further down are distinct node types, each
        /// with its own delegate and provider methods. A change meant to affect both must be made
        /// in both sets.
        /// </summary>
        private class FromHelpErrorTableDelegate : AstDelegate<TdFromHelpErrorTable, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public FromHelpErrorTableDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base (request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// These overrides are protected, so only AstDelegate and its subclasses can invoke
            /// them. Outside code cannot call a delegate's Visit directly and must go through the
            /// base.
            /// </summary>
            protected override void Visit(TdFromHelpErrorTable node, TContext ctx)
            {
                owner.VisitFromHelpErrorTable(node, ctx);
            }

            protected override void BeforeChildren(TdFromHelpErrorTable node, TContext ctx)
            {
                owner.BeforeChildrenFromHelpErrorTable(node, ctx);
            }

            protected override void AfterChildren(TdFromHelpErrorTable node, TContext ctx)
            {
                owner.AfterChildrenFromHelpErrorTable(node, ctx);
            }

            protected override void EnterNode(TdFromHelpErrorTable node, TContext ctx)
            {
                owner.EnterNodeFromHelpErrorTable(node, ctx);
            }

            protected override void ExitNode(TdFromHelpErrorTable node, TContext ctx)
            {
                owner.ExitNodeFromHelpErrorTable(node, ctx);
            }
        }

        /// <summary>
        /// First of a run of delegates for the TdHelp node types. Each pairs with provider methods
        /// ending in its own type name; for example, HelpColumnDelegate.EnterNode calls
        /// EnterNodeHelpColumn.
        /// </summary>
        private class HelpColumnDelegate : AstDelegate<TdHelpColumn, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public HelpColumnDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base (request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for a TdHelpColumn goes to VisitHelpColumn with no filtering. Every
            /// TdHelpColumn that the base routes to this delegate reaches the provider.
            /// </summary>
            protected override void Visit(TdHelpColumn node, TContext ctx)
            {
                owner.VisitHelpColumn(node, ctx);
            }

            protected override void BeforeChildren(TdHelpColumn node, TContext ctx)
            {
                owner.BeforeChildrenHelpColumn(node, ctx);
            }

            protected override void AfterChildren(TdHelpColumn node, TContext ctx)
            {
                owner.AfterChildrenHelpColumn(node, ctx);
            }

            protected override void EnterNode(TdHelpColumn node, TContext ctx)
            {
                owner.EnterNodeHelpColumn(node, ctx);
            }

            protected override void ExitNode(TdHelpColumn node, TContext ctx)
            {
                owner.ExitNodeHelpColumn(node, ctx);
            }
        }

        /// <summary>
        /// Handles TdHelpConstraint. The owner field is private to this nested class, so no other
        /// delegate or caller can swap the provider after construction.
        /// </summary>
        private class HelpConstraintDelegate : AstDelegate<TdHelpConstraint, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public HelpConstraintDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base (request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwarding here rather than overriding in the provider keeps the AstDelegate hook
            /// signatures separate from the provider's named methods, one per node type and hook.
            /// </summary>
            protected override void Visit(TdHelpConstraint node, TContext ctx)
            {
                owner.VisitHelpConstraint(node, ctx);
            }

            protected override void BeforeChildren(TdHelpConstraint node, TContext ctx)
            {
                owner.BeforeChildrenHelpConstraint(node, ctx);
            }

            protected override void AfterChildren(TdHelpConstraint node, TContext ctx)
            {
                owner.AfterChildrenHelpConstraint(node, ctx);
            }

            protected override void EnterNode(TdHelpConstraint node, TContext ctx)
            {
                owner.EnterNodeHelpConstraint(node, ctx);
            }

            protected override void ExitNode(TdHelpConstraint node, TContext ctx)
            {
                owner.ExitNodeHelpConstraint(node, ctx);
            }
        }

        /// <summary>
        /// Handles TdHelpErrorTable, separate from FromHelpErrorTableDelegate above even though the
        /// names overlap.
        /// </summary>
        private class HelpErrorTableDelegate : AstDelegate<TdHelpErrorTable, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public HelpErrorTableDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base (request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The same context value that the base supplies to this hook is the one
            /// VisitHelpErrorTable receives; this delegate substitutes or wraps nothing.
            /// </summary>
            protected override void Visit(TdHelpErrorTable node, TContext ctx)
            {
                owner.VisitHelpErrorTable(node, ctx);
            }

            protected override void BeforeChildren(TdHelpErrorTable node, TContext ctx)
            {
                owner.BeforeChildrenHelpErrorTable(node, ctx);
            }

            protected override void AfterChildren(TdHelpErrorTable node, TContext ctx)
            {
                owner.AfterChildrenHelpErrorTable(node, ctx);
            }

            protected override void EnterNode(TdHelpErrorTable node, TContext ctx)
            {
                owner.EnterNodeHelpErrorTable(node, ctx);
            }

            protected override void ExitNode(TdHelpErrorTable node, TContext ctx)
            {
                owner.ExitNodeHelpErrorTable(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TdHelpHashIndex. This node type, TdHelpIndex and TdHelpJoinIndex are routed
        /// independently, so each needs its own provider handling.
        /// </summary>
        private class HelpHashIndexDelegate : AstDelegate<TdHelpHashIndex, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public HelpHashIndexDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base (request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// A mistyped provider method name in any of these forwards fails to compile instead of
            /// silently dropping the hook, because each call is bound by name and signature at
            /// build time.
            /// </summary>
            protected override void Visit(TdHelpHashIndex node, TContext ctx)
            {
                owner.VisitHelpHashIndex(node, ctx);
            }

            protected override void BeforeChildren(TdHelpHashIndex node, TContext ctx)
            {
                owner.BeforeChildrenHelpHashIndex(node, ctx);
            }

            protected override void AfterChildren(TdHelpHashIndex node, TContext ctx)
            {
                owner.AfterChildrenHelpHashIndex(node, ctx);
            }

            protected override void EnterNode(TdHelpHashIndex node, TContext ctx)
            {
                owner.EnterNodeHelpHashIndex(node, ctx);
            }

            protected override void ExitNode(TdHelpHashIndex node, TContext ctx)
            {
                owner.ExitNodeHelpHashIndex(node, ctx);
            }
        }

        /// <summary>
        /// Handles TdHelpIndex. Its provider methods are distinct from those for TdIndex later in
        /// this class, and one set does not call the other.
        /// </summary>
        private class HelpIndexDelegate : AstDelegate<TdHelpIndex, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public HelpIndexDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base (request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for a TdHelpIndex node. The result is whatever side effects VisitHelpIndex
            /// makes on the provider or ctx.
            /// </summary>
            protected override void Visit(TdHelpIndex node, TContext ctx)
            {
                owner.VisitHelpIndex(node, ctx);
            }

            protected override void BeforeChildren(TdHelpIndex node, TContext ctx)
            {
                owner.BeforeChildrenHelpIndex(node, ctx);
            }

            protected override void AfterChildren(TdHelpIndex node, TContext ctx)
            {
                owner.AfterChildrenHelpIndex(node, ctx);
            }

            protected override void EnterNode(TdHelpIndex node, TContext ctx)
            {
                owner.EnterNodeHelpIndex(node, ctx);
            }

            protected override void ExitNode(TdHelpIndex node, TContext ctx)
            {
                owner.ExitNodeHelpIndex(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TdHelpJoinIndex, following the same constructor and five-forward pattern as
        /// the rest of this family.
        /// </summary>
        private class HelpJoinIndexDelegate : AstDelegate<TdHelpJoinIndex, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public HelpJoinIndexDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base (request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Only the node's static type differs from the neighbouring Help delegates; the
            /// forwarding logic is the same.
            /// </summary>
            protected override void Visit(TdHelpJoinIndex node, TContext ctx)
            {
                owner.VisitHelpJoinIndex(node, ctx);
            }

            protected override void BeforeChildren(TdHelpJoinIndex node, TContext ctx)
            {
                owner.BeforeChildrenHelpJoinIndex(node, ctx);
            }

            protected override void AfterChildren(TdHelpJoinIndex node, TContext ctx)
            {
                owner.AfterChildrenHelpJoinIndex(node, ctx);
            }

            protected override void EnterNode(TdHelpJoinIndex node, TContext ctx)
            {
                owner.EnterNodeHelpJoinIndex(node, ctx);
            }

            protected override void ExitNode(TdHelpJoinIndex node, TContext ctx)
            {
                owner.ExitNodeHelpJoinIndex(node, ctx);
            }
        }

        /// <summary>
        /// Handles TdHelpMacro. Like every delegate here, it is bound to one provider instance for
        /// its lifetime through the readonly owner.
        /// </summary>
        private class HelpMacroDelegate : AstDelegate<TdHelpMacro, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public HelpMacroDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base (request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdHelpMacro node, TContext ctx)
            {
                owner.VisitHelpMacro(node, ctx);
            }

            protected override void BeforeChildren(TdHelpMacro node, TContext ctx)
            {
                owner.BeforeChildrenHelpMacro(node, ctx);
            }

            protected override void AfterChildren(TdHelpMacro node, TContext ctx)
            {
                owner.AfterChildrenHelpMacro(node, ctx);
            }

            protected override void EnterNode(TdHelpMacro node, TContext ctx)
            {
                owner.EnterNodeHelpMacro(node, ctx);
            }

            protected override void ExitNode(TdHelpMacro node, TContext ctx)
            {
                owner.ExitNodeHelpMacro(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TdHelpSession nodes.
        /// </summary>
        private class HelpSessionDelegate : AstDelegate<TdHelpSession, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public HelpSessionDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base (request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// If the provider's VisitHelpSession does nothing, a TdHelpSession still passes
            /// through this hook without error; the delegate imposes no requirement of its own.
            /// </summary>
            protected override void Visit(TdHelpSession node, TContext ctx)
            {
                owner.VisitHelpSession(node, ctx);
            }

            protected override void BeforeChildren(TdHelpSession node, TContext ctx)
            {
                owner.BeforeChildrenHelpSession(node, ctx);
            }

            protected override void AfterChildren(TdHelpSession node, TContext ctx)
            {
                owner.AfterChildrenHelpSession(node, ctx);
            }

            protected override void EnterNode(TdHelpSession node, TContext ctx)
            {
                owner.EnterNodeHelpSession(node, ctx);
            }

            protected override void ExitNode(TdHelpSession node, TContext ctx)
            {
                owner.ExitNodeHelpSession(node, ctx);
            }
        }

        /// <summary>
        /// Handles TdHelpTable. TdHelpVolatileTable, next, has its own delegate, so provider logic
        /// for one table form is not applied to the other through these calls.
        /// </summary>
        private class HelpTableDelegate : AstDelegate<TdHelpTable, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public HelpTableDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base (request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node passes to VisitHelpTable as a TdHelpTable, so the provider can use that
            /// type's members without checking it.
            /// </summary>
            protected override void Visit(TdHelpTable node, TContext ctx)
            {
                owner.VisitHelpTable(node, ctx);
            }

            protected override void BeforeChildren(TdHelpTable node, TContext ctx)
            {
                owner.BeforeChildrenHelpTable(node, ctx);
            }

            protected override void AfterChildren(TdHelpTable node, TContext ctx)
            {
                owner.AfterChildrenHelpTable(node, ctx);
            }

            protected override void EnterNode(TdHelpTable node, TContext ctx)
            {
                owner.EnterNodeHelpTable(node, ctx);
            }

            protected override void ExitNode(TdHelpTable node, TContext ctx)
            {
                owner.ExitNodeHelpTable(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TdHelpVolatileTable, the last of the Help-named delegates in this class.
        /// </summary>
        private class HelpVolatileTableDelegate : AstDelegate<TdHelpVolatileTable, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public HelpVolatileTableDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base (request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The Visit forward for TdHelpVolatileTable, with node and context untouched.
            /// </summary>
            protected override void Visit(TdHelpVolatileTable node, TContext ctx)
            {
                owner.VisitHelpVolatileTable(node, ctx);
            }

            protected override void BeforeChildren(TdHelpVolatileTable node, TContext ctx)
            {
                owner.BeforeChildrenHelpVolatileTable(node, ctx);
            }

            protected override void AfterChildren(TdHelpVolatileTable node, TContext ctx)
            {
                owner.AfterChildrenHelpVolatileTable(node, ctx);
            }

            protected override void EnterNode(TdHelpVolatileTable node, TContext ctx)
            {
                owner.EnterNodeHelpVolatileTable(node, ctx);
            }

            protected override void ExitNode(TdHelpVolatileTable node, TContext ctx)
            {
                owner.ExitNodeHelpVolatileTable(node, ctx);
            }
        }

        /// <summary>
        /// Routes hooks for TdIdentOrNotNamed. The node name is used only to select the provider
        /// methods; this class inspects nothing about the node.
        /// </summary>
        private class IdentOrNotNamedDelegate : AstDelegate<TdIdentOrNotNamed, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public IdentOrNotNamedDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base (request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Calling owner here instead of a static method lets each provider subclass instance
            /// keep its own state across the hooks of a traversal.
            /// </summary>
            protected override void Visit(TdIdentOrNotNamed node, TContext ctx)
            {
                owner.VisitIdentOrNotNamed(node, ctx);
            }

            protected override void BeforeChildren(TdIdentOrNotNamed node, TContext ctx)
            {
                owner.BeforeChildrenIdentOrNotNamed(node, ctx);
            }

            protected override void AfterChildren(TdIdentOrNotNamed node, TContext ctx)
            {
                owner.AfterChildrenIdentOrNotNamed(node, ctx);
            }

            protected override void EnterNode(TdIdentOrNotNamed node, TContext ctx)
            {
                owner.EnterNodeIdentOrNotNamed(node, ctx);
            }

            protected override void ExitNode(TdIdentOrNotNamed node, TContext ctx)
            {
                owner.ExitNodeIdentOrNotNamed(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TdImplicitConcatenation, built on the same pattern, with one provider call
        /// per hook.
        /// </summary>
        private class ImplicitConcatenationDelegate : AstDelegate<TdImplicitConcatenation, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public ImplicitConcatenationDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base (request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Any handling that depends on the node's contents happens in
            /// VisitImplicitConcatenation. The delegate hands over the node as received.
            /// </summary>
            protected override void Visit(TdImplicitConcatenation node, TContext ctx)
            {
                owner.VisitImplicitConcatenation(node, ctx);
            }

            protected override void BeforeChildren(TdImplicitConcatenation node, TContext ctx)
            {
                owner.BeforeChildrenImplicitConcatenation(node, ctx);
            }

            protected override void AfterChildren(TdImplicitConcatenation node, TContext ctx)
            {
                owner.AfterChildrenImplicitConcatenation(node, ctx);
            }

            protected override void EnterNode(TdImplicitConcatenation node, TContext ctx)
            {
                owner.EnterNodeImplicitConcatenation(node, ctx);
            }

            protected override void ExitNode(TdImplicitConcatenation node, TContext ctx)
            {
                owner.ExitNodeImplicitConcatenation(node, ctx);
            }
        }

        /// <summary>
        /// Handles TdIncludeKeyword nodes with the standard five forwards.
        /// </summary>
        private class IncludeKeywordDelegate : AstDelegate<TdIncludeKeyword, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public IncludeKeywordDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base (request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Because the body is a single forward, stepping through this method in a debugger
            /// leads directly into the provider's VisitIncludeKeyword.
            /// </summary>
            protected override void Visit(TdIncludeKeyword node, TContext ctx)
            {
                owner.VisitIncludeKeyword(node, ctx);
            }

            protected override void BeforeChildren(TdIncludeKeyword node, TContext ctx)
            {
                owner.BeforeChildrenIncludeKeyword(node, ctx);
            }

            protected override void AfterChildren(TdIncludeKeyword node, TContext ctx)
            {
                owner.AfterChildrenIncludeKeyword(node, ctx);
            }

            protected override void EnterNode(TdIncludeKeyword node, TContext ctx)
            {
                owner.EnterNodeIncludeKeyword(node, ctx);
            }

            protected override void ExitNode(TdIncludeKeyword node, TContext ctx)
            {
                owner.ExitNodeIncludeKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TdIndent. Its provider methods carry the Indent suffix, which is separate
        /// from the Index-suffixed methods used by IndexDelegate below.
        /// </summary>
        private class IndentDelegate : AstDelegate<TdIndent, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public IndentDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base (request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for TdIndent goes to VisitIndent only. Keeping the suffix exact matters,
            /// because VisitIndex takes a different node type and would not compile here.
            /// </summary>
            protected override void Visit(TdIndent node, TContext ctx)
            {
                owner.VisitIndent(node, ctx);
            }

            protected override void BeforeChildren(TdIndent node, TContext ctx)
            {
                owner.BeforeChildrenIndent(node, ctx);
            }

            protected override void AfterChildren(TdIndent node, TContext ctx)
            {
                owner.AfterChildrenIndent(node, ctx);
            }

            protected override void EnterNode(TdIndent node, TContext ctx)
            {
                owner.EnterNodeIndent(node, ctx);
            }

            protected override void ExitNode(TdIndent node, TContext ctx)
            {
                owner.ExitNodeIndent(node, ctx);
            }
        }

        /// <summary>
        /// First of several index-related delegates: TdColumnsPrimaryTimeIndex,
        /// TdDropIndexDefinition, TdIndex and TdNoPrimaryIndex are separate node types with
        /// separate provider methods.
        /// </summary>
        private class ColumnsPrimaryTimeIndexDelegate : AstDelegate<TdColumnsPrimaryTimeIndex, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public ColumnsPrimaryTimeIndexDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base (request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node keeps its TdColumnsPrimaryTimeIndex type on the way to the provider, so no
            /// conversion to a more general index type happens here.
            /// </summary>
            protected override void Visit(TdColumnsPrimaryTimeIndex node, TContext ctx)
            {
                owner.VisitColumnsPrimaryTimeIndex(node, ctx);
            }

            protected override void BeforeChildren(TdColumnsPrimaryTimeIndex node, TContext ctx)
            {
                owner.BeforeChildrenColumnsPrimaryTimeIndex(node, ctx);
            }

            protected override void AfterChildren(TdColumnsPrimaryTimeIndex node, TContext ctx)
            {
                owner.AfterChildrenColumnsPrimaryTimeIndex(node, ctx);
            }

            protected override void EnterNode(TdColumnsPrimaryTimeIndex node, TContext ctx)
            {
                owner.EnterNodeColumnsPrimaryTimeIndex(node, ctx);
            }

            protected override void ExitNode(TdColumnsPrimaryTimeIndex node, TContext ctx)
            {
                owner.ExitNodeColumnsPrimaryTimeIndex(node, ctx);
            }
        }

        /// <summary>
        /// Handles TdDropIndexDefinition with one call per hook.
        /// </summary>
        private class DropIndexDefinitionDelegate : AstDelegate<TdDropIndexDefinition, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public DropIndexDefinitionDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base (request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// As elsewhere, the hook returns nothing, so results for this node must be recorded by
            /// the provider or in ctx.
            /// </summary>
            protected override void Visit(TdDropIndexDefinition node, TContext ctx)
            {
                owner.VisitDropIndexDefinition(node, ctx);
            }

            protected override void BeforeChildren(TdDropIndexDefinition node, TContext ctx)
            {
                owner.BeforeChildrenDropIndexDefinition(node, ctx);
            }

            protected override void AfterChildren(TdDropIndexDefinition node, TContext ctx)
            {
                owner.AfterChildrenDropIndexDefinition(node, ctx);
            }

            protected override void EnterNode(TdDropIndexDefinition node, TContext ctx)
            {
                owner.EnterNodeDropIndexDefinition(node, ctx);
            }

            protected override void ExitNode(TdDropIndexDefinition node, TContext ctx)
            {
                owner.ExitNodeDropIndexDefinition(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TdIndex. Whether nodes of the other index-related types also pass through
        /// this delegate depends on the AstDelegate dispatch; this class only receives TdIndex.
        /// </summary>
        private class IndexDelegate : AstDelegate<TdIndex, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public IndexDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base (request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for TdIndex forwards to VisitIndex with the node and context as received.
            /// </summary>
            protected override void Visit(TdIndex node, TContext ctx)
            {
                owner.VisitIndex(node, ctx);
            }

            protected override void BeforeChildren(TdIndex node, TContext ctx)
            {
                owner.BeforeChildrenIndex(node, ctx);
            }

            protected override void AfterChildren(TdIndex node, TContext ctx)
            {
                owner.AfterChildrenIndex(node, ctx);
            }

            protected override void EnterNode(TdIndex node, TContext ctx)
            {
                owner.EnterNodeIndex(node, ctx);
            }

            protected override void ExitNode(TdIndex node, TContext ctx)
            {
                owner.ExitNodeIndex(node, ctx);
            }
        }

        private partial class NoPrimaryIndexDelegate : AstDelegate<TdNoPrimaryIndex, TContext>
        {
            /// <summary>
            /// Set once by the constructor below, then used by each override in this class to reach
            /// the provider.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the creating provider and passes the request to AstDelegate, the same way as
            /// the other delegates in this provider.
            /// </summary>
            public NoPrimaryIndexDelegate(
                TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base (request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for TdNoPrimaryIndex goes to VisitNoPrimaryIndex unchanged.
            /// </summary>
            protected override void Visit(TdNoPrimaryIndex node, TContext ctx)
            {
                owner.VisitNoPrimaryIndex(node, ctx);
            }

            protected override void BeforeChildren(TdNoPrimaryIndex node, TContext ctx)
            {
                owner.BeforeChildrenNoPrimaryIndex(node, ctx);
            }

            protected override void AfterChildren(TdNoPrimaryIndex node, TContext ctx)
            {
                owner.AfterChildrenNoPrimaryIndex(node, ctx);
            }

            protected override void EnterNode(TdNoPrimaryIndex node, TContext ctx)
            {
                // EnterNode forwards to EnterNodeNoPrimaryIndex. As with every hook here, when it
                // fires relative to the other hooks is up to the base.
                owner.EnterNodeNoPrimaryIndex(node, ctx);
            }
        }
    }
}
