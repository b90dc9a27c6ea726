/*
 * Routes visitor callbacks for a group of script syntax-tree node types to per-type methods on the
 * enclosing TdsDelegateProvider. Each nested delegate derives from AstDelegate for one node type.
 * It is built with the owning provider and a VisitorRequest, passes the request to its base and
 * keeps the provider in an owner field. When the visitor framework calls one of its overridden
 * hooks, the delegate forwards the already typed node and the unchanged context to the owner
 * method named after that hook and node type, so the node-specific behaviour sits in the provider
 * rather than in these adapters.
 */
using Zenletia.Common;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast
{
    public abstract partial class TdsDelegateProvider<TContext> : Miberia.T12Data.Sql.Ast.TdDelegateProvider<TContext>
    {
        // Ast TdsTptCaseWhenElse

        private partial class TptCaseWhenElseDelegate : AstDelegate<TdsTptCaseWhenElse, TContext>
        {
            /// <summary>
            /// The request goes to the AstDelegate base constructor, and in C# that constructor
            /// finishes before this body assigns owner, so any code run inside the base constructor
            /// would still see owner as null.
            /// </summary>
            public TptCaseWhenElseDelegate
                (TdsDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) =>
                this.owner = owner;

            /// <summary>
            /// The generic base already types the node as TdsTptCaseWhenElse, so the provider
            /// receives it without a cast; no null check happens here, so whatever node the
            /// framework supplies reaches VisitTptCaseWhenElse unchanged.
            /// </summary>
            protected override void Visit(TdsTptCaseWhenElse node, TContext ctx)
                => owner.VisitTptCaseWhenElse(node, ctx);

            /// <summary>
            /// BeforeChildren and AfterChildren are separate forwards, so the provider can run work
            /// on either side of this node's children; when each of them fires relative to the
            /// child walk is decided by AstDelegate, not by this class.
            /// </summary>
            protected override void BeforeChildren(TdsTptCaseWhenElse node, TContext ctx)
                => owner.BeforeChildrenTptCaseWhenElse(node, ctx);

            protected override void AfterChildren(TdsTptCaseWhenElse node, TContext ctx)
                => owner.AfterChildrenTptCaseWhenElse(node, ctx);

            /// <summary>
            /// EnterNode and ExitNode are a second pair of forwards; ctx is passed by reference
            /// value unchanged, so any state that must survive from the enter call to the exit call
            /// has to live in the context object or in the provider.
            /// </summary>
            protected override void EnterNode(TdsTptCaseWhenElse node, TContext ctx)
                => owner.EnterNodeTptCaseWhenElse(node, ctx);

            protected override void ExitNode(TdsTptCaseWhenElse node, TContext ctx)
                => owner.ExitNodeTptCaseWhenElse(node, ctx);
        }

        // Ast TdsTptCaseWhenThen

        private class TptCaseWhenThenDelegate : AstDelegate<TdsTptCaseWhenThen, TContext>
        {
            /// <summary>
            /// Readonly, so the provider reference is fixed for the delegate's lifetime; every hook
            /// dereferences it, so a null owner would only show up as a NullReferenceException when
            /// the first hook runs.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;
            /// <summary>
            /// Same construction order as the other delegates: the base consumes the request first,
            /// then the owner reference is stored for the hooks below.
            /// </summary>
            public TptCaseWhenThenDelegate
                (TdsDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) =>
                this.owner = owner;

            /// <summary>
            /// A pure one-to-one forward: the delegate adds no filtering, so every
            /// TdsTptCaseWhenThen node the framework dispatches here reaches VisitTptCaseWhenThen
            /// with the same ctx.
            /// </summary>
            protected override void Visit(TdsTptCaseWhenThen node, TContext ctx)
                => owner.VisitTptCaseWhenThen(node, ctx);

            protected override void BeforeChildren(TdsTptCaseWhenThen node, TContext ctx)
                => owner.BeforeChildrenTptCaseWhenThen(node, ctx);

            protected override void AfterChildren(TdsTptCaseWhenThen node, TContext ctx)
                => owner.AfterChildrenTptCaseWhenThen(node, ctx);

            protected override void EnterNode(TdsTptCaseWhenThen node, TContext ctx)
                => owner.EnterNodeTptCaseWhenThen(node, ctx);

            /// <summary>
            /// ExitNode closes the EnterNode pair for this node type; because the delegate keeps no
            /// per-node state, pairing the two calls for a node is up to the framework and the
            /// provider.
            /// </summary>
            protected override void ExitNode(TdsTptCaseWhenThen node, TContext ctx)
                => owner.ExitNodeTptCaseWhenThen(node, ctx);
        }

        // Ast TdsTptCastNull

        private class TptCastNullDelegate : AstDelegate<TdsTptCastNull, TContext>
        {
            /// <summary>
            /// Holds the provider that receives every cast-null callback; it is the delegate's only
            /// field and is never reassigned after construction.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;
            public TptCastNullDelegate
                (TdsDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) =>
                this.owner = owner;

            /// <summary>
            /// Dispatch is chosen by the generic base on the node type, so this override only ever
            /// sees TdsTptCastNull nodes and hands them on without inspecting them.
            /// </summary>
            protected override void Visit(TdsTptCastNull node, TContext ctx)
                => owner.VisitTptCastNull(node, ctx);

            protected override void BeforeChildren(TdsTptCastNull node, TContext ctx)
                => owner.BeforeChildrenTptCastNull(node, ctx);

            /// <summary>
            /// Any result the provider builds after the children of a cast-null node have been
            /// handled must go through ctx or the provider, because this method returns nothing.
            /// </summary>
            protected override void AfterChildren(TdsTptCastNull node, TContext ctx)
                => owner.AfterChildrenTptCastNull(node, ctx);

            protected override void EnterNode(TdsTptCastNull node, TContext ctx)
                => owner.EnterNodeTptCastNull(node, ctx);

            protected override void ExitNode(TdsTptCastNull node, TContext ctx)
                => owner.ExitNodeTptCastNull(node, ctx);
        }

        // Ast TdsTptColumnSpecification

        private class TptColumnSpecificationDelegate : AstDelegate<TdsTptColumnSpecification, TContext>
        {
            /// <summary>
            /// Shared by the five hooks of this delegate; one provider instance can back many
            /// delegates, so state kept in the provider is seen by all of them.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;
            public TptColumnSpecificationDelegate
                (TdsDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) =>
                this.owner = owner;

            /// <summary>
            /// Forwards column-specification nodes to VisitTptColumnSpecification; exceptions
            /// thrown by the provider are not caught here and propagate to the visitor framework.
            /// </summary>
            protected override void Visit(TdsTptColumnSpecification node, TContext ctx)
                => owner.VisitTptColumnSpecification(node, ctx);

            protected override void BeforeChildren(TdsTptColumnSpecification node, TContext ctx)
                => owner.BeforeChildrenTptColumnSpecification(node, ctx);

            /// <summary>
            /// The AfterChildren forward gives the provider a point where work on this node can
            /// rely on its children having been handled, as far as the base class orders the calls
            /// that way.
            /// </summary>
            protected override void AfterChildren(TdsTptColumnSpecification node, TContext ctx)
                => owner.AfterChildrenTptColumnSpecification(node, ctx);

            protected override void EnterNode(TdsTptColumnSpecification node, TContext ctx)
                => owner.EnterNodeTptColumnSpecification(node, ctx);

            protected override void ExitNode(TdsTptColumnSpecification node, TContext ctx)
                => owner.ExitNodeTptColumnSpecification(node, ctx);
        }

        // Ast TdsTptColumnSpecificationSequence

        private class TptColumnSpecificationSequenceDelegate : AstDelegate<TdsTptColumnSpecificationSequence, TContext>
        {
            /// <summary>
            /// Readonly reference to the provider; kept separate per delegate even though every
            /// delegate in the provider points back to the same owner object passed in.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;
            public TptColumnSpecificationSequenceDelegate
                (TdsDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) =>
                this.owner = owner;

            /// <summary>
            /// The sequence node is passed whole; iterating its elements is left to the visitor
            /// framework and the provider, not to this adapter.
            /// </summary>
            protected override void Visit(TdsTptColumnSpecificationSequence node, TContext ctx)
                => owner.VisitTptColumnSpecificationSequence(node, ctx);

            /// <summary>
            /// BeforeChildren lets the provider prepare ctx before the members of a column
            /// specification sequence are visited, for example resetting a counter to zero for the
            /// first element.
            /// </summary>
            protected override void BeforeChildren(TdsTptColumnSpecificationSequence node, TContext ctx)
                => owner.BeforeChildrenTptColumnSpecificationSequence(node, ctx);

            protected override void AfterChildren(TdsTptColumnSpecificationSequence node, TContext ctx)
                => owner.AfterChildrenTptColumnSpecificationSequence(node, ctx);

            protected override void EnterNode(TdsTptColumnSpecificationSequence node, TContext ctx)
                => owner.EnterNodeTptColumnSpecificationSequence(node, ctx);

            protected override void ExitNode(TdsTptColumnSpecificationSequence node, TContext ctx)
                => owner.ExitNodeTptColumnSpecificationSequence(node, ctx);
        }

        // Ast TdsTptConsumerOperatorSpec

        private class TptConsumerOperatorSpecDelegate : AstDelegate<TdsTptConsumerOperatorSpec, TContext>
        {
            /// <summary>
            /// Provider reference used by the consumer-operator-spec hooks; only assigned in the
            /// constructor below.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;
            public TptConsumerOperatorSpecDelegate
                (TdsDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) =>
                this.owner = owner;

            /// <summary>
            /// Straight forward to VisitTptConsumerOperatorSpec with the typed node and ctx; the
            /// return type is void, so the delegate cannot alter the traversal by a return value.
            /// </summary>
            protected override void Visit(TdsTptConsumerOperatorSpec node, TContext ctx)
                => owner.VisitTptConsumerOperatorSpec(node, ctx);

            protected override void BeforeChildren(TdsTptConsumerOperatorSpec node, TContext ctx)
                => owner.BeforeChildrenTptConsumerOperatorSpec(node, ctx);

            protected override void AfterChildren(TdsTptConsumerOperatorSpec node, TContext ctx)
                => owner.AfterChildrenTptConsumerOperatorSpec(node, ctx);

            protected override void EnterNode(TdsTptConsumerOperatorSpec node, TContext ctx)
                => owner.EnterNodeTptConsumerOperatorSpec(node, ctx);

            /// <summary>
            /// ExitNode mirrors EnterNode for consumer operator specs; both reach the owner with
            /// the same node instance and the same ctx object.
            /// </summary>
            protected override void ExitNode(TdsTptConsumerOperatorSpec node, TContext ctx)
                => owner.ExitNodeTptConsumerOperatorSpec(node, ctx);
        }

        // Ast TdsTptDataConnector

        private class TptDataConnectorDelegate : AstDelegate<TdsTptDataConnector, TContext>
        {
            /// <summary>
            /// Provider that receives the data-connector callbacks; because it is readonly,
            /// swapping providers means building a new delegate with a new VisitorRequest.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;
            public TptDataConnectorDelegate
                (TdsDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) =>
                this.owner = owner;

            /// <summary>
            /// Visit for data-connector nodes; the delegate keeps no record of which nodes it has
            /// seen, so visiting the same node twice reaches the provider twice.
            /// </summary>
            protected override void Visit(TdsTptDataConnector node, TContext ctx)
                => owner.VisitTptDataConnector(node, ctx);

            protected override void BeforeChildren(TdsTptDataConnector node, TContext ctx)
                => owner.BeforeChildrenTptDataConnector(node, ctx);

            protected override void AfterChildren(TdsTptDataConnector node, TContext ctx)
                => owner.AfterChildrenTptDataConnector(node, ctx);

            /// <summary>
            /// EnterNode is forwarded unchanged; whatever the provider records here on entry is
            /// visible again at ExitNode only through ctx or its own fields.
            /// </summary>
            protected override void EnterNode(TdsTptDataConnector node, TContext ctx)
                => owner.EnterNodeTptDataConnector(node, ctx);

            protected override void ExitNode(TdsTptDataConnector node, TContext ctx)
                => owner.ExitNodeTptDataConnector(node, ctx);
        }

        // Ast TdsTptDdl

        private class TptDdlDelegate : AstDelegate<TdsTptDdl, TContext>
        {
            /// <summary>
            /// Provider reference for the Ddl delegate, set once and read by all five hooks.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;
            public TptDdlDelegate
                (TdsDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) =>
                this.owner = owner;

            /// <summary>
            /// The node type parameter of AstDelegate fixes this override to TdsTptDdl, so a
            /// mismatched node type never reaches VisitTptDdl through this path.
            /// </summary>
            protected override void Visit(TdsTptDdl node, TContext ctx)
                => owner.VisitTptDdl(node, ctx);

            protected override void BeforeChildren(TdsTptDdl node, TContext ctx)
                => owner.BeforeChildrenTptDdl(node, ctx);

            /// <summary>
            /// AfterChildren for Ddl nodes forwards with the same ctx that BeforeChildren received,
            /// so a value the provider pushed there earlier can be read back here.
            /// </summary>
            protected override void AfterChildren(TdsTptDdl node, TContext ctx)
                => owner.AfterChildrenTptDdl(node, ctx);

            protected override void EnterNode(TdsTptDdl node, TContext ctx)
                => owner.EnterNodeTptDdl(node, ctx);

            protected override void ExitNode(TdsTptDdl node, TContext ctx)
                => owner.ExitNodeTptDdl(node, ctx);
        }

        // Ast TdsTptDefaultMacrocharset

        private class TptDefaultMacrocharsetDelegate : AstDelegate<TdsTptDefaultMacrocharset, TContext>
        {
            /// <summary>
            /// Readonly provider reference for the default-macrocharset hooks.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;
            public TptDefaultMacrocharsetDelegate
                (TdsDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) =>
                this.owner = owner;

            /// <summary>
            /// Forwards without looking at the node's contents, so empty or partially filled nodes
            /// reach VisitTptDefaultMacrocharset exactly as the framework passes them.
            /// </summary>
            protected override void Visit(TdsTptDefaultMacrocharset node, TContext ctx)
                => owner.VisitTptDefaultMacrocharset(node, ctx);

            protected override void BeforeChildren(TdsTptDefaultMacrocharset node, TContext ctx)
                => owner.BeforeChildrenTptDefaultMacrocharset(node, ctx);

            protected override void AfterChildren(TdsTptDefaultMacrocharset node, TContext ctx)
                => owner.AfterChildrenTptDefaultMacrocharset(node, ctx);

            protected override void EnterNode(TdsTptDefaultMacrocharset node, TContext ctx)
                => owner.EnterNodeTptDefaultMacrocharset(node, ctx);

            /// <summary>
            /// ExitNode is the last of this delegate's five forwards; like the others it returns
            /// nothing and catches nothing.
            /// </summary>
            protected override void ExitNode(TdsTptDefaultMacrocharset node, TContext ctx)
                => owner.ExitNodeTptDefaultMacrocharset(node, ctx);
        }

        // Ast TdsTptDefineJob

        private class TptDefineJobDelegate : AstDelegate<TdsTptDefineJob, TContext>
        {
            /// <summary>
            /// Provider reference for the define-job hooks, assigned after the base constructor has
            /// taken the request.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;
            public TptDefineJobDelegate
                (TdsDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) =>
                this.owner = owner;

            /// <summary>
            /// VisitTptDefineJob receives the node as its concrete type; all further decisions
            /// about the job node are made in the provider.
            /// </summary>
            protected override void Visit(TdsTptDefineJob node, TContext ctx)
                => owner.VisitTptDefineJob(node, ctx);

            /// <summary>
            /// BeforeChildren gives the provider a hook before the nested content of a define-job
            /// node is walked, if the base walks it after this call.
            /// </summary>
            protected override void BeforeChildren(TdsTptDefineJob node, TContext ctx)
                => owner.BeforeChildrenTptDefineJob(node, ctx);

            protected override void AfterChildren(TdsTptDefineJob node, TContext ctx)
                => owner.AfterChildrenTptDefineJob(node, ctx);

            protected override void EnterNode(TdsTptDefineJob node, TContext ctx)
                => owner.EnterNodeTptDefineJob(node, ctx);

            protected override void ExitNode(TdsTptDefineJob node, TContext ctx)
                => owner.ExitNodeTptDefineJob(node, ctx);
        }

        // Ast TdsTptDefineOperator

        private class TptDefineOperatorDelegate : AstDelegate<TdsTptDefineOperator, TContext>
        {
            /// <summary>
            /// Provider reference for the define-operator hooks; never null-checked here.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;
            public TptDefineOperatorDelegate
                (TdsDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) =>
                this.owner = owner;

            /// <summary>
            /// One-to-one forward of define-operator nodes; the delegate adds no conditions, so
            /// enabling or skipping this hook is governed by the VisitorRequest handed to the base,
            /// not by this method.
            /// </summary>
            protected override void Visit(TdsTptDefineOperator node, TContext ctx)
                => owner.VisitTptDefineOperator(node, ctx);

            protected override void BeforeChildren(TdsTptDefineOperator node, TContext ctx)
                => owner.BeforeChildrenTptDefineOperator(node, ctx);

            protected override void AfterChildren(TdsTptDefineOperator node, TContext ctx)
                => owner.AfterChildrenTptDefineOperator(node, ctx);

            protected override void EnterNode(TdsTptDefineOperator node, TContext ctx)
                => owner.EnterNodeTptDefineOperator(node, ctx);

            /// <summary>
            /// Forwards the exit of a define-operator node; ctx is the same object that the
            /// matching EnterNode call received.
            /// </summary>
            protected override void ExitNode(TdsTptDefineOperator node, TContext ctx)
                => owner.ExitNodeTptDefineOperator(node, ctx);
        }

        // Ast TdsTptDefineSchema

        private class TptDefineSchemaDelegate : AstDelegate<TdsTptDefineSchema, TContext>
        {
            /// <summary>
            /// Provider reference for define-schema nodes, shared by all five overrides in this
            /// class.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;
            public TptDefineSchemaDelegate
                (TdsDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) =>
                this.owner = owner;

            /// <summary>
            /// Passes define-schema nodes straight to the provider; no copy of the node is made, so
            /// changes the provider makes to it are seen by later hooks on the same node.
            /// </summary>
            protected override void Visit(TdsTptDefineSchema node, TContext ctx)
                => owner.VisitTptDefineSchema(node, ctx);

            protected override void BeforeChildren(TdsTptDefineSchema node, TContext ctx)
                => owner.BeforeChildrenTptDefineSchema(node, ctx);

            protected override void AfterChildren(TdsTptDefineSchema node, TContext ctx)
                => owner.AfterChildrenTptDefineSchema(node, ctx);

            protected override void EnterNode(TdsTptDefineSchema node, TContext ctx)
                => owner.EnterNodeTptDefineSchema(node, ctx);

            /// <summary>
            /// ExitNode for define-schema nodes; any schema details gathered while the children
            /// were visited must already sit in ctx or the provider by the time this runs.
            /// </summary>
            protected override void ExitNode(TdsTptDefineSchema node, TContext ctx)
                => owner.ExitNodeTptDefineSchema(node, ctx);
        }

        // Ast TdsTptDelimitedTableName

        private class TptDelimitedTableNameDelegate : AstDelegate<TdsTptDelimitedTableName, TContext>
        {
            /// <summary>
            /// Provider reference for delimited-table-name nodes.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;
            public TptDelimitedTableNameDelegate
                (TdsDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) =>
                this.owner = owner;

            /// <summary>
            /// Forwards the node as is; the delegate does not read or validate the table name it
            /// carries.
            /// </summary>
            protected override void Visit(TdsTptDelimitedTableName node, TContext ctx)
                => owner.VisitTptDelimitedTableName(node, ctx);

            protected override void BeforeChildren(TdsTptDelimitedTableName node, TContext ctx)
                => owner.BeforeChildrenTptDelimitedTableName(node, ctx);

            protected override void AfterChildren(TdsTptDelimitedTableName node, TContext ctx)
                => owner.AfterChildrenTptDelimitedTableName(node, ctx);

            /// <summary>
            /// EnterNode forward; paired with ExitNodeTptDelimitedTableName below through the
            /// shared ctx.
            /// </summary>
            protected override void EnterNode(TdsTptDelimitedTableName node, TContext ctx)
                => owner.EnterNodeTptDelimitedTableName(node, ctx);

            protected override void ExitNode(TdsTptDelimitedTableName node, TContext ctx)
                => owner.ExitNodeTptDelimitedTableName(node, ctx);
        }

        // Ast TdsTptDelimitedTableOrSingleAccess

        private class TptDelimitedTableOrSingleAccessDelegate : AstDelegate<TdsTptDelimitedTableOrSingleAccess, TContext>
        {
            /// <summary>
            /// Provider reference for delimited-table-or-single-access nodes; set once by the
            /// constructor.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;
            public TptDelimitedTableOrSingleAccessDelegate
                (TdsDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) =>
                this.owner = owner;

            /// <summary>
            /// The delegate does not tell apart which alternative the node holds; that choice is
            /// made entirely by VisitTptDelimitedTableOrSingleAccess in the provider.
            /// </summary>
            protected override void Visit(TdsTptDelimitedTableOrSingleAccess node, TContext ctx)
                => owner.VisitTptDelimitedTableOrSingleAccess(node, ctx);

            protected override void BeforeChildren(TdsTptDelimitedTableOrSingleAccess node, TContext ctx)
                => owner.BeforeChildrenTptDelimitedTableOrSingleAccess(node, ctx);

            /// <summary>
            /// AfterChildren forward; the provider can read what the child visits left in ctx at
            /// this point.
            /// </summary>
            protected override void AfterChildren(TdsTptDelimitedTableOrSingleAccess node, TContext ctx)
                => owner.AfterChildrenTptDelimitedTableOrSingleAccess(node, ctx);

            protected override void EnterNode(TdsTptDelimitedTableOrSingleAccess node, TContext ctx)
                => owner.EnterNodeTptDelimitedTableOrSingleAccess(node, ctx);

            protected override void ExitNode(TdsTptDelimitedTableOrSingleAccess node, TContext ctx)
                => owner.ExitNodeTptDelimitedTableOrSingleAccess(node, ctx);
        }

        // Ast TdsTptDescription

        private class TptDescriptionDelegate : AstDelegate<TdsTptDescription, TContext>
        {
            /// <summary>
            /// Provider reference for description nodes.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;
            public TptDescriptionDelegate
                (TdsDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) =>
                this.owner = owner;

            /// <summary>
            /// Forwards description nodes without reading their text; an empty description is
            /// handled, or not, by the provider alone.
            /// </summary>
            protected override void Visit(TdsTptDescription node, TContext ctx)
                => owner.VisitTptDescription(node, ctx);

            protected override void BeforeChildren(TdsTptDescription node, TContext ctx)
                => owner.BeforeChildrenTptDescription(node, ctx);

            protected override void AfterChildren(TdsTptDescription node, TContext ctx)
                => owner.AfterChildrenTptDescription(node, ctx);

            protected override void EnterNode(TdsTptDescription node, TContext ctx)
                => owner.EnterNodeTptDescription(node, ctx);

            /// <summary>
            /// ExitNode forward for description nodes, with the same node and ctx as EnterNode.
            /// </summary>
            protected override void ExitNode(TdsTptDescription node, TContext ctx)
                => owner.ExitNodeTptDescription(node, ctx);
        }

        // Ast TdsTptDmlExpression

        private class TptDmlExpressionDelegate : AstDelegate<TdsTptDmlExpression, TContext>
        {
            /// <summary>
            /// Provider reference for DML expression nodes, readonly after construction.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;
            public TptDmlExpressionDelegate
                (TdsDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) =>
                this.owner = owner;

            /// <summary>
            /// Hands each DML expression node to the provider; nested expressions reach this same
            /// delegate again as separate calls if the framework dispatches them by type.
            /// </summary>
            protected override void Visit(TdsTptDmlExpression node, TContext ctx)
                => owner.VisitTptDmlExpression(node, ctx);

            protected override void BeforeChildren(TdsTptDmlExpression node, TContext ctx)
                => owner.BeforeChildrenTptDmlExpression(node, ctx);

            /// <summary>
            /// AfterChildren lets the provider combine results from sub-expressions once they have
            /// been visited, since the delegate itself holds no place to keep them.
            /// </summary>
            protected override void AfterChildren(TdsTptDmlExpression node, TContext ctx)
                => owner.AfterChildrenTptDmlExpression(node, ctx);

            protected override void EnterNode(TdsTptDmlExpression node, TContext ctx)
                => owner.EnterNodeTptDmlExpression(node, ctx);

            protected override void ExitNode(TdsTptDmlExpression node, TContext ctx)
                => owner.ExitNodeTptDmlExpression(node, ctx);
        }

        // Ast TdsTptDmlExprSequence

        private class TptDmlExprSequenceDelegate : AstDelegate<TdsTptDmlExprSequence, TContext>
        {
            /// <summary>
            /// Provider reference for DML expression sequence nodes.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;
            public TptDmlExprSequenceDelegate
                (TdsDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) =>
                this.owner = owner;

            /// <summary>
            /// The whole sequence node is forwarded once; its elements each reach their own
            /// delegate through the visitor, not through this method.
            /// </summary>
            protected override void Visit(TdsTptDmlExprSequence node, TContext ctx)
                => owner.VisitTptDmlExprSequence(node, ctx);

            protected override void BeforeChildren(TdsTptDmlExprSequence node, TContext ctx)
                => owner.BeforeChildrenTptDmlExprSequence(node, ctx);

            /// <summary>
            /// After the elements have been visited, the provider can finish work on the sequence
            /// here, such as checking a count collected in ctx.
            /// </summary>
            protected override void AfterChildren(TdsTptDmlExprSequence node, TContext ctx)
                => owner.AfterChildrenTptDmlExprSequence(node, ctx);

            protected override void EnterNode(TdsTptDmlExprSequence node, TContext ctx)
                => owner.EnterNodeTptDmlExprSequence(node, ctx);

            protected override void ExitNode(TdsTptDmlExprSequence node, TContext ctx)
                => owner.ExitNodeTptDmlExprSequence(node, ctx);
        }

        // Ast TdsTptDmlGroup

        private class TptDmlGroupDelegate : AstDelegate<TdsTptDmlGroup, TContext>
        {
            /// <summary>
            /// Provider reference for DML group nodes.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;
            public TptDmlGroupDelegate
                (TdsDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) =>
                this.owner = owner;

            /// <summary>
            /// Straight forward of DML group nodes; grouping logic lives in VisitTptDmlGroup.
            /// </summary>
            protected override void Visit(TdsTptDmlGroup node, TContext ctx)
                => owner.VisitTptDmlGroup(node, ctx);

            protected override void BeforeChildren(TdsTptDmlGroup node, TContext ctx)
                => owner.BeforeChildrenTptDmlGroup(node, ctx);

            protected override void AfterChildren(TdsTptDmlGroup node, TContext ctx)
                => owner.AfterChildrenTptDmlGroup(node, ctx);

            /// <summary>
            /// EnterNode for DML groups; with ExitNode below it brackets the group for the
            /// provider.
            /// </summary>
            protected override void EnterNode(TdsTptDmlGroup node, TContext ctx)
                => owner.EnterNodeTptDmlGroup(node, ctx);

            protected override void ExitNode(TdsTptDmlGroup node, TContext ctx)
                => owner.ExitNodeTptDmlGroup(node, ctx);
        }

        // Ast TdsTptDmlMissingExtra

        private class TptDmlMissingExtraDelegate : AstDelegate<TdsTptDmlMissingExtra, TContext>
        {
            /// <summary>
            /// Provider reference for DML missing-extra nodes.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;
            public TptDmlMissingExtraDelegate
                (TdsDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) =>
                this.owner = owner;

            /// <summary>
            /// Forwards without inspecting any option value on the node; interpretation is left to
            /// the provider.
            /// </summary>
            protected override void Visit(TdsTptDmlMissingExtra node, TContext ctx)
                => owner.VisitTptDmlMissingExtra(node, ctx);

            protected override void BeforeChildren(TdsTptDmlMissingExtra node, TContext ctx)
                => owner.BeforeChildrenTptDmlMissingExtra(node, ctx);

            /// <summary>
            /// AfterChildren forward; the delegate returns nothing, so outcomes travel through ctx.
            /// </summary>
            protected override void AfterChildren(TdsTptDmlMissingExtra node, TContext ctx)
                => owner.AfterChildrenTptDmlMissingExtra(node, ctx);

            protected override void EnterNode(TdsTptDmlMissingExtra node, TContext ctx)
                => owner.EnterNodeTptDmlMissingExtra(node, ctx);

            protected override void ExitNode(TdsTptDmlMissingExtra node, TContext ctx)
                => owner.ExitNodeTptDmlMissingExtra(node, ctx);
        }

        // Ast TdsTptDmlOptions

        private class TptDmlOptionsDelegate : AstDelegate<TdsTptDmlOptions, TContext>
        {
            /// <summary>
            /// Provider reference for DML options nodes.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;
            public TptDmlOptionsDelegate
                (TdsDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) =>
                this.owner = owner;

            /// <summary>
            /// Forwards DML options nodes unchanged; duplicated or conflicting options are not
            /// detected here.
            /// </summary>
            protected override void Visit(TdsTptDmlOptions node, TContext ctx)
                => owner.VisitTptDmlOptions(node, ctx);

            protected override void BeforeChildren(TdsTptDmlOptions node, TContext ctx)
                => owner.BeforeChildrenTptDmlOptions(node, ctx);

            protected override void AfterChildren(TdsTptDmlOptions node, TContext ctx)
                => owner.AfterChildrenTptDmlOptions(node, ctx);

            protected override void EnterNode(TdsTptDmlOptions node, TContext ctx)
                => owner.EnterNodeTptDmlOptions(node, ctx);

            /// <summary>
            /// ExitNode for DML options, called with the same ctx instance passed through every
            /// other hook.
            /// </summary>
            protected override void ExitNode(TdsTptDmlOptions node, TContext ctx)
                => owner.ExitNodeTptDmlOptions(node, ctx);
        }

        // Ast TdsTptDmlOptionsChoice

        private class TptDmlOptionsChoiceDelegate : AstDelegate<TdsTptDmlOptionsChoice, TContext>
        {
            /// <summary>
            /// Provider reference for DML options-choice nodes.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;
            public TptDmlOptionsChoiceDelegate
                (TdsDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) =>
                this.owner = owner;

            /// <summary>
            /// The delegate does not branch on which choice the node carries;
            /// VisitTptDmlOptionsChoice decides.
            /// </summary>
            protected override void Visit(TdsTptDmlOptionsChoice node, TContext ctx)
                => owner.VisitTptDmlOptionsChoice(node, ctx);

            protected override void BeforeChildren(TdsTptDmlOptionsChoice node, TContext ctx)
                => owner.BeforeChildrenTptDmlOptionsChoice(node, ctx);

            protected override void AfterChildren(TdsTptDmlOptionsChoice node, TContext ctx)
                => owner.AfterChildrenTptDmlOptionsChoice(node, ctx);

            /// <summary>
            /// EnterNode forward for options-choice nodes; matches ExitNodeTptDmlOptionsChoice on
            /// exit.
            /// </summary>
            protected override void EnterNode(TdsTptDmlOptionsChoice node, TContext ctx)
                => owner.EnterNodeTptDmlOptionsChoice(node, ctx);

            protected override void ExitNode(TdsTptDmlOptionsChoice node, TContext ctx)
                => owner.ExitNodeTptDmlOptionsChoice(node, ctx);
        }

        // Ast TdsTptDmlSpecification

        private class TptDmlSpecificationDelegate : AstDelegate<TdsTptDmlSpecification, TContext>
        {
            /// <summary>
            /// Provider reference for DML specification nodes.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;
            public TptDmlSpecificationDelegate
                (TdsDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) =>
                this.owner = owner;

            /// <summary>
            /// Forwards each DML specification node; any accumulated state about the specification
            /// must be kept by the provider or ctx.
            /// </summary>
            protected override void Visit(TdsTptDmlSpecification node, TContext ctx)
                => owner.VisitTptDmlSpecification(node, ctx);

            protected override void BeforeChildren(TdsTptDmlSpecification node, TContext ctx)
                => owner.BeforeChildrenTptDmlSpecification(node, ctx);

            /// <summary>
            /// AfterChildren lets the provider act once the parts of the specification have been
            /// visited.
            /// </summary>
            protected override void AfterChildren(TdsTptDmlSpecification node, TContext ctx)
                => owner.AfterChildrenTptDmlSpecification(node, ctx);

            protected override void EnterNode(TdsTptDmlSpecification node, TContext ctx)
                => owner.EnterNodeTptDmlSpecification(node, ctx);

            protected override void ExitNode(TdsTptDmlSpecification node, TContext ctx)
                => owner.ExitNodeTptDmlSpecification(node, ctx);
        }

        // Ast TdsTptDmlSpecSequence

        private class TptDmlSpecSequenceDelegate : AstDelegate<TdsTptDmlSpecSequence, TContext>
        {
            /// <summary>
            /// Provider reference for DML spec sequence nodes.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;
            public TptDmlSpecSequenceDelegate
                (TdsDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) =>
                this.owner = owner;

            /// <summary>
            /// Forwards the sequence as one node; an empty sequence still reaches the provider
            /// through this call.
            /// </summary>
            protected override void Visit(TdsTptDmlSpecSequence node, TContext ctx)
                => owner.VisitTptDmlSpecSequence(node, ctx);

            protected override void BeforeChildren(TdsTptDmlSpecSequence node, TContext ctx)
                => owner.BeforeChildrenTptDmlSpecSequence(node, ctx);

            protected override void AfterChildren(TdsTptDmlSpecSequence node, TContext ctx)
                => owner.AfterChildrenTptDmlSpecSequence(node, ctx);

            protected override void EnterNode(TdsTptDmlSpecSequence node, TContext ctx)
                => owner.EnterNodeTptDmlSpecSequence(node, ctx);

            /// <summary>
            /// ExitNode forward; last chance for the provider to act on the sequence node before
            /// the walk moves on.
            /// </summary>
            protected override void ExitNode(TdsTptDmlSpecSequence node, TContext ctx)
                => owner.ExitNodeTptDmlSpecSequence(node, ctx);
        }

        // Ast TdsTptExecuteStatement

        private class TptExecuteStatementDelegate : AstDelegate<TdsTptExecuteStatement, TContext>
        {
            /// <summary>
            /// Provider reference for execute-statement nodes.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;
            public TptExecuteStatementDelegate
                (TdsDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) =>
                this.owner = owner;

            /// <summary>
            /// Hands execute-statement nodes to the provider unchanged; the delegate runs nothing
            /// itself.
            /// </summary>
            protected override void Visit(TdsTptExecuteStatement node, TContext ctx)
                => owner.VisitTptExecuteStatement(node, ctx);

            /// <summary>
            /// BeforeChildren forward, letting the provider set up ctx before the statement's parts
            /// are visited.
            /// </summary>
            protected override void BeforeChildren(TdsTptExecuteStatement node, TContext ctx)
                => owner.BeforeChildrenTptExecuteStatement(node, ctx);

            protected override void AfterChildren(TdsTptExecuteStatement node, TContext ctx)
                => owner.AfterChildrenTptExecuteStatement(node, ctx);

            protected override void EnterNode(TdsTptExecuteStatement node, TContext ctx)
                => owner.EnterNodeTptExecuteStatement(node, ctx);

            protected override void ExitNode(TdsTptExecuteStatement node, TContext ctx)
                => owner.ExitNodeTptExecuteStatement(node, ctx);
        }

        // Ast TdsTptExpressionOrQuotedQuery

        private class TptExpressionOrQuotedQueryDelegate : AstDelegate<TdsTptExpressionOrQuotedQuery, TContext>
        {
            /// <summary>
            /// Provider reference for expression-or-quoted-query nodes.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;
            public TptExpressionOrQuotedQueryDelegate
                (TdsDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) =>
                this.owner = owner;

            /// <summary>
            /// The delegate does not determine whether the node holds an expression or a quoted
            /// query; the provider does.
            /// </summary>
            protected override void Visit(TdsTptExpressionOrQuotedQuery node, TContext ctx)
                => owner.VisitTptExpressionOrQuotedQuery(node, ctx);

            protected override void BeforeChildren(TdsTptExpressionOrQuotedQuery node, TContext ctx)
                => owner.BeforeChildrenTptExpressionOrQuotedQuery(node, ctx);

            /// <summary>
            /// AfterChildren forward with the same ctx seen by BeforeChildren for this node.
            /// </summary>
            protected override void AfterChildren(TdsTptExpressionOrQuotedQuery node, TContext ctx)
                => owner.AfterChildrenTptExpressionOrQuotedQuery(node, ctx);

            protected override void EnterNode(TdsTptExpressionOrQuotedQuery node, TContext ctx)
                => owner.EnterNodeTptExpressionOrQuotedQuery(node, ctx);

            protected override void ExitNode(TdsTptExpressionOrQuotedQuery node, TContext ctx)
                => owner.ExitNodeTptExpressionOrQuotedQuery(node, ctx);
        }

        // Ast TdsTptExternalName

        private class TptExternalNameDelegate : AstDelegate<TdsTptExternalName, TContext>
        {
            /// <summary>
            /// Provider reference for external-name nodes.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;
            public TptExternalNameDelegate
                (TdsDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) =>
                this.owner = owner;

            /// <summary>
            /// Forwards external-name nodes as is; no parsing or trimming of the name happens here.
            /// </summary>
            protected override void Visit(TdsTptExternalName node, TContext ctx)
                => owner.VisitTptExternalName(node, ctx);

            protected override void BeforeChildren(TdsTptExternalName node, TContext ctx)
                => owner.BeforeChildrenTptExternalName(node, ctx);

            protected override void AfterChildren(TdsTptExternalName node, TContext ctx)
                => owner.AfterChildrenTptExternalName(node, ctx);

            protected override void EnterNode(TdsTptExternalName node, TContext ctx)
                => owner.EnterNodeTptExternalName(node, ctx);

            /// <summary>
            /// ExitNode forward for external-name nodes.
            /// </summary>
            protected override void ExitNode(TdsTptExternalName node, TContext ctx)
                => owner.ExitNodeTptExternalName(node, ctx);
        }

        // Ast TdsTptFactor

        private partial class TptFactorDelegate : AstDelegate<TdsTptFactor, TContext>
        {
            /// <summary>
            /// Provider reference for factor nodes; used by the hooks below in the same forwarding
            /// pattern as the other delegates.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;
            public TptFactorDelegate
                (TdsDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) =>
                this.owner = owner;

            /// <summary>
            /// Forwards factor nodes typed as TdsTptFactor to VisitTptFactor with the unchanged
            /// ctx.
            /// </summary>
            protected override void Visit(TdsTptFactor node, TContext ctx)
                => owner.VisitTptFactor(node, ctx);

            protected override void BeforeChildren(TdsTptFactor node, TContext ctx)
                => owner.BeforeChildrenTptFactor(node, ctx);

            /// <summary>
            /// AfterChildren forward for factor nodes; results from visited sub-parts can be
            /// combined by the provider here.
            /// </summary>
            protected override void AfterChildren(TdsTptFactor node, TContext ctx)
                => owner.AfterChildrenTptFactor(node, ctx);

            /// <summary>
            /// EnterNode forward for factor nodes, reaching EnterNodeTptFactor with the same node
            /// and ctx as the other hooks.
            /// </summary>
            protected override void EnterNode(TdsTptFactor node, TContext ctx)
                => owner.EnterNodeTptFactor(node, ctx);
        }
    }
}
