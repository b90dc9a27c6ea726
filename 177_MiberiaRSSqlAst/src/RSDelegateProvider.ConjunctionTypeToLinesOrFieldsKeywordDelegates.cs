/*
 * Routes visitor callbacks for a set of RS syntax-tree node types back to the enclosing
 * RSDelegateProvider. Each nested class is an AstDelegate bound to one node type. Its Visit,
 * BeforeChildren, AfterChildren, EnterNode and ExitNode overrides hold no logic of their own. They
 * pass the typed node and the caller's TContext straight to the provider method with the matching
 * name. The AstDelegate base decides when and in what order those hooks fire, so the delegates add
 * no ordering. Behaviour for a node type changes by overriding the provider's methods, not by
 * editing these classes.
 */
using System.Collections.Immutable;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Miberia.Pg.Sql.Ast;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.RS.Sql.Ast;

public abstract partial class RSDelegateProvider<TContext> : PgDelegateProvider<TContext> {
    /// <summary>
    /// Adapter for RSConjunctionType nodes: it keeps a reference to its provider and turns every
    /// hook the base raises for this node type into a call on that provider.
    /// </summary>
    private class ConjunctionTypeDelegate : AstDelegate<RSConjunctionType, TContext> {
        /// <summary>
        /// The provider that receives every forwarded call. It is readonly and set only in the
        /// constructor, so one delegate instance stays bound to one provider for its whole life.
        /// </summary>
        private readonly RSDelegateProvider<TContext> owner;

        /// <summary>
        /// The request goes to the AstDelegate base unchanged, and this class never reads it again.
        /// The owner is stored without a null check, so a null owner only fails later, with a
        /// NullReferenceException on the first hook call.
        /// </summary>
        public ConjunctionTypeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }

        /// <summary>
        /// The node arrives already typed as RSConjunctionType, so VisitConjunctionType on the
        /// provider gets it without a cast; the same ctx instance is passed on, which lets the
        /// provider's hooks share state through it.
        /// </summary>
        protected override void Visit(RSConjunctionType node, TContext ctx) {
            this.owner.VisitConjunctionType(node, ctx);
        }

        /// <summary>
        /// BeforeChildren and AfterChildren form a pair around the node's children. This one
        /// forwards the first half to the provider as BeforeChildrenConjunctionType.
        /// </summary>
        protected override void BeforeChildren(RSConjunctionType node, TContext ctx) {
            this.owner.BeforeChildrenConjunctionType(node, ctx);
        }

        /// <summary>
        /// This is the second half of the pair that BeforeChildren opens. It passes the same node
        /// and context on to the provider's AfterChildrenConjunctionType.
        /// </summary>
        protected override void AfterChildren(RSConjunctionType node, TContext ctx) {
            this.owner.AfterChildrenConjunctionType(node, ctx);
        }

        /// <summary>
        /// The enter and exit hooks are forwarded separately from the children hooks. A provider
        /// can therefore override any one of the five methods for this node type without touching
        /// the others.
        /// </summary>
        protected override void EnterNode(RSConjunctionType node, TContext ctx) {
            this.owner.EnterNodeConjunctionType(node, ctx);
        }

