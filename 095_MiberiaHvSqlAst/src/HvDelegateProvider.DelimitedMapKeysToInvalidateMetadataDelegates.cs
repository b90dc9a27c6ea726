/*
 * Connects the generic AstDelegate visitor hooks to per-node-type methods on the enclosing
 * HvDelegateProvider, so a walk over Hv AST nodes ends up calling provider methods such as
 * VisitQuery or ExitNodeEscaped. Each nested class is tied to one node type through AstDelegate's
 * type argument. Most of them override all five hooks (Visit, BeforeChildren, AfterChildren,
 * EnterNode, ExitNode), and each override makes exactly one call to the owner method named after
 * the hook plus the node type, passing the node and the caller's TContext unchanged. The delegates
 * keep no state of their own apart from the owner reference and whatever the base keeps from the
 * VisitorRequest, so anything that must carry over between hooks has to live in the context object
 * or in the provider.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.Hv.Sql.Ast
{
    public abstract partial class HvDelegateProvider<TContext> :SqlDelegateProvider<TContext> {

        private partial class DelimitedMapKeysDelegate : AstDelegate<HvDelimitedMapKeys,TContext> {
            /// <summary>
            /// This delegate overrides three hooks, AfterChildren, EnterNode and ExitNode, and each
            /// passes the HvDelimitedMapKeys node and context straight to the matching
            /// DelimitedMapKeys method on owner.
            /// </summary>
            protected override void AfterChildren(HvDelimitedMapKeys node, TContext ctx) => owner.AfterChildrenDelimitedMapKeys(node, ctx);
            /// <summary>
            /// The delegate does no work of its own, so changing what happens on entry to a
            /// delimited map keys node means changing EnterNodeDelimitedMapKeys in the provider,
            /// not this line.
            /// </summary>
            protected override void EnterNode(HvDelimitedMapKeys node, TContext ctx) => owner.EnterNodeDelimitedMapKeys(node, ctx);
            protected override void ExitNode(HvDelimitedMapKeys node, TContext ctx) => owner.ExitNodeDelimitedMapKeys(node, ctx);
        }

        /// <summary>
        /// Adapts the AstDelegate hooks for HvDelimitedNull nodes to the provider's DelimitedNull
        /// methods; the delegates below repeat this constructor, field and five-forwarder layout
        /// with their own node type.
        /// </summary>
        private class DelimitedNullDelegate : AstDelegate<HvDelimitedNull,TContext> {
            /// <summary>
            /// The VisitorRequest goes to the AstDelegate base unchanged; the only thing this
            /// delegate adds is the back-reference to the provider whose methods it calls.
            /// </summary>
            public DelimitedNullDelegate(HvDelegateProvider<TContext> owner,VisitorRequest request):base(request) {
                // The assignment runs after the base constructor has finished, so owner is still
                // unset while AstDelegate's constructor executes; no null check is made here, so a
                // null owner surfaces as a NullReferenceException the first time any hook fires.
                this.owner = owner;
            }
            /// <summary>
            /// Being readonly, the reference keeps the delegate bound for its whole life to the
            /// provider that created it, and because the field uses the generic provider type the
            /// same class works for any TContext.
            /// </summary>
            private readonly HvDelegateProvider<TContext> owner;
            /// <summary>
            /// The hooks return void, so any result the provider works out for this node has to be
            /// written into ctx or into the provider's own state to be seen by later hooks.
            /// </summary>
            protected override void Visit(HvDelimitedNull node, TContext ctx) => owner.VisitDelimitedNull(node, ctx);
            /// <summary>
            /// Each remaining hook uses the same naming rule, hook name followed by node type, to
            /// pick the provider method, and neither the node nor the context is copied or altered
            /// on the way.
            /// </summary>
            protected override void BeforeChildren(HvDelimitedNull node, TContext ctx) => owner.BeforeChildrenDelimitedNull(node, ctx);
            protected override void AfterChildren(HvDelimitedNull node, TContext ctx) => owner.AfterChildrenDelimitedNull(node, ctx);
            protected override void EnterNode(HvDelimitedNull node, TContext ctx) => owner.EnterNodeDelimitedNull(node, ctx);
            protected override void ExitNode(HvDelimitedNull node, TContext ctx) => owner.ExitNodeDelimitedNull(node, ctx);
        }

        /// <summary>
        /// Routes the hooks for HvDelimitedOptionBody nodes one-to-one onto the provider's
        /// DelimitedOptionBody methods.
        /// </summary>
        private class DelimitedOptionBodyDelegate : AstDelegate<HvDelimitedOptionBody,TContext> {
            /// <summary>
            /// The owner passed in is the only link to the handling logic, so a delegate created
            /// with one provider never calls into another.
            /// </summary>
            public DelimitedOptionBodyDelegate(HvDelegateProvider<TContext> owner,VisitorRequest request):base(request) {
                this.owner = owner;
            }
            private readonly HvDelegateProvider<TContext> owner;
            /// <summary>
            /// Visit goes to VisitDelimitedOptionBody with the same node instance the visitor
            /// supplied.
            /// </summary>
            protected override void Visit(HvDelimitedOptionBody node, TContext ctx) => owner.VisitDelimitedOptionBody(node, ctx);
            protected override void BeforeChildren(HvDelimitedOptionBody node, TContext ctx) => owner.BeforeChildrenDelimitedOptionBody(node, ctx);
            protected override void AfterChildren(HvDelimitedOptionBody node, TContext ctx) => owner.AfterChildrenDelimitedOptionBody(node, ctx);
            protected override void EnterNode(HvDelimitedOptionBody node, TContext ctx) => owner.EnterNodeDelimitedOptionBody(node, ctx);
            protected override void ExitNode(HvDelimitedOptionBody node, TContext ctx) => owner.ExitNodeDelimitedOptionBody(node, ctx);
        }

        /// <summary>
        /// Routes the hooks for HvEscaped nodes to the provider's Escaped methods, with one
        /// forwarding call per hook and nothing else.
        /// </summary>
        private class EscapedDelegate : AstDelegate<HvEscaped,TContext> {
            public EscapedDelegate(HvDelegateProvider<TContext> owner,VisitorRequest request):base(request) {
                this.owner = owner;
            }
            private readonly HvDelegateProvider<TContext> owner;
            /// <summary>
            /// Whatever VisitEscaped throws propagates straight out of this hook, because the
            /// delegate adds no handling around the call.
            /// </summary>
            protected override void Visit(HvEscaped node, TContext ctx) => owner.VisitEscaped(node, ctx);
            protected override void BeforeChildren(HvEscaped node, TContext ctx) => owner.BeforeChildrenEscaped(node, ctx);
            protected override void AfterChildren(HvEscaped node, TContext ctx) => owner.AfterChildrenEscaped(node, ctx);
            protected override void EnterNode(HvEscaped node, TContext ctx) => owner.EnterNodeEscaped(node, ctx);
            protected override void ExitNode(HvEscaped node, TContext ctx) => owner.ExitNodeEscaped(node, ctx);
        }

        /// <summary>
        /// Routes the hooks for HvRowFormat nodes to the RowFormat methods; the delimited and serde
        /// row formats have their own delegates below, each calling its own set of provider
        /// methods.
        /// </summary>
        private class RowFormatDelegate : AstDelegate<HvRowFormat,TContext> {
            public RowFormatDelegate(HvDelegateProvider<TContext> owner,VisitorRequest request):base(request) {
                this.owner = owner;
            }
            private readonly HvDelegateProvider<TContext> owner;
            /// <summary>
            /// VisitRowFormat receives the node typed as HvRowFormat, so it sees only the members
            /// that type declares.
            /// </summary>
            protected override void Visit(HvRowFormat node, TContext ctx) => owner.VisitRowFormat(node, ctx);
            protected override void BeforeChildren(HvRowFormat node, TContext ctx) => owner.BeforeChildrenRowFormat(node, ctx);
            protected override void AfterChildren(HvRowFormat node, TContext ctx) => owner.AfterChildrenRowFormat(node, ctx);
            protected override void EnterNode(HvRowFormat node, TContext ctx) => owner.EnterNodeRowFormat(node, ctx);
            protected override void ExitNode(HvRowFormat node, TContext ctx) => owner.ExitNodeRowFormat(node, ctx);
        }

        /// <summary>
        /// Routes the hooks for HvRowFormatDelimited nodes to the provider's RowFormatDelimited
        /// methods, which are separate from the RowFormat ones.
        /// </summary>
        private class RowFormatDelimitedDelegate : AstDelegate<HvRowFormatDelimited,TContext> {
            public RowFormatDelimitedDelegate(HvDelegateProvider<TContext> owner,VisitorRequest request):base(request) {
                this.owner = owner;
            }
            private readonly HvDelegateProvider<TContext> owner;
            protected override void Visit(HvRowFormatDelimited node, TContext ctx) => owner.VisitRowFormatDelimited(node, ctx);
            /// <summary>
            /// The four traversal hooks each map to their own provider method, so work that belongs
            /// before or after a node's children can go in BeforeChildrenRowFormatDelimited or
            /// AfterChildrenRowFormatDelimited.
            /// </summary>
            protected override void BeforeChildren(HvRowFormatDelimited node, TContext ctx) => owner.BeforeChildrenRowFormatDelimited(node, ctx);
            protected override void AfterChildren(HvRowFormatDelimited node, TContext ctx) => owner.AfterChildrenRowFormatDelimited(node, ctx);
            protected override void EnterNode(HvRowFormatDelimited node, TContext ctx) => owner.EnterNodeRowFormatDelimited(node, ctx);
            protected override void ExitNode(HvRowFormatDelimited node, TContext ctx) => owner.ExitNodeRowFormatDelimited(node, ctx);
        }

        /// <summary>
        /// Routes the hooks for HvRowFormatSerde nodes to the provider's RowFormatSerde methods.
        /// </summary>
        private class RowFormatSerdeDelegate : AstDelegate<HvRowFormatSerde,TContext> {
            public RowFormatSerdeDelegate(HvDelegateProvider<TContext> owner,VisitorRequest request):base(request) {
                this.owner = owner;
            }
            private readonly HvDelegateProvider<TContext> owner;
            /// <summary>
            /// As in the other delegates, the context object is passed by reference, so whatever
            /// VisitRowFormatSerde changes in it is seen by later hooks that get the same ctx.
            /// </summary>
            protected override void Visit(HvRowFormatSerde node, TContext ctx) => owner.VisitRowFormatSerde(node, ctx);
            protected override void BeforeChildren(HvRowFormatSerde node, TContext ctx) => owner.BeforeChildrenRowFormatSerde(node, ctx);
            protected override void AfterChildren(HvRowFormatSerde node, TContext ctx) => owner.AfterChildrenRowFormatSerde(node, ctx);
            protected override void EnterNode(HvRowFormatSerde node, TContext ctx) => owner.EnterNodeRowFormatSerde(node, ctx);
            protected override void ExitNode(HvRowFormatSerde node, TContext ctx) => owner.ExitNodeRowFormatSerde(node, ctx);
        }

        /// <summary>
        /// Routes the hooks for HvAllocateCursor nodes to the provider's AllocateCursor methods;
        /// the procedure and result variants below have their own delegates and their own methods.
        /// </summary>
        private class AllocateCursorDelegate : AstDelegate<HvAllocateCursor,TContext> {
            public AllocateCursorDelegate(HvDelegateProvider<TContext> owner,VisitorRequest request):base(request) {
                this.owner = owner;
            }
            private readonly HvDelegateProvider<TContext> owner;
            /// <summary>
            /// The call is made on owner, so a provider subclass controls what an allocate-cursor
            /// node does here only through the AllocateCursor methods it inherits or replaces.
            /// </summary>
            protected override void Visit(HvAllocateCursor node, TContext ctx) => owner.VisitAllocateCursor(node, ctx);
            protected override void BeforeChildren(HvAllocateCursor node, TContext ctx) => owner.BeforeChildrenAllocateCursor(node, ctx);
            protected override void AfterChildren(HvAllocateCursor node, TContext ctx) => owner.AfterChildrenAllocateCursor(node, ctx);
            protected override void EnterNode(HvAllocateCursor node, TContext ctx) => owner.EnterNodeAllocateCursor(node, ctx);
            protected override void ExitNode(HvAllocateCursor node, TContext ctx) => owner.ExitNodeAllocateCursor(node, ctx);
        }

        /// <summary>
        /// Routes the hooks for HvAllocateCursorProcedure nodes to the provider's
        /// AllocateCursorProcedure methods.
        /// </summary>
        private class AllocateCursorProcedureDelegate : AstDelegate<HvAllocateCursorProcedure,TContext> {
            public AllocateCursorProcedureDelegate(HvDelegateProvider<TContext> owner,VisitorRequest request):base(request) {
                this.owner = owner;
            }
            private readonly HvDelegateProvider<TContext> owner;
            /// <summary>
            /// The node is passed as HvAllocateCursorProcedure with no conversion.
            /// </summary>
            protected override void Visit(HvAllocateCursorProcedure node, TContext ctx) => owner.VisitAllocateCursorProcedure(node, ctx);
            protected override void BeforeChildren(HvAllocateCursorProcedure node, TContext ctx) => owner.BeforeChildrenAllocateCursorProcedure(node, ctx);
            protected override void AfterChildren(HvAllocateCursorProcedure node, TContext ctx) => owner.AfterChildrenAllocateCursorProcedure(node, ctx);
            protected override void EnterNode(HvAllocateCursorProcedure node, TContext ctx) => owner.EnterNodeAllocateCursorProcedure(node, ctx);
            protected override void ExitNode(HvAllocateCursorProcedure node, TContext ctx) => owner.ExitNodeAllocateCursorProcedure(node, ctx);
        }

        /// <summary>
        /// Routes the hooks for HvAllocateCursorResult nodes to the provider's AllocateCursorResult
        /// methods, one call per hook.
        /// </summary>
        private class AllocateCursorResultDelegate : AstDelegate<HvAllocateCursorResult,TContext> {
            public AllocateCursorResultDelegate(HvDelegateProvider<TContext> owner,VisitorRequest request):base(request) {
                this.owner = owner;
            }
            private readonly HvDelegateProvider<TContext> owner;
            /// <summary>
            /// VisitAllocateCursorResult gets exactly the node and context this hook was given.
            /// </summary>
            protected override void Visit(HvAllocateCursorResult node, TContext ctx) => owner.VisitAllocateCursorResult(node, ctx);
            protected override void BeforeChildren(HvAllocateCursorResult node, TContext ctx) => owner.BeforeChildrenAllocateCursorResult(node, ctx);
            protected override void AfterChildren(HvAllocateCursorResult node, TContext ctx) => owner.AfterChildrenAllocateCursorResult(node, ctx);
            protected override void EnterNode(HvAllocateCursorResult node, TContext ctx) => owner.EnterNodeAllocateCursorResult(node, ctx);
            protected override void ExitNode(HvAllocateCursorResult node, TContext ctx) => owner.ExitNodeAllocateCursorResult(node, ctx);
        }

        /// <summary>
        /// Unlike most delegates here, this one hands its HvCursorDeclare node to the provider as
        /// SqlCursorDeclare, so its handling goes through the provider methods declared for the
        /// ANSI SQL cursor declaration.
        /// </summary>
        private class CursorDeclareDelegate : AstDelegate<HvCursorDeclare,TContext> {
            public CursorDeclareDelegate(HvDelegateProvider<TContext> owner,VisitorRequest request):base(request) {
                this.owner = owner;
            }
            private readonly HvDelegateProvider<TContext> owner;
            /// <summary>
            /// The explicit cast settles which overload is chosen at compile time: if the provider
            /// had both an HvCursorDeclare and a SqlCursorDeclare version of VisitCursorDeclare,
            /// the SqlCursorDeclare one would be called here.
            /// </summary>
            protected override void Visit(HvCursorDeclare node, TContext ctx) => ((HvDelegateProvider<TContext>)owner).VisitCursorDeclare((SqlCursorDeclare)node, ctx);
            protected override void BeforeChildren(HvCursorDeclare node, TContext ctx) => ((HvDelegateProvider<TContext>)owner).BeforeChildrenCursorDeclare((SqlCursorDeclare)node, ctx);
            /// <summary>
            /// The same cast on every hook keeps all five calls for a cursor declaration on the
            /// SqlCursorDeclare methods, so entry, exit and the child hooks stay consistent with
            /// Visit.
            /// </summary>
            protected override void AfterChildren(HvCursorDeclare node, TContext ctx) => ((HvDelegateProvider<TContext>)owner).AfterChildrenCursorDeclare((SqlCursorDeclare)node, ctx);
            protected override void EnterNode(HvCursorDeclare node, TContext ctx) => ((HvDelegateProvider<TContext>)owner).EnterNodeCursorDeclare((SqlCursorDeclare)node, ctx);
            protected override void ExitNode(HvCursorDeclare node, TContext ctx) => ((HvDelegateProvider<TContext>)owner).ExitNodeCursorDeclare((SqlCursorDeclare)node, ctx);
        }

        /// <summary>
        /// Routes the hooks for HvExpression nodes to the provider's Expression methods.
        /// </summary>
        private class ExpressionDelegate : AstDelegate<HvExpression,TContext> {
            public ExpressionDelegate(HvDelegateProvider<TContext> owner,VisitorRequest request):base(request) {
                this.owner = owner;
            }
            private readonly HvDelegateProvider<TContext> owner;
            /// <summary>
            /// VisitExpression receives the node typed as HvExpression; the specific expression
            /// kinds below, such as HvDivExpr and HvEqualExpr, are routed to their own methods by
            /// their own delegates.
            /// </summary>
            protected override void Visit(HvExpression node, TContext ctx) => owner.VisitExpression(node, ctx);
            protected override void BeforeChildren(HvExpression node, TContext ctx) => owner.BeforeChildrenExpression(node, ctx);
            protected override void AfterChildren(HvExpression node, TContext ctx) => owner.AfterChildrenExpression(node, ctx);
            protected override void EnterNode(HvExpression node, TContext ctx) => owner.EnterNodeExpression(node, ctx);
            protected override void ExitNode(HvExpression node, TContext ctx) => owner.ExitNodeExpression(node, ctx);
        }

        /// <summary>
        /// Like CursorDeclareDelegate, this one casts its HvOpenStatement node to SqlOpenStatement,
        /// so the OpenStatement methods declared for the ANSI SQL open statement handle it.
        /// </summary>
        private class OpenStatementDelegate : AstDelegate<HvOpenStatement,TContext> {
            public OpenStatementDelegate(HvDelegateProvider<TContext> owner,VisitorRequest request):base(request) {
                this.owner = owner;
            }
            private readonly HvDelegateProvider<TContext> owner;
            /// <summary>
            /// Because of the cast, an overload taking SqlOpenStatement is chosen even if one
            /// taking HvOpenStatement also exists on the provider.
            /// </summary>
            protected override void Visit(HvOpenStatement node, TContext ctx) => ((HvDelegateProvider<TContext>)owner).VisitOpenStatement((SqlOpenStatement)node, ctx);
            protected override void BeforeChildren(HvOpenStatement node, TContext ctx) => ((HvDelegateProvider<TContext>)owner).BeforeChildrenOpenStatement((SqlOpenStatement)node, ctx);
            protected override void AfterChildren(HvOpenStatement node, TContext ctx) => ((HvDelegateProvider<TContext>)owner).AfterChildrenOpenStatement((SqlOpenStatement)node, ctx);
            protected override void EnterNode(HvOpenStatement node, TContext ctx) => ((HvDelegateProvider<TContext>)owner).EnterNodeOpenStatement((SqlOpenStatement)node, ctx);
            protected override void ExitNode(HvOpenStatement node, TContext ctx) => ((HvDelegateProvider<TContext>)owner).ExitNodeOpenStatement((SqlOpenStatement)node, ctx);
        }

        /// <summary>
        /// Routes the hooks for HvQuery nodes to the provider's Query methods, one call per hook.
        /// </summary>
        private class QueryDelegate : AstDelegate<HvQuery,TContext> {
            public QueryDelegate(HvDelegateProvider<TContext> owner,VisitorRequest request):base(request) {
                this.owner = owner;
            }
            private readonly HvDelegateProvider<TContext> owner;

            /// <summary>
            /// VisitQuery receives the same HvQuery instance the visitor passed in, not a copy made
            /// by the delegate.
            /// </summary>
            protected override void Visit(HvQuery node, TContext ctx) => owner.VisitQuery(node, ctx);

            protected override void BeforeChildren(HvQuery node, TContext ctx) => owner.BeforeChildrenQuery(node, ctx);

            /// <summary>
            /// AfterChildrenQuery is the one hook of this delegate whose name ties it to the point
            /// after the query's children.
            /// </summary>
            protected override void AfterChildren(HvQuery node, TContext ctx) => owner.AfterChildrenQuery(node, ctx);

            protected override void EnterNode(HvQuery node, TContext ctx) => owner.EnterNodeQuery(node, ctx);

            protected override void ExitNode(HvQuery node, TContext ctx) => owner.ExitNodeQuery(node, ctx);
        }

        /// <summary>
        /// Routes the hooks for HvDescribeDatabase nodes to the provider's DescribeDatabase
        /// methods.
        /// </summary>
        private class DescribeDatabaseDelegate : AstDelegate<HvDescribeDatabase,TContext> {
            public DescribeDatabaseDelegate(HvDelegateProvider<TContext> owner,VisitorRequest request):base(request) {
                this.owner = owner;
            }
            private readonly HvDelegateProvider<TContext> owner;
            /// <summary>
            /// The delegate forwards without checking the node, so the DescribeDatabase methods
            /// handle every node this hook is given.
            /// </summary>
            protected override void Visit(HvDescribeDatabase node, TContext ctx) => owner.VisitDescribeDatabase(node, ctx);
            protected override void BeforeChildren(HvDescribeDatabase node, TContext ctx) => owner.BeforeChildrenDescribeDatabase(node, ctx);
            protected override void AfterChildren(HvDescribeDatabase node, TContext ctx) => owner.AfterChildrenDescribeDatabase(node, ctx);
            protected override void EnterNode(HvDescribeDatabase node, TContext ctx) => owner.EnterNodeDescribeDatabase(node, ctx);
            protected override void ExitNode(HvDescribeDatabase node, TContext ctx) => owner.ExitNodeDescribeDatabase(node, ctx);
        }

        /// <summary>
        /// Routes the hooks for HvDescribeTable nodes to the provider's DescribeTable methods,
        /// which are separate from the DescribeDatabase ones above.
        /// </summary>
        private class DescribeTableDelegate : AstDelegate<HvDescribeTable,TContext> {
            public DescribeTableDelegate(HvDelegateProvider<TContext> owner,VisitorRequest request):base(request) {
                this.owner = owner;
            }
            private readonly HvDelegateProvider<TContext> owner;
            /// <summary>
            /// VisitDescribeTable gets the node and the shared context unchanged.
            /// </summary>
            protected override void Visit(HvDescribeTable node, TContext ctx) => owner.VisitDescribeTable(node, ctx);
            protected override void BeforeChildren(HvDescribeTable node, TContext ctx) => owner.BeforeChildrenDescribeTable(node, ctx);
            protected override void AfterChildren(HvDescribeTable node, TContext ctx) => owner.AfterChildrenDescribeTable(node, ctx);
            protected override void EnterNode(HvDescribeTable node, TContext ctx) => owner.EnterNodeDescribeTable(node, ctx);
            protected override void ExitNode(HvDescribeTable node, TContext ctx) => owner.ExitNodeDescribeTable(node, ctx);
        }

        /// <summary>
        /// Routes the hooks for HvBitwiseExpr nodes to the provider's BitwiseExpr methods.
        /// </summary>
        private class BitwiseExprDelegate : AstDelegate<HvBitwiseExpr,TContext> {
            public BitwiseExprDelegate(HvDelegateProvider<TContext> owner,VisitorRequest request):base(request) {
                this.owner = owner;
            }
            private readonly HvDelegateProvider<TContext> owner;
            /// <summary>
            /// The node type is fixed by AstDelegate's type argument, so VisitBitwiseExpr is typed
            /// to receive only HvBitwiseExpr nodes through this delegate.
            /// </summary>
            protected override void Visit(HvBitwiseExpr node, TContext ctx) => owner.VisitBitwiseExpr(node, ctx);
            protected override void BeforeChildren(HvBitwiseExpr node, TContext ctx) => owner.BeforeChildrenBitwiseExpr(node, ctx);
            protected override void AfterChildren(HvBitwiseExpr node, TContext ctx) => owner.AfterChildrenBitwiseExpr(node, ctx);
            protected override void EnterNode(HvBitwiseExpr node, TContext ctx) => owner.EnterNodeBitwiseExpr(node, ctx);
            protected override void ExitNode(HvBitwiseExpr node, TContext ctx) => owner.ExitNodeBitwiseExpr(node, ctx);
        }

        /// <summary>
        /// Routes the hooks for HvCursorNameAttribute nodes to the provider's CursorNameAttribute
        /// methods.
        /// </summary>
        private class CursorNameAttributeDelegate : AstDelegate<HvCursorNameAttribute,TContext> {
            public CursorNameAttributeDelegate(HvDelegateProvider<TContext> owner,VisitorRequest request):base(request) {
                this.owner = owner;
            }
            private readonly HvDelegateProvider<TContext> owner;
            /// <summary>
            /// Unlike the cursor declare and open statement delegates, this one passes its
            /// cursor-related node through as its Hv type, with no cast.
            /// </summary>
            protected override void Visit(HvCursorNameAttribute node, TContext ctx) => owner.VisitCursorNameAttribute(node, ctx);
            protected override void BeforeChildren(HvCursorNameAttribute node, TContext ctx) => owner.BeforeChildrenCursorNameAttribute(node, ctx);
            protected override void AfterChildren(HvCursorNameAttribute node, TContext ctx) => owner.AfterChildrenCursorNameAttribute(node, ctx);
            protected override void EnterNode(HvCursorNameAttribute node, TContext ctx) => owner.EnterNodeCursorNameAttribute(node, ctx);
            protected override void ExitNode(HvCursorNameAttribute node, TContext ctx) => owner.ExitNodeCursorNameAttribute(node, ctx);
        }

        /// <summary>
        /// Routes the hooks for HvDivExpr nodes to the provider's DivExpr methods.
        /// </summary>
        private class DivExprDelegate : AstDelegate<HvDivExpr,TContext> {
            public DivExprDelegate(HvDelegateProvider<TContext> owner,VisitorRequest request):base(request) {
                this.owner = owner;
            }
            private readonly HvDelegateProvider<TContext> owner;
            /// <summary>
            /// The delegate does no arithmetic; any evaluation or printing of the division is left
            /// to VisitDivExpr and the related provider methods.
            /// </summary>
            protected override void Visit(HvDivExpr node, TContext ctx) => owner.VisitDivExpr(node, ctx);
            protected override void BeforeChildren(HvDivExpr node, TContext ctx) => owner.BeforeChildrenDivExpr(node, ctx);
            protected override void AfterChildren(HvDivExpr node, TContext ctx) => owner.AfterChildrenDivExpr(node, ctx);
            protected override void EnterNode(HvDivExpr node, TContext ctx) => owner.EnterNodeDivExpr(node, ctx);
            protected override void ExitNode(HvDivExpr node, TContext ctx) => owner.ExitNodeDivExpr(node, ctx);
        }

        /// <summary>
        /// Routes the hooks for HvDoubleEqlExpr nodes to the DoubleEqlExpr methods, which are
        /// separate from the EqualExpr ones below, so the provider can treat the two comparison
        /// forms differently.
        /// </summary>
        private class DoubleEqlExprDelegate : AstDelegate<HvDoubleEqlExpr,TContext> {
            public DoubleEqlExprDelegate(HvDelegateProvider<TContext> owner,VisitorRequest request):base(request) {
                this.owner = owner;
            }
            private readonly HvDelegateProvider<TContext> owner;
            /// <summary>
            /// VisitDoubleEqlExpr gets the node as HvDoubleEqlExpr.
            /// </summary>
            protected override void Visit(HvDoubleEqlExpr node, TContext ctx) => owner.VisitDoubleEqlExpr(node, ctx);
            protected override void BeforeChildren(HvDoubleEqlExpr node, TContext ctx) => owner.BeforeChildrenDoubleEqlExpr(node, ctx);
            protected override void AfterChildren(HvDoubleEqlExpr node, TContext ctx) => owner.AfterChildrenDoubleEqlExpr(node, ctx);
            protected override void EnterNode(HvDoubleEqlExpr node, TContext ctx) => owner.EnterNodeDoubleEqlExpr(node, ctx);
            protected override void ExitNode(HvDoubleEqlExpr node, TContext ctx) => owner.ExitNodeDoubleEqlExpr(node, ctx);
        }

        /// <summary>
        /// Routes the hooks for HvEqualExpr nodes to the provider's EqualExpr methods.
        /// </summary>
        private class EqualExprDelegate : AstDelegate<HvEqualExpr,TContext> {
            public EqualExprDelegate(HvDelegateProvider<TContext> owner,VisitorRequest request):base(request) {
                this.owner = owner;
            }
            private readonly HvDelegateProvider<TContext> owner;
            /// <summary>
            /// Behaviour shared with DoubleEqlExpr has to be written into both method sets, because
            /// nothing here links the two.
            /// </summary>
            protected override void Visit(HvEqualExpr node, TContext ctx) => owner.VisitEqualExpr(node, ctx);
            protected override void BeforeChildren(HvEqualExpr node, TContext ctx) => owner.BeforeChildrenEqualExpr(node, ctx);
            protected override void AfterChildren(HvEqualExpr node, TContext ctx) => owner.AfterChildrenEqualExpr(node, ctx);
            protected override void EnterNode(HvEqualExpr node, TContext ctx) => owner.EnterNodeEqualExpr(node, ctx);
            protected override void ExitNode(HvEqualExpr node, TContext ctx) => owner.ExitNodeEqualExpr(node, ctx);
        }

        /// <summary>
        /// Routes the hooks for HvRegexp nodes to the provider's Regexp methods.
        /// </summary>
        private class RegexpDelegate : AstDelegate<HvRegexp,TContext> {
            public RegexpDelegate(HvDelegateProvider<TContext> owner,VisitorRequest request):base(request) {
                this.owner = owner;
            }
            private readonly HvDelegateProvider<TContext> owner;
            /// <summary>
            /// The node reaches VisitRegexp unchanged, with no pattern handling in the delegate.
            /// </summary>
            protected override void Visit(HvRegexp node, TContext ctx) => owner.VisitRegexp(node, ctx);
            protected override void BeforeChildren(HvRegexp node, TContext ctx) => owner.BeforeChildrenRegexp(node, ctx);
            protected override void AfterChildren(HvRegexp node, TContext ctx) => owner.AfterChildrenRegexp(node, ctx);
            protected override void EnterNode(HvRegexp node, TContext ctx) => owner.EnterNodeRegexp(node, ctx);
            protected override void ExitNode(HvRegexp node, TContext ctx) => owner.ExitNodeRegexp(node, ctx);
        }

        /// <summary>
        /// Routes the hooks for HvTypeAttributeAccess nodes to the provider's TypeAttributeAccess
        /// methods.
        /// </summary>
        private class TypeAttributeAccessDelegate : AstDelegate<HvTypeAttributeAccess,TContext> {
            public TypeAttributeAccessDelegate(HvDelegateProvider<TContext> owner,VisitorRequest request):base(request) {
                this.owner = owner;
            }
            private readonly HvDelegateProvider<TContext> owner;
            /// <summary>
            /// VisitTypeAttributeAccess receives exactly the node and context passed to this hook.
            /// </summary>
            protected override void Visit(HvTypeAttributeAccess node, TContext ctx) => owner.VisitTypeAttributeAccess(node, ctx);
            protected override void BeforeChildren(HvTypeAttributeAccess node, TContext ctx) => owner.BeforeChildrenTypeAttributeAccess(node, ctx);
            protected override void AfterChildren(HvTypeAttributeAccess node, TContext ctx) => owner.AfterChildrenTypeAttributeAccess(node, ctx);
            protected override void EnterNode(HvTypeAttributeAccess node, TContext ctx) => owner.EnterNodeTypeAttributeAccess(node, ctx);
            protected override void ExitNode(HvTypeAttributeAccess node, TContext ctx) => owner.ExitNodeTypeAttributeAccess(node, ctx);
        }

        /// <summary>
        /// Routes the hooks for HvNotSymbolOperator nodes to the provider's NotSymbolOperator
        /// methods.
        /// </summary>
        private class NotSymbolOperatorDelegate : AstDelegate<HvNotSymbolOperator,TContext> {
            public NotSymbolOperatorDelegate(HvDelegateProvider<TContext> owner,VisitorRequest request):base(request) {
                this.owner = owner;
            }
            private readonly HvDelegateProvider<TContext> owner;
            /// <summary>
            /// The delegate passes the operator node through untouched, so the provider method
            /// decides how it is handled.
            /// </summary>
            protected override void Visit(HvNotSymbolOperator node, TContext ctx) => owner.VisitNotSymbolOperator(node, ctx);
            protected override void BeforeChildren(HvNotSymbolOperator node, TContext ctx) => owner.BeforeChildrenNotSymbolOperator(node, ctx);
            protected override void AfterChildren(HvNotSymbolOperator node, TContext ctx) => owner.AfterChildrenNotSymbolOperator(node, ctx);
            protected override void EnterNode(HvNotSymbolOperator node, TContext ctx) => owner.EnterNodeNotSymbolOperator(node, ctx);
            protected override void ExitNode(HvNotSymbolOperator node, TContext ctx) => owner.ExitNodeNotSymbolOperator(node, ctx);
        }

        /// <summary>
        /// Routes the hooks for HvAlterFunctionStart nodes to the provider's AlterFunctionStart
        /// methods.
        /// </summary>
        private class AlterFunctionStartDelegate : AstDelegate<HvAlterFunctionStart,TContext> {
            public AlterFunctionStartDelegate(HvDelegateProvider<TContext> owner,VisitorRequest request):base(request) {
                this.owner = owner;
            }
            private readonly HvDelegateProvider<TContext> owner;
            /// <summary>
            /// VisitAlterFunctionStart is reached only through this delegate's Visit hook with an
            /// HvAlterFunctionStart node.
            /// </summary>
            protected override void Visit(HvAlterFunctionStart node, TContext ctx) => owner.VisitAlterFunctionStart(node, ctx);
            protected override void BeforeChildren(HvAlterFunctionStart node, TContext ctx) => owner.BeforeChildrenAlterFunctionStart(node, ctx);
            protected override void AfterChildren(HvAlterFunctionStart node, TContext ctx) => owner.AfterChildrenAlterFunctionStart(node, ctx);
            protected override void EnterNode(HvAlterFunctionStart node, TContext ctx) => owner.EnterNodeAlterFunctionStart(node, ctx);
            protected override void ExitNode(HvAlterFunctionStart node, TContext ctx) => owner.ExitNodeAlterFunctionStart(node, ctx);
        }

        /// <summary>
        /// Routes the hooks for HvReplaceFunctionStart nodes to the ReplaceFunctionStart methods,
        /// which are separate from the AlterFunctionStart ones, so each statement start can be
        /// handled on its own.
        /// </summary>
        private class ReplaceFunctionStartDelegate : AstDelegate<HvReplaceFunctionStart,TContext> {
            public ReplaceFunctionStartDelegate(HvDelegateProvider<TContext> owner,VisitorRequest request):base(request) {
                this.owner = owner;
            }
            private readonly HvDelegateProvider<TContext> owner;
            /// <summary>
            /// The node and context pass straight through to VisitReplaceFunctionStart.
            /// </summary>
            protected override void Visit(HvReplaceFunctionStart node, TContext ctx) => owner.VisitReplaceFunctionStart(node, ctx);
            protected override void BeforeChildren(HvReplaceFunctionStart node, TContext ctx) => owner.BeforeChildrenReplaceFunctionStart(node, ctx);
            protected override void AfterChildren(HvReplaceFunctionStart node, TContext ctx) => owner.AfterChildrenReplaceFunctionStart(node, ctx);
            protected override void EnterNode(HvReplaceFunctionStart node, TContext ctx) => owner.EnterNodeReplaceFunctionStart(node, ctx);
            protected override void ExitNode(HvReplaceFunctionStart node, TContext ctx) => owner.ExitNodeReplaceFunctionStart(node, ctx);
        }

        /// <summary>
        /// Routes the hooks for HvComputeStats nodes to the provider's ComputeStats methods.
        /// </summary>
        private class ComputeStatsDelegate : AstDelegate<HvComputeStats,TContext> {
            public ComputeStatsDelegate(HvDelegateProvider<TContext> owner,VisitorRequest request):base(request) {
                this.owner = owner;
            }
            private readonly HvDelegateProvider<TContext> owner;
            /// <summary>
            /// The delegate keeps nothing between calls, so if ComputeStats handling spans several
            /// hooks, anything it needs later must be stored in ctx or on the provider.
            /// </summary>
            protected override void Visit(HvComputeStats node, TContext ctx) => owner.VisitComputeStats(node, ctx);
            protected override void BeforeChildren(HvComputeStats node, TContext ctx) => owner.BeforeChildrenComputeStats(node, ctx);
            protected override void AfterChildren(HvComputeStats node, TContext ctx) => owner.AfterChildrenComputeStats(node, ctx);
            protected override void EnterNode(HvComputeStats node, TContext ctx) => owner.EnterNodeComputeStats(node, ctx);
            protected override void ExitNode(HvComputeStats node, TContext ctx) => owner.ExitNodeComputeStats(node, ctx);
        }

        /// <summary>
        /// Routes the hooks for HvInvalidateMetadata nodes to the provider's InvalidateMetadata
        /// methods, one forwarding call per hook.
        /// </summary>
        private class InvalidateMetadataDelegate : AstDelegate<HvInvalidateMetadata,TContext> {
            public InvalidateMetadataDelegate(HvDelegateProvider<TContext> owner,VisitorRequest request):base(request) {
                this.owner = owner;
            }
            private readonly HvDelegateProvider<TContext> owner;
            /// <summary>
            /// VisitInvalidateMetadata gets the node as HvInvalidateMetadata together with the
            /// caller's context.
            /// </summary>
            protected override void Visit(HvInvalidateMetadata node, TContext ctx) => owner.VisitInvalidateMetadata(node, ctx);
            protected override void BeforeChildren(HvInvalidateMetadata node, TContext ctx) => owner.BeforeChildrenInvalidateMetadata(node, ctx);
            protected override void AfterChildren(HvInvalidateMetadata node, TContext ctx) => owner.AfterChildrenInvalidateMetadata(node, ctx);
            protected override void EnterNode(HvInvalidateMetadata node, TContext ctx) => owner.EnterNodeInvalidateMetadata(node, ctx);
            /// <summary>
            /// ExitNodeInvalidateMetadata is called through the owner captured at construction, so
            /// it runs on the same provider instance as this delegate's other four hooks.
            /// </summary>
            protected override void ExitNode(HvInvalidateMetadata node, TContext ctx) => owner.ExitNodeInvalidateMetadata(node, ctx);
        }

    }
}
