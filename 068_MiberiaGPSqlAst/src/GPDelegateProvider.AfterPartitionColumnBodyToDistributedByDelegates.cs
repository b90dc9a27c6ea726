/*
 * Connects GP-specific AST node types to the visiting hooks of the enclosing GPDelegateProvider,
 * which extends PgDelegateProvider. Each delegate class derives from AstDelegate for a single node
 * type and overrides Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode. Each override
 * hands the node and the context to the provider method named after that hook and node type. The
 * delegates hold no state beyond their owner reference, so all behavior, and any state kept
 * between hooks, lives in the provider's methods and in the TContext value passed through every
 * call. The hooks are protected overrides, so they run when called from within the AstDelegate
 * hierarchy, not from outside code.
 */
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Miberia.GP.Sql.Ast;

namespace Miberia.GP.Sql.Ast
{
    public abstract partial class GPDelegateProvider<TContext> : Miberia.Pg.Sql.Ast.PgDelegateProvider<TContext>
    {
        private partial class AfterPartitionColumnBodyDelegate : AstDelegate<GPAfterPartitionColumnBody, TContext>
        {
            /// <summary>
            /// Passes the GPAfterPartitionColumnBody node and the context to the owner without
            /// reading or checking either. To change how this node type is handled, change the
            /// owner's method, not this delegate.
            /// </summary>
            protected override void Visit(GPAfterPartitionColumnBody node, TContext ctx)
            {
                owner.VisitAfterPartitionColumnBody(node, ctx);
            }
            /// <summary>
            /// The owner method's name is the hook name followed by the node type name without its
            /// GP prefix. For example, BeforeChildren on GPAfterPartitionColumnBody becomes
            /// BeforeChildrenAfterPartitionColumnBody. If either name is renamed alone, the code
            /// stops compiling rather than misrouting.
            /// </summary>
            protected override void BeforeChildren(GPAfterPartitionColumnBody node, TContext ctx)
            {
                owner.BeforeChildrenAfterPartitionColumnBody(node, ctx);
            }
            /// <summary>
            /// AfterChildren gets its own owner method, separate from BeforeChildren. Swapping the
            /// two calls would still compile but would run each owner handler at the other's point
            /// in the walk.
            /// </summary>
            protected override void AfterChildren(GPAfterPartitionColumnBody node, TContext ctx)
            {
                owner.AfterChildrenAfterPartitionColumnBody(node, ctx);
            }
            /// <summary>
            /// EnterNode and ExitNode also go to separate owner methods, so the owner can tell the
            /// two events apart without inspecting the node.
            /// </summary>
            protected override void EnterNode(GPAfterPartitionColumnBody node, TContext ctx)
            {
                owner.EnterNodeAfterPartitionColumnBody(node, ctx);
            }
            protected override void ExitNode(GPAfterPartitionColumnBody node, TContext ctx)
            {
                owner.ExitNodeAfterPartitionColumnBody(node, ctx);
            }
        }

        /// <summary>
        /// The AstDelegate type argument fixes the node type, so each override below receives a
        /// GPAfterPartitionElementColumn directly and no cast is needed before forwarding.
        /// </summary>
        private class AfterPartitionElementColumnDelegate : AstDelegate<GPAfterPartitionElementColumn, TContext>
        {
            /// <summary>
            /// This is the only state the delegate keeps. Because the field is readonly, it is set
            /// once in the constructor and the delegate cannot be pointed at a different provider
            /// afterwards.
            /// </summary>
            private readonly GPDelegateProvider<TContext> owner;
            /// <summary>
            /// The VisitorRequest goes straight to the AstDelegate base and is not kept here. The
            /// owner is stored without a null check, so the caller must pass a non-null provider
            /// for the forwarded hooks to reach it.
            /// </summary>
            public AfterPartitionElementColumnDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The context passes through unchanged and the delegate has no fields for intermediate
            /// results. Anything gathered while visiting this node must therefore be kept in ctx or
            /// in the owner.
            /// </summary>
            protected override void Visit(GPAfterPartitionElementColumn node, TContext ctx)
            {
                owner.VisitAfterPartitionElementColumn(node, ctx);
            }
            protected override void BeforeChildren(GPAfterPartitionElementColumn node, TContext ctx)
            {
                owner.BeforeChildrenAfterPartitionElementColumn(node, ctx);
            }
            protected override void AfterChildren(GPAfterPartitionElementColumn node, TContext ctx)
            {
                owner.AfterChildrenAfterPartitionElementColumn(node, ctx);
            }
            protected override void EnterNode(GPAfterPartitionElementColumn node, TContext ctx)
            {
                owner.EnterNodeAfterPartitionElementColumn(node, ctx);
            }
            protected override void ExitNode(GPAfterPartitionElementColumn node, TContext ctx)
            {
                owner.ExitNodeAfterPartitionElementColumn(node, ctx);
            }
        }

