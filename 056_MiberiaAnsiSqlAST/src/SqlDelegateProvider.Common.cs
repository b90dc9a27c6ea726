/*
 * Routes tree-walk callbacks for many SQL syntax node types to per-type methods on the enclosing
 * SqlDelegateProvider. Each nested class is an AstDelegate bound to one node type. It keeps a
 * readonly reference to the provider and, in every hook it overrides, passes the node and the
 * context object straight to the provider method named for that hook and type. A delegate holds no
 * state beyond that reference, so anything gathered during a walk lives in TContext or in the
 * provider. The VisitorRequest each constructor takes goes unchanged to the AstDelegate base.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
    public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        private partial class UsingItemDelegate : AstDelegate<SqlUsingItem, TContext>
        {
            /// <summary>
            /// Each hook in UsingItemDelegate relays the node and context to the owner method whose
            /// name joins the hook name with UsingItem. Nothing is filtered, copied or changed on
            /// the way.
            /// </summary>
            protected override void AfterChildren(SqlUsingItem node, TContext ctx)
            {
                // The call is the whole body, so any exception the owner method throws propagates
                // to whatever invoked this hook.
                owner.AfterChildrenUsingItem(node, ctx);
            }

            /// <summary>
            /// EnterNode does no work of its own before forwarding, so replacing EnterNodeUsingItem
            /// on the provider changes this hook completely.
            /// </summary>
            protected override void EnterNode(SqlUsingItem node, TContext ctx)
            {
                owner.EnterNodeUsingItem(node, ctx);
            }

            /// <summary>
            /// The delegate adds nothing after the call either. Any cleanup tied to leaving a using
            /// item has to happen in ExitNodeUsingItem or in the context.
            /// </summary>
            protected override void ExitNode(SqlUsingItem node, TContext ctx)
            {
                owner.ExitNodeUsingItem(node, ctx);
            }
        }

        /// <summary>
        /// ViewWithDelegate is private and nested, so only code inside
        /// SqlDelegateProvider&lt;TContext&gt; can construct it. Being nested in the generic
        /// provider, it shares TContext without declaring a type parameter of its own.
        /// </summary>
        private class ViewWithDelegate : AstDelegate<SqlViewWith, TContext>
        {
            /// <summary>
            /// Assigned only in the constructor and readonly, this reference ties the delegate to
            /// one provider instance for its whole life. Routing to another provider needs a new
            /// delegate.
            /// </summary>
            private readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The request is passed to the base constructor unchanged. The owner is stored without
            /// a null check, so a null owner shows up only when a hook first runs, as a
            /// NullReferenceException.
            /// </summary>
            public ViewWithDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// As a nested class, the delegate can call private and protected members of the
            /// provider, so VisitViewWith need not be public.
            /// </summary>
            protected override void Visit(SqlViewWith node, TContext ctx)
            {
                owner.VisitViewWith(node, ctx);
            }

            /// <summary>
            /// BeforeChildren and AfterChildren receive the same node instance and context that the
            /// base hands them. The delegate itself never walks the children.
            /// </summary>
            protected override void BeforeChildren(SqlViewWith node, TContext ctx)
            {
                owner.BeforeChildrenViewWith(node, ctx);
            }

            /// <summary>
            /// Any state that must carry from BeforeChildrenViewWith to this call has to be kept in
            /// ctx or on the provider, since the delegate keeps none.
            /// </summary>
            protected override void AfterChildren(SqlViewWith node, TContext ctx)
            {
                owner.AfterChildrenViewWith(node, ctx);
            }

            /// <summary>
            /// EnterNode and ExitNode forward to separate provider methods, so a provider can react
            /// to entering and leaving a view-with node independently.
            /// </summary>
            protected override void EnterNode(SqlViewWith node, TContext ctx)
            {
                owner.EnterNodeViewWith(node, ctx);
            }

            protected override void ExitNode(SqlViewWith node, TContext ctx)
            {
                owner.ExitNodeViewWith(node, ctx);
            }
        }

        /// <summary>
        /// ViewWithLevelDelegate follows the same forwarding pattern, typed to SqlViewWithLevel.
        /// The AstDelegate type argument fixes the node type every override receives, so the hooks
        /// take SqlViewWithLevel rather than a general node type.
        /// </summary>
        private class ViewWithLevelDelegate : AstDelegate<SqlViewWithLevel, TContext>
        {
            /// <summary>
            /// This holds the same single readonly provider reference as in the other delegates.
            /// Only the constructor sets it.
            /// </summary>
            private readonly SqlDelegateProvider<TContext> owner;

            public ViewWithLevelDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlViewWithLevel node, TContext ctx)
            {
                // The target name pairs the hook with the type suffix. If the provider method is
                // renamed or its parameter types change, this call stops compiling, which keeps
                // the two in step.
                owner.VisitViewWithLevel(node, ctx);
            }

            protected override void BeforeChildren(SqlViewWithLevel node, TContext ctx)
            {
                owner.BeforeChildrenViewWithLevel(node, ctx);
            }

            protected override void AfterChildren(SqlViewWithLevel node, TContext ctx)
            {
                // The context object is the same one passed to every hook of this node, so it is
                // the channel for results between the hooks.
                owner.AfterChildrenViewWithLevel(node, ctx);
            }

            protected override void EnterNode(SqlViewWithLevel node, TContext ctx)
            {
                owner.EnterNodeViewWithLevel(node, ctx);
            }

            protected override void ExitNode(SqlViewWithLevel node, TContext ctx)
            {
                owner.ExitNodeViewWithLevel(node, ctx);
            }
        }

        /// <summary>
        /// Whitespace nodes receive all five hooks, just like every other node type in this class.
        /// The delegate gives them no special treatment and does not skip them.
        /// </summary>
        private class WhitespaceDelegate : AstDelegate<SqlWhitespace, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Construction only records the provider and hands the request to the base. No hook
            /// runs here.
            /// </summary>
            public WhitespaceDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlWhitespace node, TContext ctx)
            {
                // VisitWhitespace receives the whitespace node as is. Anything the provider wants
                // to keep or drop must be decided there.
                owner.VisitWhitespace(node, ctx);
            }

            protected override void BeforeChildren(SqlWhitespace node, TContext ctx)
            {
                owner.BeforeChildrenWhitespace(node, ctx);
            }

            protected override void AfterChildren(SqlWhitespace node, TContext ctx)
            {
                owner.AfterChildrenWhitespace(node, ctx);
            }

            protected override void EnterNode(SqlWhitespace node, TContext ctx)
            {
                // Entering and leaving a whitespace node reach EnterNodeWhitespace and
                // ExitNodeWhitespace, with the context threaded through unchanged.
                owner.EnterNodeWhitespace(node, ctx);
            }

            protected override void ExitNode(SqlWhitespace node, TContext ctx)
            {
                owner.ExitNodeWhitespace(node, ctx);
            }
        }

        /// <summary>
        /// WithCteDelegate binds SqlWithCte nodes to the provider's WithCte methods. Each of its
        /// five overrides is a single call with the original arguments.
        /// </summary>
        private class WithCteDelegate : AstDelegate<SqlWithCte, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The provider reference and the request are both required inputs. The delegate cannot
            /// be built without a provider to forward to.
            /// </summary>
            public WithCteDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlWithCte node, TContext ctx)
            {
                // The result of the visit is whatever VisitWithCte does to the node or context.
                // This override returns nothing and records nothing.
                owner.VisitWithCte(node, ctx);
            }

            protected override void BeforeChildren(SqlWithCte node, TContext ctx)
            {
                // The delegate adds no step between the base firing this hook and
                // BeforeChildrenWithCte running, so provider code sees the node exactly as the
                // walk delivers it.
                owner.BeforeChildrenWithCte(node, ctx);
            }

            protected override void AfterChildren(SqlWithCte node, TContext ctx)
            {
                owner.AfterChildrenWithCte(node, ctx);
            }

            protected override void EnterNode(SqlWithCte node, TContext ctx)
            {
                owner.EnterNodeWithCte(node, ctx);
            }

            protected override void ExitNode(SqlWithCte node, TContext ctx)
            {
                owner.ExitNodeWithCte(node, ctx);
            }
        }

        /// <summary>
        /// WithinGroupDelegate routes SqlWithinGroup hooks to the matching WithinGroup methods on
        /// the provider, one call per hook.
        /// </summary>
        private class WithinGroupDelegate : AstDelegate<SqlWithinGroup, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public WithinGroupDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlWithinGroup node, TContext ctx)
            {
                // Because TContext is the provider's own type parameter, the ctx passed here has
                // the same static type the provider methods expect, and no cast is needed.
                owner.VisitWithinGroup(node, ctx);
            }

            protected override void BeforeChildren(SqlWithinGroup node, TContext ctx)
            {
                owner.BeforeChildrenWithinGroup(node, ctx);
            }

            protected override void AfterChildren(SqlWithinGroup node, TContext ctx)
            {
                // AfterChildrenWithinGroup gets the node after the delegate has done nothing
                // further with it. Any rewriting of the node happens only in provider code.
                owner.AfterChildrenWithinGroup(node, ctx);
            }

            protected override void EnterNode(SqlWithinGroup node, TContext ctx)
            {
                owner.EnterNodeWithinGroup(node, ctx);
            }

            protected override void ExitNode(SqlWithinGroup node, TContext ctx)
            {
                // ExitNodeWithinGroup is the last call this delegate makes for a node. The
                // delegate keeps no record of having handled it.
                owner.ExitNodeWithinGroup(node, ctx);
            }
        }

        /// <summary>
        /// WithOrdinalityDelegate binds SqlWithOrdinality nodes. Like the others, it is a thin
        /// adapter that turns the generic AstDelegate hooks into provider calls named for this node
        /// type.
        /// </summary>
        private class WithOrdinalityDelegate : AstDelegate<SqlWithOrdinality, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Each delegate instance wraps exactly one provider. Two providers sharing a request
            /// would still need two delegate instances.
            /// </summary>
            public WithOrdinalityDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlWithOrdinality node, TContext ctx)
            {
                // VisitWithOrdinality is called with the node typed as SqlWithOrdinality, so the
                // provider method can use that type's members without a cast.
                owner.VisitWithOrdinality(node, ctx);
            }

            protected override void BeforeChildren(SqlWithOrdinality node, TContext ctx)
            {
                owner.BeforeChildrenWithOrdinality(node, ctx);
            }

            protected override void AfterChildren(SqlWithOrdinality node, TContext ctx)
            {
                owner.AfterChildrenWithOrdinality(node, ctx);
            }

            protected override void EnterNode(SqlWithOrdinality node, TContext ctx)
            {
                // The enter and exit pair lets the provider keep balanced per-node state in ctx,
                // for example pushing on enter and popping on exit, since the delegate forwards
                // both.
                owner.EnterNodeWithOrdinality(node, ctx);
            }

            protected override void ExitNode(SqlWithOrdinality node, TContext ctx)
            {
                owner.ExitNodeWithOrdinality(node, ctx);
            }
        }

        /// <summary>
        /// WithOrWithoutKeywordDelegate sends SqlWithOrWithoutKeyword hooks to the provider. The
        /// node type name stays as declared and the delegate does not look inside the node.
        /// </summary>
        private class WithOrWithoutKeywordDelegate : AstDelegate<SqlWithOrWithoutKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The base receives the request first, through the constructor initializer, and the
            /// owner is stored afterward. No hook can run before the constructor finishes.
            /// </summary>
            public WithOrWithoutKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlWithOrWithoutKeyword node, TContext ctx)
            {
                // The node reaches VisitWithOrWithoutKeyword unchanged, so two keyword nodes are
                // told apart only by provider code.
                owner.VisitWithOrWithoutKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlWithOrWithoutKeyword node, TContext ctx)
            {
                owner.BeforeChildrenWithOrWithoutKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlWithOrWithoutKeyword node, TContext ctx)
            {
                owner.AfterChildrenWithOrWithoutKeyword(node, ctx);
            }

            protected override void EnterNode(SqlWithOrWithoutKeyword node, TContext ctx)
            {
                // EnterNodeWithOrWithoutKeyword and ExitNodeWithOrWithoutKeyword each receive the
                // same node reference for a given node.
                owner.EnterNodeWithOrWithoutKeyword(node, ctx);
            }

            protected override void ExitNode(SqlWithOrWithoutKeyword node, TContext ctx)
            {
                owner.ExitNodeWithOrWithoutKeyword(node, ctx);
            }
        }

        /// <summary>
        /// WithOrWithoutDataDelegate pairs SqlWithOrWithoutData with the provider's
        /// WithOrWithoutData methods across all five hooks.
        /// </summary>
        private class WithOrWithoutDataDelegate : AstDelegate<SqlWithOrWithoutData, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public WithOrWithoutDataDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlWithOrWithoutData node, TContext ctx)
            {
                // The delegate passes ctx by value of its reference or value type, as C# does for
                // any parameter. If TContext is a struct, changes the provider makes to ctx are
                // not seen by later hooks through this argument.
                owner.VisitWithOrWithoutData(node, ctx);
            }

            protected override void BeforeChildren(SqlWithOrWithoutData node, TContext ctx)
            {
                owner.BeforeChildrenWithOrWithoutData(node, ctx);
            }

            protected override void AfterChildren(SqlWithOrWithoutData node, TContext ctx)
            {
                // AfterChildrenWithOrWithoutData is reached only through this override for this
                // node type, so a provider that ignores the hook simply leaves the method body
                // empty.
                owner.AfterChildrenWithOrWithoutData(node, ctx);
            }

            protected override void EnterNode(SqlWithOrWithoutData node, TContext ctx)
            {
                owner.EnterNodeWithOrWithoutData(node, ctx);
            }

            protected override void ExitNode(SqlWithOrWithoutData node, TContext ctx)
            {
                owner.ExitNodeWithOrWithoutData(node, ctx);
            }
        }

        /// <summary>
        /// WithoutOverlapSpecificationDelegate adapts SqlWithoutOverlapSpecification nodes. It is
        /// built the same way as its siblings: a field, a constructor, and five one-line overrides.
        /// </summary>
        private class WithoutOverlapSpecificationDelegate : AstDelegate<SqlWithoutOverlapSpecification, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The request argument is not inspected here, only forwarded. Whatever it selects is
            /// handled by AstDelegate.
            /// </summary>
            public WithoutOverlapSpecificationDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlWithoutOverlapSpecification node, TContext ctx)
            {
                // VisitWithoutOverlapSpecification is the provider's single hook for this node's
                // visit step. The delegate calls it once per invocation of Visit.
                owner.VisitWithoutOverlapSpecification(node, ctx);
            }

            protected override void BeforeChildren(SqlWithoutOverlapSpecification node, TContext ctx)
            {
                owner.BeforeChildrenWithoutOverlapSpecification(node, ctx);
            }

            protected override void AfterChildren(SqlWithoutOverlapSpecification node, TContext ctx)
            {
                owner.AfterChildrenWithoutOverlapSpecification(node, ctx);
            }

            protected override void EnterNode(SqlWithoutOverlapSpecification node, TContext ctx)
            {
                // The call passes the node and context positionally in the same order as the
                // hook's own parameters, node first and context second.
                owner.EnterNodeWithoutOverlapSpecification(node, ctx);
            }

            protected override void ExitNode(SqlWithoutOverlapSpecification node, TContext ctx)
            {
                owner.ExitNodeWithoutOverlapSpecification(node, ctx);
            }
        }

        /// <summary>
        /// WithTiesDelegate forwards SqlWithTies hooks. A provider that wants to react to this node
        /// type only needs to implement the WithTies methods, not subclass this delegate.
        /// </summary>
        private class WithTiesDelegate : AstDelegate<SqlWithTies, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public WithTiesDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlWithTies node, TContext ctx)
            {
                // VisitWithTies runs with the provider's instance state available, since owner is
                // the provider object itself rather than a copy of its data.
                owner.VisitWithTies(node, ctx);
            }

            protected override void BeforeChildren(SqlWithTies node, TContext ctx)
            {
                owner.BeforeChildrenWithTies(node, ctx);
            }

            protected override void AfterChildren(SqlWithTies node, TContext ctx)
            {
                // Any return value is impossible here: both the hook and the provider method
                // return void, so results flow only through ctx or provider fields.
                owner.AfterChildrenWithTies(node, ctx);
            }

            protected override void EnterNode(SqlWithTies node, TContext ctx)
            {
                owner.EnterNodeWithTies(node, ctx);
            }

            protected override void ExitNode(SqlWithTies node, TContext ctx)
            {
                // Leaving a with-ties node ends in ExitNodeWithTies, with no extra work before or
                // after.
                owner.ExitNodeWithTies(node, ctx);
            }
        }

        /// <summary>
        /// XmlNamespacesDeclarationDelegate handles the SqlXmlNamespacesDeclaration node. It is one
        /// of four delegates whose type names start with XmlNamespacesDeclaration, and each one
        /// maps to its own provider method set.
        /// </summary>
        private class XmlNamespacesDeclarationDelegate : AstDelegate<SqlXmlNamespacesDeclaration, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The same provider reference is used for all five hooks of every node this instance
            /// handles, so one delegate can serve many nodes of this type.
            /// </summary>
            public XmlNamespacesDeclarationDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlXmlNamespacesDeclaration node, TContext ctx)
            {
                // VisitXmlNamespacesDeclaration receives the declaration node. Nodes of the
                // Default, LiteralAs and NoDefault types are routed by their own delegates, not by
                // this one.
                owner.VisitXmlNamespacesDeclaration(node, ctx);
            }

            protected override void BeforeChildren(SqlXmlNamespacesDeclaration node, TContext ctx)
            {
                owner.BeforeChildrenXmlNamespacesDeclaration(node, ctx);
            }

            protected override void AfterChildren(SqlXmlNamespacesDeclaration node, TContext ctx)
            {
                owner.AfterChildrenXmlNamespacesDeclaration(node, ctx);
            }

            protected override void EnterNode(SqlXmlNamespacesDeclaration node, TContext ctx)
            {
                // The enter hook passes the node before its children are handled by the provider's
                // children hooks. The delegate itself imposes no ordering between these calls.
                owner.EnterNodeXmlNamespacesDeclaration(node, ctx);
            }

            protected override void ExitNode(SqlXmlNamespacesDeclaration node, TContext ctx)
            {
                owner.ExitNodeXmlNamespacesDeclaration(node, ctx);
            }
        }

        /// <summary>
        /// XmlNamespacesDeclarationDefaultDelegate is typed to SqlXmlNamespacesDeclarationDefault,
        /// so the AstDelegate generic argument keeps nodes of the other declaration types out of
        /// its overrides.
        /// </summary>
        private class XmlNamespacesDeclarationDefaultDelegate : AstDelegate<SqlXmlNamespacesDeclarationDefault, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public XmlNamespacesDeclarationDefaultDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlXmlNamespacesDeclarationDefault node, TContext ctx)
            {
                // The visit forwards to the Default-suffixed provider method. Confusing it with
                // the plain XmlNamespacesDeclaration method would route the wrong node type and
                // fail to compile.
                owner.VisitXmlNamespacesDeclarationDefault(node, ctx);
            }

            protected override void BeforeChildren(SqlXmlNamespacesDeclarationDefault node, TContext ctx)
            {
                owner.BeforeChildrenXmlNamespacesDeclarationDefault(node, ctx);
            }

            protected override void AfterChildren(SqlXmlNamespacesDeclarationDefault node, TContext ctx)
            {
                owner.AfterChildrenXmlNamespacesDeclarationDefault(node, ctx);
            }

            protected override void EnterNode(SqlXmlNamespacesDeclarationDefault node, TContext ctx)
            {
                // Enter and exit here follow the same single-call form. A provider can track
                // nesting of default declarations through ctx.
                owner.EnterNodeXmlNamespacesDeclarationDefault(node, ctx);
            }

            protected override void ExitNode(SqlXmlNamespacesDeclarationDefault node, TContext ctx)
            {
                owner.ExitNodeXmlNamespacesDeclarationDefault(node, ctx);
            }
        }

        /// <summary>
        /// XmlNamespacesDeclarationLiteralAsDelegate binds SqlXmlNamespacesDeclarationLiteralAs.
        /// The LiteralAs suffix is carried through to every provider method name it calls.
        /// </summary>
        private class XmlNamespacesDeclarationLiteralAsDelegate : AstDelegate<SqlXmlNamespacesDeclarationLiteralAs, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public XmlNamespacesDeclarationLiteralAsDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlXmlNamespacesDeclarationLiteralAs node, TContext ctx)
            {
                // The node instance is passed as is. Reading its literal or alias content is left
                // to VisitXmlNamespacesDeclarationLiteralAs.
                owner.VisitXmlNamespacesDeclarationLiteralAs(node, ctx);
            }

            protected override void BeforeChildren(SqlXmlNamespacesDeclarationLiteralAs node, TContext ctx)
            {
                owner.BeforeChildrenXmlNamespacesDeclarationLiteralAs(node, ctx);
            }

            protected override void AfterChildren(SqlXmlNamespacesDeclarationLiteralAs node, TContext ctx)
            {
                // After the children of a literal-as declaration, control returns to the provider
                // through this method with the same ctx instance, unless TContext is a struct.
                owner.AfterChildrenXmlNamespacesDeclarationLiteralAs(node, ctx);
            }

            protected override void EnterNode(SqlXmlNamespacesDeclarationLiteralAs node, TContext ctx)
            {
                owner.EnterNodeXmlNamespacesDeclarationLiteralAs(node, ctx);
            }

            protected override void ExitNode(SqlXmlNamespacesDeclarationLiteralAs node, TContext ctx)
            {
                owner.ExitNodeXmlNamespacesDeclarationLiteralAs(node, ctx);
            }
        }

        /// <summary>
        /// XmlNamespacesDeclarationNoDefaultDelegate covers SqlXmlNamespacesDeclarationNoDefault
        /// with its own method set, separate from the Default variant.
        /// </summary>
        private class XmlNamespacesDeclarationNoDefaultDelegate : AstDelegate<SqlXmlNamespacesDeclarationNoDefault, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public XmlNamespacesDeclarationNoDefaultDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlXmlNamespacesDeclarationNoDefault node, TContext ctx)
            {
                // The provider can tell this case from the Default case by which method is called,
                // without testing the node type itself.
                owner.VisitXmlNamespacesDeclarationNoDefault(node, ctx);
            }

            protected override void BeforeChildren(SqlXmlNamespacesDeclarationNoDefault node, TContext ctx)
            {
                owner.BeforeChildrenXmlNamespacesDeclarationNoDefault(node, ctx);
            }

            protected override void AfterChildren(SqlXmlNamespacesDeclarationNoDefault node, TContext ctx)
            {
                owner.AfterChildrenXmlNamespacesDeclarationNoDefault(node, ctx);
            }

            protected override void EnterNode(SqlXmlNamespacesDeclarationNoDefault node, TContext ctx)
            {
                // Entry into a no-default declaration maps to
                // EnterNodeXmlNamespacesDeclarationNoDefault, and exit maps to the matching Exit
                // method below.
                owner.EnterNodeXmlNamespacesDeclarationNoDefault(node, ctx);
            }

            protected override void ExitNode(SqlXmlNamespacesDeclarationNoDefault node, TContext ctx)
            {
                owner.ExitNodeXmlNamespacesDeclarationNoDefault(node, ctx);
            }
        }

        /// <summary>
        /// AsInKeywordDelegate relays SqlAsInKeyword hooks. Like the other delegates it has no
        /// branches, so every hook call produces exactly one provider call.
        /// </summary>
        private class AsInKeywordDelegate : AstDelegate<SqlAsInKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public AsInKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlAsInKeyword node, TContext ctx)
            {
                // VisitAsInKeyword is the only code that runs for this hook. The delegate never
                // decides whether to skip it.
                owner.VisitAsInKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlAsInKeyword node, TContext ctx)
            {
                owner.BeforeChildrenAsInKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlAsInKeyword node, TContext ctx)
            {
                owner.AfterChildrenAsInKeyword(node, ctx);
            }

            protected override void EnterNode(SqlAsInKeyword node, TContext ctx)
            {
                // Enter and exit for this keyword node forward separately, so a provider may
                // handle one and leave the other as a no-op.
                owner.EnterNodeAsInKeyword(node, ctx);
            }

            protected override void ExitNode(SqlAsInKeyword node, TContext ctx)
            {
                owner.ExitNodeAsInKeyword(node, ctx);
            }
        }

        /// <summary>
        /// ByExprDelegate forwards SqlByExpr hooks to the ByExpr methods of the provider.
        /// </summary>
        private class ByExprDelegate : AstDelegate<SqlByExpr, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public ByExprDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlByExpr node, TContext ctx)
            {
                // The by-expression node and the context go to VisitByExpr exactly as received.
                owner.VisitByExpr(node, ctx);
            }

            protected override void BeforeChildren(SqlByExpr node, TContext ctx)
            {
                owner.BeforeChildrenByExpr(node, ctx);
            }

            protected override void AfterChildren(SqlByExpr node, TContext ctx)
            {
                // Any value computed from the children of a by-expression must be left in ctx by
                // the children's own hooks for AfterChildrenByExpr to find.
                owner.AfterChildrenByExpr(node, ctx);
            }

            protected override void EnterNode(SqlByExpr node, TContext ctx)
            {
                owner.EnterNodeByExpr(node, ctx);
            }

            protected override void ExitNode(SqlByExpr node, TContext ctx)
            {
                owner.ExitNodeByExpr(node, ctx);
            }
        }

        /// <summary>
        /// CursorCallDelegate maps SqlCursorCall nodes onto the provider's CursorCall methods. Its
        /// five overrides are independent of one another.
        /// </summary>
        private class CursorCallDelegate : AstDelegate<SqlCursorCall, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public CursorCallDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlCursorCall node, TContext ctx)
            {
                // The delegate does not resolve or check the cursor call. VisitCursorCall receives
                // the raw node.
                owner.VisitCursorCall(node, ctx);
            }

            protected override void BeforeChildren(SqlCursorCall node, TContext ctx)
            {
                owner.BeforeChildrenCursorCall(node, ctx);
            }

            protected override void AfterChildren(SqlCursorCall node, TContext ctx)
            {
                owner.AfterChildrenCursorCall(node, ctx);
            }

            protected override void EnterNode(SqlCursorCall node, TContext ctx)
            {
                // EnterNodeCursorCall and ExitNodeCursorCall bracket the node for a provider that
                // needs paired actions around it.
                owner.EnterNodeCursorCall(node, ctx);
            }

            protected override void ExitNode(SqlCursorCall node, TContext ctx)
            {
                owner.ExitNodeCursorCall(node, ctx);
            }
        }

        /// <summary>
        /// ForDoLoopBodyDelegate, together with the ForQueryBody, ForRangeBody and ForStatement
        /// delegates that follow, gives each For-related node type its own routing to separate
        /// provider methods.
        /// </summary>
        private class ForDoLoopBodyDelegate : AstDelegate<SqlForDoLoopBody, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public ForDoLoopBodyDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlForDoLoopBody node, TContext ctx)
            {
                // VisitForDoLoopBody handles only nodes of the do-loop body type. Other For bodies
                // arrive through their own delegates.
                owner.VisitForDoLoopBody(node, ctx);
            }

            protected override void BeforeChildren(SqlForDoLoopBody node, TContext ctx)
            {
                owner.BeforeChildrenForDoLoopBody(node, ctx);
            }

            protected override void AfterChildren(SqlForDoLoopBody node, TContext ctx)
            {
                // The children of the loop body are not visited here. This hook only reports to
                // the provider after they have been handled elsewhere.
                owner.AfterChildrenForDoLoopBody(node, ctx);
            }

            protected override void EnterNode(SqlForDoLoopBody node, TContext ctx)
            {
                owner.EnterNodeForDoLoopBody(node, ctx);
            }

            protected override void ExitNode(SqlForDoLoopBody node, TContext ctx)
            {
                owner.ExitNodeForDoLoopBody(node, ctx);
            }
        }

        /// <summary>
        /// ForQueryBodyDelegate binds SqlForQueryBody nodes. It is the same adapter shape, with the
        /// ForQueryBody suffix.
        /// </summary>
        private class ForQueryBodyDelegate : AstDelegate<SqlForQueryBody, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public ForQueryBodyDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlForQueryBody node, TContext ctx)
            {
                // The node reaches VisitForQueryBody unchanged, together with the shared context.
                owner.VisitForQueryBody(node, ctx);
            }

            protected override void BeforeChildren(SqlForQueryBody node, TContext ctx)
            {
                owner.BeforeChildrenForQueryBody(node, ctx);
            }

            protected override void AfterChildren(SqlForQueryBody node, TContext ctx)
            {
                owner.AfterChildrenForQueryBody(node, ctx);
            }

            protected override void EnterNode(SqlForQueryBody node, TContext ctx)
            {
                // Entering a query body and leaving it map to the Enter and Exit methods with the
                // ForQueryBody suffix.
                owner.EnterNodeForQueryBody(node, ctx);
            }

            protected override void ExitNode(SqlForQueryBody node, TContext ctx)
            {
                owner.ExitNodeForQueryBody(node, ctx);
            }
        }

        /// <summary>
        /// ForRangeBodyDelegate routes SqlForRangeBody hooks to the ForRangeBody methods on the
        /// provider.
        /// </summary>
        private class ForRangeBodyDelegate : AstDelegate<SqlForRangeBody, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public ForRangeBodyDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlForRangeBody node, TContext ctx)
            {
                // VisitForRangeBody receives the range body node. The delegate reads none of its
                // values.
                owner.VisitForRangeBody(node, ctx);
            }

            protected override void BeforeChildren(SqlForRangeBody node, TContext ctx)
            {
                owner.BeforeChildrenForRangeBody(node, ctx);
            }

            protected override void AfterChildren(SqlForRangeBody node, TContext ctx)
            {
                owner.AfterChildrenForRangeBody(node, ctx);
            }

            protected override void EnterNode(SqlForRangeBody node, TContext ctx)
            {
                // Enter and exit for a range body forward with no extra steps, keeping any
                // bookkeeping in provider code.
                owner.EnterNodeForRangeBody(node, ctx);
            }

            protected override void ExitNode(SqlForRangeBody node, TContext ctx)
            {
                owner.ExitNodeForRangeBody(node, ctx);
            }
        }

        /// <summary>
        /// ForStatementDelegate handles the SqlForStatement node itself, while its body nodes are
        /// handled by the body delegates above, so a provider sees the statement and its body
        /// through different methods.
        /// </summary>
        private class ForStatementDelegate : AstDelegate<SqlForStatement, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public ForStatementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlForStatement node, TContext ctx)
            {
                // VisitForStatement gets the whole statement node. Which body variant it holds is
                // visible there through the node, not from this delegate.
                owner.VisitForStatement(node, ctx);
            }

            protected override void BeforeChildren(SqlForStatement node, TContext ctx)
            {
                owner.BeforeChildrenForStatement(node, ctx);
            }

            protected override void AfterChildren(SqlForStatement node, TContext ctx)
            {
                // AfterChildrenForStatement runs for the statement node. The body delegates' own
                // hooks are separate calls.
                owner.AfterChildrenForStatement(node, ctx);
            }

            protected override void EnterNode(SqlForStatement node, TContext ctx)
            {
                owner.EnterNodeForStatement(node, ctx);
            }

            protected override void ExitNode(SqlForStatement node, TContext ctx)
            {
                owner.ExitNodeForStatement(node, ctx);
            }
        }

        /// <summary>
        /// CaseElseStatementDelegate, CaseStatementDelegate and CaseWhenStatementDelegate split the
        /// case-statement node types across three provider method sets.
        /// </summary>
        private class CaseElseStatementDelegate : AstDelegate<SqlCaseElseStatement, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public CaseElseStatementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlCaseElseStatement node, TContext ctx)
            {
                // VisitCaseElseStatement handles only the else-branch node type. The when branches
                // arrive through CaseWhenStatementDelegate.
                owner.VisitCaseElseStatement(node, ctx);
            }

            protected override void BeforeChildren(SqlCaseElseStatement node, TContext ctx)
            {
                owner.BeforeChildrenCaseElseStatement(node, ctx);
            }

            protected override void AfterChildren(SqlCaseElseStatement node, TContext ctx)
            {
                owner.AfterChildrenCaseElseStatement(node, ctx);
            }

            protected override void EnterNode(SqlCaseElseStatement node, TContext ctx)
            {
                owner.EnterNodeCaseElseStatement(node, ctx);
            }

            protected override void ExitNode(SqlCaseElseStatement node, TContext ctx)
            {
                owner.ExitNodeCaseElseStatement(node, ctx);
            }
        }

        /// <summary>
        /// CaseStatementDelegate binds the enclosing SqlCaseStatement node. Its branch nodes are
        /// routed by their own delegates.
        /// </summary>
        private class CaseStatementDelegate : AstDelegate<SqlCaseStatement, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public CaseStatementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlCaseStatement node, TContext ctx)
            {
                // The provider sees the case statement as a whole through this call, and its when
                // and else parts through their own Visit methods.
                owner.VisitCaseStatement(node, ctx);
            }

            protected override void BeforeChildren(SqlCaseStatement node, TContext ctx)
            {
                owner.BeforeChildrenCaseStatement(node, ctx);
            }

            protected override void AfterChildren(SqlCaseStatement node, TContext ctx)
            {
                // AfterChildrenCaseStatement is the point where every branch hook for this
                // statement's children has already been forwarded by the branch delegates, if the
                // walk delivers them as children.
                owner.AfterChildrenCaseStatement(node, ctx);
            }

            protected override void EnterNode(SqlCaseStatement node, TContext ctx)
            {
                owner.EnterNodeCaseStatement(node, ctx);
            }

            protected override void ExitNode(SqlCaseStatement node, TContext ctx)
            {
                owner.ExitNodeCaseStatement(node, ctx);
            }
        }

        /// <summary>
        /// CaseWhenStatementDelegate routes each SqlCaseWhenStatement branch to the
        /// CaseWhenStatement methods on the provider.
        /// </summary>
        private class CaseWhenStatementDelegate : AstDelegate<SqlCaseWhenStatement, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public CaseWhenStatementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlCaseWhenStatement node, TContext ctx)
            {
                // Each when branch is a separate node, so VisitCaseWhenStatement is called once
                // per branch the walk reaches.
                owner.VisitCaseWhenStatement(node, ctx);
            }

            protected override void BeforeChildren(SqlCaseWhenStatement node, TContext ctx)
            {
                owner.BeforeChildrenCaseWhenStatement(node, ctx);
            }

            protected override void AfterChildren(SqlCaseWhenStatement node, TContext ctx)
            {
                owner.AfterChildrenCaseWhenStatement(node, ctx);
            }

            protected override void EnterNode(SqlCaseWhenStatement node, TContext ctx)
            {
                owner.EnterNodeCaseWhenStatement(node, ctx);
            }

            protected override void ExitNode(SqlCaseWhenStatement node, TContext ctx)
            {
                owner.ExitNodeCaseWhenStatement(node, ctx);
            }
        }

        /// <summary>
        /// CompoundStatDelegate maps SqlCompoundStat nodes, keeping the Stat spelling from the node
        /// type in every provider method name.
        /// </summary>
        private class CompoundStatDelegate : AstDelegate<SqlCompoundStat, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public CompoundStatDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlCompoundStat node, TContext ctx)
            {
                // VisitCompoundStat receives the compound node with the shared context. Nested
                // statements inside it reach the provider through their own delegates.
                owner.VisitCompoundStat(node, ctx);
            }

            protected override void BeforeChildren(SqlCompoundStat node, TContext ctx)
            {
                owner.BeforeChildrenCompoundStat(node, ctx);
            }

            protected override void AfterChildren(SqlCompoundStat node, TContext ctx)
            {
                owner.AfterChildrenCompoundStat(node, ctx);
            }

            protected override void EnterNode(SqlCompoundStat node, TContext ctx)
            {
                // Enter and exit on a compound node give a provider a place to open and close
                // per-block state in ctx.
                owner.EnterNodeCompoundStat(node, ctx);
            }

            protected override void ExitNode(SqlCompoundStat node, TContext ctx)
            {
                owner.ExitNodeCompoundStat(node, ctx);
            }
        }

        /// <summary>
        /// LoopDelegate handles the SqlLoop node, and LoopBodyDelegate below handles its body type,
        /// each with separate provider methods.
        /// </summary>
        private class LoopDelegate : AstDelegate<SqlLoop, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public LoopDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlLoop node, TContext ctx)
            {
                // VisitLoop gets the loop node itself. The body is reported through VisitLoopBody
                // when the walk reaches it.
                owner.VisitLoop(node, ctx);
            }

            protected override void BeforeChildren(SqlLoop node, TContext ctx)
            {
                owner.BeforeChildrenLoop(node, ctx);
            }

            protected override void AfterChildren(SqlLoop node, TContext ctx)
            {
                owner.AfterChildrenLoop(node, ctx);
            }

            protected override void EnterNode(SqlLoop node, TContext ctx)
            {
                // Entering and leaving a loop forward to EnterNodeLoop and ExitNodeLoop with the
                // context unchanged.
                owner.EnterNodeLoop(node, ctx);
            }

            protected override void ExitNode(SqlLoop node, TContext ctx)
            {
                owner.ExitNodeLoop(node, ctx);
            }
        }

        /// <summary>
        /// LoopBodyDelegate binds SqlLoopBody nodes to the LoopBody provider methods.
        /// </summary>
        private class LoopBodyDelegate : AstDelegate<SqlLoopBody, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public LoopBodyDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlLoopBody node, TContext ctx)
            {
                // VisitLoopBody is called with the body node alone. The enclosing loop is not
                // passed, so any link to it must come through ctx.
                owner.VisitLoopBody(node, ctx);
            }

            protected override void BeforeChildren(SqlLoopBody node, TContext ctx)
            {
                owner.BeforeChildrenLoopBody(node, ctx);
            }

            protected override void AfterChildren(SqlLoopBody node, TContext ctx)
            {
                // AfterChildrenLoopBody follows the body's children, with the same single-call
                // forwarding as every other hook here.
                owner.AfterChildrenLoopBody(node, ctx);
            }

            protected override void EnterNode(SqlLoopBody node, TContext ctx)
            {
                owner.EnterNodeLoopBody(node, ctx);
            }

            protected override void ExitNode(SqlLoopBody node, TContext ctx)
            {
                owner.ExitNodeLoopBody(node, ctx);
            }
        }

        private partial class RepeatDelegate : AstDelegate<SqlRepeat, TContext>
        {
            /// <summary>
            /// Within this declaration, Visit is the only hook RepeatDelegate overrides. It keeps
            /// its own readonly provider reference like the other delegates.
            /// </summary>
            private readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The constructor matches its siblings: the request goes to the base and the provider
            /// is stored for the forwarding call.
            /// </summary>
            public RepeatDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlRepeat node, TContext ctx)
            {
                // VisitRepeat receives the repeat node and context unchanged, and whatever it does
                // is the whole effect of this hook.
                owner.VisitRepeat(node, ctx);
            }
        }
    }
}
