/*
 * Sends AST visitor callbacks for twenty-seven node types back to one TdDelegateProvider. Each
 * nested class binds to a single node type through AstDelegate and keeps the provider that created
 * it in an owner field. It passes the VisitorRequest straight to the base constructor. When the
 * base class calls one of the five hooks (Visit, BeforeChildren, AfterChildren, EnterNode,
 * ExitNode), the override passes the same node and context to the owner method named after that
 * hook and node kind, so all real behaviour lives in the provider. No delegate reads or changes
 * ctx, so any state shared between hooks must travel in ctx or in the owner; two node kinds are
 * cast to a Sql-level type first because their owner methods take that type.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Ast
{
    public abstract partial class TdDelegateProvider<TContext>
    {
        partial class WithErrorDelegate : AstDelegate<TdWithError, TContext>
        {
            /// <summary>
            /// Passes the request to AstDelegate, which decides when each hook fires, and keeps the
            /// provider for the forwarding calls below. The owner is not checked for null here, so
            /// a null owner would only show up as a NullReferenceException at the first hook that
            /// uses it.
            /// </summary>
            public WithErrorDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards the visit unchanged. The node is already typed as TdWithError, so no cast
            /// is needed before calling the owner.
            /// </summary>
            protected override void Visit(TdWithError node, TContext ctx)
            {
                owner.VisitWithError(node, ctx);
            }

            /// <summary>
            /// Runs on the owner's behalf around the node's children; when it fires relative to the
            /// children and to EnterNode is set by the base class, not here.
            /// </summary>
            protected override void BeforeChildren(TdWithError node, TContext ctx)
            {
                owner.BeforeChildrenWithError(node, ctx);
            }

            /// <summary>
            /// Counterpart of BeforeChildren. Keeping both forwards means the provider sees
            /// matching before and after calls for each TdWithError node the base class walks.
            /// </summary>
            protected override void AfterChildren(TdWithError node, TContext ctx)
            {
                owner.AfterChildrenWithError(node, ctx);
            }

            /// <summary>
            /// Forwards entry into the node. The same ctx instance goes to every hook, so anything
            /// the owner records on entry is still there at ExitNode.
            /// </summary>
            protected override void EnterNode(TdWithError node, TContext ctx)
            {
                owner.EnterNodeWithError(node, ctx);
            }

            /// <summary>
            /// Last of the five forwards for TdWithError; like the others, it returns nothing and
            /// adds no logic of its own.
            /// </summary>
            protected override void ExitNode(TdWithError node, TContext ctx)
            {
                owner.ExitNodeWithError(node, ctx);
            }
        }

        /// <summary>
        /// Routes each hook for TdWithInsertInto nodes to the owner method with the matching
        /// InsertInto suffix, passing node and ctx on untouched.
        /// </summary>
        class WithInsertIntoDelegate : AstDelegate<TdWithInsertInto, TContext>
        {
            /// <summary>
            /// Readonly and assigned only in the constructor, so this delegate cannot be pointed at
            /// a different provider after it is built.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the owner after the base constructor has taken the request; the order has no
            /// effect because neither step reads the other.
            /// </summary>
            public WithInsertIntoDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Typed on TdWithInsertInto, so the base class hands this override only nodes of that
            /// type, and the owner method receives them without a cast.
            /// </summary>
            protected override void Visit(TdWithInsertInto node, TContext ctx)
            {
                owner.VisitWithInsertInto(node, ctx);
            }

            /// <summary>
            /// Forwarded before the base class processes the children, so the owner can prepare ctx
            /// for them.
            /// </summary>
            protected override void BeforeChildren(TdWithInsertInto node, TContext ctx)
            {
                owner.BeforeChildrenWithInsertInto(node, ctx);
            }

            protected override void AfterChildren(TdWithInsertInto node, TContext ctx)
            {
                owner.AfterChildrenWithInsertInto(node, ctx);
            }

            protected override void EnterNode(TdWithInsertInto node, TContext ctx)
            {
                owner.EnterNodeWithInsertInto(node, ctx);
            }

            protected override void ExitNode(TdWithInsertInto node, TContext ctx)
            {
                // The exit hook closes the sequence for this node type; renaming any owner method
                // means changing the matching line here too, since the names are paired by hand.
                owner.ExitNodeWithInsertInto(node, ctx);
            }
        }

        /// <summary>
        /// Same forwarding pattern for TdWithDelete nodes: five overrides, each a single call to
        /// the owner's WithDelete method for that hook.
        /// </summary>
        class WithDeleteDelegate : AstDelegate<TdWithDelete, TContext>
        {
            /// <summary>
            /// Holds the provider that receives every callback; the delegate keeps no other state.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes to AstDelegate unchanged; this delegate neither inspects nor stores
            /// it.
            /// </summary>
            public WithDeleteDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The owner's VisitWithDelete receives exactly the node the base class passed in, with
            /// no filtering or null check here.
            /// </summary>
            protected override void Visit(TdWithDelete node, TContext ctx)
            {
                owner.VisitWithDelete(node, ctx);
            }

            protected override void BeforeChildren(TdWithDelete node, TContext ctx)
            {
                owner.BeforeChildrenWithDelete(node, ctx);
            }

            protected override void AfterChildren(TdWithDelete node, TContext ctx)
            {
                // Called once the base class is done with the children, which gives the owner a
                // place to combine results gathered in ctx.
                owner.AfterChildrenWithDelete(node, ctx);
            }

            protected override void EnterNode(TdWithDelete node, TContext ctx)
            {
                owner.EnterNodeWithDelete(node, ctx);
            }

            protected override void ExitNode(TdWithDelete node, TContext ctx)
            {
                owner.ExitNodeWithDelete(node, ctx);
            }
        }

        /// <summary>
        /// Forwards the hooks for TdWithIsolatedLoading nodes to the owner's IsolatedLoading
        /// methods.
        /// </summary>
        class WithIsolatedLoadingDelegate : AstDelegate<TdWithIsolatedLoading, TContext>
        {
            /// <summary>
            /// Only field of the delegate; every override reads it and never writes it.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Binds this delegate to its provider; the base constructor runs first with the
            /// request.
            /// </summary>
            public WithIsolatedLoadingDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Straight pass-through; any decision about whether to process the node is left to the
            /// owner method.
            /// </summary>
            protected override void Visit(TdWithIsolatedLoading node, TContext ctx)
            {
                owner.VisitWithIsolatedLoading(node, ctx);
            }

            protected override void BeforeChildren(TdWithIsolatedLoading node, TContext ctx)
            {
                owner.BeforeChildrenWithIsolatedLoading(node, ctx);
            }

            protected override void AfterChildren(TdWithIsolatedLoading node, TContext ctx)
            {
                owner.AfterChildrenWithIsolatedLoading(node, ctx);
            }

            protected override void EnterNode(TdWithIsolatedLoading node, TContext ctx)
            {
                owner.EnterNodeWithIsolatedLoading(node, ctx);
            }

            /// <summary>
            /// Exit hook; it mirrors EnterNode so the owner gets a bracketed pair for each node.
            /// </summary>
            protected override void ExitNode(TdWithIsolatedLoading node, TContext ctx)
            {
                owner.ExitNodeWithIsolatedLoading(node, ctx);
            }
        }

        /// <summary>
        /// Forwards all five hooks for TdWithNoBom nodes to the owner's NoBom methods.
        /// </summary>
        class WithNoBomDelegate : AstDelegate<TdWithNoBom, TContext>
        {
            /// <summary>
            /// Readonly link to the provider; all of this delegate's behaviour comes from calls
            /// made through it.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Keeps the owner for later calls; the delegate does no work at construction beyond
            /// that.
            /// </summary>
            public WithNoBomDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit is forwarded as is; the node type already matches the owner method's
            /// parameter.
            /// </summary>
            protected override void Visit(TdWithNoBom node, TContext ctx)
            {
                owner.VisitWithNoBom(node, ctx);
            }

            protected override void BeforeChildren(TdWithNoBom node, TContext ctx)
            {
                owner.BeforeChildrenWithNoBom(node, ctx);
            }

            protected override void AfterChildren(TdWithNoBom node, TContext ctx)
            {
                owner.AfterChildrenWithNoBom(node, ctx);
            }

            protected override void EnterNode(TdWithNoBom node, TContext ctx)
            {
                owner.EnterNodeWithNoBom(node, ctx);
            }

            protected override void ExitNode(TdWithNoBom node, TContext ctx)
            {
                owner.ExitNodeWithNoBom(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for TdWithTies nodes, but unlike most delegates here it converts each
        /// node to SqlWithTies first. The owner's WithTies methods take that type, so they can also
        /// serve the SqlWithTies node from the ANSI layer.
        /// </summary>
        class WithTiesDelegate : AstDelegate<TdWithTies, TContext>
        {
            /// <summary>
            /// Shared by all five overrides, which pass the converted node to it.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Same construction as the other delegates; the cast happens only when a hook runs,
            /// not here.
            /// </summary>
            public WithTiesDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The explicit cast to SqlWithTies is what lets the call compile against the owner
            /// method's parameter type. If the object could not be converted, the cast would throw
            /// before the owner is reached.
            /// </summary>
            protected override void Visit(TdWithTies node, TContext ctx)
            {
                owner.VisitWithTies((SqlWithTies)node, ctx);
            }

            /// <summary>
            /// Same conversion as in Visit. Each hook repeats the cast because each receives the
            /// node as TdWithTies.
            /// </summary>
            protected override void BeforeChildren(TdWithTies node, TContext ctx)
            {
                owner.BeforeChildrenWithTies((SqlWithTies)node, ctx);
            }

            /// <summary>
            /// Converts again before handing the node to the owner once the children are finished.
            /// </summary>
            protected override void AfterChildren(TdWithTies node, TContext ctx)
            {
                owner.AfterChildrenWithTies((SqlWithTies)node, ctx);
            }

            /// <summary>
            /// Entry hook with the SqlWithTies conversion; the owner sees the node under its
            /// ANSI-level type for every hook of this kind.
            /// </summary>
            protected override void EnterNode(TdWithTies node, TContext ctx)
            {
                owner.EnterNodeWithTies((SqlWithTies)node, ctx);
            }

            /// <summary>
            /// Exit hook, cast like the rest, so all five owner calls for WithTies take
            /// SqlWithTies.
            /// </summary>
            protected override void ExitNode(TdWithTies node, TContext ctx)
            {
                owner.ExitNodeWithTies((SqlWithTies)node, ctx);
            }
        }
        /// <summary>
        /// Forwards the hooks for TdXmlAttributes nodes to the owner's XmlAttributes methods
        /// without conversion.
        /// </summary>
        class XmlAttributesDelegate : AstDelegate<TdXmlAttributes, TContext>
        {
            /// <summary>
            /// Provider reference used by every override below.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the owner; the request goes only to the base class.
            /// </summary>
            public XmlAttributesDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit passes the TdXmlAttributes node straight through.
            /// </summary>
            protected override void Visit(TdXmlAttributes node, TContext ctx)
            {
                owner.VisitXmlAttributes(node, ctx);
            }

            protected override void BeforeChildren(TdXmlAttributes node, TContext ctx)
            {
                owner.BeforeChildrenXmlAttributes(node, ctx);
            }

            protected override void AfterChildren(TdXmlAttributes node, TContext ctx)
            {
                owner.AfterChildrenXmlAttributes(node, ctx);
            }

            protected override void EnterNode(TdXmlAttributes node, TContext ctx)
            {
                owner.EnterNodeXmlAttributes(node, ctx);
            }

            protected override void ExitNode(TdXmlAttributes node, TContext ctx)
            {
                owner.ExitNodeXmlAttributes(node, ctx);
            }
        }
        /// <summary>
        /// Forwards the five hooks for TdXmlDeclaration nodes to the owner.
        /// </summary>
        class XmlDeclarationDelegate : AstDelegate<TdXmlDeclaration, TContext>
        {
            /// <summary>
            /// Readonly, set once; this delegate keeps nothing else.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public XmlDeclarationDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Pass-through visit; the owner decides what, if anything, to do with the declaration
            /// node.
            /// </summary>
            protected override void Visit(TdXmlDeclaration node, TContext ctx)
            {
                owner.VisitXmlDeclaration(node, ctx);
            }

            protected override void BeforeChildren(TdXmlDeclaration node, TContext ctx)
            {
                owner.BeforeChildrenXmlDeclaration(node, ctx);
            }

            protected override void AfterChildren(TdXmlDeclaration node, TContext ctx)
            {
                owner.AfterChildrenXmlDeclaration(node, ctx);
            }

            protected override void EnterNode(TdXmlDeclaration node, TContext ctx)
            {
                owner.EnterNodeXmlDeclaration(node, ctx);
            }

            protected override void ExitNode(TdXmlDeclaration node, TContext ctx)
            {
                owner.ExitNodeXmlDeclaration(node, ctx);
            }
        }
        /// <summary>
        /// Forwards the hooks for TdXmlRegularColumnDefinition nodes to the owner's
        /// XmlRegularColumnDefinition methods.
        /// </summary>
        class XmlRegularColumnDefinitionDelegate : AstDelegate<TdXmlRegularColumnDefinition, TContext>
        {
            /// <summary>
            /// Provider that receives each callback for this node type.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public XmlRegularColumnDefinitionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit goes to the owner with the node and ctx unchanged.
            /// </summary>
            protected override void Visit(TdXmlRegularColumnDefinition node, TContext ctx)
            {
                owner.VisitXmlRegularColumnDefinition(node, ctx);
            }

            protected override void BeforeChildren(TdXmlRegularColumnDefinition node, TContext ctx)
            {
                owner.BeforeChildrenXmlRegularColumnDefinition(node, ctx);
            }

            /// <summary>
            /// After-children hook, forwarded so the owner can act once the column definition's
            /// children are done.
            /// </summary>
            protected override void AfterChildren(TdXmlRegularColumnDefinition node, TContext ctx)
            {
                owner.AfterChildrenXmlRegularColumnDefinition(node, ctx);
            }

            protected override void EnterNode(TdXmlRegularColumnDefinition node, TContext ctx)
            {
                owner.EnterNodeXmlRegularColumnDefinition(node, ctx);
            }

            protected override void ExitNode(TdXmlRegularColumnDefinition node, TContext ctx)
            {
                owner.ExitNodeXmlRegularColumnDefinition(node, ctx);
            }
        }

        /// <summary>
        /// Forwards the hooks for TdZoneRoot nodes to the owner's ZoneRoot methods.
        /// </summary>
        class ZoneRootDelegate : AstDelegate<TdZoneRoot, TContext>
        {
            /// <summary>
            /// Readonly owner reference, like the other delegates in this provider.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public ZoneRootDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Pass-through visit for zone root nodes.
            /// </summary>
            protected override void Visit(TdZoneRoot node, TContext ctx)
            {
                owner.VisitZoneRoot(node, ctx);
            }

            protected override void BeforeChildren(TdZoneRoot node, TContext ctx)
            {
                owner.BeforeChildrenZoneRoot(node, ctx);
            }

            protected override void AfterChildren(TdZoneRoot node, TContext ctx)
            {
                owner.AfterChildrenZoneRoot(node, ctx);
            }

            /// <summary>
            /// Forwarded entry hook; the base class, not this class, controls the call order.
            /// </summary>
            protected override void EnterNode(TdZoneRoot node, TContext ctx)
            {
                owner.EnterNodeZoneRoot(node, ctx);
            }

            protected override void ExitNode(TdZoneRoot node, TContext ctx)
            {
                owner.ExitNodeZoneRoot(node, ctx);
            }
        }
        /// <summary>
        /// Forwards the hooks for TdAlterTrigger nodes to the owner's AlterTrigger methods.
        /// </summary>
        class AlterTriggerDelegate : AstDelegate<TdAlterTrigger, TContext>
        {
            /// <summary>
            /// Holds the provider; all five overrides go through it.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public AlterTriggerDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit is passed on without a cast; the owner method takes TdAlterTrigger directly.
            /// </summary>
            protected override void Visit(TdAlterTrigger node, TContext ctx)
            {
                owner.VisitAlterTrigger(node, ctx);
            }

            protected override void BeforeChildren(TdAlterTrigger node, TContext ctx)
            {
                owner.BeforeChildrenAlterTrigger(node, ctx);
            }

            protected override void AfterChildren(TdAlterTrigger node, TContext ctx)
            {
                owner.AfterChildrenAlterTrigger(node, ctx);
            }

            protected override void EnterNode(TdAlterTrigger node, TContext ctx)
            {
                owner.EnterNodeAlterTrigger(node, ctx);
            }

            protected override void ExitNode(TdAlterTrigger node, TContext ctx)
            {
                owner.ExitNodeAlterTrigger(node, ctx);
            }
        }
        /// <summary>
        /// Forwards the hooks for TdAsOrToKeyword nodes to the owner.
        /// </summary>
        class AsOrToKeywordDelegate : AstDelegate<TdAsOrToKeyword, TContext>
        {
            /// <summary>
            /// Readonly provider link for this keyword node's delegate.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public AsOrToKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Pass-through visit for the keyword node.
            /// </summary>
            protected override void Visit(TdAsOrToKeyword node, TContext ctx)
            {
                owner.VisitAsOrToKeyword(node, ctx);
            }

            protected override void BeforeChildren(TdAsOrToKeyword node, TContext ctx)
            {
                owner.BeforeChildrenAsOrToKeyword(node, ctx);
            }

            protected override void AfterChildren(TdAsOrToKeyword node, TContext ctx)
            {
                owner.AfterChildrenAsOrToKeyword(node, ctx);
            }

            protected override void EnterNode(TdAsOrToKeyword node, TContext ctx)
            {
                owner.EnterNodeAsOrToKeyword(node, ctx);
            }

            protected override void ExitNode(TdAsOrToKeyword node, TContext ctx)
            {
                owner.ExitNodeAsOrToKeyword(node, ctx);
            }
        }
        /// <summary>
        /// Forwards the hooks for TdBeginAtomicTriggeredStatement nodes after converting each one
        /// to SqlBeginAtomicTriggeredStatement, the parameter type of the owner's methods for this
        /// kind.
        /// </summary>
        class BeginAtomicTriggeredStatementDelegate : AstDelegate<TdBeginAtomicTriggeredStatement, TContext>
        {
            /// <summary>
            /// Provider reference; it receives the converted node from every hook.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Construction matches the other delegates; no conversion happens until a hook runs.
            /// </summary>
            public BeginAtomicTriggeredStatementDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdBeginAtomicTriggeredStatement node, TContext ctx)
            {
                // The explicit cast to SqlBeginAtomicTriggeredStatement is needed because the
                // owner method is declared on that type. An object that cannot be converted makes
                // the cast throw before the owner is called.
                owner.VisitBeginAtomicTriggeredStatement((SqlBeginAtomicTriggeredStatement)node, ctx);
            }

            protected override void BeforeChildren(TdBeginAtomicTriggeredStatement node, TContext ctx)
            {
                // Same conversion before the children are processed.
                owner.BeforeChildrenBeginAtomicTriggeredStatement((SqlBeginAtomicTriggeredStatement)node, ctx);
            }

            protected override void AfterChildren(TdBeginAtomicTriggeredStatement node, TContext ctx)
            {
                // Converted again for the after-children hook, since each override receives the
                // node under its Td type.
                owner.AfterChildrenBeginAtomicTriggeredStatement((SqlBeginAtomicTriggeredStatement)node, ctx);
            }

            protected override void EnterNode(TdBeginAtomicTriggeredStatement node, TContext ctx)
            {
                // Entry hook with the same cast, so the owner always handles this kind under its
                // Sql type.
                owner.EnterNodeBeginAtomicTriggeredStatement((SqlBeginAtomicTriggeredStatement)node, ctx);
            }

            protected override void ExitNode(TdBeginAtomicTriggeredStatement node, TContext ctx)
            {
                // Exit hook; along with WithTies, this is one of the two delegates here that
                // converts the node before forwarding.
                owner.ExitNodeBeginAtomicTriggeredStatement((SqlBeginAtomicTriggeredStatement)node, ctx);
            }
        }
        /// <summary>
        /// Forwards the hooks for TdDropTrigger nodes to the owner's DropTrigger methods.
        /// </summary>
        class DropTriggerDelegate : AstDelegate<TdDropTrigger, TContext>
        {
            /// <summary>
            /// Readonly owner reference for this delegate.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public DropTriggerDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Pass-through visit; no conversion is needed.
            /// </summary>
            protected override void Visit(TdDropTrigger node, TContext ctx)
            {
                owner.VisitDropTrigger(node, ctx);
            }

            protected override void BeforeChildren(TdDropTrigger node, TContext ctx)
            {
                owner.BeforeChildrenDropTrigger(node, ctx);
            }

            protected override void AfterChildren(TdDropTrigger node, TContext ctx)
            {
                owner.AfterChildrenDropTrigger(node, ctx);
            }

            protected override void EnterNode(TdDropTrigger node, TContext ctx)
            {
                owner.EnterNodeDropTrigger(node, ctx);
            }

            protected override void ExitNode(TdDropTrigger node, TContext ctx)
            {
                owner.ExitNodeDropTrigger(node, ctx);
            }
        }
        /// <summary>
        /// Forwards the hooks for TdHelpTrigger nodes to the owner.
        /// </summary>
        class HelpTriggerDelegate : AstDelegate<TdHelpTrigger, TContext>
        {
            /// <summary>
            /// Provider that receives every HelpTrigger callback.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public HelpTriggerDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node and ctx go to VisitHelpTrigger unchanged.
            /// </summary>
            protected override void Visit(TdHelpTrigger node, TContext ctx)
            {
                owner.VisitHelpTrigger(node, ctx);
            }

            protected override void BeforeChildren(TdHelpTrigger node, TContext ctx)
            {
                owner.BeforeChildrenHelpTrigger(node, ctx);
            }

            protected override void AfterChildren(TdHelpTrigger node, TContext ctx)
            {
                owner.AfterChildrenHelpTrigger(node, ctx);
            }

            protected override void EnterNode(TdHelpTrigger node, TContext ctx)
            {
                owner.EnterNodeHelpTrigger(node, ctx);
            }

            protected override void ExitNode(TdHelpTrigger node, TContext ctx)
            {
                owner.ExitNodeHelpTrigger(node, ctx);
            }
        }
        /// <summary>
        /// Forwards the hooks for TdProceduresTriggeredStatement nodes to the owner's
        /// ProceduresTriggeredStatement methods.
        /// </summary>
        class ProceduresTriggeredStatementDelegate : AstDelegate<TdProceduresTriggeredStatement, TContext>
        {
            /// <summary>
            /// Readonly owner, used by all five overrides.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public ProceduresTriggeredStatementDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Pass-through visit for this triggered-statement node.
            /// </summary>
            protected override void Visit(TdProceduresTriggeredStatement node, TContext ctx)
            {
                owner.VisitProceduresTriggeredStatement(node, ctx);
            }

            protected override void BeforeChildren(TdProceduresTriggeredStatement node, TContext ctx)
            {
                owner.BeforeChildrenProceduresTriggeredStatement(node, ctx);
            }

            protected override void AfterChildren(TdProceduresTriggeredStatement node, TContext ctx)
            {
                owner.AfterChildrenProceduresTriggeredStatement(node, ctx);
            }

            protected override void EnterNode(TdProceduresTriggeredStatement node, TContext ctx)
            {
                owner.EnterNodeProceduresTriggeredStatement(node, ctx);
            }

            protected override void ExitNode(TdProceduresTriggeredStatement node, TContext ctx)
            {
                owner.ExitNodeProceduresTriggeredStatement(node, ctx);
            }
        }
        /// <summary>
        /// Forwards the hooks for TdRenameTrigger nodes to the owner.
        /// </summary>
        class RenameTriggerDelegate : AstDelegate<TdRenameTrigger, TContext>
        {
            /// <summary>
            /// Holds the provider for the RenameTrigger callbacks.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public RenameTriggerDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit is forwarded with no cast or check.
            /// </summary>
            protected override void Visit(TdRenameTrigger node, TContext ctx)
            {
                owner.VisitRenameTrigger(node, ctx);
            }

            protected override void BeforeChildren(TdRenameTrigger node, TContext ctx)
            {
                owner.BeforeChildrenRenameTrigger(node, ctx);
            }

            protected override void AfterChildren(TdRenameTrigger node, TContext ctx)
            {
                owner.AfterChildrenRenameTrigger(node, ctx);
            }

            protected override void EnterNode(TdRenameTrigger node, TContext ctx)
            {
                owner.EnterNodeRenameTrigger(node, ctx);
            }

            protected override void ExitNode(TdRenameTrigger node, TContext ctx)
            {
                owner.ExitNodeRenameTrigger(node, ctx);
            }
        }
        /// <summary>
        /// Forwards the hooks for TdReplaceTriggerStart nodes to the owner's ReplaceTriggerStart
        /// methods.
        /// </summary>
        class ReplaceTriggerStartDelegate : AstDelegate<TdReplaceTriggerStart, TContext>
        {
            /// <summary>
            /// Readonly owner reference, like the other delegates here.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public ReplaceTriggerStartDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Pass-through visit.
            /// </summary>
            protected override void Visit(TdReplaceTriggerStart node, TContext ctx)
            {
                owner.VisitReplaceTriggerStart(node, ctx);
            }

            protected override void BeforeChildren(TdReplaceTriggerStart node, TContext ctx)
            {
                owner.BeforeChildrenReplaceTriggerStart(node, ctx);
            }

            protected override void AfterChildren(TdReplaceTriggerStart node, TContext ctx)
            {
                owner.AfterChildrenReplaceTriggerStart(node, ctx);
            }

            protected override void EnterNode(TdReplaceTriggerStart node, TContext ctx)
            {
                owner.EnterNodeReplaceTriggerStart(node, ctx);
            }

            protected override void ExitNode(TdReplaceTriggerStart node, TContext ctx)
            {
                owner.ExitNodeReplaceTriggerStart(node, ctx);
            }
        }
        /// <summary>
        /// Forwards the hooks for TdSetTriggeredStatement nodes to the owner.
        /// </summary>
        class SetTriggeredStatementDelegate : AstDelegate<TdSetTriggeredStatement, TContext>
        {
            /// <summary>
            /// Provider link; this delegate has no other state.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public SetTriggeredStatementDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node is handed to the owner as TdSetTriggeredStatement, with no conversion.
            /// </summary>
            protected override void Visit(TdSetTriggeredStatement node, TContext ctx)
            {
                owner.VisitSetTriggeredStatement(node, ctx);
            }

            protected override void BeforeChildren(TdSetTriggeredStatement node, TContext ctx)
            {
                owner.BeforeChildrenSetTriggeredStatement(node, ctx);
            }

            protected override void AfterChildren(TdSetTriggeredStatement node, TContext ctx)
            {
                owner.AfterChildrenSetTriggeredStatement(node, ctx);
            }

            protected override void EnterNode(TdSetTriggeredStatement node, TContext ctx)
            {
                owner.EnterNodeSetTriggeredStatement(node, ctx);
            }

            protected override void ExitNode(TdSetTriggeredStatement node, TContext ctx)
            {
                owner.ExitNodeSetTriggeredStatement(node, ctx);
            }
        }
        /// <summary>
        /// Forwards the hooks for TdTriggerExecutionStatusKeyword nodes to the owner.
        /// </summary>
        class TriggerExecutionStatusKeywordDelegate : AstDelegate<TdTriggerExecutionStatusKeyword, TContext>
        {
            /// <summary>
            /// Readonly owner reference for the keyword delegate.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public TriggerExecutionStatusKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Pass-through visit for the keyword node.
            /// </summary>
            protected override void Visit(TdTriggerExecutionStatusKeyword node, TContext ctx)
            {
                owner.VisitTriggerExecutionStatusKeyword(node, ctx);
            }

            protected override void BeforeChildren(TdTriggerExecutionStatusKeyword node, TContext ctx)
            {
                owner.BeforeChildrenTriggerExecutionStatusKeyword(node, ctx);
            }

            protected override void AfterChildren(TdTriggerExecutionStatusKeyword node, TContext ctx)
            {
                owner.AfterChildrenTriggerExecutionStatusKeyword(node, ctx);
            }

            protected override void EnterNode(TdTriggerExecutionStatusKeyword node, TContext ctx)
            {
                owner.EnterNodeTriggerExecutionStatusKeyword(node, ctx);
            }

            protected override void ExitNode(TdTriggerExecutionStatusKeyword node, TContext ctx)
            {
                owner.ExitNodeTriggerExecutionStatusKeyword(node, ctx);
            }
        }
        /// <summary>
        /// Forwards the hooks for TdTriggerOrder nodes to the owner's TriggerOrder methods.
        /// </summary>
        class TriggerOrderDelegate : AstDelegate<TdTriggerOrder, TContext>
        {
            /// <summary>
            /// Provider that receives each TriggerOrder callback.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public TriggerOrderDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit is passed on unchanged.
            /// </summary>
            protected override void Visit(TdTriggerOrder node, TContext ctx)
            {
                owner.VisitTriggerOrder(node, ctx);
            }

            protected override void BeforeChildren(TdTriggerOrder node, TContext ctx)
            {
                owner.BeforeChildrenTriggerOrder(node, ctx);
            }

            protected override void AfterChildren(TdTriggerOrder node, TContext ctx)
            {
                owner.AfterChildrenTriggerOrder(node, ctx);
            }

            protected override void EnterNode(TdTriggerOrder node, TContext ctx)
            {
                owner.EnterNodeTriggerOrder(node, ctx);
            }

            protected override void ExitNode(TdTriggerOrder node, TContext ctx)
            {
                owner.ExitNodeTriggerOrder(node, ctx);
            }
        }
        /// <summary>
        /// Forwards the hooks for TdCurrentValidTimeOption nodes to the owner.
        /// </summary>
        class CurrentValidTimeOptionDelegate : AstDelegate<TdCurrentValidTimeOption, TContext>
        {
            /// <summary>
            /// Readonly owner, set once in the constructor.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public CurrentValidTimeOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Pass-through visit for this option node.
            /// </summary>
            protected override void Visit(TdCurrentValidTimeOption node, TContext ctx)
            {
                owner.VisitCurrentValidTimeOption(node, ctx);
            }

            protected override void BeforeChildren(TdCurrentValidTimeOption node, TContext ctx)
            {
                owner.BeforeChildrenCurrentValidTimeOption(node, ctx);
            }

            protected override void AfterChildren(TdCurrentValidTimeOption node, TContext ctx)
            {
                owner.AfterChildrenCurrentValidTimeOption(node, ctx);
            }

            protected override void EnterNode(TdCurrentValidTimeOption node, TContext ctx)
            {
                owner.EnterNodeCurrentValidTimeOption(node, ctx);
            }

            protected override void ExitNode(TdCurrentValidTimeOption node, TContext ctx)
            {
                owner.ExitNodeCurrentValidTimeOption(node, ctx);
            }
        }
        /// <summary>
        /// Forwards the hooks for TdNonSequencedValidTimeOption nodes to the owner.
        /// </summary>
        class NonSequencedValidTimeOptionDelegate : AstDelegate<TdNonSequencedValidTimeOption, TContext>
        {
            /// <summary>
            /// Holds the provider for this option's callbacks.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public NonSequencedValidTimeOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit is forwarded as is.
            /// </summary>
            protected override void Visit(TdNonSequencedValidTimeOption node, TContext ctx)
            {
                owner.VisitNonSequencedValidTimeOption(node, ctx);
            }

            protected override void BeforeChildren(TdNonSequencedValidTimeOption node, TContext ctx)
            {
                owner.BeforeChildrenNonSequencedValidTimeOption(node, ctx);
            }

            protected override void AfterChildren(TdNonSequencedValidTimeOption node, TContext ctx)
            {
                owner.AfterChildrenNonSequencedValidTimeOption(node, ctx);
            }

            protected override void EnterNode(TdNonSequencedValidTimeOption node, TContext ctx)
            {
                owner.EnterNodeNonSequencedValidTimeOption(node, ctx);
            }

            protected override void ExitNode(TdNonSequencedValidTimeOption node, TContext ctx)
            {
                owner.ExitNodeNonSequencedValidTimeOption(node, ctx);
            }
        }
        /// <summary>
        /// Forwards the hooks for TdNonTemporalOption nodes to the owner's NonTemporalOption
        /// methods.
        /// </summary>
        class NonTemporalOptionDelegate : AstDelegate<TdNonTemporalOption, TContext>
        {
            /// <summary>
            /// Readonly provider link.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public NonTemporalOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Pass-through visit.
            /// </summary>
            protected override void Visit(TdNonTemporalOption node, TContext ctx)
            {
                owner.VisitNonTemporalOption(node, ctx);
            }

            protected override void BeforeChildren(TdNonTemporalOption node, TContext ctx)
            {
                owner.BeforeChildrenNonTemporalOption(node, ctx);
            }

            protected override void AfterChildren(TdNonTemporalOption node, TContext ctx)
            {
                owner.AfterChildrenNonTemporalOption(node, ctx);
            }

            protected override void EnterNode(TdNonTemporalOption node, TContext ctx)
            {
                owner.EnterNodeNonTemporalOption(node, ctx);
            }

            protected override void ExitNode(TdNonTemporalOption node, TContext ctx)
            {
                owner.ExitNodeNonTemporalOption(node, ctx);
            }
        }
        /// <summary>
        /// Forwards the hooks for TdSequencedValidTimeOption nodes to the owner.
        /// </summary>
        class SequencedValidTimeOptionDelegate : AstDelegate<TdSequencedValidTimeOption, TContext>
        {
            /// <summary>
            /// Owner reference shared by the five overrides.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public SequencedValidTimeOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit goes to the owner unchanged.
            /// </summary>
            protected override void Visit(TdSequencedValidTimeOption node, TContext ctx)
            {
                owner.VisitSequencedValidTimeOption(node, ctx);
            }

            protected override void BeforeChildren(TdSequencedValidTimeOption node, TContext ctx)
            {
                owner.BeforeChildrenSequencedValidTimeOption(node, ctx);
            }

            protected override void AfterChildren(TdSequencedValidTimeOption node, TContext ctx)
            {
                owner.AfterChildrenSequencedValidTimeOption(node, ctx);
            }

            protected override void EnterNode(TdSequencedValidTimeOption node, TContext ctx)
            {
                owner.EnterNodeSequencedValidTimeOption(node, ctx);
            }

            protected override void ExitNode(TdSequencedValidTimeOption node, TContext ctx)
            {
                owner.ExitNodeSequencedValidTimeOption(node, ctx);
            }
        }
        /// <summary>
        /// Forwards the hooks for TdNewTableTransition nodes to the owner's NewTableTransition
        /// methods.
        /// </summary>
        class NewTableTransitionDelegate : AstDelegate<TdNewTableTransition, TContext>
        {
            /// <summary>
            /// Readonly provider link for this transition node.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public NewTableTransitionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Pass-through visit.
            /// </summary>
            protected override void Visit(TdNewTableTransition node, TContext ctx)
            {
                owner.VisitNewTableTransition(node, ctx);
            }

            protected override void BeforeChildren(TdNewTableTransition node, TContext ctx)
            {
                owner.BeforeChildrenNewTableTransition(node, ctx);
            }

            protected override void AfterChildren(TdNewTableTransition node, TContext ctx)
            {
                owner.AfterChildrenNewTableTransition(node, ctx);
            }

            protected override void EnterNode(TdNewTableTransition node, TContext ctx)
            {
                owner.EnterNodeNewTableTransition(node, ctx);
            }

            protected override void ExitNode(TdNewTableTransition node, TContext ctx)
            {
                owner.ExitNodeNewTableTransition(node, ctx);
            }
        }
        partial class OldNewTableTransitionDelegate : AstDelegate<TdOldNewTableTransition, TContext>
        {
            /// <summary>
            /// Provider that receives callbacks for TdOldNewTableTransition nodes; in this
            /// declaration the delegate overrides only Visit.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the owner after the base constructor has taken the request, as the other
            /// delegates do.
            /// </summary>
            public OldNewTableTransitionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards the visit to VisitOldNewTableTransition with the node and ctx untouched.
            /// </summary>
            protected override void Visit(TdOldNewTableTransition node, TContext ctx)
            {
                owner.VisitOldNewTableTransition(node, ctx);
            }

        }
    }
}