        /// <summary>
        /// Because this class is nested in the generic provider, it reuses the provider's TContext.
        /// The delegate and its owner therefore always agree on the context type.
        /// </summary>
        private class AfterPartitionElementTableSpaceDelegate : AstDelegate<GPAfterPartitionElementTableSpace, TContext>
        {
            private readonly GPDelegateProvider<TContext> owner;
            /// <summary>
            /// Follows the same constructor pattern as its siblings: the request goes to the base
            /// and the provider goes to the field. A delegate built for one provider instance
            /// forwards only to that instance, even when several providers exist.
            /// </summary>
            public AfterPartitionElementTableSpaceDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(GPAfterPartitionElementTableSpace node, TContext ctx)
            {
                owner.VisitAfterPartitionElementTableSpace(node, ctx);
            }
            /// <summary>
            /// The node parameter is forwarded exactly as received. Whatever the owner's
            /// BeforeChildrenAfterPartitionElementTableSpace does with it is not checked or undone
            /// here.
            /// </summary>
            protected override void BeforeChildren(GPAfterPartitionElementTableSpace node, TContext ctx)
            {
                owner.BeforeChildrenAfterPartitionElementTableSpace(node, ctx);
            }
            protected override void AfterChildren(GPAfterPartitionElementTableSpace node, TContext ctx)
            {
                owner.AfterChildrenAfterPartitionElementTableSpace(node, ctx);
            }
            protected override void EnterNode(GPAfterPartitionElementTableSpace node, TContext ctx)
            {
                owner.EnterNodeAfterPartitionElementTableSpace(node, ctx);
            }
            protected override void ExitNode(GPAfterPartitionElementTableSpace node, TContext ctx)
            {
                owner.ExitNodeAfterPartitionElementTableSpace(node, ctx);
            }
        }

        /// <summary>
        /// Because the class is private, only GPDelegateProvider's own code can construct it. The
        /// choice of which delegate handles GPAfterPartitionElementWith nodes is therefore made
        /// inside the provider.
        /// </summary>
        private class AfterPartitionElementWithDelegate : AstDelegate<GPAfterPartitionElementWith, TContext>
        {
            /// <summary>
            /// Every hook of this delegate lands on this provider's AfterPartitionElementWith
            /// methods and on no other object.
            /// </summary>
            private readonly GPDelegateProvider<TContext> owner;
            public AfterPartitionElementWithDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(GPAfterPartitionElementWith node, TContext ctx)
            {
                // Neither node nor ctx is checked before the call, so any null handling for this
                // node type belongs to the owner's method.
                owner.VisitAfterPartitionElementWith(node, ctx);
            }
            protected override void BeforeChildren(GPAfterPartitionElementWith node, TContext ctx)
            {
                owner.BeforeChildrenAfterPartitionElementWith(node, ctx);
            }
            protected override void AfterChildren(GPAfterPartitionElementWith node, TContext ctx)
            {
                owner.AfterChildrenAfterPartitionElementWith(node, ctx);
            }
            protected override void EnterNode(GPAfterPartitionElementWith node, TContext ctx)
            {
                owner.EnterNodeAfterPartitionElementWith(node, ctx);
            }
            /// <summary>
            /// Removing this override would stop ExitNode from reaching the owner for
            /// GPAfterPartitionElementWith nodes. That is why all five hooks are forwarded, as in
            /// the other delegates.
            /// </summary>
            protected override void ExitNode(GPAfterPartitionElementWith node, TContext ctx)
            {
                owner.ExitNodeAfterPartitionElementWith(node, ctx);
            }
        }

        /// <summary>
        /// Routes GPChainedPartitionSpec nodes without branching. Its only job is to turn the
        /// generic AstDelegate hooks into calls on the provider's ChainedPartitionSpec methods.
        /// </summary>
        private class ChainedPartitionSpecDelegate : AstDelegate<GPChainedPartitionSpec, TContext>
        {
            private readonly GPDelegateProvider<TContext> owner;
            /// <summary>
            /// The owner is fixed for the delegate's lifetime because the field is readonly. The
            /// request is used only to build the base part of the object.
            /// </summary>
            public ChainedPartitionSpecDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(GPChainedPartitionSpec node, TContext ctx)
            {
                owner.VisitChainedPartitionSpec(node, ctx);
            }
            /// <summary>
            /// Paired with AfterChildren below, each going to a distinct owner method. Crossing
            /// these two calls would compile and run, but would hand each owner method the other's
            /// moment.
            /// </summary>
            protected override void BeforeChildren(GPChainedPartitionSpec node, TContext ctx)
            {
                owner.BeforeChildrenChainedPartitionSpec(node, ctx);
            }
            protected override void AfterChildren(GPChainedPartitionSpec node, TContext ctx)
            {
                owner.AfterChildrenChainedPartitionSpec(node, ctx);
            }
            protected override void EnterNode(GPChainedPartitionSpec node, TContext ctx)
            {
                owner.EnterNodeChainedPartitionSpec(node, ctx);
            }
            protected override void ExitNode(GPChainedPartitionSpec node, TContext ctx)
            {
                owner.ExitNodeChainedPartitionSpec(node, ctx);
            }
        }

