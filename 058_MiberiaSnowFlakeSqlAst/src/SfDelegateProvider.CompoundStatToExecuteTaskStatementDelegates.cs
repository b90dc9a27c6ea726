/*
 * Connects a generic AST visitor to the Snowflake delegate provider by giving each of several node
 * types its own small adapter class. Each adapter derives from AstDelegate for one node type and
 * passes its VisitorRequest to that base. It keeps the enclosing provider instance it was built
 * with and relays each of the five hooks it overrides to the provider method named after the hook
 * and the node type. The node and the context are handed through, and no state other than the
 * provider reference is kept. Some adapters cast the node to an Sql-prefixed type first, so the
 * provider's handlers for those nodes take that type instead of the Sf-prefixed one.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.SnowFlake.Sql.Ast
{
    public abstract partial class SfDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// Adapter for SfCompoundStat whose five hooks each pass the node on as SqlCompoundStat.
        /// Being nested in the provider, it can call the provider's members whatever their access
        /// level, which is what lets the owner keep its per-node handlers non-public.
        /// </summary>
        private class CompoundStatDelegate : AstDelegate<SfCompoundStat, TContext>
        {
            /// <summary>
            /// Set once in the constructor and readonly afterwards, so an adapter stays tied to the
            /// single provider that created it. Nothing checks it for null, so a null owner only
            /// shows up as a NullReferenceException on the first hook call.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;

            /// <summary>
            /// The request goes only to the AstDelegate base; this class never reads it, so what it
            /// selects is decided entirely by the base type.
            /// </summary>
            public CompoundStatDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                => this.owner = owner;

            /// <summary>
            /// The explicit cast makes the call bind to the owner method taking SqlCompoundStat. If
            /// that parameter type changes, the cast here must change with it, or the call may bind
            /// to another overload or fail to compile.
            /// </summary>
            protected override void Visit(SfCompoundStat node, TContext ctx)
                => owner.VisitCompoundStat((SqlCompoundStat)node, ctx);
            protected override void BeforeChildren(SfCompoundStat node, TContext ctx)
                => owner.BeforeChildrenCompoundStat((SqlCompoundStat)node, ctx);
            protected override void AfterChildren(SfCompoundStat node, TContext ctx)
                => owner.AfterChildrenCompoundStat((SqlCompoundStat)node, ctx);
            protected override void EnterNode(SfCompoundStat node, TContext ctx)
                => owner.EnterNodeCompoundStat((SqlCompoundStat)node, ctx);
            protected override void ExitNode(SfCompoundStat node, TContext ctx)
                => owner.ExitNodeCompoundStat((SqlCompoundStat)node, ctx);
        }

        /// <summary>
        /// Adapter for SfComputedColumnDefinition with no cast, so the owner's handlers receive the
        /// Sf-typed node exactly as the visitor supplied it.
        /// </summary>
        private class ComputedColumnDefinitionDelegate : AstDelegate<SfComputedColumnDefinition, TContext>
        {
            /// <summary>
            /// Holds the provider whose ComputedColumnDefinition methods receive every hook of this
            /// adapter.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;

            public ComputedColumnDefinitionDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                => this.owner = owner;

            /// <summary>
            /// The hooks return void, so results can only leave through changes the owner makes to
            /// ctx or to its own state.
            /// </summary>
            protected override void Visit(SfComputedColumnDefinition node, TContext ctx)
                => owner.VisitComputedColumnDefinition(node, ctx);
            protected override void BeforeChildren(SfComputedColumnDefinition node, TContext ctx)
                => owner.BeforeChildrenComputedColumnDefinition(node, ctx);
            protected override void AfterChildren(SfComputedColumnDefinition node, TContext ctx)
                => owner.AfterChildrenComputedColumnDefinition(node, ctx);
            protected override void EnterNode(SfComputedColumnDefinition node, TContext ctx)
                => owner.EnterNodeComputedColumnDefinition(node, ctx);
            protected override void ExitNode(SfComputedColumnDefinition node, TContext ctx)
                => owner.ExitNodeComputedColumnDefinition(node, ctx);
        }

        /// <summary>
        /// Adapter for SfCreateIcebergTableStart that forwards node and context unchanged to the
        /// five matching owner methods.
        /// </summary>
        private class CreateIcebergTableStartDelegate : AstDelegate<SfCreateIcebergTableStart, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            /// <summary>
            /// Like its siblings, it is constructed with the provider and the request and does no
            /// work beyond storing the owner.
            /// </summary>
            public CreateIcebergTableStartDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                => this.owner = owner;

            protected override void Visit(SfCreateIcebergTableStart node, TContext ctx)
                => owner.VisitCreateIcebergTableStart(node, ctx);
            protected override void BeforeChildren(SfCreateIcebergTableStart node, TContext ctx)
                => owner.BeforeChildrenCreateIcebergTableStart(node, ctx);
            protected override void AfterChildren(SfCreateIcebergTableStart node, TContext ctx)
                => owner.AfterChildrenCreateIcebergTableStart(node, ctx);
            protected override void EnterNode(SfCreateIcebergTableStart node, TContext ctx)
                => owner.EnterNodeCreateIcebergTableStart(node, ctx);
            protected override void ExitNode(SfCreateIcebergTableStart node, TContext ctx)
                => owner.ExitNodeCreateIcebergTableStart(node, ctx);
        }

        /// <summary>
        /// Adapter for SfCursorDeclaration. TContext is unconstrained and inherited from the
        /// enclosing generic class, so each closed provider type gets its own copy of this nested
        /// type.
        /// </summary>
        private class CursorDeclarationDelegate : AstDelegate<SfCursorDeclaration, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public CursorDeclarationDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                => this.owner = owner;

            /// <summary>
            /// Because TContext may be a struct, a value-type context arrives here as a copy, and
            /// changes the owner makes to it are not seen by later hooks.
            /// </summary>
            protected override void Visit(SfCursorDeclaration node, TContext ctx)
                => owner.VisitCursorDeclaration(node, ctx);
            protected override void BeforeChildren(SfCursorDeclaration node, TContext ctx)
                => owner.BeforeChildrenCursorDeclaration(node, ctx);
            protected override void AfterChildren(SfCursorDeclaration node, TContext ctx)
                => owner.AfterChildrenCursorDeclaration(node, ctx);
            protected override void EnterNode(SfCursorDeclaration node, TContext ctx)
                => owner.EnterNodeCursorDeclaration(node, ctx);
            protected override void ExitNode(SfCursorDeclaration node, TContext ctx)
                => owner.ExitNodeCursorDeclaration(node, ctx);
        }

        /// <summary>
        /// Adapter for SfDefaultDDLCollation that passes the node uncast to the owner handlers for
        /// DefaultDDLCollation.
        /// </summary>
        private class DefaultDDLCollationDelegate : AstDelegate<SfDefaultDDLCollation, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public DefaultDDLCollationDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                => this.owner = owner;

            protected override void Visit(SfDefaultDDLCollation node, TContext ctx)
                => owner.VisitDefaultDDLCollation(node, ctx);
            /// <summary>
            /// BeforeChildren and EnterNode take the same arguments, so wiring a hook to the wrong
            /// owner method would still compile. The hook-to-method pairing must be checked by eye.
            /// </summary>
            protected override void BeforeChildren(SfDefaultDDLCollation node, TContext ctx)
                => owner.BeforeChildrenDefaultDDLCollation(node, ctx);
            protected override void AfterChildren(SfDefaultDDLCollation node, TContext ctx)
                => owner.AfterChildrenDefaultDDLCollation(node, ctx);
            protected override void EnterNode(SfDefaultDDLCollation node, TContext ctx)
                => owner.EnterNodeDefaultDDLCollation(node, ctx);
            protected override void ExitNode(SfDefaultDDLCollation node, TContext ctx)
                => owner.ExitNodeDefaultDDLCollation(node, ctx);
        }

        /// <summary>
        /// Adapter for SfDefaultMode following the same five-hook forwarding pattern with no
        /// conversion of the node.
        /// </summary>
        private class DefaultModeDelegate : AstDelegate<SfDefaultMode, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            /// <summary>
            /// No validation happens here, and the owner reference is not used until the base
            /// invokes one of the overridden hooks.
            /// </summary>
            public DefaultModeDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                => this.owner = owner;

            protected override void Visit(SfDefaultMode node, TContext ctx)
                => owner.VisitDefaultMode(node, ctx);
            protected override void BeforeChildren(SfDefaultMode node, TContext ctx)
                => owner.BeforeChildrenDefaultMode(node, ctx);
            protected override void AfterChildren(SfDefaultMode node, TContext ctx)
                => owner.AfterChildrenDefaultMode(node, ctx);
            protected override void EnterNode(SfDefaultMode node, TContext ctx)
                => owner.EnterNodeDefaultMode(node, ctx);
            protected override void ExitNode(SfDefaultMode node, TContext ctx)
                => owner.ExitNodeDefaultMode(node, ctx);
        }

        /// <summary>
        /// Adapter for SfDefaultSequenceColumnOption. Each owner method name is the hook name
        /// followed by the node type name without its Sf prefix, the convention every adapter here
        /// keeps.
        /// </summary>
        private class DefaultSequenceColumnOptionDelegate : AstDelegate<SfDefaultSequenceColumnOption, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public DefaultSequenceColumnOptionDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                => this.owner = owner;

            /// <summary>
            /// Exceptions thrown by the owner handler are not caught here and propagate to whatever
            /// invoked the hook.
            /// </summary>
            protected override void Visit(SfDefaultSequenceColumnOption node, TContext ctx)
                => owner.VisitDefaultSequenceColumnOption(node, ctx);
            protected override void BeforeChildren(SfDefaultSequenceColumnOption node, TContext ctx)
                => owner.BeforeChildrenDefaultSequenceColumnOption(node, ctx);
            protected override void AfterChildren(SfDefaultSequenceColumnOption node, TContext ctx)
                => owner.AfterChildrenDefaultSequenceColumnOption(node, ctx);
            protected override void EnterNode(SfDefaultSequenceColumnOption node, TContext ctx)
                => owner.EnterNodeDefaultSequenceColumnOption(node, ctx);
            protected override void ExitNode(SfDefaultSequenceColumnOption node, TContext ctx)
                => owner.ExitNodeDefaultSequenceColumnOption(node, ctx);
        }

        /// <summary>
        /// Adapter for SfDollarCharacterExpression that relays all five hooks to
        /// DollarCharacterExpression methods on the provider.
        /// </summary>
        private class DollarCharacterExpressionDelegate : AstDelegate<SfDollarCharacterExpression, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider reference and hands the request to the base, which is the only
            /// construction work these adapters do.
            /// </summary>
            public DollarCharacterExpressionDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                => this.owner = owner;

            protected override void Visit(SfDollarCharacterExpression node, TContext ctx)
                => owner.VisitDollarCharacterExpression(node, ctx);
            protected override void BeforeChildren(SfDollarCharacterExpression node, TContext ctx)
                => owner.BeforeChildrenDollarCharacterExpression(node, ctx);
            protected override void AfterChildren(SfDollarCharacterExpression node, TContext ctx)
                => owner.AfterChildrenDollarCharacterExpression(node, ctx);
            protected override void EnterNode(SfDollarCharacterExpression node, TContext ctx)
                => owner.EnterNodeDollarCharacterExpression(node, ctx);
            protected override void ExitNode(SfDollarCharacterExpression node, TContext ctx)
                => owner.ExitNodeDollarCharacterExpression(node, ctx);
        }

        /// <summary>
        /// Adapter for SfDoubleDollarSignBody that gives the owner the node as its own Sf type,
        /// with no cast.
        /// </summary>
        private class DoubleDollarSignBodyDelegate : AstDelegate<SfDoubleDollarSignBody, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public DoubleDollarSignBodyDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                => this.owner = owner;

            protected override void Visit(SfDoubleDollarSignBody node, TContext ctx)
                => owner.VisitDoubleDollarSignBody(node, ctx);
            protected override void BeforeChildren(SfDoubleDollarSignBody node, TContext ctx)
                => owner.BeforeChildrenDoubleDollarSignBody(node, ctx);
            protected override void AfterChildren(SfDoubleDollarSignBody node, TContext ctx)
                => owner.AfterChildrenDoubleDollarSignBody(node, ctx);
            /// <summary>
            /// EnterNode and ExitNode go to separate owner methods, so a handler that opens
            /// something in one must close it in the other.
            /// </summary>
            protected override void EnterNode(SfDoubleDollarSignBody node, TContext ctx)
                => owner.EnterNodeDoubleDollarSignBody(node, ctx);
            protected override void ExitNode(SfDoubleDollarSignBody node, TContext ctx)
                => owner.ExitNodeDoubleDollarSignBody(node, ctx);
        }

        /// <summary>
        /// Adapter for SfDropFunction whose five hooks all cast the node to SqlDropFunction before
        /// forwarding.
        /// </summary>
        private class DropFunctionDelegate : AstDelegate<SfDropFunction, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public DropFunctionDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                => this.owner = owner;

            /// <summary>
            /// As in the other casting adapters, the cast is evaluated on every hook call. If the
            /// runtime conversion fails, the owner method is never reached.
            /// </summary>
            protected override void Visit(SfDropFunction node, TContext ctx)
                => owner.VisitDropFunction((SqlDropFunction)node, ctx);
            protected override void BeforeChildren(SfDropFunction node, TContext ctx)
                => owner.BeforeChildrenDropFunction((SqlDropFunction)node, ctx);
            protected override void AfterChildren(SfDropFunction node, TContext ctx)
                => owner.AfterChildrenDropFunction((SqlDropFunction)node, ctx);
            protected override void EnterNode(SfDropFunction node, TContext ctx)
                => owner.EnterNodeDropFunction((SqlDropFunction)node, ctx);
            protected override void ExitNode(SfDropFunction node, TContext ctx)
                => owner.ExitNodeDropFunction((SqlDropFunction)node, ctx);
        }

        /// <summary>
        /// Adapter for SfDropProcedure, converting the node to SqlDropProcedure for each forwarded
        /// hook.
        /// </summary>
        private class DropProcedureDelegate : AstDelegate<SfDropProcedure, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public DropProcedureDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                => this.owner = owner;

            /// <summary>
            /// The converted node binds to the provider's VisitDropProcedure overload for
            /// SqlDropProcedure, so the handlers for this node are written against that type.
            /// </summary>
            protected override void Visit(SfDropProcedure node, TContext ctx)
                => owner.VisitDropProcedure((SqlDropProcedure)node, ctx);
            protected override void BeforeChildren(SfDropProcedure node, TContext ctx)
                => owner.BeforeChildrenDropProcedure((SqlDropProcedure)node, ctx);
            protected override void AfterChildren(SfDropProcedure node, TContext ctx)
                => owner.AfterChildrenDropProcedure((SqlDropProcedure)node, ctx);
            protected override void EnterNode(SfDropProcedure node, TContext ctx)
                => owner.EnterNodeDropProcedure((SqlDropProcedure)node, ctx);
            protected override void ExitNode(SfDropProcedure node, TContext ctx)
                => owner.ExitNodeDropProcedure((SqlDropProcedure)node, ctx);
        }

        /// <summary>
        /// Adapter for SfDummyColumnDefinition that forwards the node uncast, unlike the
        /// drop-statement adapters just above it.
        /// </summary>
        private class DummyColumnDefinitionDelegate : AstDelegate<SfDummyColumnDefinition, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public DummyColumnDefinitionDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                => this.owner = owner;

            /// <summary>
            /// The context instance received from the base is passed on as is, so the owner sees
            /// the same ctx the visitor supplied.
            /// </summary>
            protected override void Visit(SfDummyColumnDefinition node, TContext ctx)
                => owner.VisitDummyColumnDefinition(node, ctx);
            protected override void BeforeChildren(SfDummyColumnDefinition node, TContext ctx)
                => owner.BeforeChildrenDummyColumnDefinition(node, ctx);
            protected override void AfterChildren(SfDummyColumnDefinition node, TContext ctx)
                => owner.AfterChildrenDummyColumnDefinition(node, ctx);
            protected override void EnterNode(SfDummyColumnDefinition node, TContext ctx)
                => owner.EnterNodeDummyColumnDefinition(node, ctx);
            protected override void ExitNode(SfDummyColumnDefinition node, TContext ctx)
                => owner.ExitNodeDummyColumnDefinition(node, ctx);
        }

        /// <summary>
        /// Adapter for SfElseIf whose hooks cast the node to SqlElseIf, so ElseIf handling on the
        /// owner is typed to SqlElseIf.
        /// </summary>
        private class ElseIfDelegate : AstDelegate<SfElseIf, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public ElseIfDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                => this.owner = owner;

            /// <summary>
            /// Keeping the cast identical across all five hooks lets every ElseIf handler on the
            /// owner share one parameter type.
            /// </summary>
            protected override void Visit(SfElseIf node, TContext ctx)
                => owner.VisitElseIf((SqlElseIf)node, ctx);
            protected override void BeforeChildren(SfElseIf node, TContext ctx)
                => owner.BeforeChildrenElseIf((SqlElseIf)node, ctx);
            protected override void AfterChildren(SfElseIf node, TContext ctx)
                => owner.AfterChildrenElseIf((SqlElseIf)node, ctx);
            protected override void EnterNode(SfElseIf node, TContext ctx)
                => owner.EnterNodeElseIf((SqlElseIf)node, ctx);
            protected override void ExitNode(SfElseIf node, TContext ctx)
                => owner.ExitNodeElseIf((SqlElseIf)node, ctx);
        }

        /// <summary>
        /// Adapter for SfElseIntoStatement that relays each hook with the Sf-typed node and the
        /// unchanged context.
        /// </summary>
        private class ElseIntoStatementDelegate : AstDelegate<SfElseIntoStatement, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            /// <summary>
            /// Each adapter instance needs its own owner, since the field cannot be reassigned
            /// after this constructor runs.
            /// </summary>
            public ElseIntoStatementDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                => this.owner = owner;

            protected override void Visit(SfElseIntoStatement node, TContext ctx)
                => owner.VisitElseIntoStatement(node, ctx);
            protected override void BeforeChildren(SfElseIntoStatement node, TContext ctx)
                => owner.BeforeChildrenElseIntoStatement(node, ctx);
            protected override void AfterChildren(SfElseIntoStatement node, TContext ctx)
                => owner.AfterChildrenElseIntoStatement(node, ctx);
            protected override void EnterNode(SfElseIntoStatement node, TContext ctx)
                => owner.EnterNodeElseIntoStatement(node, ctx);
            protected override void ExitNode(SfElseIntoStatement node, TContext ctx)
                => owner.ExitNodeElseIntoStatement(node, ctx);
        }

        /// <summary>
        /// Adapter for SfErrorStateCondition, one of the adapters that converts the node, here to
        /// SqlErrorStateCondition, before calling the owner.
        /// </summary>
        private class ErrorStateConditionDelegate : AstDelegate<SfErrorStateCondition, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public ErrorStateConditionDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                => this.owner = owner;

            /// <summary>
            /// If the owner's ErrorStateCondition handlers change their parameter to
            /// SfErrorStateCondition, all five casts in this class must go together.
            /// </summary>
            protected override void Visit(SfErrorStateCondition node, TContext ctx)
                => owner.VisitErrorStateCondition((SqlErrorStateCondition)node, ctx);
            protected override void BeforeChildren(SfErrorStateCondition node, TContext ctx)
                => owner.BeforeChildrenErrorStateCondition((SqlErrorStateCondition)node, ctx);
            protected override void AfterChildren(SfErrorStateCondition node, TContext ctx)
                => owner.AfterChildrenErrorStateCondition((SqlErrorStateCondition)node, ctx);
            protected override void EnterNode(SfErrorStateCondition node, TContext ctx)
                => owner.EnterNodeErrorStateCondition((SqlErrorStateCondition)node, ctx);
            protected override void ExitNode(SfErrorStateCondition node, TContext ctx)
                => owner.ExitNodeErrorStateCondition((SqlErrorStateCondition)node, ctx);
        }

        /// <summary>
        /// Adapter for SfErrorTableName, passing the node straight to the ErrorTableName handlers
        /// with no conversion.
        /// </summary>
        private class ErrorTableNameDelegate : AstDelegate<SfErrorTableName, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public ErrorTableNameDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                => this.owner = owner;

            /// <summary>
            /// A null node is passed through as is, since this method neither dereferences nor
            /// checks it.
            /// </summary>
            protected override void Visit(SfErrorTableName node, TContext ctx)
                => owner.VisitErrorTableName(node, ctx);
            protected override void BeforeChildren(SfErrorTableName node, TContext ctx)
                => owner.BeforeChildrenErrorTableName(node, ctx);
            protected override void AfterChildren(SfErrorTableName node, TContext ctx)
                => owner.AfterChildrenErrorTableName(node, ctx);
            protected override void EnterNode(SfErrorTableName node, TContext ctx)
                => owner.EnterNodeErrorTableName(node, ctx);
            protected override void ExitNode(SfErrorTableName node, TContext ctx)
                => owner.ExitNodeErrorTableName(node, ctx);
        }

        /// <summary>
        /// Adapter for SfExceptionData forwarding the five hooks to the provider's ExceptionData
        /// methods.
        /// </summary>
        private class ExceptionDataDelegate : AstDelegate<SfExceptionData, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            /// <summary>
            /// The request's only use is the base constructor call, matching every other adapter
            /// here.
            /// </summary>
            public ExceptionDataDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                => this.owner = owner;

            protected override void Visit(SfExceptionData node, TContext ctx)
                => owner.VisitExceptionData(node, ctx);
            protected override void BeforeChildren(SfExceptionData node, TContext ctx)
                => owner.BeforeChildrenExceptionData(node, ctx);
            protected override void AfterChildren(SfExceptionData node, TContext ctx)
                => owner.AfterChildrenExceptionData(node, ctx);
            protected override void EnterNode(SfExceptionData node, TContext ctx)
                => owner.EnterNodeExceptionData(node, ctx);
            protected override void ExitNode(SfExceptionData node, TContext ctx)
                => owner.ExitNodeExceptionData(node, ctx);
        }

        /// <summary>
        /// Adapter for SfExceptionDeclaration that passes its node on unconverted.
        /// </summary>
        private class ExceptionDeclarationDelegate : AstDelegate<SfExceptionDeclaration, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public ExceptionDeclarationDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                => this.owner = owner;

            /// <summary>
            /// Visit is one of the five hooks this adapter overrides and, like the others, it only
            /// forwards.
            /// </summary>
            protected override void Visit(SfExceptionDeclaration node, TContext ctx)
                => owner.VisitExceptionDeclaration(node, ctx);
            protected override void BeforeChildren(SfExceptionDeclaration node, TContext ctx)
                => owner.BeforeChildrenExceptionDeclaration(node, ctx);
            protected override void AfterChildren(SfExceptionDeclaration node, TContext ctx)
                => owner.AfterChildrenExceptionDeclaration(node, ctx);
            protected override void EnterNode(SfExceptionDeclaration node, TContext ctx)
                => owner.EnterNodeExceptionDeclaration(node, ctx);
            protected override void ExitNode(SfExceptionDeclaration node, TContext ctx)
                => owner.ExitNodeExceptionDeclaration(node, ctx);
        }

        /// <summary>
        /// Adapter for SfExceptionHandler that casts the node to SqlExceptionHandler in every hook.
        /// </summary>
        private class ExceptionHandlerDelegate : AstDelegate<SfExceptionHandler, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public ExceptionHandlerDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                => this.owner = owner;

            /// <summary>
            /// The cast means the owner's ExceptionHandler methods take SqlExceptionHandler, the
            /// same pattern as the compound, drop, ElseIf and error-state adapters.
            /// </summary>
            protected override void Visit(SfExceptionHandler node, TContext ctx)
                => owner.VisitExceptionHandler((SqlExceptionHandler)node, ctx);
            protected override void BeforeChildren(SfExceptionHandler node, TContext ctx)
                => owner.BeforeChildrenExceptionHandler((SqlExceptionHandler)node, ctx);
            protected override void AfterChildren(SfExceptionHandler node, TContext ctx)
                => owner.AfterChildrenExceptionHandler((SqlExceptionHandler)node, ctx);
            protected override void EnterNode(SfExceptionHandler node, TContext ctx)
                => owner.EnterNodeExceptionHandler((SqlExceptionHandler)node, ctx);
            protected override void ExitNode(SfExceptionHandler node, TContext ctx)
                => owner.ExitNodeExceptionHandler((SqlExceptionHandler)node, ctx);
        }

        /// <summary>
        /// Adapter for SfExceptionOther relaying each hook to the matching ExceptionOther method
        /// with the node uncast.
        /// </summary>
        private class ExceptionOtherDelegate : AstDelegate<SfExceptionOther, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            /// <summary>
            /// The owner is captured here and read by each of the five overrides below.
            /// </summary>
            public ExceptionOtherDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                => this.owner = owner;

            protected override void Visit(SfExceptionOther node, TContext ctx)
                => owner.VisitExceptionOther(node, ctx);
            protected override void BeforeChildren(SfExceptionOther node, TContext ctx)
                => owner.BeforeChildrenExceptionOther(node, ctx);
            protected override void AfterChildren(SfExceptionOther node, TContext ctx)
                => owner.AfterChildrenExceptionOther(node, ctx);
            protected override void EnterNode(SfExceptionOther node, TContext ctx)
                => owner.EnterNodeExceptionOther(node, ctx);
            protected override void ExitNode(SfExceptionOther node, TContext ctx)
                => owner.ExitNodeExceptionOther(node, ctx);
        }

        /// <summary>
        /// Adapter for SfExecuteDbtProjectStat with the plain forwarding pattern and no node
        /// conversion.
        /// </summary>
        private class ExecuteDbtProjectStatDelegate : AstDelegate<SfExecuteDbtProjectStat, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public ExecuteDbtProjectStatDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                => this.owner = owner;

            /// <summary>
            /// Nothing is added around the owner call, so any ordering between hooks comes from the
            /// base visitor, not from this class.
            /// </summary>
            protected override void Visit(SfExecuteDbtProjectStat node, TContext ctx)
                => owner.VisitExecuteDbtProjectStat(node, ctx);
            protected override void BeforeChildren(SfExecuteDbtProjectStat node, TContext ctx)
                => owner.BeforeChildrenExecuteDbtProjectStat(node, ctx);
            protected override void AfterChildren(SfExecuteDbtProjectStat node, TContext ctx)
                => owner.AfterChildrenExecuteDbtProjectStat(node, ctx);
            protected override void EnterNode(SfExecuteDbtProjectStat node, TContext ctx)
                => owner.EnterNodeExecuteDbtProjectStat(node, ctx);
            protected override void ExitNode(SfExecuteDbtProjectStat node, TContext ctx)
                => owner.ExitNodeExecuteDbtProjectStat(node, ctx);
        }

        /// <summary>
        /// Adapter for SfExecuteDollarSignBody that relays node and context unchanged to the
        /// ExecuteDollarSignBody handlers.
        /// </summary>
        private class ExecuteDollarSignBodyDelegate : AstDelegate<SfExecuteDollarSignBody, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public ExecuteDollarSignBodyDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                => this.owner = owner;

            protected override void Visit(SfExecuteDollarSignBody node, TContext ctx)
                => owner.VisitExecuteDollarSignBody(node, ctx);
            protected override void BeforeChildren(SfExecuteDollarSignBody node, TContext ctx)
                => owner.BeforeChildrenExecuteDollarSignBody(node, ctx);
            protected override void AfterChildren(SfExecuteDollarSignBody node, TContext ctx)
                => owner.AfterChildrenExecuteDollarSignBody(node, ctx);
            /// <summary>
            /// EnterNode and ExitNode here forward to distinct owner methods, keeping entry and
            /// exit handling apart for this node.
            /// </summary>
            protected override void EnterNode(SfExecuteDollarSignBody node, TContext ctx)
                => owner.EnterNodeExecuteDollarSignBody(node, ctx);
            protected override void ExitNode(SfExecuteDollarSignBody node, TContext ctx)
                => owner.ExitNodeExecuteDollarSignBody(node, ctx);
        }

        /// <summary>
        /// Adapter for SfExecuteImmediateFromBody forwarding its five hooks to the provider without
        /// conversion.
        /// </summary>
        private class ExecuteImmediateFromBodyDelegate : AstDelegate<SfExecuteImmediateFromBody, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public ExecuteImmediateFromBodyDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                => this.owner = owner;

            /// <summary>
            /// The owner method receives the exact node instance the base passed in.
            /// </summary>
            protected override void Visit(SfExecuteImmediateFromBody node, TContext ctx)
                => owner.VisitExecuteImmediateFromBody(node, ctx);
            protected override void BeforeChildren(SfExecuteImmediateFromBody node, TContext ctx)
                => owner.BeforeChildrenExecuteImmediateFromBody(node, ctx);
            protected override void AfterChildren(SfExecuteImmediateFromBody node, TContext ctx)
                => owner.AfterChildrenExecuteImmediateFromBody(node, ctx);
            protected override void EnterNode(SfExecuteImmediateFromBody node, TContext ctx)
                => owner.EnterNodeExecuteImmediateFromBody(node, ctx);
            protected override void ExitNode(SfExecuteImmediateFromBody node, TContext ctx)
                => owner.ExitNodeExecuteImmediateFromBody(node, ctx);
        }

        /// <summary>
        /// Adapter for SfExecuteTaskStatement and the last one in this group. A new adapter follows
        /// the same shape: an owner field, this constructor form and five one-line overrides.
        /// </summary>
        private class ExecuteTaskStatementDelegate : AstDelegate<SfExecuteTaskStatement, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public ExecuteTaskStatementDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                => this.owner = owner;

            /// <summary>
            /// The call binds to the owner method for SfExecuteTaskStatement, since no cast changes
            /// the node's static type.
            /// </summary>
            protected override void Visit(SfExecuteTaskStatement node, TContext ctx)
                => owner.VisitExecuteTaskStatement(node, ctx);
            protected override void BeforeChildren(SfExecuteTaskStatement node, TContext ctx)
                => owner.BeforeChildrenExecuteTaskStatement(node, ctx);
            protected override void AfterChildren(SfExecuteTaskStatement node, TContext ctx)
                => owner.AfterChildrenExecuteTaskStatement(node, ctx);
            protected override void EnterNode(SfExecuteTaskStatement node, TContext ctx)
                => owner.EnterNodeExecuteTaskStatement(node, ctx);
            protected override void ExitNode(SfExecuteTaskStatement node, TContext ctx)
                => owner.ExitNodeExecuteTaskStatement(node, ctx);
        }
    }
}