        /// <summary>
        /// This forwards to the provider's ExitNodeConjunctionType. Keeping it apart from
        /// AfterChildren lets a provider act at node exit while leaving the children hooks
        /// unchanged.
        /// </summary>
        protected override void ExitNode(RSConjunctionType node, TContext ctx) {
            this.owner.ExitNodeConjunctionType(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for RSForDataShares nodes, built the same way as the conjunction delegate. It stores
    /// the provider and forwards five hooks to the provider's ForDataShares methods.
    /// </summary>
    private class ForDataSharesDelegate : AstDelegate<RSForDataShares, TContext> {
        /// <summary>
        /// This holds the provider that the ForDataShares hooks are routed to. The field cannot be
        /// reassigned after construction.
        /// </summary>
        private readonly RSDelegateProvider<TContext> owner;

        /// <summary>
        /// The constructor only hands the request to the base class and keeps the owner. It does no
        /// other set-up, so creating the delegate has no side effects in this file.
        /// </summary>
        public ForDataSharesDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }

        /// <summary>
        /// The typed node and the unchanged context go to VisitForDataShares. Whatever work that
        /// provider method does on the provider, the context or the node is the whole effect of
        /// this hook.
        /// </summary>
        protected override void Visit(RSForDataShares node, TContext ctx) {
            this.owner.VisitForDataShares(node, ctx);
        }

        /// <summary>
        /// This forwards to BeforeChildrenForDataShares. Any set-up the provider needs before the
        /// children of an RSForDataShares node are handled belongs there, not here.
        /// </summary>
        protected override void BeforeChildren(RSForDataShares node, TContext ctx) {
            this.owner.BeforeChildrenForDataShares(node, ctx);
        }

        protected override void AfterChildren(RSForDataShares node, TContext ctx) {
            this.owner.AfterChildrenForDataShares(node, ctx);
        }

        protected override void EnterNode(RSForDataShares node, TContext ctx) {
            this.owner.EnterNodeForDataShares(node, ctx);
        }

        /// <summary>
        /// This is the exit hook for RSForDataShares. It forwards to ExitNodeForDataShares and
        /// keeps the same node and context as the matching EnterNode call.
        /// </summary>
        protected override void ExitNode(RSForDataShares node, TContext ctx) {
            this.owner.ExitNodeForDataShares(node, ctx);
        }
    }

    private partial class AlterDropPartitionDelegate : AstDelegate<RSAlterDropPartition, TContext> {
        /// <summary>
        /// This partial delegate for RSAlterDropPartition forwards four hooks to the provider:
        /// BeforeChildren, AfterChildren, EnterNode and ExitNode. The owner field and the Visit
        /// override are not declared in this block.
        /// </summary>
        protected override void BeforeChildren(RSAlterDropPartition node, TContext ctx) {
            this.owner.BeforeChildrenAlterDropPartition(node, ctx);
        }

        /// <summary>
        /// This passes the node and context to AfterChildrenAlterDropPartition. It uses the same
        /// this.owner reference as the other hooks in this class.
        /// </summary>
        protected override void AfterChildren(RSAlterDropPartition node, TContext ctx) {
            this.owner.AfterChildrenAlterDropPartition(node, ctx);
        }

        /// <summary>
        /// This routes the enter hook to the provider as EnterNodeAlterDropPartition and does no
        /// work of its own.
        /// </summary>
        protected override void EnterNode(RSAlterDropPartition node, TContext ctx) {
            this.owner.EnterNodeAlterDropPartition(node, ctx);
        }

        /// <summary>
        /// This routes the exit hook to ExitNodeAlterDropPartition, so all node-exit behaviour for
        /// this type is set by the provider.
        /// </summary>
        protected override void ExitNode(RSAlterDropPartition node, TContext ctx) {
            this.owner.ExitNodeAlterDropPartition(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for RSAlterEncodeAuto nodes: all five hooks go to the AlterEncodeAuto methods on the
    /// owning provider.
    /// </summary>
    private class AlterEncodeAutoDelegate : AstDelegate<RSAlterEncodeAuto, TContext> {
        private readonly RSDelegateProvider<TContext> owner;

        /// <summary>
        /// The constructor stores the owner for the hooks and sends the request to the base. It has
        /// the same shape as the other constructors in this file.
        /// </summary>
        public AlterEncodeAutoDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }

        /// <summary>
        /// This forwards to VisitAlterEncodeAuto, so the RSAlterEncodeAuto node reaches the
        /// provider already strongly typed.
        /// </summary>
        protected override void Visit(RSAlterEncodeAuto node, TContext ctx) {
            this.owner.VisitAlterEncodeAuto(node, ctx);
        }

        protected override void BeforeChildren(RSAlterEncodeAuto node, TContext ctx) {
            this.owner.BeforeChildrenAlterEncodeAuto(node, ctx);
        }

        protected override void AfterChildren(RSAlterEncodeAuto node, TContext ctx) {
            this.owner.AfterChildrenAlterEncodeAuto(node, ctx);
        }

        protected override void EnterNode(RSAlterEncodeAuto node, TContext ctx) {
            this.owner.EnterNodeAlterEncodeAuto(node, ctx);
        }

        protected override void ExitNode(RSAlterEncodeAuto node, TContext ctx) {
            this.owner.ExitNodeAlterEncodeAuto(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for RSAlterMaskingForDatashares nodes. It follows the same owner-plus-five-hooks
    /// pattern, and the provider's method names keep the node's "Datashares" spelling.
    /// </summary>
    private class AlterMaskingForDatasharesDelegate : AstDelegate<RSAlterMaskingForDatashares, TContext> {
        private readonly RSDelegateProvider<TContext> owner;

        public AlterMaskingForDatasharesDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }

        /// <summary>
        /// This hands the node to VisitAlterMaskingForDatashares. The delegate adds no check or
        /// change, so the provider sees exactly what the base passed in.
        /// </summary>
        protected override void Visit(RSAlterMaskingForDatashares node, TContext ctx) {
            this.owner.VisitAlterMaskingForDatashares(node, ctx);
        }

        protected override void BeforeChildren(RSAlterMaskingForDatashares node, TContext ctx) {
            this.owner.BeforeChildrenAlterMaskingForDatashares(node, ctx);
        }

        protected override void AfterChildren(RSAlterMaskingForDatashares node, TContext ctx) {
            this.owner.AfterChildrenAlterMaskingForDatashares(node, ctx);
        }

        protected override void EnterNode(RSAlterMaskingForDatashares node, TContext ctx) {
            this.owner.EnterNodeAlterMaskingForDatashares(node, ctx);
        }

        protected override void ExitNode(RSAlterMaskingForDatashares node, TContext ctx) {
            this.owner.ExitNodeAlterMaskingForDatashares(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for RSAlterPartitionSetLocation nodes. It forwards the Visit, children and
    /// enter/exit hooks to the provider's AlterPartitionSetLocation methods.
    /// </summary>
    private class AlterPartitionSetLocationDelegate : AstDelegate<RSAlterPartitionSetLocation, TContext> {
        private readonly RSDelegateProvider<TContext> owner;

        public AlterPartitionSetLocationDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }

        /// <summary>
        /// This forwards to VisitAlterPartitionSetLocation with the same context, so any state that
        /// earlier hooks stored in ctx is visible there.
        /// </summary>
        protected override void Visit(RSAlterPartitionSetLocation node, TContext ctx) {
            this.owner.VisitAlterPartitionSetLocation(node, ctx);
        }

        protected override void BeforeChildren(RSAlterPartitionSetLocation node, TContext ctx) {
            this.owner.BeforeChildrenAlterPartitionSetLocation(node, ctx);
        }

        protected override void AfterChildren(RSAlterPartitionSetLocation node, TContext ctx) {
            this.owner.AfterChildrenAlterPartitionSetLocation(node, ctx);
        }

        protected override void EnterNode(RSAlterPartitionSetLocation node, TContext ctx) {
            this.owner.EnterNodeAlterPartitionSetLocation(node, ctx);
        }

        protected override void ExitNode(RSAlterPartitionSetLocation node, TContext ctx) {
            this.owner.ExitNodeAlterPartitionSetLocation(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for RSAlterRowLevelSecurity nodes. The class is private, so only code inside
    /// RSDelegateProvider can create it and choose its owner.
    /// </summary>
    private class AlterRowLevelSecurityDelegate : AstDelegate<RSAlterRowLevelSecurity, TContext> {
        private readonly RSDelegateProvider<TContext> owner;

        public AlterRowLevelSecurityDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }

        /// <summary>
        /// This sends the node to the provider's VisitAlterRowLevelSecurity. The override has no
        /// body beyond that call.
        /// </summary>
        protected override void Visit(RSAlterRowLevelSecurity node, TContext ctx) {
            this.owner.VisitAlterRowLevelSecurity(node, ctx);
        }

        protected override void BeforeChildren(RSAlterRowLevelSecurity node, TContext ctx) {
            this.owner.BeforeChildrenAlterRowLevelSecurity(node, ctx);
        }

        protected override void AfterChildren(RSAlterRowLevelSecurity node, TContext ctx) {
            this.owner.AfterChildrenAlterRowLevelSecurity(node, ctx);
        }

        protected override void EnterNode(RSAlterRowLevelSecurity node, TContext ctx) {
            this.owner.EnterNodeAlterRowLevelSecurity(node, ctx);
        }

        protected override void ExitNode(RSAlterRowLevelSecurity node, TContext ctx) {
            this.owner.ExitNodeAlterRowLevelSecurity(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for RSAlterSetFileFormat nodes, whose five hooks go to the provider's
    /// AlterSetFileFormat methods.
    /// </summary>
    private class AlterSetFileFormatDelegate : AstDelegate<RSAlterSetFileFormat, TContext> {
        private readonly RSDelegateProvider<TContext> owner;

        public AlterSetFileFormatDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }

        /// <summary>
        /// This forwards to VisitAlterSetFileFormat. To change how this node type is handled,
        /// override that provider method rather than this one.
        /// </summary>
        protected override void Visit(RSAlterSetFileFormat node, TContext ctx) {
            this.owner.VisitAlterSetFileFormat(node, ctx);
        }

        protected override void BeforeChildren(RSAlterSetFileFormat node, TContext ctx) {
            this.owner.BeforeChildrenAlterSetFileFormat(node, ctx);
        }

        protected override void AfterChildren(RSAlterSetFileFormat node, TContext ctx) {
            this.owner.AfterChildrenAlterSetFileFormat(node, ctx);
        }

        protected override void EnterNode(RSAlterSetFileFormat node, TContext ctx) {
            this.owner.EnterNodeAlterSetFileFormat(node, ctx);
        }

        protected override void ExitNode(RSAlterSetFileFormat node, TContext ctx) {
            this.owner.ExitNodeAlterSetFileFormat(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for RSAlterSetLocation nodes. It is a separate class from the
    /// AlterPartitionSetLocation delegate, and each calls its own set of provider methods.
    /// </summary>
    private class AlterSetLocationDelegate : AstDelegate<RSAlterSetLocation, TContext> {
        private readonly RSDelegateProvider<TContext> owner;

        public AlterSetLocationDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }

        /// <summary>
        /// This routes the visit to VisitAlterSetLocation. An RSAlterPartitionSetLocation node goes
        /// to VisitAlterPartitionSetLocation instead.
        /// </summary>
        protected override void Visit(RSAlterSetLocation node, TContext ctx) {
            this.owner.VisitAlterSetLocation(node, ctx);
        }

        protected override void BeforeChildren(RSAlterSetLocation node, TContext ctx) {
            this.owner.BeforeChildrenAlterSetLocation(node, ctx);
        }

        protected override void AfterChildren(RSAlterSetLocation node, TContext ctx) {
            this.owner.AfterChildrenAlterSetLocation(node, ctx);
        }

        protected override void EnterNode(RSAlterSetLocation node, TContext ctx) {
            this.owner.EnterNodeAlterSetLocation(node, ctx);
        }

        protected override void ExitNode(RSAlterSetLocation node, TContext ctx) {
            this.owner.ExitNodeAlterSetLocation(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for RSAlterSetTableProperties nodes: it holds its provider and forwards each of its
    /// five hook overrides to the same-named method on it.
    /// </summary>
    private class AlterSetTablePropertiesDelegate : AstDelegate<RSAlterSetTableProperties, TContext> {
        private readonly RSDelegateProvider<TContext> owner;

        public AlterSetTablePropertiesDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }

        /// <summary>
        /// This forwards to VisitAlterSetTableProperties with the node and context unchanged.
        /// </summary>
        protected override void Visit(RSAlterSetTableProperties node, TContext ctx) {
            this.owner.VisitAlterSetTableProperties(node, ctx);
        }

        protected override void BeforeChildren(RSAlterSetTableProperties node, TContext ctx) {
            this.owner.BeforeChildrenAlterSetTableProperties(node, ctx);
        }

        protected override void AfterChildren(RSAlterSetTableProperties node, TContext ctx) {
            this.owner.AfterChildrenAlterSetTableProperties(node, ctx);
        }

        protected override void EnterNode(RSAlterSetTableProperties node, TContext ctx) {
            this.owner.EnterNodeAlterSetTableProperties(node, ctx);
        }

        protected override void ExitNode(RSAlterSetTableProperties node, TContext ctx) {
            this.owner.ExitNodeAlterSetTableProperties(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for RSAlterSortkey nodes, which are routed to the provider's AlterSortkey method
    /// family.
    /// </summary>
    private class AlterSortkeyDelegate : AstDelegate<RSAlterSortkey, TContext> {
        private readonly RSDelegateProvider<TContext> owner;

        public AlterSortkeyDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }

        /// <summary>
        /// This forwards the visit to VisitAlterSortkey, and the other four overrides in this class
        /// follow the same pattern.
        /// </summary>
        protected override void Visit(RSAlterSortkey node, TContext ctx) {
            this.owner.VisitAlterSortkey(node, ctx);
        }

        protected override void BeforeChildren(RSAlterSortkey node, TContext ctx) {
            this.owner.BeforeChildrenAlterSortkey(node, ctx);
        }

        protected override void AfterChildren(RSAlterSortkey node, TContext ctx) {
            this.owner.AfterChildrenAlterSortkey(node, ctx);
        }

        protected override void EnterNode(RSAlterSortkey node, TContext ctx) {
            this.owner.EnterNodeAlterSortkey(node, ctx);
        }

        protected override void ExitNode(RSAlterSortkey node, TContext ctx) {
            this.owner.ExitNodeAlterSortkey(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for RSActionKeyword nodes. It is the first of the keyword delegates in this file,
    /// and they all share the same owner-forwarding layout.
    /// </summary>
    private class ActionKeywordDelegate : AstDelegate<RSActionKeyword, TContext> {
        private readonly RSDelegateProvider<TContext> owner;

        public ActionKeywordDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }

        /// <summary>
        /// This hands the RSActionKeyword node to VisitActionKeyword on the provider.
        /// </summary>
        protected override void Visit(RSActionKeyword node, TContext ctx) {
            this.owner.VisitActionKeyword(node, ctx);
        }

        protected override void BeforeChildren(RSActionKeyword node, TContext ctx) {
            this.owner.BeforeChildrenActionKeyword(node, ctx);
        }

        protected override void AfterChildren(RSActionKeyword node, TContext ctx) {
            this.owner.AfterChildrenActionKeyword(node, ctx);
        }

        protected override void EnterNode(RSActionKeyword node, TContext ctx) {
            this.owner.EnterNodeActionKeyword(node, ctx);
        }

        protected override void ExitNode(RSActionKeyword node, TContext ctx) {
            this.owner.ExitNodeActionKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for RSAddOrRemoveKeyword nodes, forwarding all five hooks to the matching
    /// AddOrRemoveKeyword provider methods.
    /// </summary>
    private class AddOrRemoveKeywordDelegate : AstDelegate<RSAddOrRemoveKeyword, TContext> {
        private readonly RSDelegateProvider<TContext> owner;

        public AddOrRemoveKeywordDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }

        /// <summary>
        /// This forwards to VisitAddOrRemoveKeyword with no branching, so all keyword handling for
        /// this node type is up to the provider.
        /// </summary>
        protected override void Visit(RSAddOrRemoveKeyword node, TContext ctx) {
            this.owner.VisitAddOrRemoveKeyword(node, ctx);
        }

        protected override void BeforeChildren(RSAddOrRemoveKeyword node, TContext ctx) {
            this.owner.BeforeChildrenAddOrRemoveKeyword(node, ctx);
        }

        protected override void AfterChildren(RSAddOrRemoveKeyword node, TContext ctx) {
            this.owner.AfterChildrenAddOrRemoveKeyword(node, ctx);
        }

        protected override void EnterNode(RSAddOrRemoveKeyword node, TContext ctx) {
            this.owner.EnterNodeAddOrRemoveKeyword(node, ctx);
        }

        protected override void ExitNode(RSAddOrRemoveKeyword node, TContext ctx) {
            this.owner.ExitNodeAddOrRemoveKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for RSAllOrDefaultKeyword nodes, routed to the AllOrDefaultKeyword provider methods.
    /// </summary>
    private class AllOrDefaultKeywordDelegate : AstDelegate<RSAllOrDefaultKeyword, TContext> {
        private readonly RSDelegateProvider<TContext> owner;

        public AllOrDefaultKeywordDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }

        protected override void Visit(RSAllOrDefaultKeyword node, TContext ctx) {
            this.owner.VisitAllOrDefaultKeyword(node, ctx);
        }

        protected override void BeforeChildren(RSAllOrDefaultKeyword node, TContext ctx) {
            this.owner.BeforeChildrenAllOrDefaultKeyword(node, ctx);
        }

        protected override void AfterChildren(RSAllOrDefaultKeyword node, TContext ctx) {
            this.owner.AfterChildrenAllOrDefaultKeyword(node, ctx);
        }

        protected override void EnterNode(RSAllOrDefaultKeyword node, TContext ctx) {
            this.owner.EnterNodeAllOrDefaultKeyword(node, ctx);
        }

        protected override void ExitNode(RSAllOrDefaultKeyword node, TContext ctx) {
            this.owner.ExitNodeAllOrDefaultKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for RSAllOrPredicateKeyword nodes, whose five hooks go to the provider's
    /// AllOrPredicateKeyword methods.
    /// </summary>
    private class AllOrPredicateKeywordDelegate : AstDelegate<RSAllOrPredicateKeyword, TContext> {
        private readonly RSDelegateProvider<TContext> owner;

        public AllOrPredicateKeywordDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }

        protected override void Visit(RSAllOrPredicateKeyword node, TContext ctx) {
            this.owner.VisitAllOrPredicateKeyword(node, ctx);
        }

        protected override void BeforeChildren(RSAllOrPredicateKeyword node, TContext ctx) {
            this.owner.BeforeChildrenAllOrPredicateKeyword(node, ctx);
        }

        protected override void AfterChildren(RSAllOrPredicateKeyword node, TContext ctx) {
            this.owner.AfterChildrenAllOrPredicateKeyword(node, ctx);
        }

        protected override void EnterNode(RSAllOrPredicateKeyword node, TContext ctx) {
            this.owner.EnterNodeAllOrPredicateKeyword(node, ctx);
        }

        protected override void ExitNode(RSAllOrPredicateKeyword node, TContext ctx) {
            this.owner.ExitNodeAllOrPredicateKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for RSAutoNoneKeyword nodes. It keeps the provider reference and forwards each hook
    /// unchanged.
    /// </summary>
    private class AutoNoneKeywordDelegate : AstDelegate<RSAutoNoneKeyword, TContext> {
        private readonly RSDelegateProvider<TContext> owner;

        public AutoNoneKeywordDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }

        protected override void Visit(RSAutoNoneKeyword node, TContext ctx) {
            this.owner.VisitAutoNoneKeyword(node, ctx);
        }

        protected override void BeforeChildren(RSAutoNoneKeyword node, TContext ctx) {
            this.owner.BeforeChildrenAutoNoneKeyword(node, ctx);
        }

        protected override void AfterChildren(RSAutoNoneKeyword node, TContext ctx) {
            this.owner.AfterChildrenAutoNoneKeyword(node, ctx);
        }

        protected override void EnterNode(RSAutoNoneKeyword node, TContext ctx) {
            this.owner.EnterNodeAutoNoneKeyword(node, ctx);
        }

        protected override void ExitNode(RSAutoNoneKeyword node, TContext ctx) {
            this.owner.ExitNodeAutoNoneKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for RSCompoundInterleavedKeyword nodes, routed to the CompoundInterleavedKeyword
    /// provider methods.
    /// </summary>
    private class CompoundInterleavedKeywordDelegate : AstDelegate<RSCompoundInterleavedKeyword, TContext> {
        private readonly RSDelegateProvider<TContext> owner;

        public CompoundInterleavedKeywordDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }

        protected override void Visit(RSCompoundInterleavedKeyword node, TContext ctx) {
            this.owner.VisitCompoundInterleavedKeyword(node, ctx);
        }

        protected override void BeforeChildren(RSCompoundInterleavedKeyword node, TContext ctx) {
            this.owner.BeforeChildrenCompoundInterleavedKeyword(node, ctx);
        }

        protected override void AfterChildren(RSCompoundInterleavedKeyword node, TContext ctx) {
            this.owner.AfterChildrenCompoundInterleavedKeyword(node, ctx);
        }

        protected override void EnterNode(RSCompoundInterleavedKeyword node, TContext ctx) {
            this.owner.EnterNodeCompoundInterleavedKeyword(node, ctx);
        }

        protected override void ExitNode(RSCompoundInterleavedKeyword node, TContext ctx) {
            this.owner.ExitNodeCompoundInterleavedKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for RSContinueExitHandlerKeyword nodes, which forwards its hooks to the
    /// ContinueExitHandlerKeyword methods.
    /// </summary>
    private class ContinueExitHandlerKeywordDelegate : AstDelegate<RSContinueExitHandlerKeyword, TContext> {
        private readonly RSDelegateProvider<TContext> owner;

        public ContinueExitHandlerKeywordDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }

        protected override void Visit(RSContinueExitHandlerKeyword node, TContext ctx) {
            this.owner.VisitContinueExitHandlerKeyword(node, ctx);
        }

        protected override void BeforeChildren(RSContinueExitHandlerKeyword node, TContext ctx) {
            this.owner.BeforeChildrenContinueExitHandlerKeyword(node, ctx);
        }

        protected override void AfterChildren(RSContinueExitHandlerKeyword node, TContext ctx) {
            this.owner.AfterChildrenContinueExitHandlerKeyword(node, ctx);
        }

        protected override void EnterNode(RSContinueExitHandlerKeyword node, TContext ctx) {
            this.owner.EnterNodeContinueExitHandlerKeyword(node, ctx);
        }

        protected override void ExitNode(RSContinueExitHandlerKeyword node, TContext ctx) {
            this.owner.ExitNodeContinueExitHandlerKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for RSDataFileFormatKeyword nodes. It is distinct from the AlterSetFileFormat
    /// delegate and forwards to its own DataFileFormatKeyword methods.
    /// </summary>
    private class DataFileFormatKeywordDelegate : AstDelegate<RSDataFileFormatKeyword, TContext> {
        private readonly RSDelegateProvider<TContext> owner;

        public DataFileFormatKeywordDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }

        protected override void Visit(RSDataFileFormatKeyword node, TContext ctx) {
            this.owner.VisitDataFileFormatKeyword(node, ctx);
        }

        protected override void BeforeChildren(RSDataFileFormatKeyword node, TContext ctx) {
            this.owner.BeforeChildrenDataFileFormatKeyword(node, ctx);
        }

        protected override void AfterChildren(RSDataFileFormatKeyword node, TContext ctx) {
            this.owner.AfterChildrenDataFileFormatKeyword(node, ctx);
        }

        protected override void EnterNode(RSDataFileFormatKeyword node, TContext ctx) {
            this.owner.EnterNodeDataFileFormatKeyword(node, ctx);
        }

        protected override void ExitNode(RSDataFileFormatKeyword node, TContext ctx) {
            this.owner.ExitNodeDataFileFormatKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for RSDataUnitKeyword nodes, which forwards its five hooks to the provider's
    /// DataUnitKeyword methods.
    /// </summary>
    private class DataUnitKeywordDelegate : AstDelegate<RSDataUnitKeyword, TContext> {
        private readonly RSDelegateProvider<TContext> owner;

        public DataUnitKeywordDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }

        protected override void Visit(RSDataUnitKeyword node, TContext ctx) {
            this.owner.VisitDataUnitKeyword(node, ctx);
        }

        protected override void BeforeChildren(RSDataUnitKeyword node, TContext ctx) {
            this.owner.BeforeChildrenDataUnitKeyword(node, ctx);
        }

        protected override void AfterChildren(RSDataUnitKeyword node, TContext ctx) {
            this.owner.AfterChildrenDataUnitKeyword(node, ctx);
        }

        protected override void EnterNode(RSDataUnitKeyword node, TContext ctx) {
            this.owner.EnterNodeDataUnitKeyword(node, ctx);
        }

        protected override void ExitNode(RSDataUnitKeyword node, TContext ctx) {
            this.owner.ExitNodeDataUnitKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for RSDistStyleOptionKeyword nodes, routed to the DistStyleOptionKeyword provider
    /// methods.
    /// </summary>
    private class DistStyleOptionKeywordDelegate : AstDelegate<RSDistStyleOptionKeyword, TContext> {
        private readonly RSDelegateProvider<TContext> owner;

        public DistStyleOptionKeywordDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }

        protected override void Visit(RSDistStyleOptionKeyword node, TContext ctx) {
            this.owner.VisitDistStyleOptionKeyword(node, ctx);
        }

        protected override void BeforeChildren(RSDistStyleOptionKeyword node, TContext ctx) {
            this.owner.BeforeChildrenDistStyleOptionKeyword(node, ctx);
        }

        protected override void AfterChildren(RSDistStyleOptionKeyword node, TContext ctx) {
            this.owner.AfterChildrenDistStyleOptionKeyword(node, ctx);
        }

        protected override void EnterNode(RSDistStyleOptionKeyword node, TContext ctx) {
            this.owner.EnterNodeDistStyleOptionKeyword(node, ctx);
        }

        protected override void ExitNode(RSDistStyleOptionKeyword node, TContext ctx) {
            this.owner.ExitNodeDistStyleOptionKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for RSEncodingKeyword nodes. It is separate from the AlterEncodeAuto delegate and
    /// calls the provider's EncodingKeyword methods.
    /// </summary>
    private class EncodingKeywordDelegate : AstDelegate<RSEncodingKeyword, TContext> {
        private readonly RSDelegateProvider<TContext> owner;

        public EncodingKeywordDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }

        protected override void Visit(RSEncodingKeyword node, TContext ctx) {
            this.owner.VisitEncodingKeyword(node, ctx);
        }

        protected override void BeforeChildren(RSEncodingKeyword node, TContext ctx) {
            this.owner.BeforeChildrenEncodingKeyword(node, ctx);
        }

        protected override void AfterChildren(RSEncodingKeyword node, TContext ctx) {
            this.owner.AfterChildrenEncodingKeyword(node, ctx);
        }

        protected override void EnterNode(RSEncodingKeyword node, TContext ctx) {
            this.owner.EnterNodeEncodingKeyword(node, ctx);
        }

        protected override void ExitNode(RSEncodingKeyword node, TContext ctx) {
            this.owner.ExitNodeEncodingKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for RSExplainOrIgnoreKeyword nodes, routed to the ExplainOrIgnoreKeyword provider
    /// methods.
    /// </summary>
    private class ExplainOrIgnoreKeywordDelegate : AstDelegate<RSExplainOrIgnoreKeyword, TContext> {
        private readonly RSDelegateProvider<TContext> owner;

        public ExplainOrIgnoreKeywordDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }

        protected override void Visit(RSExplainOrIgnoreKeyword node, TContext ctx) {
            this.owner.VisitExplainOrIgnoreKeyword(node, ctx);
        }

        protected override void BeforeChildren(RSExplainOrIgnoreKeyword node, TContext ctx) {
            this.owner.BeforeChildrenExplainOrIgnoreKeyword(node, ctx);
        }

        protected override void AfterChildren(RSExplainOrIgnoreKeyword node, TContext ctx) {
            this.owner.AfterChildrenExplainOrIgnoreKeyword(node, ctx);
        }

        protected override void EnterNode(RSExplainOrIgnoreKeyword node, TContext ctx) {
            this.owner.EnterNodeExplainOrIgnoreKeyword(node, ctx);
        }

        protected override void ExitNode(RSExplainOrIgnoreKeyword node, TContext ctx) {
            this.owner.ExitNodeExplainOrIgnoreKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for RSForPrivilegeKeyword nodes. It is unrelated to the ForDataShares delegate and
    /// forwards to the ForPrivilegeKeyword methods.
    /// </summary>
    private class ForPrivilegeKeywordDelegate : AstDelegate<RSForPrivilegeKeyword, TContext> {
        private readonly RSDelegateProvider<TContext> owner;

        public ForPrivilegeKeywordDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }

        protected override void Visit(RSForPrivilegeKeyword node, TContext ctx) {
            this.owner.VisitForPrivilegeKeyword(node, ctx);
        }

        protected override void BeforeChildren(RSForPrivilegeKeyword node, TContext ctx) {
            this.owner.BeforeChildrenForPrivilegeKeyword(node, ctx);
        }

        protected override void AfterChildren(RSForPrivilegeKeyword node, TContext ctx) {
            this.owner.AfterChildrenForPrivilegeKeyword(node, ctx);
        }

        protected override void EnterNode(RSForPrivilegeKeyword node, TContext ctx) {
            this.owner.EnterNodeForPrivilegeKeyword(node, ctx);
        }

        protected override void ExitNode(RSForPrivilegeKeyword node, TContext ctx) {
            this.owner.ExitNodeForPrivilegeKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for RSFunctionOrFunctionsKeyword nodes, which forwards its hooks to the provider's
    /// FunctionOrFunctionsKeyword methods.
    /// </summary>
    private class FunctionOrFunctionsKeywordDelegate : AstDelegate<RSFunctionOrFunctionsKeyword, TContext> {
        private readonly RSDelegateProvider<TContext> owner;

        public FunctionOrFunctionsKeywordDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }

        protected override void Visit(RSFunctionOrFunctionsKeyword node, TContext ctx) {
            this.owner.VisitFunctionOrFunctionsKeyword(node, ctx);
        }

        protected override void BeforeChildren(RSFunctionOrFunctionsKeyword node, TContext ctx) {
            this.owner.BeforeChildrenFunctionOrFunctionsKeyword(node, ctx);
        }

        protected override void AfterChildren(RSFunctionOrFunctionsKeyword node, TContext ctx) {
            this.owner.AfterChildrenFunctionOrFunctionsKeyword(node, ctx);
        }

        protected override void EnterNode(RSFunctionOrFunctionsKeyword node, TContext ctx) {
            this.owner.EnterNodeFunctionOrFunctionsKeyword(node, ctx);
        }

        protected override void ExitNode(RSFunctionOrFunctionsKeyword node, TContext ctx) {
            this.owner.ExitNodeFunctionOrFunctionsKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for nodes typed as RSKeyword. Its hooks call VisitKeyword and the other four Keyword
    /// methods, not any of the more specific keyword methods above.
    /// </summary>
    private class KeywordDelegate : AstDelegate<RSKeyword, TContext> {
        private readonly RSDelegateProvider<TContext> owner;

        public KeywordDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }

        /// <summary>
        /// This forwards to VisitKeyword. The other keyword delegates in this file call their own
        /// named methods, not this one.
        /// </summary>
        protected override void Visit(RSKeyword node, TContext ctx) {
            this.owner.VisitKeyword(node, ctx);
        }

        protected override void BeforeChildren(RSKeyword node, TContext ctx) {
            this.owner.BeforeChildrenKeyword(node, ctx);
        }

        protected override void AfterChildren(RSKeyword node, TContext ctx) {
            this.owner.AfterChildrenKeyword(node, ctx);
        }

        protected override void EnterNode(RSKeyword node, TContext ctx) {
            this.owner.EnterNodeKeyword(node, ctx);
        }

        protected override void ExitNode(RSKeyword node, TContext ctx) {
            this.owner.ExitNodeKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for RSLinesOrFieldsKeyword nodes and the last delegate in this file. It forwards the
    /// same five hooks to the LinesOrFieldsKeyword provider methods.
    /// </summary>
    private class LinesOrFieldsKeywordDelegate : AstDelegate<RSLinesOrFieldsKeyword, TContext> {
        private readonly RSDelegateProvider<TContext> owner;

        public LinesOrFieldsKeywordDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }

        /// <summary>
        /// This hands the node to VisitLinesOrFieldsKeyword with the caller's context.
        /// </summary>
        protected override void Visit(RSLinesOrFieldsKeyword node, TContext ctx) {
            this.owner.VisitLinesOrFieldsKeyword(node, ctx);
        }

        protected override void BeforeChildren(RSLinesOrFieldsKeyword node, TContext ctx) {
            this.owner.BeforeChildrenLinesOrFieldsKeyword(node, ctx);
        }

        protected override void AfterChildren(RSLinesOrFieldsKeyword node, TContext ctx) {
            this.owner.AfterChildrenLinesOrFieldsKeyword(node, ctx);
        }

        protected override void EnterNode(RSLinesOrFieldsKeyword node, TContext ctx) {
            this.owner.EnterNodeLinesOrFieldsKeyword(node, ctx);
        }

        /// <summary>
        /// This forwards the exit hook to ExitNodeLinesOrFieldsKeyword, which ends this delegate's
        /// hand-off of the node to the provider.
        /// </summary>
        protected override void ExitNode(RSLinesOrFieldsKeyword node, TContext ctx) {
            this.owner.ExitNodeLinesOrFieldsKeyword(node, ctx);
        }
    }
}