        /// <summary>
        /// Because these hooks are protected overrides, outside code cannot call them on a
        /// GPDefaultPartitionElement delegate directly. They run only when called from within the
        /// AstDelegate hierarchy.
        /// </summary>
        private class DefaultPartitionElementDelegate : AstDelegate<GPDefaultPartitionElement, TContext>
        {
            private readonly GPDelegateProvider<TContext> owner;
            /// <summary>
            /// Like the other constructors, it accepts the provider as an argument instead of
            /// creating one. This lets one provider share itself among all of its delegates.
            /// </summary>
            public DefaultPartitionElementDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(GPDefaultPartitionElement node, TContext ctx)
            {
                // Arguments are passed node first, then context, which is the parameter order
                // every owner call in this file uses. Keep that order when adding new owner
                // methods.
                owner.VisitDefaultPartitionElement(node, ctx);
            }
            protected override void BeforeChildren(GPDefaultPartitionElement node, TContext ctx)
            {
                owner.BeforeChildrenDefaultPartitionElement(node, ctx);
            }
            protected override void AfterChildren(GPDefaultPartitionElement node, TContext ctx)
            {
                owner.AfterChildrenDefaultPartitionElement(node, ctx);
            }
            protected override void EnterNode(GPDefaultPartitionElement node, TContext ctx)
            {
                owner.EnterNodeDefaultPartitionElement(node, ctx);
            }
            protected override void ExitNode(GPDefaultPartitionElement node, TContext ctx)
            {
                owner.ExitNodeDefaultPartitionElement(node, ctx);
            }
        }

        /// <summary>
        /// Binds GPEndPartitionElement. Under the naming scheme, EnterNode here calls
        /// EnterNodeEndPartitionElement and ExitNode calls ExitNodeEndPartitionElement.
        /// </summary>
        private class EndPartitionElementDelegate : AstDelegate<GPEndPartitionElement, TContext>
        {
            private readonly GPDelegateProvider<TContext> owner;
            /// <summary>
            /// The owner and the request are the only inputs. Nothing else is configured per
            /// delegate, so two delegates of this type built from the same provider behave
            /// identically.
            /// </summary>
            public EndPartitionElementDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(GPEndPartitionElement node, TContext ctx)
            {
                owner.VisitEndPartitionElement(node, ctx);
            }
            protected override void BeforeChildren(GPEndPartitionElement node, TContext ctx)
            {
                owner.BeforeChildrenEndPartitionElement(node, ctx);
            }
            protected override void AfterChildren(GPEndPartitionElement node, TContext ctx)
            {
                owner.AfterChildrenEndPartitionElement(node, ctx);
            }
            protected override void EnterNode(GPEndPartitionElement node, TContext ctx)
            {
                // The delegate keeps nothing between EnterNode and ExitNode. If the owner changes
                // ctx in one hook and needs it undone in the other, the owner's own methods must
                // do that.
                owner.EnterNodeEndPartitionElement(node, ctx);
            }
            protected override void ExitNode(GPEndPartitionElement node, TContext ctx)
            {
                owner.ExitNodeEndPartitionElement(node, ctx);
            }
        }

        /// <summary>
        /// Binds GPEveryPartitionElement. Because TContext comes from the enclosing generic
        /// provider, one provider instance and all of its delegates share a single context type.
        /// </summary>
        private class EveryPartitionElementDelegate : AstDelegate<GPEveryPartitionElement, TContext>
        {
            /// <summary>
            /// A nested class may call any member of its enclosing provider, whatever that member's
            /// access level. So the owner methods reached through this field need not be public.
            /// </summary>
            private readonly GPDelegateProvider<TContext> owner;
            public EveryPartitionElementDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(GPEveryPartitionElement node, TContext ctx)
            {
                // Calls VisitEveryPartitionElement and returns nothing back to the base. Any
                // result of visiting this node must be recorded in ctx or the owner.
                owner.VisitEveryPartitionElement(node, ctx);
            }
            protected override void BeforeChildren(GPEveryPartitionElement node, TContext ctx)
            {
                owner.BeforeChildrenEveryPartitionElement(node, ctx);
            }
            protected override void AfterChildren(GPEveryPartitionElement node, TContext ctx)
            {
                owner.AfterChildrenEveryPartitionElement(node, ctx);
            }
            protected override void EnterNode(GPEveryPartitionElement node, TContext ctx)
            {
                owner.EnterNodeEveryPartitionElement(node, ctx);
            }
            protected override void ExitNode(GPEveryPartitionElement node, TContext ctx)
            {
                owner.ExitNodeEveryPartitionElement(node, ctx);
            }
        }

