/*
 * Routes visitor callbacks for join, table-factor, function-argument and XML-table nodes of the
 * SQL syntax tree back into the enclosing SqlDelegateProvider. Each nested class derives from
 * AstDelegate for one node type and is built from the provider and a VisitorRequest. Each override
 * makes exactly one call, to the provider method whose name joins the hook name to the node type
 * name. Node and context pass through unchanged, so per-walk state lives in TContext or in the
 * provider. The AstDelegate base decides when each hook fires and in what order; these classes add
 * no sequencing of their own.
 */
#nullable enable
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.AnsiSql.AST
{
    public abstract partial class
    SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        private partial class NaturalQualifiedJoinDelegate : AstDelegate<SqlNaturalQualifiedJoin, TContext>
        {
            /// <summary>
            /// Receives the provider whose methods the hooks call, plus the VisitorRequest. The
            /// request goes straight to the AstDelegate base constructor and is never read by this
            /// class.
            /// </summary>
            public NaturalQualifiedJoinDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request): base(request) { this.owner = owner; }
            /// <summary>
            /// Every hook in this class has the same shape. It makes one call to the provider
            /// method named after the hook and the node type, passing node and ctx as received,
            /// with nothing checked, filtered or returned.
            /// </summary>
            protected override void Visit(SqlNaturalQualifiedJoin node, TContext ctx)
            {
                // TContext is unconstrained. A value-type context therefore reaches
                // VisitNaturalQualifiedJoin as a copy, and changes made there do not flow back to
                // the caller; a reference-type context is shared.
                owner.VisitNaturalQualifiedJoin(node, ctx);
            }
            protected override void BeforeChildren(SqlNaturalQualifiedJoin node, TContext ctx)
            {
                // Hooks return void. Anything the provider works out for this join before or after
                // its children must be kept in ctx or in the provider's own fields to be seen
                // later.
                owner.BeforeChildrenNaturalQualifiedJoin(node, ctx);
            }
            protected override void AfterChildren(SqlNaturalQualifiedJoin node, TContext ctx)
            {
                owner.AfterChildrenNaturalQualifiedJoin(node, ctx);
            }
            protected override void EnterNode(SqlNaturalQualifiedJoin node, TContext ctx)
            {
                // No try/catch surrounds the forwarded call, so an exception thrown by
                // EnterNodeNaturalQualifiedJoin propagates out of this hook to whatever invoked
                // it.
                owner.EnterNodeNaturalQualifiedJoin(node, ctx);
            }
            protected override void ExitNode(SqlNaturalQualifiedJoin node, TContext ctx)
            {
                owner.ExitNodeNaturalQualifiedJoin(node, ctx);
            }
        }
        /// <summary>
        /// Binds visitor hooks for SqlOnCondition nodes to the provider's OnCondition methods. As a
        /// private nested type it can call provider members of any accessibility, and only code
        /// inside SqlDelegateProvider can create it.
        /// </summary>
        private class OnConditionDelegate : AstDelegate<SqlOnCondition, TContext>
        {
            /// <summary>
            /// Assigned once in the constructor and readonly afterwards, so the delegate stays tied
            /// to the provider that built it for its whole life.
            /// </summary>
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// owner must be non-null. The constructor stores it without a check, and every hook
            /// below dereferences it, so a null here surfaces as a NullReferenceException at the
            /// first hook call.
            /// </summary>
            public OnConditionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request): base(request) { this.owner = owner; }
            protected override void Visit(SqlOnCondition node, TContext ctx)
            {
                // The node arrives already typed as SqlOnCondition through the generic base, so it
                // is forwarded without a cast or type test.
                owner.VisitOnCondition(node, ctx);
            }
            protected override void BeforeChildren(SqlOnCondition node, TContext ctx)
            {
                owner.BeforeChildrenOnCondition(node, ctx);
            }
            protected override void AfterChildren(SqlOnCondition node, TContext ctx)
            {
                owner.AfterChildrenOnCondition(node, ctx);
            }
            protected override void EnterNode(SqlOnCondition node, TContext ctx)
            {
                owner.EnterNodeOnCondition(node, ctx);
            }
            protected override void ExitNode(SqlOnCondition node, TContext ctx)
            {
                owner.ExitNodeOnCondition(node, ctx);
            }
        }
        /// <summary>
        /// Routes the five traversal hooks for SqlOnlyOuterSpec nodes to the provider's
        /// OnlyOuterSpec methods, one call each.
        /// </summary>
        private class OnlyOuterSpecDelegate : AstDelegate<SqlOnlyOuterSpec, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes to AstDelegate unchanged and this class keeps no reference to it,
            /// so owner is its only per-instance state.
            /// </summary>
            public OnlyOuterSpecDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request): base(request) { this.owner = owner; }
            protected override void Visit(SqlOnlyOuterSpec node, TContext ctx)
            {
                owner.VisitOnlyOuterSpec(node, ctx);
            }
            protected override void BeforeChildren(SqlOnlyOuterSpec node, TContext ctx)
            {
                // The same ctx reference received here is handed on. The provider's BeforeChildren
                // and AfterChildren methods for this node share one reference-type context only if
                // the base passes the same object to both hooks.
                owner.BeforeChildrenOnlyOuterSpec(node, ctx);
            }
            protected override void AfterChildren(SqlOnlyOuterSpec node, TContext ctx)
            {
                owner.AfterChildrenOnlyOuterSpec(node, ctx);
            }
            protected override void EnterNode(SqlOnlyOuterSpec node, TContext ctx)
            {
                owner.EnterNodeOnlyOuterSpec(node, ctx);
            }
            protected override void ExitNode(SqlOnlyOuterSpec node, TContext ctx)
            {
                owner.ExitNodeOnlyOuterSpec(node, ctx);
            }
        }
        /// <summary>
        /// Handles SqlOnlyOuterSpecFactor, a different node type from SqlOnlyOuterSpec above. Each
        /// has its own delegate and its own provider methods, so overriding one set in the provider
        /// leaves the other untouched.
        /// </summary>
        private class OnlyOuterSpecFactorDelegate : AstDelegate<SqlOnlyOuterSpecFactor, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public OnlyOuterSpecFactorDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request): base(request) { this.owner = owner; }
            protected override void Visit(SqlOnlyOuterSpecFactor node, TContext ctx)
            {
                // The override is picked by node type through AstDelegate<SqlOnlyOuterSpecFactor,
                // TContext>. This method therefore sees only that node type and simply hands it
                // on.
                owner.VisitOnlyOuterSpecFactor(node, ctx);
            }
            protected override void BeforeChildren(SqlOnlyOuterSpecFactor node, TContext ctx)
            {
                owner.BeforeChildrenOnlyOuterSpecFactor(node, ctx);
            }
            protected override void AfterChildren(SqlOnlyOuterSpecFactor node, TContext ctx)
            {
                owner.AfterChildrenOnlyOuterSpecFactor(node, ctx);
            }
            protected override void EnterNode(SqlOnlyOuterSpecFactor node, TContext ctx)
            {
                owner.EnterNodeOnlyOuterSpecFactor(node, ctx);
            }
            protected override void ExitNode(SqlOnlyOuterSpecFactor node, TContext ctx)
            {
                owner.ExitNodeOnlyOuterSpecFactor(node, ctx);
            }
        }
        /// <summary>
        /// Routes SqlParenthesizedJoinedTable hooks. The class is generic only through the outer
        /// TContext, so each closed SqlDelegateProvider&lt;TContext&gt; has its own version of this
        /// nested type.
        /// </summary>
        private class ParenthesizedJoinedTableDelegate : AstDelegate<SqlParenthesizedJoinedTable, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public ParenthesizedJoinedTableDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request): base(request) { this.owner = owner; }
            protected override void Visit(SqlParenthesizedJoinedTable node, TContext ctx)
            {
                // Handling of this node lives entirely in the provider's
                // VisitParenthesizedJoinedTable; changing that method changes what happens here
                // without touching this class.
                owner.VisitParenthesizedJoinedTable(node, ctx);
            }
            protected override void BeforeChildren(SqlParenthesizedJoinedTable node, TContext ctx)
            {
                owner.BeforeChildrenParenthesizedJoinedTable(node, ctx);
            }
            protected override void AfterChildren(SqlParenthesizedJoinedTable node, TContext ctx)
            {
                owner.AfterChildrenParenthesizedJoinedTable(node, ctx);
            }
            protected override void EnterNode(SqlParenthesizedJoinedTable node, TContext ctx)
            {
                owner.EnterNodeParenthesizedJoinedTable(node, ctx);
            }
            protected override void ExitNode(SqlParenthesizedJoinedTable node, TContext ctx)
            {
                owner.ExitNodeParenthesizedJoinedTable(node, ctx);
            }
        }
        /// <summary>
        /// Routes SqlPartitionedJoinTable hooks to the provider's PartitionedJoinTable methods,
        /// passing node and context without inspecting either.
        /// </summary>
        private class PartitionedJoinTableDelegate : AstDelegate<SqlPartitionedJoinTable, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public PartitionedJoinTableDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request): base(request) { this.owner = owner; }
            /// <summary>
            /// Only the node type and the provider method names differ between this class and its
            /// siblings. A new node type needs a delegate of this shape plus the five provider
            /// methods it calls.
            /// </summary>
            protected override void Visit(SqlPartitionedJoinTable node, TContext ctx)
            {
                owner.VisitPartitionedJoinTable(node, ctx);
            }
            protected override void BeforeChildren(SqlPartitionedJoinTable node, TContext ctx)
            {
                owner.BeforeChildrenPartitionedJoinTable(node, ctx);
            }
            protected override void AfterChildren(SqlPartitionedJoinTable node, TContext ctx)
            {
                owner.AfterChildrenPartitionedJoinTable(node, ctx);
            }
            protected override void EnterNode(SqlPartitionedJoinTable node, TContext ctx)
            {
                owner.EnterNodePartitionedJoinTable(node, ctx);
            }
            protected override void ExitNode(SqlPartitionedJoinTable node, TContext ctx)
            {
                owner.ExitNodePartitionedJoinTable(node, ctx);
            }
        }
        /// <summary>
        /// Routes SqlResultOption hooks. The delegate imposes no order, so the five provider
        /// methods run in whatever order the base invokes the hooks.
        /// </summary>
        private class ResultOptionDelegate : AstDelegate<SqlResultOption, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// A new delegate is built per provider and request. Two delegates built with different
            /// providers dispatch the same node type to different provider objects.
            /// </summary>
            public ResultOptionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request): base(request) { this.owner = owner; }
            protected override void Visit(SqlResultOption node, TContext ctx)
            {
                owner.VisitResultOption(node, ctx);
            }
            protected override void BeforeChildren(SqlResultOption node, TContext ctx)
            {
                owner.BeforeChildrenResultOption(node, ctx);
            }
            protected override void AfterChildren(SqlResultOption node, TContext ctx)
            {
                owner.AfterChildrenResultOption(node, ctx);
            }
            protected override void EnterNode(SqlResultOption node, TContext ctx)
            {
                owner.EnterNodeResultOption(node, ctx);
            }
            protected override void ExitNode(SqlResultOption node, TContext ctx)
            {
                owner.ExitNodeResultOption(node, ctx);
            }
        }
        /// <summary>
        /// Routes SqlTableFunctionFactor hooks to the provider's TableFunctionFactor methods.
        /// </summary>
        private class TableFunctionFactorDelegate : AstDelegate<SqlTableFunctionFactor, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public TableFunctionFactorDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request): base(request) { this.owner = owner; }
            protected override void Visit(SqlTableFunctionFactor node, TContext ctx)
            {
                owner.VisitTableFunctionFactor(node, ctx);
            }
            protected override void BeforeChildren(SqlTableFunctionFactor node, TContext ctx)
            {
                owner.BeforeChildrenTableFunctionFactor(node, ctx);
            }
            protected override void AfterChildren(SqlTableFunctionFactor node, TContext ctx)
            {
                // AfterChildrenTableFunctionFactor receives the same node object given to the
                // earlier hooks for it. Fields the provider set on the node itself are still
                // there, if the node type allows such changes.
                owner.AfterChildrenTableFunctionFactor(node, ctx);
            }
            protected override void EnterNode(SqlTableFunctionFactor node, TContext ctx)
            {
                owner.EnterNodeTableFunctionFactor(node, ctx);
            }
            protected override void ExitNode(SqlTableFunctionFactor node, TContext ctx)
            {
                owner.ExitNodeTableFunctionFactor(node, ctx);
            }
        }
        /// <summary>
        /// Routes SqlTableOrQueryFactor hooks. This delegate and the one for
        /// SqlTableOrQueryFactorExpression below are independent, each calling only its own
        /// provider methods.
        /// </summary>
        private class TableOrQueryFactorDelegate : AstDelegate<SqlTableOrQueryFactor, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public TableOrQueryFactorDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request): base(request) { this.owner = owner; }
            protected override void Visit(SqlTableOrQueryFactor node, TContext ctx)
            {
                owner.VisitTableOrQueryFactor(node, ctx);
            }
            protected override void BeforeChildren(SqlTableOrQueryFactor node, TContext ctx)
            {
                owner.BeforeChildrenTableOrQueryFactor(node, ctx);
            }
            protected override void AfterChildren(SqlTableOrQueryFactor node, TContext ctx)
            {
                owner.AfterChildrenTableOrQueryFactor(node, ctx);
            }
            protected override void EnterNode(SqlTableOrQueryFactor node, TContext ctx)
            {
                owner.EnterNodeTableOrQueryFactor(node, ctx);
            }
            protected override void ExitNode(SqlTableOrQueryFactor node, TContext ctx)
            {
                owner.ExitNodeTableOrQueryFactor(node, ctx);
            }
        }
        /// <summary>
        /// Routes SqlTableOrQueryFactorExpression hooks to the provider methods carrying that
        /// suffix.
        /// </summary>
        private class TableOrQueryFactorExpressionDelegate : AstDelegate<SqlTableOrQueryFactorExpression, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public TableOrQueryFactorExpressionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request): base(request) { this.owner = owner; }
            protected override void Visit(SqlTableOrQueryFactorExpression node, TContext ctx)
            {
                owner.VisitTableOrQueryFactorExpression(node, ctx);
            }
            protected override void BeforeChildren(SqlTableOrQueryFactorExpression node, TContext ctx)
            {
                owner.BeforeChildrenTableOrQueryFactorExpression(node, ctx);
            }
            protected override void AfterChildren(SqlTableOrQueryFactorExpression node, TContext ctx)
            {
                owner.AfterChildrenTableOrQueryFactorExpression(node, ctx);
            }
            protected override void EnterNode(SqlTableOrQueryFactorExpression node, TContext ctx)
            {
                // Enter and exit are forwarded separately from before- and after-children. The
                // provider can act at four distinct points for one node, plus Visit.
                owner.EnterNodeTableOrQueryFactorExpression(node, ctx);
            }
            protected override void ExitNode(SqlTableOrQueryFactorExpression node, TContext ctx)
            {
                owner.ExitNodeTableOrQueryFactorExpression(node, ctx);
            }
        }
        /// <summary>
        /// Routes SqlXmlTableFactor hooks and opens the run of XML-related node delegates that
        /// follow the same forwarding shape.
        /// </summary>
        private class XmlTableFactorDelegate : AstDelegate<SqlXmlTableFactor, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public XmlTableFactorDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request): base(request) { this.owner = owner; }
            protected override void Visit(SqlXmlTableFactor node, TContext ctx)
            {
                owner.VisitXmlTableFactor(node, ctx);
            }
            protected override void BeforeChildren(SqlXmlTableFactor node, TContext ctx)
            {
                owner.BeforeChildrenXmlTableFactor(node, ctx);
            }
            protected override void AfterChildren(SqlXmlTableFactor node, TContext ctx)
            {
                owner.AfterChildrenXmlTableFactor(node, ctx);
            }
            protected override void EnterNode(SqlXmlTableFactor node, TContext ctx)
            {
                owner.EnterNodeXmlTableFactor(node, ctx);
            }
            protected override void ExitNode(SqlXmlTableFactor node, TContext ctx)
            {
                owner.ExitNodeXmlTableFactor(node, ctx);
            }
        }
        /// <summary>
        /// Routes SqlAsNamePostArgument hooks. It and the ForExpr and FromExpr post-argument
        /// delegates after it are separate classes with separate provider targets.
        /// </summary>
        private class AsNamePostArgumentDelegate : AstDelegate<SqlAsNamePostArgument, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public AsNamePostArgumentDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request): base(request) { this.owner = owner; }
            protected override void Visit(SqlAsNamePostArgument node, TContext ctx)
            {
                owner.VisitAsNamePostArgument(node, ctx);
            }
            protected override void BeforeChildren(SqlAsNamePostArgument node, TContext ctx)
            {
                owner.BeforeChildrenAsNamePostArgument(node, ctx);
            }
            protected override void AfterChildren(SqlAsNamePostArgument node, TContext ctx)
            {
                owner.AfterChildrenAsNamePostArgument(node, ctx);
            }
            protected override void EnterNode(SqlAsNamePostArgument node, TContext ctx)
            {
                owner.EnterNodeAsNamePostArgument(node, ctx);
            }
            protected override void ExitNode(SqlAsNamePostArgument node, TContext ctx)
            {
                owner.ExitNodeAsNamePostArgument(node, ctx);
            }
        }
        /// <summary>
        /// Routes SqlForExprPostArgument hooks to the provider's ForExprPostArgument methods.
        /// </summary>
        private class ForExprPostArgumentDelegate : AstDelegate<SqlForExprPostArgument, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public ForExprPostArgumentDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request): base(request) { this.owner = owner; }
            protected override void Visit(SqlForExprPostArgument node, TContext ctx)
            {
                owner.VisitForExprPostArgument(node, ctx);
            }
            protected override void BeforeChildren(SqlForExprPostArgument node, TContext ctx)
            {
                owner.BeforeChildrenForExprPostArgument(node, ctx);
            }
            protected override void AfterChildren(SqlForExprPostArgument node, TContext ctx)
            {
                owner.AfterChildrenForExprPostArgument(node, ctx);
            }
            protected override void EnterNode(SqlForExprPostArgument node, TContext ctx)
            {
                owner.EnterNodeForExprPostArgument(node, ctx);
            }
            protected override void ExitNode(SqlForExprPostArgument node, TContext ctx)
            {
                owner.ExitNodeForExprPostArgument(node, ctx);
            }
        }
        /// <summary>
        /// Routes SqlFromExprPostArgument hooks to the provider's FromExprPostArgument methods.
        /// </summary>
        private class FromExprPostArgumentDelegate : AstDelegate<SqlFromExprPostArgument, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public FromExprPostArgumentDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request): base(request) { this.owner = owner; }
            protected override void Visit(SqlFromExprPostArgument node, TContext ctx)
            {
                owner.VisitFromExprPostArgument(node, ctx);
            }
            protected override void BeforeChildren(SqlFromExprPostArgument node, TContext ctx)
            {
                owner.BeforeChildrenFromExprPostArgument(node, ctx);
            }
            protected override void AfterChildren(SqlFromExprPostArgument node, TContext ctx)
            {
                owner.AfterChildrenFromExprPostArgument(node, ctx);
            }
            protected override void EnterNode(SqlFromExprPostArgument node, TContext ctx)
            {
                owner.EnterNodeFromExprPostArgument(node, ctx);
            }
            protected override void ExitNode(SqlFromExprPostArgument node, TContext ctx)
            {
                owner.ExitNodeFromExprPostArgument(node, ctx);
            }
        }
        /// <summary>
        /// Routes SqlCompositeArgument hooks. Each hook is a single void call, so results computed
        /// for this argument node reach callers only through ctx or provider state.
        /// </summary>
        private class CompositeArgumentDelegate : AstDelegate<SqlCompositeArgument, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public CompositeArgumentDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request): base(request) { this.owner = owner; }
            protected override void Visit(SqlCompositeArgument node, TContext ctx)
            {
                owner.VisitCompositeArgument(node, ctx);
            }
            protected override void BeforeChildren(SqlCompositeArgument node, TContext ctx)
            {
                owner.BeforeChildrenCompositeArgument(node, ctx);
            }
            protected override void AfterChildren(SqlCompositeArgument node, TContext ctx)
            {
                owner.AfterChildrenCompositeArgument(node, ctx);
            }
            protected override void EnterNode(SqlCompositeArgument node, TContext ctx)
            {
                owner.EnterNodeCompositeArgument(node, ctx);
            }
            protected override void ExitNode(SqlCompositeArgument node, TContext ctx)
            {
                owner.ExitNodeCompositeArgument(node, ctx);
            }
        }
        /// <summary>
        /// Routes SqlCompositeFunction hooks to the provider's CompositeFunction methods.
        /// </summary>
        private class CompositeFunctionDelegate : AstDelegate<SqlCompositeFunction, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public CompositeFunctionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request): base(request) { this.owner = owner; }
            protected override void Visit(SqlCompositeFunction node, TContext ctx)
            {
                owner.VisitCompositeFunction(node, ctx);
            }
            protected override void BeforeChildren(SqlCompositeFunction node, TContext ctx)
            {
                owner.BeforeChildrenCompositeFunction(node, ctx);
            }
            protected override void AfterChildren(SqlCompositeFunction node, TContext ctx)
            {
                owner.AfterChildrenCompositeFunction(node, ctx);
            }
            protected override void EnterNode(SqlCompositeFunction node, TContext ctx)
            {
                owner.EnterNodeCompositeFunction(node, ctx);
            }
            protected override void ExitNode(SqlCompositeFunction node, TContext ctx)
            {
                owner.ExitNodeCompositeFunction(node, ctx);
            }
        }
        /// <summary>
        /// Routes SqlFunctionExpr hooks to the provider's FunctionExpr methods.
        /// </summary>
        private class FunctionExprDelegate : AstDelegate<SqlFunctionExpr, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public FunctionExprDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request): base(request) { this.owner = owner; }
            protected override void Visit(SqlFunctionExpr node, TContext ctx)
            {
                // An exception from VisitFunctionExpr is not caught here and leaves this hook to
                // its caller.
                owner.VisitFunctionExpr(node, ctx);
            }
            protected override void BeforeChildren(SqlFunctionExpr node, TContext ctx)
            {
                owner.BeforeChildrenFunctionExpr(node, ctx);
            }
            protected override void AfterChildren(SqlFunctionExpr node, TContext ctx)
            {
                owner.AfterChildrenFunctionExpr(node, ctx);
            }
            protected override void EnterNode(SqlFunctionExpr node, TContext ctx)
            {
                owner.EnterNodeFunctionExpr(node, ctx);
            }
            protected override void ExitNode(SqlFunctionExpr node, TContext ctx)
            {
                owner.ExitNodeFunctionExpr(node, ctx);
            }
        }
        /// <summary>
        /// Routes SqlXmlQuery hooks to the provider's XmlQuery methods.
        /// </summary>
        private class XmlQueryDelegate : AstDelegate<SqlXmlQuery, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public XmlQueryDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request): base(request) { this.owner = owner; }
            protected override void Visit(SqlXmlQuery node, TContext ctx)
            {
                owner.VisitXmlQuery(node, ctx);
            }
            protected override void BeforeChildren(SqlXmlQuery node, TContext ctx)
            {
                owner.BeforeChildrenXmlQuery(node, ctx);
            }
            protected override void AfterChildren(SqlXmlQuery node, TContext ctx)
            {
                owner.AfterChildrenXmlQuery(node, ctx);
            }
            protected override void EnterNode(SqlXmlQuery node, TContext ctx)
            {
                owner.EnterNodeXmlQuery(node, ctx);
            }
            protected override void ExitNode(SqlXmlQuery node, TContext ctx)
            {
                owner.ExitNodeXmlQuery(node, ctx);
            }
        }
        /// <summary>
        /// Routes SqlXmlColumnForOrdinality hooks, kept separate from the regular XML column
        /// definition delegates further down.
        /// </summary>
        private class XmlColumnForOrdinalityDelegate : AstDelegate<SqlXmlColumnForOrdinality, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public XmlColumnForOrdinalityDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request): base(request) { this.owner = owner; }
            protected override void Visit(SqlXmlColumnForOrdinality node, TContext ctx)
            {
                owner.VisitXmlColumnForOrdinality(node, ctx);
            }
            protected override void BeforeChildren(SqlXmlColumnForOrdinality node, TContext ctx)
            {
                owner.BeforeChildrenXmlColumnForOrdinality(node, ctx);
            }
            protected override void AfterChildren(SqlXmlColumnForOrdinality node, TContext ctx)
            {
                owner.AfterChildrenXmlColumnForOrdinality(node, ctx);
            }
            protected override void EnterNode(SqlXmlColumnForOrdinality node, TContext ctx)
            {
                owner.EnterNodeXmlColumnForOrdinality(node, ctx);
            }
            protected override void ExitNode(SqlXmlColumnForOrdinality node, TContext ctx)
            {
                owner.ExitNodeXmlColumnForOrdinality(node, ctx);
            }
        }
        /// <summary>
        /// Routes SqlXmlColumns hooks to the provider's XmlColumns methods.
        /// </summary>
        private class XmlColumnsDelegate : AstDelegate<SqlXmlColumns, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public XmlColumnsDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request): base(request) { this.owner = owner; }
            protected override void Visit(SqlXmlColumns node, TContext ctx)
            {
                owner.VisitXmlColumns(node, ctx);
            }
            protected override void BeforeChildren(SqlXmlColumns node, TContext ctx)
            {
                owner.BeforeChildrenXmlColumns(node, ctx);
            }
            protected override void AfterChildren(SqlXmlColumns node, TContext ctx)
            {
                owner.AfterChildrenXmlColumns(node, ctx);
            }
            protected override void EnterNode(SqlXmlColumns node, TContext ctx)
            {
                owner.EnterNodeXmlColumns(node, ctx);
            }
            protected override void ExitNode(SqlXmlColumns node, TContext ctx)
            {
                owner.ExitNodeXmlColumns(node, ctx);
            }
        }
        /// <summary>
        /// Routes SqlXmlPassingClause hooks. The clause node and its SqlXmlPassingClauseExpr
        /// entries each get their own delegate.
        /// </summary>
        private class XmlPassingClauseDelegate : AstDelegate<SqlXmlPassingClause, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public XmlPassingClauseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request): base(request) { this.owner = owner; }
            protected override void Visit(SqlXmlPassingClause node, TContext ctx)
            {
                owner.VisitXmlPassingClause(node, ctx);
            }
            protected override void BeforeChildren(SqlXmlPassingClause node, TContext ctx)
            {
                owner.BeforeChildrenXmlPassingClause(node, ctx);
            }
            protected override void AfterChildren(SqlXmlPassingClause node, TContext ctx)
            {
                owner.AfterChildrenXmlPassingClause(node, ctx);
            }
            protected override void EnterNode(SqlXmlPassingClause node, TContext ctx)
            {
                owner.EnterNodeXmlPassingClause(node, ctx);
            }
            protected override void ExitNode(SqlXmlPassingClause node, TContext ctx)
            {
                owner.ExitNodeXmlPassingClause(node, ctx);
            }
        }
        /// <summary>
        /// Routes SqlXmlPassingClauseExpr hooks to the provider's XmlPassingClauseExpr methods.
        /// </summary>
        private class XmlPassingClauseExprDelegate : AstDelegate<SqlXmlPassingClauseExpr, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public XmlPassingClauseExprDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request): base(request) { this.owner = owner; }
            protected override void Visit(SqlXmlPassingClauseExpr node, TContext ctx)
            {
                owner.VisitXmlPassingClauseExpr(node, ctx);
            }
            protected override void BeforeChildren(SqlXmlPassingClauseExpr node, TContext ctx)
            {
                owner.BeforeChildrenXmlPassingClauseExpr(node, ctx);
            }
            protected override void AfterChildren(SqlXmlPassingClauseExpr node, TContext ctx)
            {
                owner.AfterChildrenXmlPassingClauseExpr(node, ctx);
            }
            protected override void EnterNode(SqlXmlPassingClauseExpr node, TContext ctx)
            {
                owner.EnterNodeXmlPassingClauseExpr(node, ctx);
            }
            protected override void ExitNode(SqlXmlPassingClauseExpr node, TContext ctx)
            {
                owner.ExitNodeXmlPassingClauseExpr(node, ctx);
            }
        }
        /// <summary>
        /// Routes SqlXmlRegularColumnDefinition hooks. The Default and Path variants below are
        /// distinct node types with their own delegates.
        /// </summary>
        private class XmlRegularColumnDefinitionDelegate : AstDelegate<SqlXmlRegularColumnDefinition, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public XmlRegularColumnDefinitionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request): base(request) { this.owner = owner; }
            protected override void Visit(SqlXmlRegularColumnDefinition node, TContext ctx)
            {
                owner.VisitXmlRegularColumnDefinition(node, ctx);
            }
            protected override void BeforeChildren(SqlXmlRegularColumnDefinition node, TContext ctx)
            {
                owner.BeforeChildrenXmlRegularColumnDefinition(node, ctx);
            }
            protected override void AfterChildren(SqlXmlRegularColumnDefinition node, TContext ctx)
            {
                owner.AfterChildrenXmlRegularColumnDefinition(node, ctx);
            }
            protected override void EnterNode(SqlXmlRegularColumnDefinition node, TContext ctx)
            {
                owner.EnterNodeXmlRegularColumnDefinition(node, ctx);
            }
            protected override void ExitNode(SqlXmlRegularColumnDefinition node, TContext ctx)
            {
                owner.ExitNodeXmlRegularColumnDefinition(node, ctx);
            }
        }
        /// <summary>
        /// Routes SqlXmlRegularColumnDefinitionDefault hooks to the matching provider methods.
        /// </summary>
        private class XmlRegularColumnDefinitionDefaultDelegate : AstDelegate<SqlXmlRegularColumnDefinitionDefault, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public XmlRegularColumnDefinitionDefaultDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request): base(request) { this.owner = owner; }
            protected override void Visit(SqlXmlRegularColumnDefinitionDefault node, TContext ctx)
            {
                owner.VisitXmlRegularColumnDefinitionDefault(node, ctx);
            }
            protected override void BeforeChildren(SqlXmlRegularColumnDefinitionDefault node, TContext ctx)
            {
                owner.BeforeChildrenXmlRegularColumnDefinitionDefault(node, ctx);
            }
            protected override void AfterChildren(SqlXmlRegularColumnDefinitionDefault node, TContext ctx)
            {
                owner.AfterChildrenXmlRegularColumnDefinitionDefault(node, ctx);
            }
            protected override void EnterNode(SqlXmlRegularColumnDefinitionDefault node, TContext ctx)
            {
                owner.EnterNodeXmlRegularColumnDefinitionDefault(node, ctx);
            }
            protected override void ExitNode(SqlXmlRegularColumnDefinitionDefault node, TContext ctx)
            {
                owner.ExitNodeXmlRegularColumnDefinitionDefault(node, ctx);
            }
        }
        /// <summary>
        /// Routes SqlXmlRegularColumnsDefinitionPath hooks. Note the plural Columns in this type
        /// and method suffix, which differs from the two definition delegates above.
        /// </summary>
        private class XmlRegularColumnsDefinitionPathDelegate : AstDelegate<SqlXmlRegularColumnsDefinitionPath, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public XmlRegularColumnsDefinitionPathDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request): base(request) { this.owner = owner; }
            protected override void Visit(SqlXmlRegularColumnsDefinitionPath node, TContext ctx)
            {
                owner.VisitXmlRegularColumnsDefinitionPath(node, ctx);
            }
            protected override void BeforeChildren(SqlXmlRegularColumnsDefinitionPath node, TContext ctx)
            {
                owner.BeforeChildrenXmlRegularColumnsDefinitionPath(node, ctx);
            }
            protected override void AfterChildren(SqlXmlRegularColumnsDefinitionPath node, TContext ctx)
            {
                owner.AfterChildrenXmlRegularColumnsDefinitionPath(node, ctx);
            }
            protected override void EnterNode(SqlXmlRegularColumnsDefinitionPath node, TContext ctx)
            {
                owner.EnterNodeXmlRegularColumnsDefinitionPath(node, ctx);
            }
            protected override void ExitNode(SqlXmlRegularColumnsDefinitionPath node, TContext ctx)
            {
                owner.ExitNodeXmlRegularColumnsDefinitionPath(node, ctx);
            }
        }
        /// <summary>
        /// Routes SqlXmlTableFunction hooks to the provider's XmlTableFunction methods.
        /// </summary>
        private class XmlTableFunctionDelegate : AstDelegate<SqlXmlTableFunction, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public XmlTableFunctionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request): base(request) { this.owner = owner; }
            protected override void Visit(SqlXmlTableFunction node, TContext ctx)
            {
                owner.VisitXmlTableFunction(node, ctx);
            }
            protected override void BeforeChildren(SqlXmlTableFunction node, TContext ctx)
            {
                owner.BeforeChildrenXmlTableFunction(node, ctx);
            }
            protected override void AfterChildren(SqlXmlTableFunction node, TContext ctx)
            {
                owner.AfterChildrenXmlTableFunction(node, ctx);
            }
            protected override void EnterNode(SqlXmlTableFunction node, TContext ctx)
            {
                owner.EnterNodeXmlTableFunction(node, ctx);
            }
            protected override void ExitNode(SqlXmlTableFunction node, TContext ctx)
            {
                owner.ExitNodeXmlTableFunction(node, ctx);
            }
        }
        private partial class AlterExternalProcedureGrantDelegate : AstDelegate<SqlAlterExternalProcedureGrant, TContext>
        {
            /// <summary>
            /// Holds the provider to which this class routes Visit and BeforeChildren for
            /// SqlAlterExternalProcedureGrant nodes.
            /// </summary>
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// As in the other delegates, the request passes to AstDelegate unchanged and owner
            /// must be non-null for the hooks to run.
            /// </summary>
            public AlterExternalProcedureGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request): base(request) { this.owner = owner; }
            protected override void Visit(SqlAlterExternalProcedureGrant node, TContext ctx)
            {
                // Forwards to VisitAlterExternalProcedureGrant with the node and context
                // untouched.
                owner.VisitAlterExternalProcedureGrant(node, ctx);
            }
            protected override void BeforeChildren(SqlAlterExternalProcedureGrant node, TContext ctx)
            {
                // Forwards to BeforeChildrenAlterExternalProcedureGrant. Like every hook here it
                // returns void, so its effects go through ctx or provider state.
                owner.BeforeChildrenAlterExternalProcedureGrant(node, ctx);
            }
        }
    }
}
