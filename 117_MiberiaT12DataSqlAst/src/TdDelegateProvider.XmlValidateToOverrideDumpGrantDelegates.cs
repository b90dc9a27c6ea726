/*
 * Routes traversal hooks for a group of SQL AST node types back to a single TdDelegateProvider
 * instance. Most nested private classes here derive from AstDelegate for one node type and
 * override Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode, passing the node and
 * context straight to the provider method whose name joins the hook name and the node type. None
 * of these delegates declares a field other than its owner reference, so state that must survive
 * between hooks or between nodes has to live in the context object or on the provider. The
 * VisitorRequest given to a constructor goes only to the AstDelegate base; when and in what order
 * hooks fire is not decided in this code.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{

    /// <summary>
    /// Provide delegates for each type node for the SqlParser pipeline, ordered alphabetically.
    /// </summary>    
    /// <typeparam name="TContext">Type of the Context in the pipeline, in most cases it should be pipeline's AstContext.</typeparam>    
    public abstract partial class TdDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {
            /// <summary>
        ///  Sql delegate for all TdXmlValidate nodes.
        ///  <para>
        ///  The AST delegate for all TdXmlValidate nodes.
        ///  </para>
        /// </summary>
        private partial class XmlValidateDelegate : AstDelegate<TdXmlValidate, TContext>
        {

            /// <summary>
            /// Hands the AfterChildren hook for a TdXmlValidate node to AfterChildrenXmlValidate
            /// with the same node and context; the delegate adds no logic, so any change in how
            /// this node type is handled belongs in that provider method.
            /// </summary>
            protected override void AfterChildren(TdXmlValidate node, TContext ctx)
            {
                owner.AfterChildrenXmlValidate(node, ctx);
            }
            

            /// <summary>
            /// The parameter is typed TdXmlValidate, so EnterNodeXmlValidate receives the node
            /// without a cast and the compiler checks that the target method accepts this node
            /// type.
            /// </summary>
            protected override void EnterNode(TdXmlValidate node, TContext ctx)
            {
                owner.EnterNodeXmlValidate(node, ctx);
            }
            

            /// <summary>
            /// An exception thrown by ExitNodeXmlValidate passes straight out of this override,
            /// because nothing here catches it.
            /// </summary>
            protected override void ExitNode(TdXmlValidate node, TContext ctx)
            {
                owner.ExitNodeXmlValidate(node, ctx);
            }
        }

        /// <summary>
        ///  Sql delegate for all TdAbortSession nodes.
        ///  <para>
        ///  The AST delegate for all TdAbortSession nodes.
        ///  </para>
        /// </summary>
        private class AbortSessionDelegate : AstDelegate<TdAbortSession, TContext>
        {

            /// <summary>
            /// C# nested classes carry no implicit reference to an instance of the enclosing class,
            /// so this field is the only route from the delegate to the provider's instance
            /// methods; being readonly, it ties the delegate to one provider for its whole life.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// Keeps the provider and passes the request to the AstDelegate base constructor; the
            /// delegate stores no copy of the request. Nothing checks owner for null, so a null
            /// provider shows up only when a hook fires, as a NullReferenceException on the
            /// forwarding call.
            /// </summary>
            public AbortSessionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Worked case: a TdAbortSession node arriving here with context c becomes
            /// owner.VisitAbortSession(node, c), the same node and context references with nothing
            /// done in between.
            /// </summary>
            protected override void Visit(TdAbortSession node, TContext ctx)
            {
                owner.VisitAbortSession(node, ctx);
            }

            /// <summary>
            /// The hook and the node type together select the provider method, so BeforeChildren
            /// for this node type always lands in BeforeChildrenAbortSession and never in another
            /// type's handler.
            /// </summary>
            protected override void BeforeChildren(TdAbortSession node, TContext ctx)
            {
                owner.BeforeChildrenAbortSession(node, ctx);
            }

            /// <summary>
            /// The hook returns void, so it cannot hand a result back to its caller; anything
            /// AfterChildrenAbortSession computes has to be written into the context or onto the
            /// provider to be seen by later hooks.
            /// </summary>
            protected override void AfterChildren(TdAbortSession node, TContext ctx)
            {
                owner.AfterChildrenAbortSession(node, ctx);
            }

            /// <summary>
            /// If TContext is a value type, ctx arrives here as a copy and the provider receives a
            /// further copy, so changes made inside EnterNodeAbortSession are lost to the caller;
            /// with a reference type every hook works on one shared context object.
            /// </summary>
            protected override void EnterNode(TdAbortSession node, TContext ctx)
            {
                owner.EnterNodeAbortSession(node, ctx);
            }

            /// <summary>
            /// Any exception raised by ExitNodeAbortSession propagates out of this override as is,
            /// since no try or finally block wraps the call.
            /// </summary>
            protected override void ExitNode(TdAbortSession node, TContext ctx)
            {
                owner.ExitNodeAbortSession(node, ctx);
            }
        }

        /// <summary>
        ///  Sql delegate for all TdCheckpointGrant nodes.
        ///  <para>
        ///  The AST delegate for all TdCheckpointGrant nodes.
        ///  </para>
        /// </summary>
        private class CheckpointGrantDelegate : AstDelegate<TdCheckpointGrant, TContext>
        {

            /// <summary>
            /// The provider whose CheckpointGrant handlers receive every hook of this delegate;
            /// delegates built with the same provider all feed that one instance, so state kept on
            /// the provider is shared across node types.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// The class is private and nested, so only code inside TdDelegateProvider can call
            /// this constructor; the request goes to the base and the provider is kept for
            /// forwarding.
            /// </summary>
            public CheckpointGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node is typed TdCheckpointGrant, so a call to a handler written for another node
            /// type would not compile here unless that handler's parameter also accepts this type.
            /// </summary>
            protected override void Visit(TdCheckpointGrant node, TContext ctx)
            {
                owner.VisitCheckpointGrant(node, ctx);
            }

            protected override void BeforeChildren(TdCheckpointGrant node, TContext ctx)
            {
                owner.BeforeChildrenCheckpointGrant(node, ctx);
            }

            protected override void AfterChildren(TdCheckpointGrant node, TContext ctx)
            {
                owner.AfterChildrenCheckpointGrant(node, ctx);
            }

            /// <summary>
            /// Example: EnterNode on a TdCheckpointGrant with context c resolves to
            /// owner.EnterNodeCheckpointGrant(node, c); the hook name supplies the prefix and the
            /// node type the suffix.
            /// </summary>
            protected override void EnterNode(TdCheckpointGrant node, TContext ctx)
            {
                owner.EnterNodeCheckpointGrant(node, ctx);
            }

            protected override void ExitNode(TdCheckpointGrant node, TContext ctx)
            {
                owner.ExitNodeCheckpointGrant(node, ctx);
            }
        }

        /// <summary>
        ///  Sql delegate for all TdConnectThrough nodes.
        ///  <para>
        ///  The AST delegate for all TdConnectThrough nodes.
        ///  </para>
        /// </summary>
        private class ConnectThroughDelegate : AstDelegate<TdConnectThrough, TContext>
        {

            /// <summary>
            /// Fixed provider reference through which TdConnectThrough hooks reach their handlers;
            /// it cannot be reassigned after the constructor finishes.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// The base constructor runs before this body, so owner is still null while
            /// base(request) executes; the hooks can forward only once construction has completed.
            /// </summary>
            public ConnectThroughDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Each invocation of this hook produces exactly one call to VisitConnectThrough; the
            /// delegate neither caches, skips nor repeats calls.
            /// </summary>
            protected override void Visit(TdConnectThrough node, TContext ctx)
            {
                owner.VisitConnectThrough(node, ctx);
            }

            protected override void BeforeChildren(TdConnectThrough node, TContext ctx)
            {
                owner.BeforeChildrenConnectThrough(node, ctx);
            }

            /// <summary>
            /// Passing ctx through untouched means the context that AfterChildrenConnectThrough
            /// sees is whatever earlier hooks left in it, not a fresh one.
            /// </summary>
            protected override void AfterChildren(TdConnectThrough node, TContext ctx)
            {
                owner.AfterChildrenConnectThrough(node, ctx);
            }

            protected override void EnterNode(TdConnectThrough node, TContext ctx)
            {
                owner.EnterNodeConnectThrough(node, ctx);
            }

            protected override void ExitNode(TdConnectThrough node, TContext ctx)
            {
                owner.ExitNodeConnectThrough(node, ctx);
            }
        }

        /// <summary>
        ///  Sql delegate for all TdConstraintAssignment nodes.
        ///  <para>
        ///  The AST delegate for all TdConstraintAssignment nodes.
        ///  </para>
        /// </summary>
        private class ConstraintAssignmentDelegate : AstDelegate<TdConstraintAssignment, TContext>
        {

            /// <summary>
            /// Provider reference for TdConstraintAssignment hooks; this is the delegate's only
            /// state, so two delegates with the same owner behave identically for the same node and
            /// context.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// Binds the delegate to one provider and forwards the request to AstDelegate; swapping
            /// providers means building a new delegate, because owner is readonly.
            /// </summary>
            public ConstraintAssignmentDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Worked mapping: Visit on a TdConstraintAssignment node calls
            /// VisitConstraintAssignment; the other four overrides in this class follow the same
            /// prefix-plus-type naming.
            /// </summary>
            protected override void Visit(TdConstraintAssignment node, TContext ctx)
            {
                owner.VisitConstraintAssignment(node, ctx);
            }

            protected override void BeforeChildren(TdConstraintAssignment node, TContext ctx)
            {
                owner.BeforeChildrenConstraintAssignment(node, ctx);
            }

            protected override void AfterChildren(TdConstraintAssignment node, TContext ctx)
            {
                owner.AfterChildrenConstraintAssignment(node, ctx);
            }

            /// <summary>
            /// Adding a hook to this class needs a matching provider method named EnterNode,
            /// BeforeChildren and so on followed by ConstraintAssignment, or the call will not
            /// compile.
            /// </summary>
            protected override void EnterNode(TdConstraintAssignment node, TContext ctx)
            {
                owner.EnterNodeConstraintAssignment(node, ctx);
            }

            protected override void ExitNode(TdConstraintAssignment node, TContext ctx)
            {
                owner.ExitNodeConstraintAssignment(node, ctx);
            }
        }

        /// <summary>
        ///  Sql delegate for all TdConstraintDefinition nodes.
        ///  <para>
        ///  The AST delegate for all TdConstraintDefinition nodes.
        ///  </para>
        /// </summary>
        private class ConstraintDefinitionDelegate : AstDelegate<TdConstraintDefinition, TContext>
        {

            /// <summary>
            /// Provider reference used by every override below for TdConstraintDefinition nodes.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// No validation of either argument happens here; a null owner is only noticed when a
            /// hook forwards.
            /// </summary>
            public ConstraintDefinitionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The delegate performs no checks on the node, so a null node is passed to
            /// VisitConstraintDefinition as it came in, and that method decides what happens.
            /// </summary>
            protected override void Visit(TdConstraintDefinition node, TContext ctx)
            {
                owner.VisitConstraintDefinition(node, ctx);
            }

            protected override void BeforeChildren(TdConstraintDefinition node, TContext ctx)
            {
                owner.BeforeChildrenConstraintDefinition(node, ctx);
            }

            protected override void AfterChildren(TdConstraintDefinition node, TContext ctx)
            {
                owner.AfterChildrenConstraintDefinition(node, ctx);
            }

            /// <summary>
            /// EnterNode with context c becomes owner.EnterNodeConstraintDefinition(node, c); no
            /// other provider method is touched by this hook.
            /// </summary>
            protected override void EnterNode(TdConstraintDefinition node, TContext ctx)
            {
                owner.EnterNodeConstraintDefinition(node, ctx);
            }

            protected override void ExitNode(TdConstraintDefinition node, TContext ctx)
            {
                owner.ExitNodeConstraintDefinition(node, ctx);
            }
        }

        /// <summary>
        ///  Sql delegate for all TdCreateDatabaseGrant nodes.
        ///  <para>
        ///  The AST delegate for all TdCreateDatabaseGrant nodes.
        ///  </para>
        /// </summary>
        private class CreateDatabaseGrantDelegate : AstDelegate<TdCreateDatabaseGrant, TContext>
        {

            /// <summary>
            /// Provider reference for TdCreateDatabaseGrant hooks, fixed once the constructor has
            /// run.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the owner after the base has received the request; the order matters only in
            /// that owner is unset during the base constructor.
            /// </summary>
            public CreateDatabaseGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit forwards to VisitCreateDatabaseGrant, keeping the node's static type, so that
            /// method can read members of TdCreateDatabaseGrant directly.
            /// </summary>
            protected override void Visit(TdCreateDatabaseGrant node, TContext ctx)
            {
                owner.VisitCreateDatabaseGrant(node, ctx);
            }

            protected override void BeforeChildren(TdCreateDatabaseGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateDatabaseGrant(node, ctx);
            }

            protected override void AfterChildren(TdCreateDatabaseGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateDatabaseGrant(node, ctx);
            }

            /// <summary>
            /// Example: EnterNode on a TdCreateDatabaseGrant calls EnterNodeCreateDatabaseGrant,
            /// while the same hook on a TdDatabaseGrant goes to the DatabaseGrantDelegate and its
            /// own provider method instead.
            /// </summary>
            protected override void EnterNode(TdCreateDatabaseGrant node, TContext ctx)
            {
                owner.EnterNodeCreateDatabaseGrant(node, ctx);
            }

            protected override void ExitNode(TdCreateDatabaseGrant node, TContext ctx)
            {
                owner.ExitNodeCreateDatabaseGrant(node, ctx);
            }
        }

        /// <summary>
        ///  Sql delegate for all TdCreateDatasetSchemaGrant nodes.
        ///  <para>
        ///  The AST delegate for all TdCreateDatasetSchemaGrant nodes.
        ///  </para>
        /// </summary>
        private class CreateDatasetSchemaGrantDelegate : AstDelegate<TdCreateDatasetSchemaGrant, TContext>
        {

            /// <summary>
            /// Provider reference through which TdCreateDatasetSchemaGrant hooks are routed; never
            /// reassigned after construction.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// Only the enclosing provider can create this private delegate; the request travels to
            /// AstDelegate and is not kept here.
            /// </summary>
            public CreateDatasetSchemaGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// One forwarding call with the node and context as received; any work for this node
            /// type lives in VisitCreateDatasetSchemaGrant.
            /// </summary>
            protected override void Visit(TdCreateDatasetSchemaGrant node, TContext ctx)
            {
                owner.VisitCreateDatasetSchemaGrant(node, ctx);
            }

            protected override void BeforeChildren(TdCreateDatasetSchemaGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateDatasetSchemaGrant(node, ctx);
            }

            protected override void AfterChildren(TdCreateDatasetSchemaGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateDatasetSchemaGrant(node, ctx);
            }

            protected override void EnterNode(TdCreateDatasetSchemaGrant node, TContext ctx)
            {
                owner.EnterNodeCreateDatasetSchemaGrant(node, ctx);
            }

            /// <summary>
            /// Because the override is void and only forwards, ExitNodeCreateDatasetSchemaGrant is
            /// where any end-of-node work for this type has to be placed.
            /// </summary>
            protected override void ExitNode(TdCreateDatasetSchemaGrant node, TContext ctx)
            {
                owner.ExitNodeCreateDatasetSchemaGrant(node, ctx);
            }
        }

        /// <summary>
        ///  Sql delegate for all TdCreateGlopGrant nodes.
        ///  <para>
        ///  The AST delegate for all TdCreateGlopGrant nodes.
        ///  </para>
        /// </summary>
        private class CreateGlopGrantDelegate : AstDelegate<TdCreateGlopGrant, TContext>
        {

            /// <summary>
            /// Provider reference for TdCreateGlopGrant hooks; readonly, so the binding cannot
            /// change between hooks for the same node.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// Constructor pairs the delegate with its provider and hands the request to the base
            /// class.
            /// </summary>
            public CreateGlopGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Worked case: Visit on a TdCreateGlopGrant with context c runs
            /// owner.VisitCreateGlopGrant(node, c) and returns as soon as that method returns.
            /// </summary>
            protected override void Visit(TdCreateGlopGrant node, TContext ctx)
            {
                owner.VisitCreateGlopGrant(node, ctx);
            }

            protected override void BeforeChildren(TdCreateGlopGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateGlopGrant(node, ctx);
            }

            /// <summary>
            /// AfterChildrenCreateGlopGrant gets the same context instance as the other hooks here,
            /// so data it stores on a reference-type context is visible to whatever hook runs next.
            /// </summary>
            protected override void AfterChildren(TdCreateGlopGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateGlopGrant(node, ctx);
            }

            protected override void EnterNode(TdCreateGlopGrant node, TContext ctx)
            {
                owner.EnterNodeCreateGlopGrant(node, ctx);
            }

            protected override void ExitNode(TdCreateGlopGrant node, TContext ctx)
            {
                owner.ExitNodeCreateGlopGrant(node, ctx);
            }
        }

        /// <summary>
        ///  Sql delegate for all TdCreateMacroGrant nodes.
        ///  <para>
        ///  The AST delegate for all TdCreateMacroGrant nodes.
        ///  </para>
        /// </summary>
        private class CreateMacroGrantDelegate : AstDelegate<TdCreateMacroGrant, TContext>
        {

            /// <summary>
            /// Provider reference for TdCreateMacroGrant hooks, the delegate's only field.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// Keeps owner for forwarding; the request is consumed by the AstDelegate constructor,
            /// not by this class.
            /// </summary>
            public CreateMacroGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit maps to VisitCreateMacroGrant; the Create prefix in the type name keeps it
            /// apart from the MacroGrant and DropMacroGrant handlers.
            /// </summary>
            protected override void Visit(TdCreateMacroGrant node, TContext ctx)
            {
                owner.VisitCreateMacroGrant(node, ctx);
            }

            protected override void BeforeChildren(TdCreateMacroGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateMacroGrant(node, ctx);
            }

            protected override void AfterChildren(TdCreateMacroGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateMacroGrant(node, ctx);
            }

            /// <summary>
            /// Exceptions from EnterNodeCreateMacroGrant are not caught here and reach whoever
            /// invoked the hook.
            /// </summary>
            protected override void EnterNode(TdCreateMacroGrant node, TContext ctx)
            {
                owner.EnterNodeCreateMacroGrant(node, ctx);
            }

            protected override void ExitNode(TdCreateMacroGrant node, TContext ctx)
            {
                owner.ExitNodeCreateMacroGrant(node, ctx);
            }
        }

        /// <summary>
        ///  Sql delegate for all TdCreateMapGrant nodes.
        ///  <para>
        ///  The AST delegate for all TdCreateMapGrant nodes.
        ///  </para>
        /// </summary>
        private class CreateMapGrantDelegate : AstDelegate<TdCreateMapGrant, TContext>
        {

            /// <summary>
            /// Provider reference for TdCreateMapGrant hooks; fixed for the delegate's lifetime.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// Binds to the provider after the base constructor has taken the request.
            /// </summary>
            public CreateMapGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit on a TdCreateMapGrant node is routed to VisitCreateMapGrant with the node
            /// keeping its concrete type.
            /// </summary>
            protected override void Visit(TdCreateMapGrant node, TContext ctx)
            {
                owner.VisitCreateMapGrant(node, ctx);
            }

            protected override void BeforeChildren(TdCreateMapGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateMapGrant(node, ctx);
            }

            protected override void AfterChildren(TdCreateMapGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateMapGrant(node, ctx);
            }

            protected override void EnterNode(TdCreateMapGrant node, TContext ctx)
            {
                owner.EnterNodeCreateMapGrant(node, ctx);
            }

            /// <summary>
            /// ExitNode resolves to ExitNodeCreateMapGrant; no state is kept here between EnterNode
            /// and ExitNode, so pairing data across the two must go through ctx or the provider.
            /// </summary>
            protected override void ExitNode(TdCreateMapGrant node, TContext ctx)
            {
                owner.ExitNodeCreateMapGrant(node, ctx);
            }
        }

        /// <summary>
        ///  Sql delegate for all TdCreateOwnerProcedureGrant nodes.
        ///  <para>
        ///  The AST delegate for all TdCreateOwnerProcedureGrant nodes.
        ///  </para>
        /// </summary>
        private class CreateOwnerProcedureGrantDelegate : AstDelegate<TdCreateOwnerProcedureGrant, TContext>
        {

            /// <summary>
            /// Provider reference for TdCreateOwnerProcedureGrant hooks.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// Private nested constructor: the provider builds this delegate and passes itself as
            /// owner together with a request for the base.
            /// </summary>
            public CreateOwnerProcedureGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Example: Visit with context c on a TdCreateOwnerProcedureGrant becomes
            /// owner.VisitCreateOwnerProcedureGrant(node, c), nothing more.
            /// </summary>
            protected override void Visit(TdCreateOwnerProcedureGrant node, TContext ctx)
            {
                owner.VisitCreateOwnerProcedureGrant(node, ctx);
            }

            protected override void BeforeChildren(TdCreateOwnerProcedureGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateOwnerProcedureGrant(node, ctx);
            }

            protected override void AfterChildren(TdCreateOwnerProcedureGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateOwnerProcedureGrant(node, ctx);
            }

            /// <summary>
            /// If TContext is a struct, EnterNodeCreateOwnerProcedureGrant works on its own copy,
            /// so its changes to ctx are not seen by later hooks.
            /// </summary>
            protected override void EnterNode(TdCreateOwnerProcedureGrant node, TContext ctx)
            {
                owner.EnterNodeCreateOwnerProcedureGrant(node, ctx);
            }

            protected override void ExitNode(TdCreateOwnerProcedureGrant node, TContext ctx)
            {
                owner.ExitNodeCreateOwnerProcedureGrant(node, ctx);
            }
        }

        /// <summary>
        ///  Sql delegate for all TdCreateServerGrant nodes.
        ///  <para>
        ///  The AST delegate for all TdCreateServerGrant nodes.
        ///  </para>
        /// </summary>
        private class CreateServerGrantDelegate : AstDelegate<TdCreateServerGrant, TContext>
        {

            /// <summary>
            /// Provider reference that routes TdCreateServerGrant hooks; readonly, set only by the
            /// constructor below.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// No null checks: both arguments are accepted as given, and a null owner fails on the
            /// first forwarded hook.
            /// </summary>
            public CreateServerGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit passes through to VisitCreateServerGrant; the typed node parameter means the
            /// provider sees a TdCreateServerGrant without casting.
            /// </summary>
            protected override void Visit(TdCreateServerGrant node, TContext ctx)
            {
                owner.VisitCreateServerGrant(node, ctx);
            }

            protected override void BeforeChildren(TdCreateServerGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateServerGrant(node, ctx);
            }

            protected override void AfterChildren(TdCreateServerGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateServerGrant(node, ctx);
            }

            protected override void EnterNode(TdCreateServerGrant node, TContext ctx)
            {
                owner.EnterNodeCreateServerGrant(node, ctx);
            }

            /// <summary>
            /// Mirrors EnterNode by forwarding to ExitNodeCreateServerGrant; the delegate keeps no
            /// record of whether EnterNode ran first.
            /// </summary>
            protected override void ExitNode(TdCreateServerGrant node, TContext ctx)
            {
                owner.ExitNodeCreateServerGrant(node, ctx);
            }
        }

        /// <summary>
        ///  Sql delegate for all TdCreateZoneGrant nodes.
        ///  <para>
        ///  The AST delegate for all TdCreateZoneGrant nodes.
        ///  </para>
        /// </summary>
        private class CreateZoneGrantDelegate : AstDelegate<TdCreateZoneGrant, TContext>
        {

            /// <summary>
            /// Provider reference for TdCreateZoneGrant hooks.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the owner so each override below can reach the provider's CreateZoneGrant
            /// handlers.
            /// </summary>
            public CreateZoneGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Worked mapping: Visit becomes VisitCreateZoneGrant, BeforeChildren becomes
            /// BeforeChildrenCreateZoneGrant, and so on for the remaining hooks.
            /// </summary>
            protected override void Visit(TdCreateZoneGrant node, TContext ctx)
            {
                owner.VisitCreateZoneGrant(node, ctx);
            }

            protected override void BeforeChildren(TdCreateZoneGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateZoneGrant(node, ctx);
            }

            /// <summary>
            /// AfterChildrenCreateZoneGrant receives the same node reference that BeforeChildren
            /// received, so it can compare state it recorded earlier in ctx.
            /// </summary>
            protected override void AfterChildren(TdCreateZoneGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateZoneGrant(node, ctx);
            }

            protected override void EnterNode(TdCreateZoneGrant node, TContext ctx)
            {
                owner.EnterNodeCreateZoneGrant(node, ctx);
            }

            protected override void ExitNode(TdCreateZoneGrant node, TContext ctx)
            {
                owner.ExitNodeCreateZoneGrant(node, ctx);
            }
        }

        /// <summary>
        ///  Sql delegate for all TdDatabaseGrant nodes.
        ///  <para>
        ///  The AST delegate for all TdDatabaseGrant nodes.
        ///  </para>
        /// </summary>
        private class DatabaseGrantDelegate : AstDelegate<TdDatabaseGrant, TContext>
        {

            /// <summary>
            /// Provider reference for TdDatabaseGrant hooks; distinct node type from
            /// TdCreateDatabaseGrant and TdDropDatabaseGrant, each of which has its own delegate.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// Ties this delegate to one provider; the request is forwarded to AstDelegate.
            /// </summary>
            public DatabaseGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit forwards to VisitDatabaseGrant with node and context as received.
            /// </summary>
            protected override void Visit(TdDatabaseGrant node, TContext ctx)
            {
                owner.VisitDatabaseGrant(node, ctx);
            }

            protected override void BeforeChildren(TdDatabaseGrant node, TContext ctx)
            {
                owner.BeforeChildrenDatabaseGrant(node, ctx);
            }

            protected override void AfterChildren(TdDatabaseGrant node, TContext ctx)
            {
                owner.AfterChildrenDatabaseGrant(node, ctx);
            }

            /// <summary>
            /// Only EnterNodeDatabaseGrant runs for this hook; no other provider method is called
            /// on its behalf.
            /// </summary>
            protected override void EnterNode(TdDatabaseGrant node, TContext ctx)
            {
                owner.EnterNodeDatabaseGrant(node, ctx);
            }

            protected override void ExitNode(TdDatabaseGrant node, TContext ctx)
            {
                owner.ExitNodeDatabaseGrant(node, ctx);
            }
        }

        /// <summary>
        ///  Sql delegate for all TdDropDatabaseGrant nodes.
        ///  <para>
        ///  The AST delegate for all TdDropDatabaseGrant nodes.
        ///  </para>
        /// </summary>
        private class DropDatabaseGrantDelegate : AstDelegate<TdDropDatabaseGrant, TContext>
        {

            /// <summary>
            /// Provider reference for TdDropDatabaseGrant hooks, readonly after construction.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// Constructor keeps the owner; the request goes to the base and is not stored here.
            /// </summary>
            public DropDatabaseGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Example: a TdDropDatabaseGrant visited with context c yields
            /// owner.VisitDropDatabaseGrant(node, c) and nothing else.
            /// </summary>
            protected override void Visit(TdDropDatabaseGrant node, TContext ctx)
            {
                owner.VisitDropDatabaseGrant(node, ctx);
            }

            protected override void BeforeChildren(TdDropDatabaseGrant node, TContext ctx)
            {
                owner.BeforeChildrenDropDatabaseGrant(node, ctx);
            }

            protected override void AfterChildren(TdDropDatabaseGrant node, TContext ctx)
            {
                owner.AfterChildrenDropDatabaseGrant(node, ctx);
            }

            protected override void EnterNode(TdDropDatabaseGrant node, TContext ctx)
            {
                owner.EnterNodeDropDatabaseGrant(node, ctx);
            }

            /// <summary>
            /// Any exception from ExitNodeDropDatabaseGrant leaves this override untouched, as no
            /// handler wraps the call.
            /// </summary>
            protected override void ExitNode(TdDropDatabaseGrant node, TContext ctx)
            {
                owner.ExitNodeDropDatabaseGrant(node, ctx);
            }
        }

        /// <summary>
        ///  Sql delegate for all TdDropDatasetSchemaGrant nodes.
        ///  <para>
        ///  The AST delegate for all TdDropDatasetSchemaGrant nodes.
        ///  </para>
        /// </summary>
        private class DropDatasetSchemaGrantDelegate : AstDelegate<TdDropDatasetSchemaGrant, TContext>
        {

            /// <summary>
            /// Provider reference through which TdDropDatasetSchemaGrant hooks are routed.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// Only the enclosing provider type can construct this delegate, since the class is
            /// private.
            /// </summary>
            public DropDatasetSchemaGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitDropDatasetSchemaGrant; the node's static type is preserved, so no
            /// cast is needed there.
            /// </summary>
            protected override void Visit(TdDropDatasetSchemaGrant node, TContext ctx)
            {
                owner.VisitDropDatasetSchemaGrant(node, ctx);
            }

            protected override void BeforeChildren(TdDropDatasetSchemaGrant node, TContext ctx)
            {
                owner.BeforeChildrenDropDatasetSchemaGrant(node, ctx);
            }

            protected override void AfterChildren(TdDropDatasetSchemaGrant node, TContext ctx)
            {
                owner.AfterChildrenDropDatasetSchemaGrant(node, ctx);
            }

            /// <summary>
            /// Entering a TdDropDatasetSchemaGrant node calls EnterNodeDropDatasetSchemaGrant with
            /// the shared context.
            /// </summary>
            protected override void EnterNode(TdDropDatasetSchemaGrant node, TContext ctx)
            {
                owner.EnterNodeDropDatasetSchemaGrant(node, ctx);
            }

            protected override void ExitNode(TdDropDatasetSchemaGrant node, TContext ctx)
            {
                owner.ExitNodeDropDatasetSchemaGrant(node, ctx);
            }
        }

        /// <summary>
        ///  Sql delegate for all TdDropGlopGrant nodes.
        ///  <para>
        ///  The AST delegate for all TdDropGlopGrant nodes.
        ///  </para>
        /// </summary>
        private class DropGlopGrantDelegate : AstDelegate<TdDropGlopGrant, TContext>
        {

            /// <summary>
            /// Provider reference for TdDropGlopGrant hooks; fixed for the delegate's life.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// Binds the delegate to its provider once the base has received the request.
            /// </summary>
            public DropGlopGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Worked case: Visit on a TdDropGlopGrant with context c runs
            /// owner.VisitDropGlopGrant(node, c).
            /// </summary>
            protected override void Visit(TdDropGlopGrant node, TContext ctx)
            {
                owner.VisitDropGlopGrant(node, ctx);
            }

            protected override void BeforeChildren(TdDropGlopGrant node, TContext ctx)
            {
                owner.BeforeChildrenDropGlopGrant(node, ctx);
            }

            /// <summary>
            /// The void return means AfterChildrenDropGlopGrant can affect later hooks only through
            /// ctx or provider state.
            /// </summary>
            protected override void AfterChildren(TdDropGlopGrant node, TContext ctx)
            {
                owner.AfterChildrenDropGlopGrant(node, ctx);
            }

            protected override void EnterNode(TdDropGlopGrant node, TContext ctx)
            {
                owner.EnterNodeDropGlopGrant(node, ctx);
            }

            protected override void ExitNode(TdDropGlopGrant node, TContext ctx)
            {
                owner.ExitNodeDropGlopGrant(node, ctx);
            }
        }

        /// <summary>
        ///  Sql delegate for all TdDropMacroGrant nodes.
        ///  <para>
        ///  The AST delegate for all TdDropMacroGrant nodes.
        ///  </para>
        /// </summary>
        private class DropMacroGrantDelegate : AstDelegate<TdDropMacroGrant, TContext>
        {

            /// <summary>
            /// Provider reference for TdDropMacroGrant hooks.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// Accepts the owner and request without checks; owner is stored, the request goes to
            /// AstDelegate.
            /// </summary>
            public DropMacroGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit maps to VisitDropMacroGrant, separate from the CreateMacroGrant and MacroGrant
            /// handlers.
            /// </summary>
            protected override void Visit(TdDropMacroGrant node, TContext ctx)
            {
                owner.VisitDropMacroGrant(node, ctx);
            }

            protected override void BeforeChildren(TdDropMacroGrant node, TContext ctx)
            {
                owner.BeforeChildrenDropMacroGrant(node, ctx);
            }

            protected override void AfterChildren(TdDropMacroGrant node, TContext ctx)
            {
                owner.AfterChildrenDropMacroGrant(node, ctx);
            }

            /// <summary>
            /// EnterNode forwards to EnterNodeDropMacroGrant; a null owner would fail here with a
            /// NullReferenceException.
            /// </summary>
            protected override void EnterNode(TdDropMacroGrant node, TContext ctx)
            {
                owner.EnterNodeDropMacroGrant(node, ctx);
            }

            protected override void ExitNode(TdDropMacroGrant node, TContext ctx)
            {
                owner.ExitNodeDropMacroGrant(node, ctx);
            }
        }

        /// <summary>
        ///  Sql delegate for all TdDropMapGrant nodes.
        ///  <para>
        ///  The AST delegate for all TdDropMapGrant nodes.
        ///  </para>
        /// </summary>
        private class DropMapGrantDelegate : AstDelegate<TdDropMapGrant, TContext>
        {

            /// <summary>
            /// Provider reference for TdDropMapGrant hooks, set once in the constructor.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider so the hook overrides can reach its DropMapGrant methods.
            /// </summary>
            public DropMapGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Example: Visit with context c on a TdDropMapGrant becomes
            /// owner.VisitDropMapGrant(node, c).
            /// </summary>
            protected override void Visit(TdDropMapGrant node, TContext ctx)
            {
                owner.VisitDropMapGrant(node, ctx);
            }

            protected override void BeforeChildren(TdDropMapGrant node, TContext ctx)
            {
                owner.BeforeChildrenDropMapGrant(node, ctx);
            }

            protected override void AfterChildren(TdDropMapGrant node, TContext ctx)
            {
                owner.AfterChildrenDropMapGrant(node, ctx);
            }

            protected override void EnterNode(TdDropMapGrant node, TContext ctx)
            {
                owner.EnterNodeDropMapGrant(node, ctx);
            }

            /// <summary>
            /// ExitNodeDropMapGrant gets the context as left by earlier hooks; this delegate keeps
            /// nothing between EnterNode and ExitNode.
            /// </summary>
            protected override void ExitNode(TdDropMapGrant node, TContext ctx)
            {
                owner.ExitNodeDropMapGrant(node, ctx);
            }
        }

        /// <summary>
        ///  Sql delegate for all TdDropServerGrant nodes.
        ///  <para>
        ///  The AST delegate for all TdDropServerGrant nodes.
        ///  </para>
        /// </summary>
        private class DropServerGrantDelegate : AstDelegate<TdDropServerGrant, TContext>
        {

            /// <summary>
            /// Provider reference for TdDropServerGrant hooks.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// Private constructor path: the provider creates the delegate, supplying itself and a
            /// request for the base.
            /// </summary>
            public DropServerGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit forwards to VisitDropServerGrant with the typed node.
            /// </summary>
            protected override void Visit(TdDropServerGrant node, TContext ctx)
            {
                owner.VisitDropServerGrant(node, ctx);
            }

            protected override void BeforeChildren(TdDropServerGrant node, TContext ctx)
            {
                owner.BeforeChildrenDropServerGrant(node, ctx);
            }

            protected override void AfterChildren(TdDropServerGrant node, TContext ctx)
            {
                owner.AfterChildrenDropServerGrant(node, ctx);
            }

            /// <summary>
            /// Only EnterNodeDropServerGrant is called for this hook; exceptions it throws pass
            /// through.
            /// </summary>
            protected override void EnterNode(TdDropServerGrant node, TContext ctx)
            {
                owner.EnterNodeDropServerGrant(node, ctx);
            }

            protected override void ExitNode(TdDropServerGrant node, TContext ctx)
            {
                owner.ExitNodeDropServerGrant(node, ctx);
            }
        }

        /// <summary>
        ///  Sql delegate for all TdDropZoneGrant nodes.
        ///  <para>
        ///  The AST delegate for all TdDropZoneGrant nodes.
        ///  </para>
        /// </summary>
        private class DropZoneGrantDelegate : AstDelegate<TdDropZoneGrant, TContext>
        {

            /// <summary>
            /// Provider reference for TdDropZoneGrant hooks; readonly, so it is fixed once
            /// construction ends.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// Owner is null while base(request) runs, because the assignment below executes only
            /// after the base constructor returns.
            /// </summary>
            public DropZoneGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Worked mapping: Visit on a TdDropZoneGrant calls VisitDropZoneGrant, and the other
            /// four overrides follow the same hook-plus-type naming.
            /// </summary>
            protected override void Visit(TdDropZoneGrant node, TContext ctx)
            {
                owner.VisitDropZoneGrant(node, ctx);
            }

            protected override void BeforeChildren(TdDropZoneGrant node, TContext ctx)
            {
                owner.BeforeChildrenDropZoneGrant(node, ctx);
            }

            /// <summary>
            /// AfterChildrenDropZoneGrant sees the same context reference as the other hooks when
            /// TContext is a reference type.
            /// </summary>
            protected override void AfterChildren(TdDropZoneGrant node, TContext ctx)
            {
                owner.AfterChildrenDropZoneGrant(node, ctx);
            }

            protected override void EnterNode(TdDropZoneGrant node, TContext ctx)
            {
                owner.EnterNodeDropZoneGrant(node, ctx);
            }

            protected override void ExitNode(TdDropZoneGrant node, TContext ctx)
            {
                owner.ExitNodeDropZoneGrant(node, ctx);
            }
        }

        /// <summary>
        ///  Sql delegate for all TdDumpGrant nodes.
        ///  <para>
        ///  The AST delegate for all TdDumpGrant nodes.
        ///  </para>
        /// </summary>
        private class DumpGrantDelegate : AstDelegate<TdDumpGrant, TContext>
        {

            /// <summary>
            /// Provider reference for TdDumpGrant hooks.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// Keeps the owner and hands the request to AstDelegate; the delegate holds no other
            /// state.
            /// </summary>
            public DumpGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Example: a TdDumpGrant reaching Visit with context c lands in
            /// owner.VisitDumpGrant(node, c) with the same references.
            /// </summary>
            protected override void Visit(TdDumpGrant node, TContext ctx)
            {
                owner.VisitDumpGrant(node, ctx);
            }

            protected override void BeforeChildren(TdDumpGrant node, TContext ctx)
            {
                owner.BeforeChildrenDumpGrant(node, ctx);
            }

            protected override void AfterChildren(TdDumpGrant node, TContext ctx)
            {
                owner.AfterChildrenDumpGrant(node, ctx);
            }

            /// <summary>
            /// EnterNode forwards to EnterNodeDumpGrant; a TdOverrideDumpGrant node is routed
            /// through OverrideDumpGrantDelegate instead of this class.
            /// </summary>
            protected override void EnterNode(TdDumpGrant node, TContext ctx)
            {
                owner.EnterNodeDumpGrant(node, ctx);
            }

            protected override void ExitNode(TdDumpGrant node, TContext ctx)
            {
                owner.ExitNodeDumpGrant(node, ctx);
            }
        }

        /// <summary>
        ///  Sql delegate for all TdGlopMemberGrant nodes.
        ///  <para>
        ///  The AST delegate for all TdGlopMemberGrant nodes.
        ///  </para>
        /// </summary>
        private class GlopMemberGrantDelegate : AstDelegate<TdGlopMemberGrant, TContext>
        {

            /// <summary>
            /// Provider reference for TdGlopMemberGrant hooks, fixed after construction.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// Binds the delegate to its provider; no argument checks are made.
            /// </summary>
            public GlopMemberGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit forwards to VisitGlopMemberGrant; the delegate adds no filtering or caching.
            /// </summary>
            protected override void Visit(TdGlopMemberGrant node, TContext ctx)
            {
                owner.VisitGlopMemberGrant(node, ctx);
            }

            protected override void BeforeChildren(TdGlopMemberGrant node, TContext ctx)
            {
                owner.BeforeChildrenGlopMemberGrant(node, ctx);
            }

            protected override void AfterChildren(TdGlopMemberGrant node, TContext ctx)
            {
                owner.AfterChildrenGlopMemberGrant(node, ctx);
            }

            protected override void EnterNode(TdGlopMemberGrant node, TContext ctx)
            {
                owner.EnterNodeGlopMemberGrant(node, ctx);
            }

            /// <summary>
            /// ExitNodeGlopMemberGrant runs with the context as earlier hooks left it, since ctx is
            /// passed through as is.
            /// </summary>
            protected override void ExitNode(TdGlopMemberGrant node, TContext ctx)
            {
                owner.ExitNodeGlopMemberGrant(node, ctx);
            }
        }

        /// <summary>
        ///  Sql delegate for all TdMacroGrant nodes.
        ///  <para>
        ///  The AST delegate for all TdMacroGrant nodes.
        ///  </para>
        /// </summary>
        private class MacroGrantDelegate : AstDelegate<TdMacroGrant, TContext>
        {

            /// <summary>
            /// Provider reference for TdMacroGrant hooks.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the owner and passes the request to the base constructor.
            /// </summary>
            public MacroGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit maps to VisitMacroGrant, which is distinct from the CreateMacroGrant and
            /// DropMacroGrant handlers.
            /// </summary>
            protected override void Visit(TdMacroGrant node, TContext ctx)
            {
                owner.VisitMacroGrant(node, ctx);
            }

            protected override void BeforeChildren(TdMacroGrant node, TContext ctx)
            {
                owner.BeforeChildrenMacroGrant(node, ctx);
            }

            protected override void AfterChildren(TdMacroGrant node, TContext ctx)
            {
                owner.AfterChildrenMacroGrant(node, ctx);
            }

            /// <summary>
            /// Example: EnterNode on a TdMacroGrant with context c calls
            /// owner.EnterNodeMacroGrant(node, c).
            /// </summary>
            protected override void EnterNode(TdMacroGrant node, TContext ctx)
            {
                owner.EnterNodeMacroGrant(node, ctx);
            }

            protected override void ExitNode(TdMacroGrant node, TContext ctx)
            {
                owner.ExitNodeMacroGrant(node, ctx);
            }
        }

        /// <summary>
        ///  Sql delegate for all TdMonitorResourceGrant nodes.
        ///  <para>
        ///  The AST delegate for all TdMonitorResourceGrant nodes.
        ///  </para>
        /// </summary>
        private class MonitorResourceGrantDelegate : AstDelegate<TdMonitorResourceGrant, TContext>
        {

            /// <summary>
            /// Provider reference for TdMonitorResourceGrant hooks; readonly.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// Only the enclosing provider can construct this private delegate.
            /// </summary>
            public MonitorResourceGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit forwards to VisitMonitorResourceGrant with the node keeping its concrete type.
            /// </summary>
            protected override void Visit(TdMonitorResourceGrant node, TContext ctx)
            {
                owner.VisitMonitorResourceGrant(node, ctx);
            }

            protected override void BeforeChildren(TdMonitorResourceGrant node, TContext ctx)
            {
                owner.BeforeChildrenMonitorResourceGrant(node, ctx);
            }

            /// <summary>
            /// Void return, so AfterChildrenMonitorResourceGrant passes results on only through ctx
            /// or the provider.
            /// </summary>
            protected override void AfterChildren(TdMonitorResourceGrant node, TContext ctx)
            {
                owner.AfterChildrenMonitorResourceGrant(node, ctx);
            }

            protected override void EnterNode(TdMonitorResourceGrant node, TContext ctx)
            {
                owner.EnterNodeMonitorResourceGrant(node, ctx);
            }

            protected override void ExitNode(TdMonitorResourceGrant node, TContext ctx)
            {
                owner.ExitNodeMonitorResourceGrant(node, ctx);
            }
        }

        /// <summary>
        ///  Sql delegate for all TdMonitorSessionGrant nodes.
        ///  <para>
        ///  The AST delegate for all TdMonitorSessionGrant nodes.
        ///  </para>
        /// </summary>
        private class MonitorSessionGrantDelegate : AstDelegate<TdMonitorSessionGrant, TContext>
        {

            /// <summary>
            /// Provider reference for TdMonitorSessionGrant hooks.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// Keeps owner for forwarding; the request goes to AstDelegate.
            /// </summary>
            public MonitorSessionGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Worked case: Visit with context c on a TdMonitorSessionGrant becomes
            /// owner.VisitMonitorSessionGrant(node, c).
            /// </summary>
            protected override void Visit(TdMonitorSessionGrant node, TContext ctx)
            {
                owner.VisitMonitorSessionGrant(node, ctx);
            }

            protected override void BeforeChildren(TdMonitorSessionGrant node, TContext ctx)
            {
                owner.BeforeChildrenMonitorSessionGrant(node, ctx);
            }

            protected override void AfterChildren(TdMonitorSessionGrant node, TContext ctx)
            {
                owner.AfterChildrenMonitorSessionGrant(node, ctx);
            }

            /// <summary>
            /// If TContext is a value type, EnterNodeMonitorSessionGrant works on a copy and its
            /// changes do not reach later hooks.
            /// </summary>
            protected override void EnterNode(TdMonitorSessionGrant node, TContext ctx)
            {
                owner.EnterNodeMonitorSessionGrant(node, ctx);
            }

            protected override void ExitNode(TdMonitorSessionGrant node, TContext ctx)
            {
                owner.ExitNodeMonitorSessionGrant(node, ctx);
            }
        }

        /// <summary>
        ///  Sql delegate for all TdOverrideDeleteGrant nodes.
        ///  <para>
        ///  The AST delegate for all TdOverrideDeleteGrant nodes.
        ///  </para>
        /// </summary>
        private class OverrideDeleteGrantDelegate : AstDelegate<TdOverrideDeleteGrant, TContext>
        {

            /// <summary>
            /// Provider reference for TdOverrideDeleteGrant hooks, fixed once the constructor
            /// finishes.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// Binds the delegate to its provider after the base has taken the request.
            /// </summary>
            public OverrideDeleteGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit forwards to VisitOverrideDeleteGrant with node and context as received.
            /// </summary>
            protected override void Visit(TdOverrideDeleteGrant node, TContext ctx)
            {
                owner.VisitOverrideDeleteGrant(node, ctx);
            }

            protected override void BeforeChildren(TdOverrideDeleteGrant node, TContext ctx)
            {
                owner.BeforeChildrenOverrideDeleteGrant(node, ctx);
            }

            protected override void AfterChildren(TdOverrideDeleteGrant node, TContext ctx)
            {
                owner.AfterChildrenOverrideDeleteGrant(node, ctx);
            }

            protected override void EnterNode(TdOverrideDeleteGrant node, TContext ctx)
            {
                owner.EnterNodeOverrideDeleteGrant(node, ctx);
            }

            /// <summary>
            /// ExitNodeOverrideDeleteGrant exceptions propagate through this override, which holds
            /// no try block.
            /// </summary>
            protected override void ExitNode(TdOverrideDeleteGrant node, TContext ctx)
            {
                owner.ExitNodeOverrideDeleteGrant(node, ctx);
            }
        }

        /// <summary>
        ///  Sql delegate for all TdOverrideDumpGrant nodes.
        ///  <para>
        ///  The AST delegate for all TdOverrideDumpGrant nodes.
        ///  </para>
        /// </summary>
        private partial class OverrideDumpGrantDelegate : AstDelegate<TdOverrideDumpGrant, TContext>
        {

            /// <summary>
            /// Provider reference for TdOverrideDumpGrant hooks; being readonly, it can only be
            /// assigned in a constructor or initializer of this class and stays fixed afterwards.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
        }
    }
}