        /// <summary>
        /// Binds GPParenthesizedPartitionSpec. The delegate forwards every hook with no conditions,
        /// so any distinction between forms of this node has to be made in the owner's methods.
        /// </summary>
        private class ParenthesizedPartitionSpecDelegate : AstDelegate<GPParenthesizedPartitionSpec, TContext>
        {
            private readonly GPDelegateProvider<TContext> owner;
            public ParenthesizedPartitionSpecDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                // Stores the provider so the five overrides below can reach it. The request
                // argument is used only by the base constructor.
                this.owner = owner;
            }

            protected override void Visit(GPParenthesizedPartitionSpec node, TContext ctx)
            {
                owner.VisitParenthesizedPartitionSpec(node, ctx);
            }
            protected override void BeforeChildren(GPParenthesizedPartitionSpec node, TContext ctx)
            {
                owner.BeforeChildrenParenthesizedPartitionSpec(node, ctx);
            }
            /// <summary>
            /// AfterChildren reaches AfterChildrenParenthesizedPartitionSpec with the same node
            /// instance that BeforeChildren received.
            /// </summary>
            protected override void AfterChildren(GPParenthesizedPartitionSpec node, TContext ctx)
            {
                owner.AfterChildrenParenthesizedPartitionSpec(node, ctx);
            }
            protected override void EnterNode(GPParenthesizedPartitionSpec node, TContext ctx)
            {
                owner.EnterNodeParenthesizedPartitionSpec(node, ctx);
            }
            protected override void ExitNode(GPParenthesizedPartitionSpec node, TContext ctx)
            {
                owner.ExitNodeParenthesizedPartitionSpec(node, ctx);
            }
        }

        /// <summary>
        /// Following the naming scheme, GPPartitionBy maps to VisitPartitionBy,
        /// BeforeChildrenPartitionBy, AfterChildrenPartitionBy, EnterNodePartitionBy and
        /// ExitNodePartitionBy: one owner method per hook.
        /// </summary>
        private class PartitionByDelegate : AstDelegate<GPPartitionBy, TContext>
        {
            private readonly GPDelegateProvider<TContext> owner;
            /// <summary>
            /// As with every delegate here, the constructor does no work beyond storing the owner
            /// and passing the request on. Building one is cheap and has no side effects in this
            /// class.
            /// </summary>
            public PartitionByDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(GPPartitionBy node, TContext ctx)
            {
                owner.VisitPartitionBy(node, ctx);
            }
            protected override void BeforeChildren(GPPartitionBy node, TContext ctx)
            {
                owner.BeforeChildrenPartitionBy(node, ctx);
            }
            protected override void AfterChildren(GPPartitionBy node, TContext ctx)
            {
                owner.AfterChildrenPartitionBy(node, ctx);
            }
            protected override void EnterNode(GPPartitionBy node, TContext ctx)
            {
                // Routes EnterNode to the owner's PartitionBy method, separate from the Visit hook
                // above. The owner can handle entering the node and visiting it independently.
                owner.EnterNodePartitionBy(node, ctx);
            }
            protected override void ExitNode(GPPartitionBy node, TContext ctx)
            {
                owner.ExitNodePartitionBy(node, ctx);
            }
        }

        /// <summary>
        /// Binds GPPartitionElement. This delegate and those for the more specific element types
        /// are separate classes, each selected by its exact type argument, and none forwards to
        /// another.
        /// </summary>
        private class PartitionElementDelegate : AstDelegate<GPPartitionElement, TContext>
        {
            private readonly GPDelegateProvider<TContext> owner;
            /// <summary>
            /// The provider is kept by reference, so any state the owner updates during one hook is
            /// visible to it in later hooks of this or any other delegate.
            /// </summary>
            public PartitionElementDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(GPPartitionElement node, TContext ctx)
            {
                // Calls VisitPartitionElement on the owner and passes the node through without
                // narrowing or converting it.
                owner.VisitPartitionElement(node, ctx);
            }
            protected override void BeforeChildren(GPPartitionElement node, TContext ctx)
            {
                owner.BeforeChildrenPartitionElement(node, ctx);
            }
            protected override void AfterChildren(GPPartitionElement node, TContext ctx)
            {
                owner.AfterChildrenPartitionElement(node, ctx);
            }
            protected override void EnterNode(GPPartitionElement node, TContext ctx)
            {
                owner.EnterNodePartitionElement(node, ctx);
            }
            protected override void ExitNode(GPPartitionElement node, TContext ctx)
            {
                owner.ExitNodePartitionElement(node, ctx);
            }
        }

