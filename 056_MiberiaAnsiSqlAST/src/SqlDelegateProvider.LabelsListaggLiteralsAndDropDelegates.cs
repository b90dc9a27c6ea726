/*
 * Connects a shared AST walker to SqlDelegateProvider by giving each SQL node type in this group
 * its own private delegate class. The group covers labels and labeled statements, LISTAGG and its
 * overflow parts, date, time, timestamp, interval and other literals, plus and minus operators,
 * and DROP statements and options. Each delegate is built with the provider that owns it and a
 * VisitorRequest that goes to the AstDelegate base, and it keeps the provider in a readonly owner
 * field. Its overrides call the provider method named after the hook and the node type, passing
 * node and ctx through unchanged. The delegates hold no other state, so anything a walk gathers
 * lives in the provider or in the TContext object. When each hook runs is decided by the
 * AstDelegate base and its callers, not by these classes.
 */
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext> where TContext : class
    {
        #region Methods

        private partial class JsonValueExpressionDelegate : AstDelegate<SqlJsonValueExpression, TContext>
        {
            /// <summary>
            /// The node arrives already typed as SqlJsonValueExpression through the AstDelegate
            /// type argument, so the owner method needs no cast or type test. This class is partial
            /// and names no Visit override among its members.
            /// </summary>
            protected override void BeforeChildren(SqlJsonValueExpression node, TContext ctx)
            {
                // The only action is the forward, so what happens before the children of this node
                // are walked is defined by BeforeChildrenJsonValueExpression on the provider.
                owner.BeforeChildrenJsonValueExpression(node, ctx);
            }
            protected override void AfterChildren(SqlJsonValueExpression node, TContext ctx)
            {
                // The hook runs in the walk the base class drives, so the forward carries the same
                // ctx instance the other hooks of this node received.
                owner.AfterChildrenJsonValueExpression(node, ctx);
            }
            protected override void EnterNode(SqlJsonValueExpression node, TContext ctx)
            {
                owner.EnterNodeJsonValueExpression(node, ctx);
            }
            protected override void ExitNode(SqlJsonValueExpression node, TContext ctx)
            {
                owner.ExitNodeJsonValueExpression(node, ctx);
            }
        }

        /// <summary>
        /// Maps SqlNullBehavior nodes to the provider's NullBehavior methods. All five hooks are
        /// overridden, Visit included, so a subclass of the provider can react to this node type at
        /// any point the base exposes.
        /// </summary>
        private class NullBehaviorDelegate : AstDelegate<SqlNullBehavior, TContext>
        {
            /// <summary>
            /// Set once in the constructor and never reassigned. A null owner is not rejected, and
            /// would throw NullReferenceException at the first hook call, not at construction.
            /// </summary>
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// The request is handed to the AstDelegate base before the body runs, and the owner is
            /// stored afterwards. The order matters only if the base constructor calls an
            /// overridden hook, which would then see owner still null.
            /// </summary>
            public NullBehaviorDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)=>
                this.owner = owner;
            /// <summary>
            /// Expression-bodied, but it behaves exactly like the block-bodied hooks below: one
            /// forward, with no return value and no extra work.
            /// </summary>
            protected override void Visit(SqlNullBehavior node, TContext ctx) =>
                  owner.VisitNullBehavior(node, ctx);
            protected override void BeforeChildren(SqlNullBehavior node, TContext ctx)
            {
                owner.BeforeChildrenNullBehavior(node, ctx);
            }
            protected override void AfterChildren(SqlNullBehavior node, TContext ctx)
            {
                owner.AfterChildrenNullBehavior(node, ctx);
            }
            protected override void EnterNode(SqlNullBehavior node, TContext ctx)
            {
                owner.EnterNodeNullBehavior(node, ctx);
            }
            protected override void ExitNode(SqlNullBehavior node, TContext ctx)
            {
                owner.ExitNodeNullBehavior(node, ctx);
            }
        }

        /// <summary>
        /// Maps SqlEndLabeledStat nodes to the provider's EndLabeledStat methods. If the node type
        /// or a provider method is renamed, this class must be renamed with it, because the link is
        /// by name only.
        /// </summary>
        private class EndLabeledStatDelegate : AstDelegate<SqlEndLabeledStat, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// This class has the same construction rule as every delegate here: the provider is
            /// stored and the request is passed to the base.
            /// </summary>
            public EndLabeledStatDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)=>
                this.owner = owner;
            protected override void Visit(SqlEndLabeledStat node, TContext ctx) =>
                  owner.VisitEndLabeledStat(node, ctx);
            /// <summary>
            /// The children-related hooks let the provider bracket the walk of this node's subtree.
            /// The EnterNode and ExitNode hooks are separate calls that the base class decides when
            /// to make.
            /// </summary>
            protected override void BeforeChildren(SqlEndLabeledStat node, TContext ctx)
            {
                owner.BeforeChildrenEndLabeledStat(node, ctx);
            }
            protected override void AfterChildren(SqlEndLabeledStat node, TContext ctx)
            {
                owner.AfterChildrenEndLabeledStat(node, ctx);
            }
            protected override void EnterNode(SqlEndLabeledStat node, TContext ctx)
            {
                owner.EnterNodeEndLabeledStat(node, ctx);
            }
            protected override void ExitNode(SqlEndLabeledStat node, TContext ctx)
            {
                owner.ExitNodeEndLabeledStat(node, ctx);
            }
        }

        /// <summary>
        /// Maps SqlLabeledStat nodes to the provider's LabeledStat methods, with the same
        /// owner-and-request shape as the end-label delegate above it.
        /// </summary>
        private class LabeledStatDelegate : AstDelegate<SqlLabeledStat, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public LabeledStatDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)=>
                this.owner = owner;
            /// <summary>
            /// Because this is a nested class, it may call members of the enclosing
            /// SqlDelegateProvider&lt;TContext&gt; even when they are private or protected.
            /// </summary>
            protected override void Visit(SqlLabeledStat node, TContext ctx) =>
                  owner.VisitLabeledStat(node, ctx);
            protected override void BeforeChildren(SqlLabeledStat node, TContext ctx)
            {
                owner.BeforeChildrenLabeledStat(node, ctx);
            }
            protected override void AfterChildren(SqlLabeledStat node, TContext ctx)
            {
                owner.AfterChildrenLabeledStat(node, ctx);
            }
            protected override void EnterNode(SqlLabeledStat node, TContext ctx)
            {
                owner.EnterNodeLabeledStat(node, ctx);
            }
            protected override void ExitNode(SqlLabeledStat node, TContext ctx)
            {
                owner.ExitNodeLabeledStat(node, ctx);
            }
        }

        /// <summary>
        /// Maps SqlBaseLabel nodes to the provider's BaseLabel methods. The delegate does not look
        /// at the node's contents, so any checks on a label live in the provider.
        /// </summary>
        private class BaseLabelDelegate : AstDelegate<SqlBaseLabel, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public BaseLabelDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)=>
                this.owner = owner;
            /// <summary>
            /// Visit passes the node straight through. A null node reaches VisitBaseLabel as-is,
            /// since nothing here tests it.
            /// </summary>
            protected override void Visit(SqlBaseLabel node, TContext ctx) =>
                  owner.VisitBaseLabel(node, ctx);
            protected override void BeforeChildren(SqlBaseLabel node, TContext ctx)
            {
                owner.BeforeChildrenBaseLabel(node, ctx);
            }
            protected override void AfterChildren(SqlBaseLabel node, TContext ctx)
            {
                owner.AfterChildrenBaseLabel(node, ctx);
            }
            protected override void EnterNode(SqlBaseLabel node, TContext ctx)
            {
                owner.EnterNodeBaseLabel(node, ctx);
            }
            protected override void ExitNode(SqlBaseLabel node, TContext ctx)
            {
                owner.ExitNodeBaseLabel(node, ctx);
            }
        }

        /// <summary>
        /// Maps SqlLabelNameColon nodes to the provider's LabelNameColon methods.
        /// </summary>
        private class LabelNameColonDelegate : AstDelegate<SqlLabelNameColon, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// The TContext constraint (class) is inherited from the enclosing provider. So ctx is
            /// always a reference, and changes one hook makes to it are seen by later hooks on the
            /// same object.
            /// </summary>
            public LabelNameColonDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)=>
                this.owner = owner;
            protected override void Visit(SqlLabelNameColon node, TContext ctx) =>
                  owner.VisitLabelNameColon(node, ctx);
            protected override void BeforeChildren(SqlLabelNameColon node, TContext ctx)
            {
                owner.BeforeChildrenLabelNameColon(node, ctx);
            }
            protected override void AfterChildren(SqlLabelNameColon node, TContext ctx)
            {
                owner.AfterChildrenLabelNameColon(node, ctx);
            }
            protected override void EnterNode(SqlLabelNameColon node, TContext ctx)
            {
                owner.EnterNodeLabelNameColon(node, ctx);
            }
            protected override void ExitNode(SqlLabelNameColon node, TContext ctx)
            {
                owner.ExitNodeLabelNameColon(node, ctx);
            }
        }

        /// <summary>
        /// Maps SqlLabelTagged nodes to the provider's LabelTagged methods. Like the other label
        /// delegates, it adds no logic of its own between the walker and the provider.
        /// </summary>
        private class LabelTaggedDelegate : AstDelegate<SqlLabelTagged, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public LabelTaggedDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)=>
                this.owner = owner;
            protected override void Visit(SqlLabelTagged node, TContext ctx) =>
                  owner.VisitLabelTagged(node, ctx);
            protected override void BeforeChildren(SqlLabelTagged node, TContext ctx)
            {
                owner.BeforeChildrenLabelTagged(node, ctx);
            }
            protected override void AfterChildren(SqlLabelTagged node, TContext ctx)
            {
                owner.AfterChildrenLabelTagged(node, ctx);
            }
            /// <summary>
            /// EnterNode and ExitNode are paired by name with EnterNodeLabelTagged and
            /// ExitNodeLabelTagged. Swapping them would silently invert what a provider sees.
            /// </summary>
            protected override void EnterNode(SqlLabelTagged node, TContext ctx)
            {
                owner.EnterNodeLabelTagged(node, ctx);
            }
            protected override void ExitNode(SqlLabelTagged node, TContext ctx)
            {
                owner.ExitNodeLabelTagged(node, ctx);
            }
        }

        /// <summary>
        /// Maps SqlListaggFunction nodes to the provider's ListaggFunction methods. The overflow
        /// clause, the truncate option and the count option each have their own delegate below, so
        /// each can be handled separately.
        /// </summary>
        private class ListaggFunctionDelegate : AstDelegate<SqlListaggFunction, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public ListaggFunctionDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)=>
                this.owner = owner;
            /// <summary>
            /// Only the node typed as SqlListaggFunction reaches VisitListaggFunction here. Its
            /// sub-parts reach their own Visit methods through their own delegates, when the walker
            /// hands them over.
            /// </summary>
            protected override void Visit(SqlListaggFunction node, TContext ctx) =>
                  owner.VisitListaggFunction(node, ctx);
            protected override void BeforeChildren(SqlListaggFunction node, TContext ctx)
            {
                owner.BeforeChildrenListaggFunction(node, ctx);
            }
            protected override void AfterChildren(SqlListaggFunction node, TContext ctx)
            {
                owner.AfterChildrenListaggFunction(node, ctx);
            }
            protected override void EnterNode(SqlListaggFunction node, TContext ctx)
            {
                owner.EnterNodeListaggFunction(node, ctx);
            }
            protected override void ExitNode(SqlListaggFunction node, TContext ctx)
            {
                owner.ExitNodeListaggFunction(node, ctx);
            }
        }

        /// <summary>
        /// Maps SqlListaggOverflowClause nodes to the provider's ListaggOverflowClause methods.
        /// </summary>
        private class ListaggOverflowClauseDelegate : AstDelegate<SqlListaggOverflowClause, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the owning provider for later forwarding. No hook is called here, so building
            /// the delegate has no effect on the provider.
            /// </summary>
            public ListaggOverflowClauseDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)=>
                this.owner = owner;
            protected override void Visit(SqlListaggOverflowClause node, TContext ctx) =>
                  owner.VisitListaggOverflowClause(node, ctx);
            protected override void BeforeChildren(SqlListaggOverflowClause node, TContext ctx)
            {
                owner.BeforeChildrenListaggOverflowClause(node, ctx);
            }
            protected override void AfterChildren(SqlListaggOverflowClause node, TContext ctx)
            {
                owner.AfterChildrenListaggOverflowClause(node, ctx);
            }
            protected override void EnterNode(SqlListaggOverflowClause node, TContext ctx)
            {
                owner.EnterNodeListaggOverflowClause(node, ctx);
            }
            protected override void ExitNode(SqlListaggOverflowClause node, TContext ctx)
            {
                owner.ExitNodeListaggOverflowClause(node, ctx);
            }
        }

        /// <summary>
        /// Maps SqlListaggOverflowTruncate nodes to the provider's ListaggOverflowTruncate methods.
        /// </summary>
        private class ListaggOverflowTruncateDelegate : AstDelegate<SqlListaggOverflowTruncate, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public ListaggOverflowTruncateDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)=>
                this.owner = owner;
            protected override void Visit(SqlListaggOverflowTruncate node, TContext ctx) =>
                  owner.VisitListaggOverflowTruncate(node, ctx);
            protected override void BeforeChildren(SqlListaggOverflowTruncate node, TContext ctx)
            {
                owner.BeforeChildrenListaggOverflowTruncate(node, ctx);
            }
            /// <summary>
            /// AfterChildren forwards after whatever the base did for the children. This delegate
            /// adds nothing between the children and this call.
            /// </summary>
            protected override void AfterChildren(SqlListaggOverflowTruncate node, TContext ctx)
            {
                owner.AfterChildrenListaggOverflowTruncate(node, ctx);
            }
            protected override void EnterNode(SqlListaggOverflowTruncate node, TContext ctx)
            {
                owner.EnterNodeListaggOverflowTruncate(node, ctx);
            }
            protected override void ExitNode(SqlListaggOverflowTruncate node, TContext ctx)
            {
                owner.ExitNodeListaggOverflowTruncate(node, ctx);
            }
        }

        /// <summary>
        /// Maps SqlWithOrWithoutCount nodes to the provider's WithOrWithoutCount methods. As a
        /// single node type it reaches one set of provider methods, so any telling apart of its
        /// forms is left to the provider.
        /// </summary>
        private class WithOrWithoutCountDelegate : AstDelegate<SqlWithOrWithoutCount, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public WithOrWithoutCountDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)=>
                this.owner = owner;
            protected override void Visit(SqlWithOrWithoutCount node, TContext ctx) =>
                  owner.VisitWithOrWithoutCount(node, ctx);
            protected override void BeforeChildren(SqlWithOrWithoutCount node, TContext ctx)
            {
                owner.BeforeChildrenWithOrWithoutCount(node, ctx);
            }
            protected override void AfterChildren(SqlWithOrWithoutCount node, TContext ctx)
            {
                owner.AfterChildrenWithOrWithoutCount(node, ctx);
            }
            protected override void EnterNode(SqlWithOrWithoutCount node, TContext ctx)
            {
                owner.EnterNodeWithOrWithoutCount(node, ctx);
            }
            protected override void ExitNode(SqlWithOrWithoutCount node, TContext ctx)
            {
                owner.ExitNodeWithOrWithoutCount(node, ctx);
            }
        }

        /// <summary>
        /// Maps SqlDateLiteral nodes to the provider's DateLiteral methods. The literal text is not
        /// read or parsed here.
        /// </summary>
        private class DateLiteralDelegate : AstDelegate<SqlDateLiteral, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public DateLiteralDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)=>
                this.owner = owner;
            /// <summary>
            /// The node is forwarded unchanged, so formatting or checking the date is up to
            /// VisitDateLiteral.
            /// </summary>
            protected override void Visit(SqlDateLiteral node, TContext ctx) =>
                  owner.VisitDateLiteral(node, ctx);
            protected override void BeforeChildren(SqlDateLiteral node, TContext ctx)
            {
                owner.BeforeChildrenDateLiteral(node, ctx);
            }
            protected override void AfterChildren(SqlDateLiteral node, TContext ctx)
            {
                owner.AfterChildrenDateLiteral(node, ctx);
            }
            protected override void EnterNode(SqlDateLiteral node, TContext ctx)
            {
                owner.EnterNodeDateLiteral(node, ctx);
            }
            protected override void ExitNode(SqlDateLiteral node, TContext ctx)
            {
                owner.ExitNodeDateLiteral(node, ctx);
            }
        }

        /// <summary>
        /// Maps SqlIntervalLiteral nodes to the provider's IntervalLiteral methods, with the same
        /// five hooks as the other literal delegates.
        /// </summary>
        private class IntervalLiteralDelegate : AstDelegate<SqlIntervalLiteral, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public IntervalLiteralDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)=>
                this.owner = owner;
            protected override void Visit(SqlIntervalLiteral node, TContext ctx) =>
                  owner.VisitIntervalLiteral(node, ctx);
            protected override void BeforeChildren(SqlIntervalLiteral node, TContext ctx)
            {
                owner.BeforeChildrenIntervalLiteral(node, ctx);
            }
            protected override void AfterChildren(SqlIntervalLiteral node, TContext ctx)
            {
                owner.AfterChildrenIntervalLiteral(node, ctx);
            }
            protected override void EnterNode(SqlIntervalLiteral node, TContext ctx)
            {
                owner.EnterNodeIntervalLiteral(node, ctx);
            }
            protected override void ExitNode(SqlIntervalLiteral node, TContext ctx)
            {
                owner.ExitNodeIntervalLiteral(node, ctx);
            }
        }

        /// <summary>
        /// Maps SqlLiteralExpr nodes to the provider's LiteralExpr methods. This type is distinct
        /// from the specific literal types around it, so each has its own provider methods.
        /// </summary>
        private class LiteralExprDelegate : AstDelegate<SqlLiteralExpr, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public LiteralExprDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)=>
                this.owner = owner;
            protected override void Visit(SqlLiteralExpr node, TContext ctx) =>
                  owner.VisitLiteralExpr(node, ctx);
            protected override void BeforeChildren(SqlLiteralExpr node, TContext ctx)
            {
                owner.BeforeChildrenLiteralExpr(node, ctx);
            }
            protected override void AfterChildren(SqlLiteralExpr node, TContext ctx)
            {
                owner.AfterChildrenLiteralExpr(node, ctx);
            }
            /// <summary>
            /// Each call passes the provider exactly the node and ctx it was given. No hook here
            /// substitutes or wraps either argument.
            /// </summary>
            protected override void EnterNode(SqlLiteralExpr node, TContext ctx)
            {
                owner.EnterNodeLiteralExpr(node, ctx);
            }
            protected override void ExitNode(SqlLiteralExpr node, TContext ctx)
            {
                owner.ExitNodeLiteralExpr(node, ctx);
            }
        }

        /// <summary>
        /// Maps SqlPlusOperator nodes to the provider's PlusOperator methods.
        /// </summary>
        private class PlusOperatorDelegate : AstDelegate<SqlPlusOperator, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public PlusOperatorDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)=>
                this.owner = owner;
            protected override void Visit(SqlPlusOperator node, TContext ctx) =>
                  owner.VisitPlusOperator(node, ctx);
            protected override void BeforeChildren(SqlPlusOperator node, TContext ctx)
            {
                owner.BeforeChildrenPlusOperator(node, ctx);
            }
            protected override void AfterChildren(SqlPlusOperator node, TContext ctx)
            {
                owner.AfterChildrenPlusOperator(node, ctx);
            }
            protected override void EnterNode(SqlPlusOperator node, TContext ctx)
            {
                owner.EnterNodePlusOperator(node, ctx);
            }
            protected override void ExitNode(SqlPlusOperator node, TContext ctx)
            {
                owner.ExitNodePlusOperator(node, ctx);
            }
        }

        /// <summary>
        /// Maps SqlMinusOperator nodes to the provider's MinusOperator methods. It mirrors the plus
        /// delegate above, so changes to one usually belong in both.
        /// </summary>
        private class MinusOperatorDelegate : AstDelegate<SqlMinusOperator, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public MinusOperatorDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)=>
                this.owner = owner;
            protected override void Visit(SqlMinusOperator node, TContext ctx) =>
                  owner.VisitMinusOperator(node, ctx);
            protected override void BeforeChildren(SqlMinusOperator node, TContext ctx)
            {
                owner.BeforeChildrenMinusOperator(node, ctx);
            }
            protected override void AfterChildren(SqlMinusOperator node, TContext ctx)
            {
                owner.AfterChildrenMinusOperator(node, ctx);
            }
            protected override void EnterNode(SqlMinusOperator node, TContext ctx)
            {
                owner.EnterNodeMinusOperator(node, ctx);
            }
            protected override void ExitNode(SqlMinusOperator node, TContext ctx)
            {
                owner.ExitNodeMinusOperator(node, ctx);
            }
        }

        /// <summary>
        /// Maps SqlSignedNumericLiteral nodes to the provider's SignedNumericLiteral methods. The
        /// sign and the number are not split or evaluated here; the provider sees the node as the
        /// tree holds it.
        /// </summary>
        private class SignedNumericLiteralDelegate : AstDelegate<SqlSignedNumericLiteral, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public SignedNumericLiteralDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)=>
                this.owner = owner;
            /// <summary>
            /// Visit goes to VisitSignedNumericLiteral only. Visits for the operator node types go
            /// through their own delegates.
            /// </summary>
            protected override void Visit(SqlSignedNumericLiteral node, TContext ctx) =>
                  owner.VisitSignedNumericLiteral(node, ctx);
            protected override void BeforeChildren(SqlSignedNumericLiteral node, TContext ctx)
            {
                owner.BeforeChildrenSignedNumericLiteral(node, ctx);
            }
            protected override void AfterChildren(SqlSignedNumericLiteral node, TContext ctx)
            {
                owner.AfterChildrenSignedNumericLiteral(node, ctx);
            }
            protected override void EnterNode(SqlSignedNumericLiteral node, TContext ctx)
            {
                owner.EnterNodeSignedNumericLiteral(node, ctx);
            }
            protected override void ExitNode(SqlSignedNumericLiteral node, TContext ctx)
            {
                owner.ExitNodeSignedNumericLiteral(node, ctx);
            }
        }

        /// <summary>
        /// Maps SqlTimeLiteral nodes to the provider's TimeLiteral methods.
        /// </summary>
        private class TimeLiteralDelegate : AstDelegate<SqlTimeLiteral, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public TimeLiteralDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)=>
                this.owner = owner;
            protected override void Visit(SqlTimeLiteral node, TContext ctx) =>
                  owner.VisitTimeLiteral(node, ctx);
            protected override void BeforeChildren(SqlTimeLiteral node, TContext ctx)
            {
                owner.BeforeChildrenTimeLiteral(node, ctx);
            }
            protected override void AfterChildren(SqlTimeLiteral node, TContext ctx)
            {
                owner.AfterChildrenTimeLiteral(node, ctx);
            }
            protected override void EnterNode(SqlTimeLiteral node, TContext ctx)
            {
                owner.EnterNodeTimeLiteral(node, ctx);
            }
            protected override void ExitNode(SqlTimeLiteral node, TContext ctx)
            {
                owner.ExitNodeTimeLiteral(node, ctx);
            }
        }

        /// <summary>
        /// Maps SqlTimestampLiteral nodes to the provider's TimestampLiteral methods. It is kept
        /// apart from the date and time delegates because each node type has its own provider
        /// methods.
        /// </summary>
        private class TimestampLiteralDelegate : AstDelegate<SqlTimestampLiteral, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public TimestampLiteralDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)=>
                this.owner = owner;
            protected override void Visit(SqlTimestampLiteral node, TContext ctx) =>
                  owner.VisitTimestampLiteral(node, ctx);
            protected override void BeforeChildren(SqlTimestampLiteral node, TContext ctx)
            {
                owner.BeforeChildrenTimestampLiteral(node, ctx);
            }
            protected override void AfterChildren(SqlTimestampLiteral node, TContext ctx)
            {
                owner.AfterChildrenTimestampLiteral(node, ctx);
            }
            protected override void EnterNode(SqlTimestampLiteral node, TContext ctx)
            {
                owner.EnterNodeTimestampLiteral(node, ctx);
            }
            protected override void ExitNode(SqlTimestampLiteral node, TContext ctx)
            {
                owner.ExitNodeTimestampLiteral(node, ctx);
            }
        }

        /// <summary>
        /// Maps SqlUnicodeCharacterStringLiteral nodes to the provider's
        /// UnicodeCharacterStringLiteral methods. The string value is passed along inside the node
        /// and is never decoded here.
        /// </summary>
        private class UnicodeCharacterStringLiteralDelegate : AstDelegate<SqlUnicodeCharacterStringLiteral, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public UnicodeCharacterStringLiteralDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)=>
                this.owner = owner;
            /// <summary>
            /// Whatever the node holds reaches VisitUnicodeCharacterStringLiteral untouched, so
            /// escape handling, if any, belongs to the provider.
            /// </summary>
            protected override void Visit(SqlUnicodeCharacterStringLiteral node, TContext ctx) =>
                  owner.VisitUnicodeCharacterStringLiteral(node, ctx);
            protected override void BeforeChildren(SqlUnicodeCharacterStringLiteral node, TContext ctx)
            {
                owner.BeforeChildrenUnicodeCharacterStringLiteral(node, ctx);
            }
            protected override void AfterChildren(SqlUnicodeCharacterStringLiteral node, TContext ctx)
            {
                owner.AfterChildrenUnicodeCharacterStringLiteral(node, ctx);
            }
            protected override void EnterNode(SqlUnicodeCharacterStringLiteral node, TContext ctx)
            {
                owner.EnterNodeUnicodeCharacterStringLiteral(node, ctx);
            }
            protected override void ExitNode(SqlUnicodeCharacterStringLiteral node, TContext ctx)
            {
                owner.ExitNodeUnicodeCharacterStringLiteral(node, ctx);
            }
        }

        /// <summary>
        /// Maps SqlForceDropTableOption nodes to the provider's ForceDropTableOption methods.
        /// </summary>
        private class ForceDropTableOptionDelegate : AstDelegate<SqlForceDropTableOption, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public ForceDropTableOptionDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)=>
                this.owner = owner;
            protected override void Visit(SqlForceDropTableOption node, TContext ctx) =>
                  owner.VisitForceDropTableOption(node, ctx);
            protected override void BeforeChildren(SqlForceDropTableOption node, TContext ctx)
            {
                owner.BeforeChildrenForceDropTableOption(node, ctx);
            }
            protected override void AfterChildren(SqlForceDropTableOption node, TContext ctx)
            {
                owner.AfterChildrenForceDropTableOption(node, ctx);
            }
            protected override void EnterNode(SqlForceDropTableOption node, TContext ctx)
            {
                owner.EnterNodeForceDropTableOption(node, ctx);
            }
            protected override void ExitNode(SqlForceDropTableOption node, TContext ctx)
            {
                owner.ExitNodeForceDropTableOption(node, ctx);
            }
        }

        /// <summary>
        /// Maps SqlPurgeDropTableOption nodes to the provider's PurgeDropTableOption methods.
        /// </summary>
        private class PurgeDropTableOptionDelegate : AstDelegate<SqlPurgeDropTableOption, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public PurgeDropTableOptionDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)=>
                this.owner = owner;
            /// <summary>
            /// Each drop-table option type has its own Visit route, so a provider can treat one
            /// option differently from another without type checks.
            /// </summary>
            protected override void Visit(SqlPurgeDropTableOption node, TContext ctx) =>
                  owner.VisitPurgeDropTableOption(node, ctx);
            protected override void BeforeChildren(SqlPurgeDropTableOption node, TContext ctx)
            {
                owner.BeforeChildrenPurgeDropTableOption(node, ctx);
            }
            protected override void AfterChildren(SqlPurgeDropTableOption node, TContext ctx)
            {
                owner.AfterChildrenPurgeDropTableOption(node, ctx);
            }
            protected override void EnterNode(SqlPurgeDropTableOption node, TContext ctx)
            {
                owner.EnterNodePurgeDropTableOption(node, ctx);
            }
            protected override void ExitNode(SqlPurgeDropTableOption node, TContext ctx)
            {
                owner.ExitNodePurgeDropTableOption(node, ctx);
            }
        }

        /// <summary>
        /// Maps SqlCascadeDropBehavior nodes to the provider's CascadeDropBehavior methods.
        /// </summary>
        private class CascadeDropBehaviorDelegate : AstDelegate<SqlCascadeDropBehavior, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public CascadeDropBehaviorDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)=>
                this.owner = owner;
            protected override void Visit(SqlCascadeDropBehavior node, TContext ctx) =>
                  owner.VisitCascadeDropBehavior(node, ctx);
            protected override void BeforeChildren(SqlCascadeDropBehavior node, TContext ctx)
            {
                owner.BeforeChildrenCascadeDropBehavior(node, ctx);
            }
            protected override void AfterChildren(SqlCascadeDropBehavior node, TContext ctx)
            {
                owner.AfterChildrenCascadeDropBehavior(node, ctx);
            }
            protected override void EnterNode(SqlCascadeDropBehavior node, TContext ctx)
            {
                owner.EnterNodeCascadeDropBehavior(node, ctx);
            }
            protected override void ExitNode(SqlCascadeDropBehavior node, TContext ctx)
            {
                owner.ExitNodeCascadeDropBehavior(node, ctx);
            }
        }

        /// <summary>
        /// Maps SqlDropFunction nodes to the provider's DropFunction methods.
        /// </summary>
        private class DropFunctionDelegate : AstDelegate<SqlDropFunction, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public DropFunctionDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)=>
                this.owner = owner;
            /// <summary>
            /// The forwarding does not test ctx, so a null ctx reaches VisitDropFunction and the
            /// provider decides what to do with it.
            /// </summary>
            protected override void Visit(SqlDropFunction node, TContext ctx) =>
                  owner.VisitDropFunction(node, ctx);
            protected override void BeforeChildren(SqlDropFunction node, TContext ctx)
            {
                owner.BeforeChildrenDropFunction(node, ctx);
            }
            protected override void AfterChildren(SqlDropFunction node, TContext ctx)
            {
                owner.AfterChildrenDropFunction(node, ctx);
            }
            protected override void EnterNode(SqlDropFunction node, TContext ctx)
            {
                owner.EnterNodeDropFunction(node, ctx);
            }
            protected override void ExitNode(SqlDropFunction node, TContext ctx)
            {
                owner.ExitNodeDropFunction(node, ctx);
            }
        }

        /// <summary>
        /// Maps SqlDropIndex nodes to the provider's DropIndex methods.
        /// </summary>
        private class DropIndexDelegate : AstDelegate<SqlDropIndex, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public DropIndexDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)=>
                this.owner = owner;
            protected override void Visit(SqlDropIndex node, TContext ctx) =>
                  owner.VisitDropIndex(node, ctx);
            protected override void BeforeChildren(SqlDropIndex node, TContext ctx)
            {
                owner.BeforeChildrenDropIndex(node, ctx);
            }
            protected override void AfterChildren(SqlDropIndex node, TContext ctx)
            {
                owner.AfterChildrenDropIndex(node, ctx);
            }
            protected override void EnterNode(SqlDropIndex node, TContext ctx)
            {
                owner.EnterNodeDropIndex(node, ctx);
            }
            protected override void ExitNode(SqlDropIndex node, TContext ctx)
            {
                owner.ExitNodeDropIndex(node, ctx);
            }
        }

        /// <summary>
        /// Maps SqlDropMaterializedView nodes to the provider's DropMaterializedView methods.
        /// </summary>
        private class DropMaterializedViewDelegate : AstDelegate<SqlDropMaterializedView, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public DropMaterializedViewDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)=>
                this.owner = owner;
            protected override void Visit(SqlDropMaterializedView node, TContext ctx) =>
                  owner.VisitDropMaterializedView(node, ctx);
            protected override void BeforeChildren(SqlDropMaterializedView node, TContext ctx)
            {
                owner.BeforeChildrenDropMaterializedView(node, ctx);
            }
            protected override void AfterChildren(SqlDropMaterializedView node, TContext ctx)
            {
                owner.AfterChildrenDropMaterializedView(node, ctx);
            }
            protected override void EnterNode(SqlDropMaterializedView node, TContext ctx)
            {
                owner.EnterNodeDropMaterializedView(node, ctx);
            }
            protected override void ExitNode(SqlDropMaterializedView node, TContext ctx)
            {
                owner.ExitNodeDropMaterializedView(node, ctx);
            }
        }

        /// <summary>
        /// Maps SqlDropProcedure nodes to the provider's DropProcedure methods. The start of that
        /// statement has its own node type and delegate just below.
        /// </summary>
        private class DropProcedureDelegate : AstDelegate<SqlDropProcedure, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public DropProcedureDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)=>
                this.owner = owner;
            protected override void Visit(SqlDropProcedure node, TContext ctx) =>
                  owner.VisitDropProcedure(node, ctx);
            protected override void BeforeChildren(SqlDropProcedure node, TContext ctx)
            {
                owner.BeforeChildrenDropProcedure(node, ctx);
            }
            protected override void AfterChildren(SqlDropProcedure node, TContext ctx)
            {
                owner.AfterChildrenDropProcedure(node, ctx);
            }
            protected override void EnterNode(SqlDropProcedure node, TContext ctx)
            {
                owner.EnterNodeDropProcedure(node, ctx);
            }
            protected override void ExitNode(SqlDropProcedure node, TContext ctx)
            {
                owner.ExitNodeDropProcedure(node, ctx);
            }
        }

        /// <summary>
        /// Maps SqlDropProcedureStart nodes to the provider's DropProcedureStart methods. This lets
        /// a provider act on the leading part of the statement apart from the whole.
        /// </summary>
        private class DropProcedureStartDelegate : AstDelegate<SqlDropProcedureStart, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public DropProcedureStartDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)=>
                this.owner = owner;
            /// <summary>
            /// VisitDropProcedureStart is reached only through this override. The whole-statement
            /// node goes through VisitDropProcedure instead.
            /// </summary>
            protected override void Visit(SqlDropProcedureStart node, TContext ctx) =>
                  owner.VisitDropProcedureStart(node, ctx);
            protected override void BeforeChildren(SqlDropProcedureStart node, TContext ctx)
            {
                owner.BeforeChildrenDropProcedureStart(node, ctx);
            }
            protected override void AfterChildren(SqlDropProcedureStart node, TContext ctx)
            {
                owner.AfterChildrenDropProcedureStart(node, ctx);
            }
            protected override void EnterNode(SqlDropProcedureStart node, TContext ctx)
            {
                owner.EnterNodeDropProcedureStart(node, ctx);
            }
            protected override void ExitNode(SqlDropProcedureStart node, TContext ctx)
            {
                owner.ExitNodeDropProcedureStart(node, ctx);
            }
        }

        private partial class DropSequenceStatementDelegate : AstDelegate<SqlDropSequenceStatement, TContext>
        {
            /// <summary>
            /// SqlDropSequenceStatement gets a partial delegate whose members shown are the owner
            /// field and the constructor. It is built the same way as the others: the provider is
            /// kept and the request goes to the AstDelegate base.
            /// </summary>
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Like every constructor here, it neither checks its arguments nor calls the provider.
            /// The base receives the request before the owner is assigned.
            /// </summary>
            public DropSequenceStatementDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)=>
                this.owner = owner;
        }

        #endregion Methods
    }
}
