/*
 * Connects VtDelegateProvider's per-node-kind hook methods to the visitor framework. Each nested
 * private class derives from AstDelegate for one Vt node type and overrides traversal hooks
 * (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode), forwarding each to the owner method
 * named after the hook plus the node kind. Apart from the owner reference, the delegates hold no
 * state, and the TContext value passes through unchanged, so anything shared across a traversal
 * lives in the context or the owner. The VisitorRequest given at construction goes straight to the
 * AstDelegate base. The ForRangeBody and LimitClause delegates first convert the node to its ANSI
 * SQL type.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast
{

    public abstract partial class VtDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        

        private partial class ExplicitSafeCastDelegate : AstDelegate<VtExplicitSafeCast, TContext>
        {
            /// <summary>
            /// These four overrides send each hook for a VtExplicitSafeCast node to the owner
            /// method with the matching name, passing node and context untouched. Visit is not
            /// overridden beside them, so for this node type it keeps the behaviour the class
            /// otherwise has.
            /// </summary>
            protected override void BeforeChildren(VtExplicitSafeCast node, TContext ctx) { owner.BeforeChildrenExplicitSafeCast(node, ctx); }
            protected override void AfterChildren(VtExplicitSafeCast node, TContext ctx) { owner.AfterChildrenExplicitSafeCast(node, ctx); }
            protected override void EnterNode(VtExplicitSafeCast node, TContext ctx) { owner.EnterNodeExplicitSafeCast(node, ctx); }
            protected override void ExitNode(VtExplicitSafeCast node, TContext ctx) { owner.ExitNodeExplicitSafeCast(node, ctx); }
        }
        
        /// <summary>
        /// Handles VtNullsEqualExpr nodes. The generic argument types every override's node
        /// parameter, so these methods only ever receive a VtNullsEqualExpr or a subtype of it.
        /// </summary>
        private class NullsEqualExprDelegate : AstDelegate<VtNullsEqualExpr, TContext> 
        {
            /// <summary>
            /// Back-reference to the provider whose hook methods do the real work. Every override
            /// below dereferences it, so a null owner makes the first hook call throw
            /// NullReferenceException.
            /// </summary>
            VtDelegateProvider<TContext> owner;
            /// <summary>
            /// The request is handed to the AstDelegate base constructor, which runs before the
            /// owner field is assigned in the body.
            /// </summary>
            public NullsEqualExprDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            { 
                this.owner = owner; 
            } 
            /// <summary>
            /// For example, visiting a VtNullsEqualExpr calls owner.VisitNullsEqualExpr with the
            /// same node and the same ctx object, so any state the owner writes into ctx is seen by
            /// later hooks.
            /// </summary>
            protected override void Visit(VtNullsEqualExpr node, TContext ctx) 
            { owner.VisitNullsEqualExpr(node, ctx); }
            protected override void BeforeChildren(VtNullsEqualExpr node, TContext ctx) { owner.BeforeChildrenNullsEqualExpr(node, ctx); }
            protected override void AfterChildren(VtNullsEqualExpr node, TContext ctx) { owner.AfterChildrenNullsEqualExpr(node, ctx); }
            protected override void EnterNode(VtNullsEqualExpr node, TContext ctx) { owner.EnterNodeNullsEqualExpr(node, ctx); }
            protected override void ExitNode(VtNullsEqualExpr node, TContext ctx) { owner.ExitNodeNullsEqualExpr(node, ctx); }
        }
        
        /// <summary>
        /// Handles VtParenthesizedRegex nodes, a separate node type from VtRegex with its own
        /// delegate, so the owner can treat the parenthesized form differently from the plain one.
        /// </summary>
        private class ParenthesizedRegexDelegate : AstDelegate<VtParenthesizedRegex, TContext> 
        {
            /// <summary>
            /// Set once by the constructor and never reassigned, so every hook on this delegate
            /// reaches the same provider instance.
            /// </summary>
            VtDelegateProvider<TContext> owner;
            public ParenthesizedRegexDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            { 
                this.owner = owner; 
            } 
            /// <summary>
            /// Forwards without adding logic, so what happens when a parenthesized regex is visited
            /// is decided entirely by the owner's VisitParenthesizedRegex.
            /// </summary>
            protected override void Visit(VtParenthesizedRegex node, TContext ctx) 
            { owner.VisitParenthesizedRegex(node, ctx); }
            protected override void BeforeChildren(VtParenthesizedRegex node, TContext ctx) { owner.BeforeChildrenParenthesizedRegex(node, ctx); }
            protected override void AfterChildren(VtParenthesizedRegex node, TContext ctx) { owner.AfterChildrenParenthesizedRegex(node, ctx); }
            protected override void EnterNode(VtParenthesizedRegex node, TContext ctx) { owner.EnterNodeParenthesizedRegex(node, ctx); }
            protected override void ExitNode(VtParenthesizedRegex node, TContext ctx) { owner.ExitNodeParenthesizedRegex(node, ctx); }
        }
        
        /// <summary>
        /// Handles plain VtRegex nodes and maps each of the five hooks one to one onto the owner's
        /// Regex-suffixed methods.
        /// </summary>
        private class RegexDelegate : AstDelegate<VtRegex, TContext> 
        {
            /// <summary>
            /// Owner whose Regex hooks receive the calls. The delegate keeps no other state, so it
            /// can be reused across nodes as long as the owner stays valid.
            /// </summary>
            VtDelegateProvider<TContext> owner;
            public RegexDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            { 
                this.owner = owner; 
            } 
            /// <summary>
            /// Tracing one call: a VtRegex node with context c becomes owner.VisitRegex(node, c),
            /// and nothing is returned or altered here.
            /// </summary>
            protected override void Visit(VtRegex node, TContext ctx) 
            { owner.VisitRegex(node, ctx); }
            protected override void BeforeChildren(VtRegex node, TContext ctx) { owner.BeforeChildrenRegex(node, ctx); }
            protected override void AfterChildren(VtRegex node, TContext ctx) { owner.AfterChildrenRegex(node, ctx); }
            protected override void EnterNode(VtRegex node, TContext ctx) { owner.EnterNodeRegex(node, ctx); }
            protected override void ExitNode(VtRegex node, TContext ctx) { owner.ExitNodeRegex(node, ctx); }
        }
        
        /// <summary>
        /// Handles VtRowExpression nodes. Like its siblings, it only routes calls, so adding
        /// behaviour for row expressions means changing the owner's RowExpression methods, not this
        /// class.
        /// </summary>
        private class RowExpressionDelegate : AstDelegate<VtRowExpression, TContext> 
        {
            /// <summary>
            /// Provider reference used by all five overrides. It is not readonly, but nothing in
            /// this class writes to it after construction.
            /// </summary>
            VtDelegateProvider<TContext> owner;
            public RowExpressionDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            { 
                this.owner = owner; 
            } 
            protected override void Visit(VtRowExpression node, TContext ctx) 
            { owner.VisitRowExpression(node, ctx); }
            /// <summary>
            /// The two child-related hooks, BeforeChildren and AfterChildren, are forwarded
            /// separately from EnterNode and ExitNode, so the owner can hook each point on its own.
            /// </summary>
            protected override void BeforeChildren(VtRowExpression node, TContext ctx) { owner.BeforeChildrenRowExpression(node, ctx); }
            protected override void AfterChildren(VtRowExpression node, TContext ctx) { owner.AfterChildrenRowExpression(node, ctx); }
            protected override void EnterNode(VtRowExpression node, TContext ctx) { owner.EnterNodeRowExpression(node, ctx); }
            protected override void ExitNode(VtRowExpression node, TContext ctx) { owner.ExitNodeRowExpression(node, ctx); }
        }
        
        /// <summary>
        /// Handles VtSetExpression nodes, using the same forwarding pattern as the other delegates.
        /// </summary>
        private class SetExpressionDelegate : AstDelegate<VtSetExpression, TContext> 
        {
            /// <summary>
            /// Needed because the delegate is a nested class with no implicit access to an
            /// enclosing instance; calls reach the provider's instance methods only through this
            /// field.
            /// </summary>
            VtDelegateProvider<TContext> owner;
            public SetExpressionDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            { 
                this.owner = owner; 
            } 
            /// <summary>
            /// Passes the node as VtSetExpression with no cast, so it binds directly to the owner
            /// overload for that type.
            /// </summary>
            protected override void Visit(VtSetExpression node, TContext ctx) 
            { owner.VisitSetExpression(node, ctx); }
            protected override void BeforeChildren(VtSetExpression node, TContext ctx) { owner.BeforeChildrenSetExpression(node, ctx); }
            protected override void AfterChildren(VtSetExpression node, TContext ctx) { owner.AfterChildrenSetExpression(node, ctx); }
            protected override void EnterNode(VtSetExpression node, TContext ctx) { owner.EnterNodeSetExpression(node, ctx); }
            protected override void ExitNode(VtSetExpression node, TContext ctx) { owner.ExitNodeSetExpression(node, ctx); }
        }
        
        /// <summary>
        /// Handles a single VtCursorArg. The list that contains cursor arguments has its own
        /// delegate below, so list-level and item-level hooks reach different owner methods.
        /// </summary>
        private class CursorArgDelegate : AstDelegate<VtCursorArg, TContext> 
        {
            /// <summary>
            /// Owner reference. If it is null, every override here throws on its first use.
            /// </summary>
            VtDelegateProvider<TContext> owner;
            public CursorArgDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            { 
                this.owner = owner; 
            } 
            /// <summary>
            /// The node and context reach owner.VisitCursorArg exactly as received.
            /// </summary>
            protected override void Visit(VtCursorArg node, TContext ctx) 
            { owner.VisitCursorArg(node, ctx); }
            protected override void BeforeChildren(VtCursorArg node, TContext ctx) { owner.BeforeChildrenCursorArg(node, ctx); }
            protected override void AfterChildren(VtCursorArg node, TContext ctx) { owner.AfterChildrenCursorArg(node, ctx); }
            protected override void EnterNode(VtCursorArg node, TContext ctx) { owner.EnterNodeCursorArg(node, ctx); }
            protected override void ExitNode(VtCursorArg node, TContext ctx) { owner.ExitNodeCursorArg(node, ctx); }
        }
        
        /// <summary>
        /// Handles VtCursorArgList, the container node for cursor arguments, and forwards its hooks
        /// to the CursorArgList methods.
        /// </summary>
        private class CursorArgListDelegate : AstDelegate<VtCursorArgList, TContext> 
        {
            /// <summary>
            /// Provider reference assigned by the constructor.
            /// </summary>
            VtDelegateProvider<TContext> owner;
            public CursorArgListDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            { 
                this.owner = owner; 
            } 
            protected override void Visit(VtCursorArgList node, TContext ctx) 
            { owner.VisitCursorArgList(node, ctx); }
            /// <summary>
            /// BeforeChildren and AfterChildren on the list let the owner act around the list's
            /// children as a group, separately from any per-argument hooks.
            /// </summary>
            protected override void BeforeChildren(VtCursorArgList node, TContext ctx) { owner.BeforeChildrenCursorArgList(node, ctx); }
            protected override void AfterChildren(VtCursorArgList node, TContext ctx) { owner.AfterChildrenCursorArgList(node, ctx); }
            protected override void EnterNode(VtCursorArgList node, TContext ctx) { owner.EnterNodeCursorArgList(node, ctx); }
            protected override void ExitNode(VtCursorArgList node, TContext ctx) { owner.ExitNodeCursorArgList(node, ctx); }
        }
        
        /// <summary>
        /// Handles VtForCursorBody nodes. A for-range body is routed through a different delegate
        /// that also converts its node type.
        /// </summary>
        private class ForCursorBodyDelegate : AstDelegate<VtForCursorBody, TContext> 
        {
            /// <summary>
            /// Every hook below goes through this single reference.
            /// </summary>
            VtDelegateProvider<TContext> owner;
            public ForCursorBodyDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            { 
                this.owner = owner; 
            } 
            /// <summary>
            /// No conversion is applied here, unlike the range body, so the owner method receives
            /// the Vt-specific node type.
            /// </summary>
            protected override void Visit(VtForCursorBody node, TContext ctx) 
            { owner.VisitForCursorBody(node, ctx); }
            protected override void BeforeChildren(VtForCursorBody node, TContext ctx) { owner.BeforeChildrenForCursorBody(node, ctx); }
            protected override void AfterChildren(VtForCursorBody node, TContext ctx) { owner.AfterChildrenForCursorBody(node, ctx); }
            protected override void EnterNode(VtForCursorBody node, TContext ctx) { owner.EnterNodeForCursorBody(node, ctx); }
            protected override void ExitNode(VtForCursorBody node, TContext ctx) { owner.ExitNodeForCursorBody(node, ctx); }
        }
        
        /// <summary>
        /// Handles VtForRangeBody nodes but forwards them to owner methods as SqlForRangeBody.
        /// </summary>
        private class ForRangeBodyDelegate : AstDelegate<VtForRangeBody, TContext> 
        {
            /// <summary>
            /// Provider reference shared by all five converting calls.
            /// </summary>
            VtDelegateProvider<TContext> owner;
            public ForRangeBodyDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            { 
                this.owner = owner; 
            } 
            /// <summary>
            /// The explicit conversion to SqlForRangeBody makes the call bind to the owner's
            /// ForRangeBody method for that ANSI type. If the conversion is a reference cast and
            /// fails at runtime, it throws InvalidCastException before the owner is reached.
            /// </summary>
            protected override void Visit(VtForRangeBody node, TContext ctx) 
            { owner.VisitForRangeBody((SqlForRangeBody)node, ctx); }
            /// <summary>
            /// Each of the remaining hooks repeats the same SqlForRangeBody conversion, so all five
            /// owner calls receive the node under one type.
            /// </summary>
            protected override void BeforeChildren(VtForRangeBody node, TContext ctx) { owner.BeforeChildrenForRangeBody((SqlForRangeBody)node, ctx); }
            protected override void AfterChildren(VtForRangeBody node, TContext ctx) { owner.AfterChildrenForRangeBody((SqlForRangeBody)node, ctx); }
            protected override void EnterNode(VtForRangeBody node, TContext ctx) { owner.EnterNodeForRangeBody((SqlForRangeBody)node, ctx); }
            protected override void ExitNode(VtForRangeBody node, TContext ctx) { owner.ExitNodeForRangeBody((SqlForRangeBody)node, ctx); }
        }
        
        /// <summary>
        /// Handles VtDivisionOperator nodes and forwards their hooks to the DivisionOperator
        /// methods.
        /// </summary>
        private class DivisionOperatorDelegate : AstDelegate<VtDivisionOperator, TContext> 
        {
            /// <summary>
            /// Owner reference.
            /// </summary>
            VtDelegateProvider<TContext> owner;
            public DivisionOperatorDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            { 
                this.owner = owner; 
            } 
            /// <summary>
            /// Pure forwarding: the node is passed as VtDivisionOperator, unconverted.
            /// </summary>
            protected override void Visit(VtDivisionOperator node, TContext ctx) 
            { owner.VisitDivisionOperator(node, ctx); }
            protected override void BeforeChildren(VtDivisionOperator node, TContext ctx) { owner.BeforeChildrenDivisionOperator(node, ctx); }
            protected override void AfterChildren(VtDivisionOperator node, TContext ctx) { owner.AfterChildrenDivisionOperator(node, ctx); }
            protected override void EnterNode(VtDivisionOperator node, TContext ctx) { owner.EnterNodeDivisionOperator(node, ctx); }
            protected override void ExitNode(VtDivisionOperator node, TContext ctx) { owner.ExitNodeDivisionOperator(node, ctx); }
        }
        
        /// <summary>
        /// Handles VtEqualVariantOperator nodes, which get their own delegate and so their own set
        /// of owner hooks.
        /// </summary>
        private class EqualVariantOperatorDelegate : AstDelegate<VtEqualVariantOperator, TContext> 
        {
            /// <summary>
            /// Provider that receives every EqualVariantOperator hook.
            /// </summary>
            VtDelegateProvider<TContext> owner;
            public EqualVariantOperatorDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            { 
                this.owner = owner; 
            } 
            /// <summary>
            /// Calls owner.VisitEqualVariantOperator with the same node and ctx, adding nothing.
            /// </summary>
            protected override void Visit(VtEqualVariantOperator node, TContext ctx) 
            { owner.VisitEqualVariantOperator(node, ctx); }
            protected override void BeforeChildren(VtEqualVariantOperator node, TContext ctx) { owner.BeforeChildrenEqualVariantOperator(node, ctx); }
            protected override void AfterChildren(VtEqualVariantOperator node, TContext ctx) { owner.AfterChildrenEqualVariantOperator(node, ctx); }
            protected override void EnterNode(VtEqualVariantOperator node, TContext ctx) { owner.EnterNodeEqualVariantOperator(node, ctx); }
            protected override void ExitNode(VtEqualVariantOperator node, TContext ctx) { owner.ExitNodeEqualVariantOperator(node, ctx); }
        }
        
        /// <summary>
        /// Handles VtExclusiveOrOperator nodes using the standard one-to-one forwarding pattern.
        /// </summary>
        private class ExclusiveOrOperatorDelegate : AstDelegate<VtExclusiveOrOperator, TContext> 
        {
            /// <summary>
            /// Owner reference, assigned once in the constructor below.
            /// </summary>
            VtDelegateProvider<TContext> owner;
            public ExclusiveOrOperatorDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            { 
                this.owner = owner; 
            } 
            /// <summary>
            /// The owner's VisitExclusiveOrOperator decides everything done at this point.
            /// </summary>
            protected override void Visit(VtExclusiveOrOperator node, TContext ctx) 
            { owner.VisitExclusiveOrOperator(node, ctx); }
            protected override void BeforeChildren(VtExclusiveOrOperator node, TContext ctx) { owner.BeforeChildrenExclusiveOrOperator(node, ctx); }
            protected override void AfterChildren(VtExclusiveOrOperator node, TContext ctx) { owner.AfterChildrenExclusiveOrOperator(node, ctx); }
            protected override void EnterNode(VtExclusiveOrOperator node, TContext ctx) { owner.EnterNodeExclusiveOrOperator(node, ctx); }
            protected override void ExitNode(VtExclusiveOrOperator node, TContext ctx) { owner.ExitNodeExclusiveOrOperator(node, ctx); }
        }
        
        /// <summary>
        /// Handles VtExponentiationOperator nodes.
        /// </summary>
        private class ExponentiationOperatorDelegate : AstDelegate<VtExponentiationOperator, TContext> 
        {
            /// <summary>
            /// Back-reference used by all overrides.
            /// </summary>
            VtDelegateProvider<TContext> owner;
            public ExponentiationOperatorDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            { 
                this.owner = owner; 
            } 
            /// <summary>
            /// Forwarded unchanged, so the owner sees the exact node instance from the tree and can
            /// compare it by reference.
            /// </summary>
            protected override void Visit(VtExponentiationOperator node, TContext ctx) 
            { owner.VisitExponentiationOperator(node, ctx); }
            protected override void BeforeChildren(VtExponentiationOperator node, TContext ctx) { owner.BeforeChildrenExponentiationOperator(node, ctx); }
            protected override void AfterChildren(VtExponentiationOperator node, TContext ctx) { owner.AfterChildrenExponentiationOperator(node, ctx); }
            protected override void EnterNode(VtExponentiationOperator node, TContext ctx) { owner.EnterNodeExponentiationOperator(node, ctx); }
            protected override void ExitNode(VtExponentiationOperator node, TContext ctx) { owner.ExitNodeExponentiationOperator(node, ctx); }
        }
        
        /// <summary>
        /// Handles VtAbsoluteOperator nodes. It is one of several operator delegates with identical
        /// shape, differing only in node type and target method names.
        /// </summary>
        private class AbsoluteOperatorDelegate : AstDelegate<VtAbsoluteOperator, TContext> 
        {
            /// <summary>
            /// Provider reference.
            /// </summary>
            VtDelegateProvider<TContext> owner;
            public AbsoluteOperatorDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            { 
                this.owner = owner; 
            } 
            /// <summary>
            /// Binds to owner.VisitAbsoluteOperator with no conversion.
            /// </summary>
            protected override void Visit(VtAbsoluteOperator node, TContext ctx) 
            { owner.VisitAbsoluteOperator(node, ctx); }
            protected override void BeforeChildren(VtAbsoluteOperator node, TContext ctx) { owner.BeforeChildrenAbsoluteOperator(node, ctx); }
            protected override void AfterChildren(VtAbsoluteOperator node, TContext ctx) { owner.AfterChildrenAbsoluteOperator(node, ctx); }
            protected override void EnterNode(VtAbsoluteOperator node, TContext ctx) { owner.EnterNodeAbsoluteOperator(node, ctx); }
            protected override void ExitNode(VtAbsoluteOperator node, TContext ctx) { owner.ExitNodeAbsoluteOperator(node, ctx); }
        }
        
        /// <summary>
        /// Handles VtCubeRootOperator nodes.
        /// </summary>
        private class CubeRootOperatorDelegate : AstDelegate<VtCubeRootOperator, TContext> 
        {
            /// <summary>
            /// Provider reference. A null value would make every hook call throw.
            /// </summary>
            VtDelegateProvider<TContext> owner;
            public CubeRootOperatorDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            { 
                this.owner = owner; 
            } 
            /// <summary>
            /// Forwards the visit unchanged, as the square-root delegate does for its own node
            /// type.
            /// </summary>
            protected override void Visit(VtCubeRootOperator node, TContext ctx) 
            { owner.VisitCubeRootOperator(node, ctx); }
            protected override void BeforeChildren(VtCubeRootOperator node, TContext ctx) { owner.BeforeChildrenCubeRootOperator(node, ctx); }
            protected override void AfterChildren(VtCubeRootOperator node, TContext ctx) { owner.AfterChildrenCubeRootOperator(node, ctx); }
            protected override void EnterNode(VtCubeRootOperator node, TContext ctx) { owner.EnterNodeCubeRootOperator(node, ctx); }
            protected override void ExitNode(VtCubeRootOperator node, TContext ctx) { owner.ExitNodeCubeRootOperator(node, ctx); }
        }
        
        /// <summary>
        /// Handles VtFactorialOperator nodes. The prefix form has a separate node type and a
        /// separate delegate, so the two reach different owner methods.
        /// </summary>
        private class FactorialOperatorDelegate : AstDelegate<VtFactorialOperator, TContext> 
        {
            /// <summary>
            /// Owner reference.
            /// </summary>
            VtDelegateProvider<TContext> owner;
            public FactorialOperatorDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            { 
                this.owner = owner; 
            } 
            /// <summary>
            /// Reaches owner.VisitFactorialOperator, never the prefix variant, because the call is
            /// chosen by this delegate's node type.
            /// </summary>
            protected override void Visit(VtFactorialOperator node, TContext ctx) 
            { owner.VisitFactorialOperator(node, ctx); }
            protected override void BeforeChildren(VtFactorialOperator node, TContext ctx) { owner.BeforeChildrenFactorialOperator(node, ctx); }
            protected override void AfterChildren(VtFactorialOperator node, TContext ctx) { owner.AfterChildrenFactorialOperator(node, ctx); }
            protected override void EnterNode(VtFactorialOperator node, TContext ctx) { owner.EnterNodeFactorialOperator(node, ctx); }
            protected override void ExitNode(VtFactorialOperator node, TContext ctx) { owner.ExitNodeFactorialOperator(node, ctx); }
        }
        
        /// <summary>
        /// Handles VtFactorialPrefixOperator nodes and forwards them to the FactorialPrefixOperator
        /// methods.
        /// </summary>
        private class FactorialPrefixOperatorDelegate : AstDelegate<VtFactorialPrefixOperator, TContext> 
        {
            /// <summary>
            /// Provider reference used by all five overrides.
            /// </summary>
            VtDelegateProvider<TContext> owner;
            public FactorialPrefixOperatorDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            { 
                this.owner = owner; 
            } 
            /// <summary>
            /// The node keeps its prefix-specific type when passed, so overload resolution picks
            /// the prefix method.
            /// </summary>
            protected override void Visit(VtFactorialPrefixOperator node, TContext ctx) 
            { owner.VisitFactorialPrefixOperator(node, ctx); }
            protected override void BeforeChildren(VtFactorialPrefixOperator node, TContext ctx) { owner.BeforeChildrenFactorialPrefixOperator(node, ctx); }
            protected override void AfterChildren(VtFactorialPrefixOperator node, TContext ctx) { owner.AfterChildrenFactorialPrefixOperator(node, ctx); }
            protected override void EnterNode(VtFactorialPrefixOperator node, TContext ctx) { owner.EnterNodeFactorialPrefixOperator(node, ctx); }
            protected override void ExitNode(VtFactorialPrefixOperator node, TContext ctx) { owner.ExitNodeFactorialPrefixOperator(node, ctx); }
        }
        
        /// <summary>
        /// Handles VtSquareRootOperator nodes.
        /// </summary>
        private class SquareRootOperatorDelegate : AstDelegate<VtSquareRootOperator, TContext> 
        {
            /// <summary>
            /// Owner reference.
            /// </summary>
            VtDelegateProvider<TContext> owner;
            public SquareRootOperatorDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            { 
                this.owner = owner; 
            } 
            /// <summary>
            /// Forwards the visit unchanged to owner.VisitSquareRootOperator.
            /// </summary>
            protected override void Visit(VtSquareRootOperator node, TContext ctx) 
            { owner.VisitSquareRootOperator(node, ctx); }
            protected override void BeforeChildren(VtSquareRootOperator node, TContext ctx) { owner.BeforeChildrenSquareRootOperator(node, ctx); }
            protected override void AfterChildren(VtSquareRootOperator node, TContext ctx) { owner.AfterChildrenSquareRootOperator(node, ctx); }
            protected override void EnterNode(VtSquareRootOperator node, TContext ctx) { owner.EnterNodeSquareRootOperator(node, ctx); }
            protected override void ExitNode(VtSquareRootOperator node, TContext ctx) { owner.ExitNodeSquareRootOperator(node, ctx); }
        }
        
        /// <summary>
        /// Handles VtLikePredicate nodes and passes them to the owner as the Vt type with no
        /// conversion, unlike the range-body and limit delegates.
        /// </summary>
        private class LikePredicateDelegate : AstDelegate<VtLikePredicate, TContext> 
        {
            /// <summary>
            /// Provider reference.
            /// </summary>
            VtDelegateProvider<TContext> owner;
            public LikePredicateDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            { 
                this.owner = owner; 
            } 
            /// <summary>
            /// Calls owner.VisitLikePredicate with the node and ctx as received.
            /// </summary>
            protected override void Visit(VtLikePredicate node, TContext ctx) 
            { owner.VisitLikePredicate(node, ctx); }
            protected override void BeforeChildren(VtLikePredicate node, TContext ctx) { owner.BeforeChildrenLikePredicate(node, ctx); }
            protected override void AfterChildren(VtLikePredicate node, TContext ctx) { owner.AfterChildrenLikePredicate(node, ctx); }
            protected override void EnterNode(VtLikePredicate node, TContext ctx) { owner.EnterNodeLikePredicate(node, ctx); }
            protected override void ExitNode(VtLikePredicate node, TContext ctx) { owner.ExitNodeLikePredicate(node, ctx); }
        }
        
        /// <summary>
        /// Handles VtDefineBodyClauses nodes. The individual define events inside them have their
        /// own delegate below.
        /// </summary>
        private class DefineBodyClausesDelegate : AstDelegate<VtDefineBodyClauses, TContext> 
        {
            /// <summary>
            /// Owner reference.
            /// </summary>
            VtDelegateProvider<TContext> owner;
            public DefineBodyClausesDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            { 
                this.owner = owner; 
            } 
            protected override void Visit(VtDefineBodyClauses node, TContext ctx) 
            { owner.VisitDefineBodyClauses(node, ctx); }
            /// <summary>
            /// Hooks around the children let the owner act before and after the clauses' children
            /// are processed, separately from the hooks fired for each child event.
            /// </summary>
            protected override void BeforeChildren(VtDefineBodyClauses node, TContext ctx) { owner.BeforeChildrenDefineBodyClauses(node, ctx); }
            protected override void AfterChildren(VtDefineBodyClauses node, TContext ctx) { owner.AfterChildrenDefineBodyClauses(node, ctx); }
            protected override void EnterNode(VtDefineBodyClauses node, TContext ctx) { owner.EnterNodeDefineBodyClauses(node, ctx); }
            protected override void ExitNode(VtDefineBodyClauses node, TContext ctx) { owner.ExitNodeDefineBodyClauses(node, ctx); }
        }
        
        /// <summary>
        /// Handles single VtDefineEvent nodes and forwards them to the DefineEvent methods.
        /// </summary>
        private class DefineEventDelegate : AstDelegate<VtDefineEvent, TContext> 
        {
            /// <summary>
            /// Provider reference.
            /// </summary>
            VtDelegateProvider<TContext> owner;
            public DefineEventDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            { 
                this.owner = owner; 
            } 
            /// <summary>
            /// Forwarded unchanged.
            /// </summary>
            protected override void Visit(VtDefineEvent node, TContext ctx) 
            { owner.VisitDefineEvent(node, ctx); }
            protected override void BeforeChildren(VtDefineEvent node, TContext ctx) { owner.BeforeChildrenDefineEvent(node, ctx); }
            protected override void AfterChildren(VtDefineEvent node, TContext ctx) { owner.AfterChildrenDefineEvent(node, ctx); }
            protected override void EnterNode(VtDefineEvent node, TContext ctx) { owner.EnterNodeDefineEvent(node, ctx); }
            protected override void ExitNode(VtDefineEvent node, TContext ctx) { owner.ExitNodeDefineEvent(node, ctx); }
        }
        
        /// <summary>
        /// Handles VtLimitClause nodes but, like the range-body delegate, forwards them as
        /// SqlLimitClause to the owner's LimitClause methods.
        /// </summary>
        private class LimitClauseDelegate : AstDelegate<VtLimitClause, TContext> 
        {
            /// <summary>
            /// Provider reference shared by all five converting overrides.
            /// </summary>
            VtDelegateProvider<TContext> owner;
            public LimitClauseDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            { 
                this.owner = owner; 
            } 
            /// <summary>
            /// The conversion to SqlLimitClause selects the owner method for the ANSI type. A
            /// failing reference cast throws InvalidCastException, and the owner is never called.
            /// </summary>
            protected override void Visit(VtLimitClause node, TContext ctx) 
            { owner.VisitLimitClause((SqlLimitClause)node, ctx); }
            /// <summary>
            /// The same conversion is repeated on every hook, so the owner always sees this node as
            /// SqlLimitClause.
            /// </summary>
            protected override void BeforeChildren(VtLimitClause node, TContext ctx) { owner.BeforeChildrenLimitClause((SqlLimitClause)node, ctx); }
            protected override void AfterChildren(VtLimitClause node, TContext ctx) { owner.AfterChildrenLimitClause((SqlLimitClause)node, ctx); }
            protected override void EnterNode(VtLimitClause node, TContext ctx) { owner.EnterNodeLimitClause((SqlLimitClause)node, ctx); }
            protected override void ExitNode(VtLimitClause node, TContext ctx) { owner.ExitNodeLimitClause((SqlLimitClause)node, ctx); }
        }
        
        /// <summary>
        /// Handles VtMatchClause nodes. The clause body and each rule have their own delegates, so
        /// each level of a match clause reaches different owner hooks.
        /// </summary>
        private class MatchClauseDelegate : AstDelegate<VtMatchClause, TContext> 
        {
            /// <summary>
            /// Owner reference.
            /// </summary>
            VtDelegateProvider<TContext> owner;
            public MatchClauseDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            { 
                this.owner = owner; 
            } 
            /// <summary>
            /// Forwards the visit to owner.VisitMatchClause.
            /// </summary>
            protected override void Visit(VtMatchClause node, TContext ctx) 
            { owner.VisitMatchClause(node, ctx); }
            protected override void BeforeChildren(VtMatchClause node, TContext ctx) { owner.BeforeChildrenMatchClause(node, ctx); }
            protected override void AfterChildren(VtMatchClause node, TContext ctx) { owner.AfterChildrenMatchClause(node, ctx); }
            protected override void EnterNode(VtMatchClause node, TContext ctx) { owner.EnterNodeMatchClause(node, ctx); }
            protected override void ExitNode(VtMatchClause node, TContext ctx) { owner.ExitNodeMatchClause(node, ctx); }
        }
        
        /// <summary>
        /// Handles VtMatchClauseBody nodes, sitting between the match clause and its rules in this
        /// set of delegates.
        /// </summary>
        private class MatchClauseBodyDelegate : AstDelegate<VtMatchClauseBody, TContext> 
        {
            /// <summary>
            /// Provider reference.
            /// </summary>
            VtDelegateProvider<TContext> owner;
            public MatchClauseBodyDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            { 
                this.owner = owner; 
            } 
            /// <summary>
            /// Calls owner.VisitMatchClauseBody with node and ctx unchanged.
            /// </summary>
            protected override void Visit(VtMatchClauseBody node, TContext ctx) 
            { owner.VisitMatchClauseBody(node, ctx); }
            protected override void BeforeChildren(VtMatchClauseBody node, TContext ctx) { owner.BeforeChildrenMatchClauseBody(node, ctx); }
            protected override void AfterChildren(VtMatchClauseBody node, TContext ctx) { owner.AfterChildrenMatchClauseBody(node, ctx); }
            protected override void EnterNode(VtMatchClauseBody node, TContext ctx) { owner.EnterNodeMatchClauseBody(node, ctx); }
            protected override void ExitNode(VtMatchClauseBody node, TContext ctx) { owner.ExitNodeMatchClauseBody(node, ctx); }
        }
        
        /// <summary>
        /// Handles a single VtMatchRule node.
        /// </summary>
        private class MatchRuleDelegate : AstDelegate<VtMatchRule, TContext> 
        {
            /// <summary>
            /// Owner reference.
            /// </summary>
            VtDelegateProvider<TContext> owner;
            public MatchRuleDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            { 
                this.owner = owner; 
            } 
            /// <summary>
            /// Each rule node reaches owner.VisitMatchRule on its own, with the shared ctx.
            /// </summary>
            protected override void Visit(VtMatchRule node, TContext ctx) 
            { owner.VisitMatchRule(node, ctx); }
            protected override void BeforeChildren(VtMatchRule node, TContext ctx) { owner.BeforeChildrenMatchRule(node, ctx); }
            protected override void AfterChildren(VtMatchRule node, TContext ctx) { owner.AfterChildrenMatchRule(node, ctx); }
            protected override void EnterNode(VtMatchRule node, TContext ctx) { owner.EnterNodeMatchRule(node, ctx); }
            protected override void ExitNode(VtMatchRule node, TContext ctx) { owner.ExitNodeMatchRule(node, ctx); }
        }
        
        /// <summary>
        /// Handles VtPatternClause nodes using the same one-to-one forwarding.
        /// </summary>
        private class PatternClauseDelegate : AstDelegate<VtPatternClause, TContext> 
        {
            /// <summary>
            /// Provider reference.
            /// </summary>
            VtDelegateProvider<TContext> owner;
            public PatternClauseDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            { 
                this.owner = owner; 
            } 
            /// <summary>
            /// Forwarded without conversion.
            /// </summary>
            protected override void Visit(VtPatternClause node, TContext ctx) 
            { owner.VisitPatternClause(node, ctx); }
            protected override void BeforeChildren(VtPatternClause node, TContext ctx) { owner.BeforeChildrenPatternClause(node, ctx); }
            protected override void AfterChildren(VtPatternClause node, TContext ctx) { owner.AfterChildrenPatternClause(node, ctx); }
            protected override void EnterNode(VtPatternClause node, TContext ctx) { owner.EnterNodePatternClause(node, ctx); }
            protected override void ExitNode(VtPatternClause node, TContext ctx) { owner.ExitNodePatternClause(node, ctx); }
        }
        
        /// <summary>
        /// Handles VtTimeSeriesClause nodes, forwarding all five hooks to the TimeSeriesClause
        /// methods.
        /// </summary>
        private class TimeSeriesClauseDelegate : AstDelegate<VtTimeSeriesClause, TContext> 
        {
            /// <summary>
            /// Owner reference. Every override below dereferences it.
            /// </summary>
            VtDelegateProvider<TContext> owner;
            public TimeSeriesClauseDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            { 
                this.owner = owner; 
            } 
            /// <summary>
            /// For example, a VtTimeSeriesClause node t visited with context c becomes
            /// owner.VisitTimeSeriesClause(t, c), with nothing returned.
            /// </summary>
            protected override void Visit(VtTimeSeriesClause node, TContext ctx) 
            { owner.VisitTimeSeriesClause(node, ctx); }
            protected override void BeforeChildren(VtTimeSeriesClause node, TContext ctx) { owner.BeforeChildrenTimeSeriesClause(node, ctx); }
            protected override void AfterChildren(VtTimeSeriesClause node, TContext ctx) { owner.AfterChildrenTimeSeriesClause(node, ctx); }
            protected override void EnterNode(VtTimeSeriesClause node, TContext ctx) { owner.EnterNodeTimeSeriesClause(node, ctx); }
            protected override void ExitNode(VtTimeSeriesClause node, TContext ctx) { owner.ExitNodeTimeSeriesClause(node, ctx); }
        }
    }
}