        /// <summary>
        /// The longest node type name here still follows the scheme:
        /// GPPartitionElementWithSubpartitionSpec drops its GP prefix and is prefixed with the hook
        /// name, so Visit calls VisitPartitionElementWithSubpartitionSpec.
        /// </summary>
        private class PartitionElementWithSubpartitionSpecDelegate : AstDelegate<GPPartitionElementWithSubpartitionSpec, TContext>
        {
            private readonly GPDelegateProvider<TContext> owner;
            /// <summary>
            /// Keeps only the provider. The subpartition part of this node is reached through the
            /// owner's methods, not through anything stored here.
            /// </summary>
            public PartitionElementWithSubpartitionSpecDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(GPPartitionElementWithSubpartitionSpec node, TContext ctx)
            {
                owner.VisitPartitionElementWithSubpartitionSpec(node, ctx);
            }
            protected override void BeforeChildren(GPPartitionElementWithSubpartitionSpec node, TContext ctx)
            {
                owner.BeforeChildrenPartitionElementWithSubpartitionSpec(node, ctx);
            }
            protected override void AfterChildren(GPPartitionElementWithSubpartitionSpec node, TContext ctx)
            {
                // Called with the same node as the matching BeforeChildren call, so the owner can
                // pair work between the two by node identity if it needs to.
                owner.AfterChildrenPartitionElementWithSubpartitionSpec(node, ctx);
            }
            protected override void EnterNode(GPPartitionElementWithSubpartitionSpec node, TContext ctx)
            {
                owner.EnterNodePartitionElementWithSubpartitionSpec(node, ctx);
            }
            protected override void ExitNode(GPPartitionElementWithSubpartitionSpec node, TContext ctx)
            {
                owner.ExitNodePartitionElementWithSubpartitionSpec(node, ctx);
            }
        }

        /// <summary>
        /// Binds GPPartitionName, whose hooks go to the provider's PartitionName methods. The
        /// delegate never reads the name itself.
        /// </summary>
        private class PartitionNameDelegate : AstDelegate<GPPartitionName, TContext>
        {
            private readonly GPDelegateProvider<TContext> owner;
            /// <summary>
            /// Constructed like the others. A wrong provider passed here would quietly route this
            /// node type's hooks to that provider instead.
            /// </summary>
            public PartitionNameDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(GPPartitionName node, TContext ctx)
            {
                // The node is forwarded as is. Reading or validating the name is entirely up to
                // VisitPartitionName on the owner.
                owner.VisitPartitionName(node, ctx);
            }
            protected override void BeforeChildren(GPPartitionName node, TContext ctx)
            {
                owner.BeforeChildrenPartitionName(node, ctx);
            }
            protected override void AfterChildren(GPPartitionName node, TContext ctx)
            {
                owner.AfterChildrenPartitionName(node, ctx);
            }
            protected override void EnterNode(GPPartitionName node, TContext ctx)
            {
                owner.EnterNodePartitionName(node, ctx);
            }
            protected override void ExitNode(GPPartitionName node, TContext ctx)
            {
                owner.ExitNodePartitionName(node, ctx);
            }
        }

        /// <summary>
        /// Binds GPPartitionOrSubpartitionSpec with its own delegate and owner methods, separate
        /// from those for GPSubpartitionBy and GPPartitionBy, so each type argument reaches only
        /// its own methods.
        /// </summary>
        private class PartitionOrSubpartitionSpecDelegate : AstDelegate<GPPartitionOrSubpartitionSpec, TContext>
        {
            private readonly GPDelegateProvider<TContext> owner;
            /// <summary>
            /// Accepts the owning provider and the request. Only the provider is kept by this
            /// class.
            /// </summary>
            public PartitionOrSubpartitionSpecDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(GPPartitionOrSubpartitionSpec node, TContext ctx)
            {
                owner.VisitPartitionOrSubpartitionSpec(node, ctx);
            }
            protected override void BeforeChildren(GPPartitionOrSubpartitionSpec node, TContext ctx)
            {
                owner.BeforeChildrenPartitionOrSubpartitionSpec(node, ctx);
            }
            protected override void AfterChildren(GPPartitionOrSubpartitionSpec node, TContext ctx)
            {
                owner.AfterChildrenPartitionOrSubpartitionSpec(node, ctx);
            }
            protected override void EnterNode(GPPartitionOrSubpartitionSpec node, TContext ctx)
            {
                // EnterNodePartitionOrSubpartitionSpec receives the unchanged context. A context
                // change the owner makes here is visible to later hooks because the same ctx value
                // is passed along.
                owner.EnterNodePartitionOrSubpartitionSpec(node, ctx);
            }
            protected override void ExitNode(GPPartitionOrSubpartitionSpec node, TContext ctx)
            {
                owner.ExitNodePartitionOrSubpartitionSpec(node, ctx);
            }
        }

        /// <summary>
        /// Binds GPStartOrEndPartitionElement. Separate delegates exist for GPStartPartitionElement
        /// and GPEndPartitionElement, and this class does not send hooks to their owner methods.
        /// </summary>
        private class StartOrEndPartitionElementDelegate : AstDelegate<GPStartOrEndPartitionElement, TContext>
        {
            private readonly GPDelegateProvider<TContext> owner;
            /// <summary>
            /// Nothing is done with the node type at construction time. The type is fixed only by
            /// the class's AstDelegate type argument.
            /// </summary>
            public StartOrEndPartitionElementDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(GPStartOrEndPartitionElement node, TContext ctx)
            {
                // Calls the StartOrEnd owner method, not the Start or End variants. Editing this
                // line to call one of those would change which handler sees these nodes.
                owner.VisitStartOrEndPartitionElement(node, ctx);
            }
            protected override void BeforeChildren(GPStartOrEndPartitionElement node, TContext ctx)
            {
                owner.BeforeChildrenStartOrEndPartitionElement(node, ctx);
            }
            protected override void AfterChildren(GPStartOrEndPartitionElement node, TContext ctx)
            {
                owner.AfterChildrenStartOrEndPartitionElement(node, ctx);
            }
            protected override void EnterNode(GPStartOrEndPartitionElement node, TContext ctx)
            {
                owner.EnterNodeStartOrEndPartitionElement(node, ctx);
            }
            protected override void ExitNode(GPStartOrEndPartitionElement node, TContext ctx)
            {
                owner.ExitNodeStartOrEndPartitionElement(node, ctx);
            }
        }

        /// <summary>
        /// Binds GPStartPartitionElement to the owner's StartPartitionElement methods, under the
        /// same hook-plus-name scheme as its siblings.
        /// </summary>
        private class StartPartitionElementDelegate : AstDelegate<GPStartPartitionElement, TContext>
        {
            private readonly GPDelegateProvider<TContext> owner;
            /// <summary>
            /// Follows the same two-argument constructor as every delegate that declares one in
            /// this file.
            /// </summary>
            public StartPartitionElementDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(GPStartPartitionElement node, TContext ctx)
            {
                owner.VisitStartPartitionElement(node, ctx);
            }
            protected override void BeforeChildren(GPStartPartitionElement node, TContext ctx)
            {
                owner.BeforeChildrenStartPartitionElement(node, ctx);
            }
            protected override void AfterChildren(GPStartPartitionElement node, TContext ctx)
            {
                owner.AfterChildrenStartPartitionElement(node, ctx);
            }
            protected override void EnterNode(GPStartPartitionElement node, TContext ctx)
            {
                owner.EnterNodeStartPartitionElement(node, ctx);
            }
            protected override void ExitNode(GPStartPartitionElement node, TContext ctx)
            {
                // ExitNodeStartPartitionElement is the last owner method this delegate can reach.
                // No cleanup happens in the delegate after it returns.
                owner.ExitNodeStartPartitionElement(node, ctx);
            }
        }

        /// <summary>
        /// Binds GPSubpartitionBy to the provider's SubpartitionBy methods, separate from the
        /// PartitionBy delegate.
        /// </summary>
        private class SubpartitionByDelegate : AstDelegate<GPSubpartitionBy, TContext>
        {
            private readonly GPDelegateProvider<TContext> owner;
            /// <summary>
            /// The provider given here is the one whose SubpartitionBy methods all five hooks call.
            /// </summary>
            public SubpartitionByDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(GPSubpartitionBy node, TContext ctx)
            {
                // Visit reaches VisitSubpartitionBy with node and ctx exactly as received.
                owner.VisitSubpartitionBy(node, ctx);
            }
            protected override void BeforeChildren(GPSubpartitionBy node, TContext ctx)
            {
                owner.BeforeChildrenSubpartitionBy(node, ctx);
            }
            protected override void AfterChildren(GPSubpartitionBy node, TContext ctx)
            {
                owner.AfterChildrenSubpartitionBy(node, ctx);
            }
            protected override void EnterNode(GPSubpartitionBy node, TContext ctx)
            {
                owner.EnterNodeSubpartitionBy(node, ctx);
            }
            protected override void ExitNode(GPSubpartitionBy node, TContext ctx)
            {
                owner.ExitNodeSubpartitionBy(node, ctx);
            }
        }

        /// <summary>
        /// GPSubpartitionElement, GPSubpartitionElementBody and GPSubpartitionElements each have
        /// their own delegate. Mixing up the singular, body and plural owner methods when editing
        /// would route hooks to the wrong handler.
        /// </summary>
        private class SubpartitionElementDelegate : AstDelegate<GPSubpartitionElement, TContext>
        {
            private readonly GPDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the owner for the singular SubpartitionElement methods.
            /// </summary>
            public SubpartitionElementDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(GPSubpartitionElement node, TContext ctx)
            {
                owner.VisitSubpartitionElement(node, ctx);
            }
            protected override void BeforeChildren(GPSubpartitionElement node, TContext ctx)
            {
                owner.BeforeChildrenSubpartitionElement(node, ctx);
            }
            protected override void AfterChildren(GPSubpartitionElement node, TContext ctx)
            {
                owner.AfterChildrenSubpartitionElement(node, ctx);
            }
            protected override void EnterNode(GPSubpartitionElement node, TContext ctx)
            {
                owner.EnterNodeSubpartitionElement(node, ctx);
            }
            protected override void ExitNode(GPSubpartitionElement node, TContext ctx)
            {
                owner.ExitNodeSubpartitionElement(node, ctx);
            }
        }

        /// <summary>
        /// Binds GPSubpartitionElementBody, with hooks going to the owner's SubpartitionElementBody
        /// methods rather than those for the element itself.
        /// </summary>
        private class SubpartitionElementBodyDelegate : AstDelegate<GPSubpartitionElementBody, TContext>
        {
            private readonly GPDelegateProvider<TContext> owner;
            public SubpartitionElementBodyDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(GPSubpartitionElementBody node, TContext ctx)
            {
                // Passes the body node to VisitSubpartitionElementBody. No child is picked out or
                // skipped here.
                owner.VisitSubpartitionElementBody(node, ctx);
            }
            protected override void BeforeChildren(GPSubpartitionElementBody node, TContext ctx)
            {
                owner.BeforeChildrenSubpartitionElementBody(node, ctx);
            }
            protected override void AfterChildren(GPSubpartitionElementBody node, TContext ctx)
            {
                owner.AfterChildrenSubpartitionElementBody(node, ctx);
            }
            protected override void EnterNode(GPSubpartitionElementBody node, TContext ctx)
            {
                owner.EnterNodeSubpartitionElementBody(node, ctx);
            }
            protected override void ExitNode(GPSubpartitionElementBody node, TContext ctx)
            {
                owner.ExitNodeSubpartitionElementBody(node, ctx);
            }
        }

        /// <summary>
        /// Binds the plural GPSubpartitionElements, whose hooks call the owner's
        /// SubpartitionElements methods.
        /// </summary>
        private class SubpartitionElementsDelegate : AstDelegate<GPSubpartitionElements, TContext>
        {
            private readonly GPDelegateProvider<TContext> owner;
            public SubpartitionElementsDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(GPSubpartitionElements node, TContext ctx)
            {
                owner.VisitSubpartitionElements(node, ctx);
            }
            protected override void BeforeChildren(GPSubpartitionElements node, TContext ctx)
            {
                // The node passed to BeforeChildrenSubpartitionElements is the collection-level
                // node, not one of its entries. Entries reach the owner through their own
                // delegate.
                owner.BeforeChildrenSubpartitionElements(node, ctx);
            }
            protected override void AfterChildren(GPSubpartitionElements node, TContext ctx)
            {
                owner.AfterChildrenSubpartitionElements(node, ctx);
            }
            protected override void EnterNode(GPSubpartitionElements node, TContext ctx)
            {
                owner.EnterNodeSubpartitionElements(node, ctx);
            }
            protected override void ExitNode(GPSubpartitionElements node, TContext ctx)
            {
                owner.ExitNodeSubpartitionElements(node, ctx);
            }
        }

        /// <summary>
        /// Binds GPSubpartitionTemplate to the provider's SubpartitionTemplate methods with the
        /// same five-hook forwarding.
        /// </summary>
        private class SubpartitionTemplateDelegate : AstDelegate<GPSubpartitionTemplate, TContext>
        {
            private readonly GPDelegateProvider<TContext> owner;
            public SubpartitionTemplateDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(GPSubpartitionTemplate node, TContext ctx)
            {
                // VisitSubpartitionTemplate receives the node unchanged. Any use of the template
                // elsewhere in the tree is the owner's concern.
                owner.VisitSubpartitionTemplate(node, ctx);
            }
            protected override void BeforeChildren(GPSubpartitionTemplate node, TContext ctx)
            {
                owner.BeforeChildrenSubpartitionTemplate(node, ctx);
            }
            protected override void AfterChildren(GPSubpartitionTemplate node, TContext ctx)
            {
                owner.AfterChildrenSubpartitionTemplate(node, ctx);
            }
            protected override void EnterNode(GPSubpartitionTemplate node, TContext ctx)
            {
                owner.EnterNodeSubpartitionTemplate(node, ctx);
            }
            protected override void ExitNode(GPSubpartitionTemplate node, TContext ctx)
            {
                owner.ExitNodeSubpartitionTemplate(node, ctx);
            }
        }

        /// <summary>
        /// Binds GPValuesPartitionElement. Any values the node holds are read by the owner, not by
        /// this delegate.
        /// </summary>
        private class ValuesPartitionElementDelegate : AstDelegate<GPValuesPartitionElement, TContext>
        {
            private readonly GPDelegateProvider<TContext> owner;
            public ValuesPartitionElementDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(GPValuesPartitionElement node, TContext ctx)
            {
                // Passes node and ctx to VisitValuesPartitionElement without evaluating or copying
                // anything from the node.
                owner.VisitValuesPartitionElement(node, ctx);
            }
            protected override void BeforeChildren(GPValuesPartitionElement node, TContext ctx)
            {
                owner.BeforeChildrenValuesPartitionElement(node, ctx);
            }
            protected override void AfterChildren(GPValuesPartitionElement node, TContext ctx)
            {
                owner.AfterChildrenValuesPartitionElement(node, ctx);
            }
            protected override void EnterNode(GPValuesPartitionElement node, TContext ctx)
            {
                owner.EnterNodeValuesPartitionElement(node, ctx);
            }
            protected override void ExitNode(GPValuesPartitionElement node, TContext ctx)
            {
                owner.ExitNodeValuesPartitionElement(node, ctx);
            }
        }

        /// <summary>
        /// Binds GPCursorProperties with the same forwarding pattern used for the partition node
        /// types above, which keeps hook routing uniform across all of these GP node types.
        /// </summary>
        private class CursorPropertiesDelegate : AstDelegate<GPCursorProperties, TContext>
        {
            private readonly GPDelegateProvider<TContext> owner;
            public CursorPropertiesDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(GPCursorProperties node, TContext ctx)
            {
                // Calls VisitCursorProperties on the owner. The delegate adds no handling specific
                // to cursor properties.
                owner.VisitCursorProperties(node, ctx);
            }
            protected override void BeforeChildren(GPCursorProperties node, TContext ctx)
            {
                owner.BeforeChildrenCursorProperties(node, ctx);
            }
            protected override void AfterChildren(GPCursorProperties node, TContext ctx)
            {
                owner.AfterChildrenCursorProperties(node, ctx);
            }
            protected override void EnterNode(GPCursorProperties node, TContext ctx)
            {
                owner.EnterNodeCursorProperties(node, ctx);
            }
            protected override void ExitNode(GPCursorProperties node, TContext ctx)
            {
                owner.ExitNodeCursorProperties(node, ctx);
            }
        }

        /// <summary>
        /// Binds GPParallelRetrieve to the provider's ParallelRetrieve methods through the five
        /// forwarded hooks.
        /// </summary>
        private class ParallelRetrieveDelegate : AstDelegate<GPParallelRetrieve, TContext>
        {
            private readonly GPDelegateProvider<TContext> owner;
            public ParallelRetrieveDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(GPParallelRetrieve node, TContext ctx)
            {
                // Forwards to VisitParallelRetrieve. Despite the name, nothing in this delegate
                // starts work in parallel: each call runs directly on the caller's thread.
                owner.VisitParallelRetrieve(node, ctx);
            }
            protected override void BeforeChildren(GPParallelRetrieve node, TContext ctx)
            {
                owner.BeforeChildrenParallelRetrieve(node, ctx);
            }
            protected override void AfterChildren(GPParallelRetrieve node, TContext ctx)
            {
                owner.AfterChildrenParallelRetrieve(node, ctx);
            }
            protected override void EnterNode(GPParallelRetrieve node, TContext ctx)
            {
                owner.EnterNodeParallelRetrieve(node, ctx);
            }
            protected override void ExitNode(GPParallelRetrieve node, TContext ctx)
            {
                owner.ExitNodeParallelRetrieve(node, ctx);
            }
        }

        /// <summary>
        /// Binds GPDistributed. It is a separate class from the GPDistributedBy delegate below, so
        /// each node type reaches only its own owner methods.
        /// </summary>
        private class DistributedDelegate : AstDelegate<GPDistributed, TContext>
        {
            private readonly GPDelegateProvider<TContext> owner;
            public DistributedDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(GPDistributed node, TContext ctx)
            {
                // Forwards Visit to VisitDistributed with node and ctx unchanged.
                owner.VisitDistributed(node, ctx);
            }
            protected override void BeforeChildren(GPDistributed node, TContext ctx)
            {
                owner.BeforeChildrenDistributed(node, ctx);
            }
            protected override void AfterChildren(GPDistributed node, TContext ctx)
            {
                owner.AfterChildrenDistributed(node, ctx);
            }
            protected override void EnterNode(GPDistributed node, TContext ctx)
            {
                owner.EnterNodeDistributed(node, ctx);
            }
            protected override void ExitNode(GPDistributed node, TContext ctx)
            {
                owner.ExitNodeDistributed(node, ctx);
            }
        }

        /// <summary>
        /// Binds GPDistributedBy to the provider's DistributedBy methods, completing the set of
        /// full forwarding delegates in this part of the provider.
        /// </summary>
        private class DistributedByDelegate : AstDelegate<GPDistributedBy, TContext>
        {
            private readonly GPDelegateProvider<TContext> owner;
            public DistributedByDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(GPDistributedBy node, TContext ctx)
            {
                // VisitDistributedBy receives the node exactly as given by the base.
                owner.VisitDistributedBy(node, ctx);
            }
            protected override void BeforeChildren(GPDistributedBy node, TContext ctx)
            {
                owner.BeforeChildrenDistributedBy(node, ctx);
            }
            protected override void AfterChildren(GPDistributedBy node, TContext ctx)
            {
                owner.AfterChildrenDistributedBy(node, ctx);
            }
            protected override void EnterNode(GPDistributedBy node, TContext ctx)
            {
                owner.EnterNodeDistributedBy(node, ctx);
            }
            protected override void ExitNode(GPDistributedBy node, TContext ctx)
            {
                // Last forwarded hook for GPDistributedBy. As in every delegate here, nothing runs
                // in the delegate after the owner method returns.
                owner.ExitNodeDistributedBy(node, ctx);
            }
        }

        private partial class DistributedByBodyDelegate : AstDelegate<GPDistributedByBody, TContext>
        {
        }
    }
}
