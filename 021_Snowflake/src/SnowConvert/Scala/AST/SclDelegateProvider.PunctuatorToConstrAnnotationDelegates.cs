/*
 * Routes traversal callbacks for Scala syntax-tree nodes, from punctuation, identifiers and
 * operators through modifiers, import clauses, bindings and annotations, to the provider that owns
 * them. Each private nested class derives from AstDelegate for exactly one node type and overrides
 * traversal hooks (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode, or a subset) so that
 * each hook calls the provider method named after that hook and node type. The node and context
 * are passed on unchanged, and the delegates hold no state beyond the provider reference, so all
 * behaviour and any data carried between hooks live in the provider and in the TContext value.
 * When each hook fires is decided by the AstDelegate base class together with the VisitorRequest
 * handed to its constructor.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Scala.AST;

public abstract partial class SclDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
    private partial class PunctuatorDelegate : AstDelegate<SclPunctuator, TContext>
    {
        /// <summary>
        /// Only the enter and exit hooks are overridden for punctuators, so a punctuator node
        /// reaches the provider's EnterNodePunctuator and ExitNodePunctuator through here, while
        /// the remaining hooks keep whatever AstDelegate does by default.
        /// </summary>
        protected override void EnterNode(SclPunctuator node, TContext ctx)
        {
            // The call adds no logic of its own; the punctuator node and the context reach the
            // provider exactly as the traversal supplied them.
            owner.EnterNodePunctuator(node, ctx);
        }

        /// <summary>
        /// Mirrors EnterNode: the matching exit call goes to ExitNodePunctuator, so any state the
        /// provider opens on entry can be closed here for the same node.
        /// </summary>
        protected override void ExitNode(SclPunctuator node, TContext ctx)
        {
            owner.ExitNodePunctuator(node, ctx);
        }
    }    
    /// <summary>
    /// Dispatches the five traversal hooks for SclSemi nodes to the provider methods whose names
    /// end in Semi; the generic argument of AstDelegate fixes the node type, so each override
    /// receives an SclSemi with no cast needed.
    /// </summary>
    private class SemiDelegate : AstDelegate<SclSemi, TContext>
    {
        /// <summary>
        /// Readonly and assigned once in the constructor, so a delegate stays bound to the provider
        /// that created it for its whole life; every hook in this class goes through this
        /// reference.
        /// </summary>
        private readonly SclDelegateProvider<TContext> owner;

        /// <summary>
        /// Takes the provider plus a VisitorRequest; the request goes straight to the AstDelegate
        /// base constructor and is never read by the delegate itself.
        /// </summary>
        public SemiDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            // Every hook dereferences this field, so a delegate built with a null owner would
            // throw a NullReferenceException on its first callback rather than here.
            this.owner = owner;
        }

        /// <summary>
        /// None of the five overrides inspects the node; changing how an SclSemi is handled means
        /// changing the provider's Semi methods, not this class.
        /// </summary>
        protected override void Visit(SclSemi node, TContext ctx)
        {
            owner.VisitSemi(node, ctx);
        }

        protected override void BeforeChildren(SclSemi node, TContext ctx)
        {
            owner.BeforeChildrenSemi(node, ctx);
        }

        /// <summary>
        /// Hooks return void, so nothing a provider method computes comes back through the
        /// delegate; results must be kept in the provider or in the context.
        /// </summary>
        protected override void AfterChildren(SclSemi node, TContext ctx)
        {
            owner.AfterChildrenSemi(node, ctx);
        }
        protected override void EnterNode(SclSemi node, TContext ctx)
        {
            owner.EnterNodeSemi(node, ctx);
        }

        protected override void ExitNode(SclSemi node, TContext ctx)
        {
            owner.ExitNodeSemi(node, ctx);
        }
    }    
    /// <summary>
    /// Same forwarding pattern for SclVertical nodes: each of the five hooks lands on the provider
    /// method with the matching prefix and the Vertical suffix.
    /// </summary>
    private class VerticalDelegate : AstDelegate<SclVertical, TContext>
    {
        /// <summary>
        /// Being nested inside the provider, this class can call the provider's members whatever
        /// their declared access, which is what lets the hook methods stay off the public surface.
        /// </summary>
        private readonly SclDelegateProvider<TContext> owner;

        public VerticalDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The ctx argument is passed on as received; with a reference-type context, state written
        /// by one provider hook is seen by later hooks, while a value-type context is copied on
        /// each call.
        /// </summary>
        protected override void Visit(SclVertical node, TContext ctx)
        {
            owner.VisitVertical(node, ctx);
        }

        protected override void BeforeChildren(SclVertical node, TContext ctx)
        {
            owner.BeforeChildrenVertical(node, ctx);
        }

        protected override void AfterChildren(SclVertical node, TContext ctx)
        {
            owner.AfterChildrenVertical(node, ctx);
        }
        protected override void EnterNode(SclVertical node, TContext ctx)
        {
            owner.EnterNodeVertical(node, ctx);
        }

        protected override void ExitNode(SclVertical node, TContext ctx)
        {
            owner.ExitNodeVertical(node, ctx);
        }
    }    
    /// <summary>
    /// Routes SclIdent callbacks to the provider's Ident methods; one small class per node type
    /// lets the base work with a concrete node type while all handling stays in one provider.
    /// </summary>
    private class IdentDelegate : AstDelegate<SclIdent, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public IdentDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            // The owner is stored before any hook can run, since the base class only calls
            // overrides after construction completes.
            this.owner = owner;
        }

        /// <summary>
        /// Identifier handling itself lives entirely in VisitIdent on the provider; this override
        /// neither filters nor transforms the node.
        /// </summary>
        protected override void Visit(SclIdent node, TContext ctx)
        {
            owner.VisitIdent(node, ctx);
        }

        protected override void BeforeChildren(SclIdent node, TContext ctx)
        {
            owner.BeforeChildrenIdent(node, ctx);
        }

        protected override void AfterChildren(SclIdent node, TContext ctx)
        {
            owner.AfterChildrenIdent(node, ctx);
        }
        protected override void EnterNode(SclIdent node, TContext ctx)
        {
            owner.EnterNodeIdent(node, ctx);
        }

        protected override void ExitNode(SclIdent node, TContext ctx)
        {
            owner.ExitNodeIdent(node, ctx);
        }
    }    
    /// <summary>
    /// Forwards all five hooks for SclImplicitOrLazy nodes; the delegate does not look inside the
    /// node, so any distinction the node carries has to be drawn by the provider methods.
    /// </summary>
    private class ImplicitOrLazyDelegate : AstDelegate<SclImplicitOrLazy, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public ImplicitOrLazyDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SclImplicitOrLazy node, TContext ctx)
        {
            // Passing the node through unchanged means the provider sees the same instance the
            // traversal holds, so changes it makes to the node are visible to later hooks on it.
            owner.VisitImplicitOrLazy(node, ctx);
        }

        protected override void BeforeChildren(SclImplicitOrLazy node, TContext ctx)
        {
            owner.BeforeChildrenImplicitOrLazy(node, ctx);
        }

        protected override void AfterChildren(SclImplicitOrLazy node, TContext ctx)
        {
            owner.AfterChildrenImplicitOrLazy(node, ctx);
        }
        protected override void EnterNode(SclImplicitOrLazy node, TContext ctx)
        {
            owner.EnterNodeImplicitOrLazy(node, ctx);
        }

        protected override void ExitNode(SclImplicitOrLazy node, TContext ctx)
        {
            owner.ExitNodeImplicitOrLazy(node, ctx);
        }
    }    
    /// <summary>
    /// Connects SclLiteralValue nodes to the provider's LiteralValue methods, one override per
    /// traversal hook, with no conversion or check in between.
    /// </summary>
    private class LiteralValueDelegate : AstDelegate<SclLiteralValue, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public LiteralValueDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SclLiteralValue node, TContext ctx)
        {
            // Whatever the provider does for a literal happens in VisitLiteralValue; keeping this
            // body to a single call keeps the delegate interchangeable with its siblings.
            owner.VisitLiteralValue(node, ctx);
        }

        protected override void BeforeChildren(SclLiteralValue node, TContext ctx)
        {
            owner.BeforeChildrenLiteralValue(node, ctx);
        }

        protected override void AfterChildren(SclLiteralValue node, TContext ctx)
        {
            owner.AfterChildrenLiteralValue(node, ctx);
        }
        protected override void EnterNode(SclLiteralValue node, TContext ctx)
        {
            owner.EnterNodeLiteralValue(node, ctx);
        }

        protected override void ExitNode(SclLiteralValue node, TContext ctx)
        {
            owner.ExitNodeLiteralValue(node, ctx);
        }
    }    
    /// <summary>
    /// Dispatch for SclLocalModifierKeyword nodes; its hooks are separate from those of
    /// ModifierLocalDelegate, so the keyword node and the modifier node each reach their own
    /// provider methods.
    /// </summary>
    private class LocalModifierKeywordDelegate : AstDelegate<SclLocalModifierKeyword, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public LocalModifierKeywordDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Each hook maps one-to-one onto a provider method, so the five calls here correspond to
        /// five distinct LocalModifierKeyword members on the provider.
        /// </summary>
        protected override void Visit(SclLocalModifierKeyword node, TContext ctx)
        {
            owner.VisitLocalModifierKeyword(node, ctx);
        }

        protected override void BeforeChildren(SclLocalModifierKeyword node, TContext ctx)
        {
            owner.BeforeChildrenLocalModifierKeyword(node, ctx);
        }

        protected override void AfterChildren(SclLocalModifierKeyword node, TContext ctx)
        {
            owner.AfterChildrenLocalModifierKeyword(node, ctx);
        }
        protected override void EnterNode(SclLocalModifierKeyword node, TContext ctx)
        {
            owner.EnterNodeLocalModifierKeyword(node, ctx);
        }

        protected override void ExitNode(SclLocalModifierKeyword node, TContext ctx)
        {
            owner.ExitNodeLocalModifierKeyword(node, ctx);
        }
    }    
    /// <summary>
    /// Routes SclOperator nodes to the provider's Operator methods; the delegate is typed to
    /// SclOperator, so the base class only hands it nodes of that type.
    /// </summary>
    private class OperatorDelegate : AstDelegate<SclOperator, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public OperatorDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SclOperator node, TContext ctx)
        {
            owner.VisitOperator(node, ctx);
        }

        protected override void BeforeChildren(SclOperator node, TContext ctx)
        {
            owner.BeforeChildrenOperator(node, ctx);
        }

        protected override void AfterChildren(SclOperator node, TContext ctx)
        {
            owner.AfterChildrenOperator(node, ctx);
        }
        protected override void EnterNode(SclOperator node, TContext ctx)
        {
            owner.EnterNodeOperator(node, ctx);
        }

        protected override void ExitNode(SclOperator node, TContext ctx)
        {
            owner.ExitNodeOperator(node, ctx);
        }
    }    
    /// <summary>
    /// SclPlusOrMinusOperator has its own delegate and its own provider methods, separate from
    /// those used for SclOperator, so handlers for the two node types are edited independently.
    /// </summary>
    private class PlusOrMinusOperatorDelegate : AstDelegate<SclPlusOrMinusOperator, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public PlusOrMinusOperatorDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SclPlusOrMinusOperator node, TContext ctx)
        {
            // The method called here is VisitPlusOrMinusOperator, not VisitOperator, which keeps
            // the two node types' visit logic apart.
            owner.VisitPlusOrMinusOperator(node, ctx);
        }

        protected override void BeforeChildren(SclPlusOrMinusOperator node, TContext ctx)
        {
            owner.BeforeChildrenPlusOrMinusOperator(node, ctx);
        }

        protected override void AfterChildren(SclPlusOrMinusOperator node, TContext ctx)
        {
            owner.AfterChildrenPlusOrMinusOperator(node, ctx);
        }
        protected override void EnterNode(SclPlusOrMinusOperator node, TContext ctx)
        {
            owner.EnterNodePlusOrMinusOperator(node, ctx);
        }

        protected override void ExitNode(SclPlusOrMinusOperator node, TContext ctx)
        {
            owner.ExitNodePlusOrMinusOperator(node, ctx);
        }
    }    
    /// <summary>
    /// Forwards the five hooks for SclValOrVar nodes; as with the other delegates, the node is not
    /// examined, so any choice depending on its contents is made by the provider.
    /// </summary>
    private class ValOrVarDelegate : AstDelegate<SclValOrVar, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public ValOrVarDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// One provider call per hook and nothing else, so adding behaviour for this node type
        /// belongs in the provider's ValOrVar methods.
        /// </summary>
        protected override void Visit(SclValOrVar node, TContext ctx)
        {
            owner.VisitValOrVar(node, ctx);
        }

        protected override void BeforeChildren(SclValOrVar node, TContext ctx)
        {
            owner.BeforeChildrenValOrVar(node, ctx);
        }

        protected override void AfterChildren(SclValOrVar node, TContext ctx)
        {
            owner.AfterChildrenValOrVar(node, ctx);
        }
        protected override void EnterNode(SclValOrVar node, TContext ctx)
        {
            owner.EnterNodeValOrVar(node, ctx);
        }

        protected override void ExitNode(SclValOrVar node, TContext ctx)
        {
            owner.ExitNodeValOrVar(node, ctx);
        }
    }    
    /// <summary>
    /// Private and protected access modifiers have separate node types, and each gets its own
    /// delegate, so the provider receives them through distinct method families.
    /// </summary>
    private class AccessModifierPrivateDelegate : AstDelegate<SclAccessModifierPrivate, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public AccessModifierPrivateDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SclAccessModifierPrivate node, TContext ctx)
        {
            // Calls VisitAccessModifierPrivate with the node and context unchanged; the provider
            // method alone decides what the private modifier means for its output.
            owner.VisitAccessModifierPrivate(node, ctx);
        }

        protected override void BeforeChildren(SclAccessModifierPrivate node, TContext ctx)
        {
            owner.BeforeChildrenAccessModifierPrivate(node, ctx);
        }

        protected override void AfterChildren(SclAccessModifierPrivate node, TContext ctx)
        {
            owner.AfterChildrenAccessModifierPrivate(node, ctx);
        }
        protected override void EnterNode(SclAccessModifierPrivate node, TContext ctx)
        {
            owner.EnterNodeAccessModifierPrivate(node, ctx);
        }

        protected override void ExitNode(SclAccessModifierPrivate node, TContext ctx)
        {
            owner.ExitNodeAccessModifierPrivate(node, ctx);
        }
    }    
    /// <summary>
    /// Counterpart of the private-modifier delegate for SclAccessModifierProtected, forwarding each
    /// hook to the provider's AccessModifierProtected methods.
    /// </summary>
    private class AccessModifierProtectedDelegate : AstDelegate<SclAccessModifierProtected, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public AccessModifierProtectedDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SclAccessModifierProtected node, TContext ctx)
        {
            // Keeping the protected case in its own provider method means a change to protected
            // handling leaves the private handling untouched.
            owner.VisitAccessModifierProtected(node, ctx);
        }

        protected override void BeforeChildren(SclAccessModifierProtected node, TContext ctx)
        {
            owner.BeforeChildrenAccessModifierProtected(node, ctx);
        }

        protected override void AfterChildren(SclAccessModifierProtected node, TContext ctx)
        {
            owner.AfterChildrenAccessModifierProtected(node, ctx);
        }
        protected override void EnterNode(SclAccessModifierProtected node, TContext ctx)
        {
            owner.EnterNodeAccessModifierProtected(node, ctx);
        }

        protected override void ExitNode(SclAccessModifierProtected node, TContext ctx)
        {
            owner.ExitNodeAccessModifierProtected(node, ctx);
        }
    }    
    /// <summary>
    /// Dispatch for SclAccessQualifierId nodes; identifier-based and this-based qualifiers are
    /// distinct node types, each with its own delegate and provider methods.
    /// </summary>
    private class AccessQualifierIdDelegate : AstDelegate<SclAccessQualifierId, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public AccessQualifierIdDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SclAccessQualifierId node, TContext ctx)
        {
            // The node is forwarded whole, so the provider reads any qualifier details from it
            // directly.
            owner.VisitAccessQualifierId(node, ctx);
        }

        protected override void BeforeChildren(SclAccessQualifierId node, TContext ctx)
        {
            owner.BeforeChildrenAccessQualifierId(node, ctx);
        }

        protected override void AfterChildren(SclAccessQualifierId node, TContext ctx)
        {
            owner.AfterChildrenAccessQualifierId(node, ctx);
        }
        protected override void EnterNode(SclAccessQualifierId node, TContext ctx)
        {
            owner.EnterNodeAccessQualifierId(node, ctx);
        }

        protected override void ExitNode(SclAccessQualifierId node, TContext ctx)
        {
            owner.ExitNodeAccessQualifierId(node, ctx);
        }
    }    
    /// <summary>
    /// Forwards all hooks for SclAccessQualifierThis nodes to the provider's AccessQualifierThis
    /// methods.
    /// </summary>
    private class AccessQualifierThisDelegate : AstDelegate<SclAccessQualifierThis, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public AccessQualifierThisDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SclAccessQualifierThis node, TContext ctx)
        {
            owner.VisitAccessQualifierThis(node, ctx);
        }

        protected override void BeforeChildren(SclAccessQualifierThis node, TContext ctx)
        {
            owner.BeforeChildrenAccessQualifierThis(node, ctx);
        }

        protected override void AfterChildren(SclAccessQualifierThis node, TContext ctx)
        {
            owner.AfterChildrenAccessQualifierThis(node, ctx);
        }
        protected override void EnterNode(SclAccessQualifierThis node, TContext ctx)
        {
            owner.EnterNodeAccessQualifierThis(node, ctx);
        }

        protected override void ExitNode(SclAccessQualifierThis node, TContext ctx)
        {
            owner.ExitNodeAccessQualifierThis(node, ctx);
        }
    }    
    /// <summary>
    /// Routes SclBindingId nodes to the provider; the underscore form of a binding is a separate
    /// node type served by BindingUnderscoreDelegate.
    /// </summary>
    private class BindingIdDelegate : AstDelegate<SclBindingId, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public BindingIdDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SclBindingId node, TContext ctx)
        {
            // Any work for a named binding is done by VisitBindingId; this override only passes
            // the node and context along.
            owner.VisitBindingId(node, ctx);
        }

        protected override void BeforeChildren(SclBindingId node, TContext ctx)
        {
            owner.BeforeChildrenBindingId(node, ctx);
        }

        protected override void AfterChildren(SclBindingId node, TContext ctx)
        {
            owner.AfterChildrenBindingId(node, ctx);
        }
        protected override void EnterNode(SclBindingId node, TContext ctx)
        {
            owner.EnterNodeBindingId(node, ctx);
        }

        protected override void ExitNode(SclBindingId node, TContext ctx)
        {
            owner.ExitNodeBindingId(node, ctx);
        }
    }    
    /// <summary>
    /// Dispatch for SclBindingUnderscore nodes, kept apart from the identifier binding so the
    /// provider can treat the two forms differently without inspecting node types.
    /// </summary>
    private class BindingUnderscoreDelegate : AstDelegate<SclBindingUnderscore, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public BindingUnderscoreDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SclBindingUnderscore node, TContext ctx)
        {
            owner.VisitBindingUnderscore(node, ctx);
        }

        protected override void BeforeChildren(SclBindingUnderscore node, TContext ctx)
        {
            owner.BeforeChildrenBindingUnderscore(node, ctx);
        }

        protected override void AfterChildren(SclBindingUnderscore node, TContext ctx)
        {
            owner.AfterChildrenBindingUnderscore(node, ctx);
        }
        protected override void EnterNode(SclBindingUnderscore node, TContext ctx)
        {
            owner.EnterNodeBindingUnderscore(node, ctx);
        }

        protected override void ExitNode(SclBindingUnderscore node, TContext ctx)
        {
            owner.ExitNodeBindingUnderscore(node, ctx);
        }
    }    
    /// <summary>
    /// The import-selector node comes in several distinct types, each with its own delegate and
    /// provider method family; this one handles SclImportSelectorId.
    /// </summary>
    private class ImportSelectorIdDelegate : AstDelegate<SclImportSelectorId, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public ImportSelectorIdDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SclImportSelectorId node, TContext ctx)
        {
            // Each variant reaches a different Visit method, so the provider never has to branch
            // on the selector's form itself.
            owner.VisitImportSelectorId(node, ctx);
        }

        protected override void BeforeChildren(SclImportSelectorId node, TContext ctx)
        {
            owner.BeforeChildrenImportSelectorId(node, ctx);
        }

        protected override void AfterChildren(SclImportSelectorId node, TContext ctx)
        {
            owner.AfterChildrenImportSelectorId(node, ctx);
        }
        protected override void EnterNode(SclImportSelectorId node, TContext ctx)
        {
            owner.EnterNodeImportSelectorId(node, ctx);
        }

        protected override void ExitNode(SclImportSelectorId node, TContext ctx)
        {
            owner.ExitNodeImportSelectorId(node, ctx);
        }
    }    
    /// <summary>
    /// Forwards hooks for SclImportSelectorLambdaId nodes to the provider's ImportSelectorLambdaId
    /// methods, separate from the plain identifier selector.
    /// </summary>
    private class ImportSelectorLambdaIdDelegate : AstDelegate<SclImportSelectorLambdaId, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public ImportSelectorLambdaIdDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SclImportSelectorLambdaId node, TContext ctx)
        {
            owner.VisitImportSelectorLambdaId(node, ctx);
        }

        protected override void BeforeChildren(SclImportSelectorLambdaId node, TContext ctx)
        {
            owner.BeforeChildrenImportSelectorLambdaId(node, ctx);
        }

        protected override void AfterChildren(SclImportSelectorLambdaId node, TContext ctx)
        {
            owner.AfterChildrenImportSelectorLambdaId(node, ctx);
        }
        protected override void EnterNode(SclImportSelectorLambdaId node, TContext ctx)
        {
            owner.EnterNodeImportSelectorLambdaId(node, ctx);
        }

        protected override void ExitNode(SclImportSelectorLambdaId node, TContext ctx)
        {
            owner.ExitNodeImportSelectorLambdaId(node, ctx);
        }
    }    
    /// <summary>
    /// Dispatch for SclImportSelectorLambdaUnderscore nodes, the remaining lambda-form selector,
    /// with its own provider methods for every hook.
    /// </summary>
    private class ImportSelectorLambdaUnderscoreDelegate : AstDelegate<SclImportSelectorLambdaUnderscore, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public ImportSelectorLambdaUnderscoreDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SclImportSelectorLambdaUnderscore node, TContext ctx)
        {
            owner.VisitImportSelectorLambdaUnderscore(node, ctx);
        }

        protected override void BeforeChildren(SclImportSelectorLambdaUnderscore node, TContext ctx)
        {
            owner.BeforeChildrenImportSelectorLambdaUnderscore(node, ctx);
        }

        protected override void AfterChildren(SclImportSelectorLambdaUnderscore node, TContext ctx)
        {
            owner.AfterChildrenImportSelectorLambdaUnderscore(node, ctx);
        }
        protected override void EnterNode(SclImportSelectorLambdaUnderscore node, TContext ctx)
        {
            owner.EnterNodeImportSelectorLambdaUnderscore(node, ctx);
        }

        protected override void ExitNode(SclImportSelectorLambdaUnderscore node, TContext ctx)
        {
            owner.ExitNodeImportSelectorLambdaUnderscore(node, ctx);
        }
    }    
    /// <summary>
    /// Handles SclImportSelectorUnderscore nodes; together with the three selector delegates above,
    /// it gives each selector node type its own route into the provider.
    /// </summary>
    private class ImportSelectorUnderscoreDelegate : AstDelegate<SclImportSelectorUnderscore, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public ImportSelectorUnderscoreDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SclImportSelectorUnderscore node, TContext ctx)
        {
            owner.VisitImportSelectorUnderscore(node, ctx);
        }

        protected override void BeforeChildren(SclImportSelectorUnderscore node, TContext ctx)
        {
            owner.BeforeChildrenImportSelectorUnderscore(node, ctx);
        }

        protected override void AfterChildren(SclImportSelectorUnderscore node, TContext ctx)
        {
            owner.AfterChildrenImportSelectorUnderscore(node, ctx);
        }
        protected override void EnterNode(SclImportSelectorUnderscore node, TContext ctx)
        {
            owner.EnterNodeImportSelectorUnderscore(node, ctx);
        }

        protected override void ExitNode(SclImportSelectorUnderscore node, TContext ctx)
        {
            owner.ExitNodeImportSelectorUnderscore(node, ctx);
        }
    }    
    /// <summary>
    /// Import expressions are split into separate node types as well; this delegate serves
    /// SclImportExprId and forwards to the ImportExprId methods.
    /// </summary>
    private class ImportExprIdDelegate : AstDelegate<SclImportExprId, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public ImportExprIdDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SclImportExprId node, TContext ctx)
        {
            // Only the node and context are handed on; no selector or path is extracted here, so
            // the provider reads what it needs from the node.
            owner.VisitImportExprId(node, ctx);
        }

        protected override void BeforeChildren(SclImportExprId node, TContext ctx)
        {
            owner.BeforeChildrenImportExprId(node, ctx);
        }

        protected override void AfterChildren(SclImportExprId node, TContext ctx)
        {
            owner.AfterChildrenImportExprId(node, ctx);
        }
        protected override void EnterNode(SclImportExprId node, TContext ctx)
        {
            owner.EnterNodeImportExprId(node, ctx);
        }

        protected override void ExitNode(SclImportExprId node, TContext ctx)
        {
            owner.ExitNodeImportExprId(node, ctx);
        }
    }    
    /// <summary>
    /// Routes SclImportExprImportSelector nodes to the provider; these are distinct from the
    /// individual selector nodes, which have their own delegates above.
    /// </summary>
    private class ImportExprImportSelectorDelegate : AstDelegate<SclImportExprImportSelector, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public ImportExprImportSelectorDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SclImportExprImportSelector node, TContext ctx)
        {
            owner.VisitImportExprImportSelector(node, ctx);
        }

        protected override void BeforeChildren(SclImportExprImportSelector node, TContext ctx)
        {
            owner.BeforeChildrenImportExprImportSelector(node, ctx);
        }

        protected override void AfterChildren(SclImportExprImportSelector node, TContext ctx)
        {
            owner.AfterChildrenImportExprImportSelector(node, ctx);
        }
        protected override void EnterNode(SclImportExprImportSelector node, TContext ctx)
        {
            owner.EnterNodeImportExprImportSelector(node, ctx);
        }

        protected override void ExitNode(SclImportExprImportSelector node, TContext ctx)
        {
            owner.ExitNodeImportExprImportSelector(node, ctx);
        }
    }    
    /// <summary>
    /// Dispatch for SclImportExprUnderscore nodes, the underscore import-expression variant, each
    /// hook going to the matching ImportExprUnderscore method.
    /// </summary>
    private class ImportExprUnderscoreDelegate : AstDelegate<SclImportExprUnderscore, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public ImportExprUnderscoreDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SclImportExprUnderscore node, TContext ctx)
        {
            owner.VisitImportExprUnderscore(node, ctx);
        }

        protected override void BeforeChildren(SclImportExprUnderscore node, TContext ctx)
        {
            owner.BeforeChildrenImportExprUnderscore(node, ctx);
        }

        protected override void AfterChildren(SclImportExprUnderscore node, TContext ctx)
        {
            owner.AfterChildrenImportExprUnderscore(node, ctx);
        }
        protected override void EnterNode(SclImportExprUnderscore node, TContext ctx)
        {
            owner.EnterNodeImportExprUnderscore(node, ctx);
        }

        protected override void ExitNode(SclImportExprUnderscore node, TContext ctx)
        {
            owner.ExitNodeImportExprUnderscore(node, ctx);
        }
    }    
    /// <summary>
    /// Handles SclImportSelectors nodes, which are a separate node type from each single selector,
    /// so the provider has hooks for both levels of the tree.
    /// </summary>
    private class ImportSelectorsDelegate : AstDelegate<SclImportSelectors, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public ImportSelectorsDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SclImportSelectors node, TContext ctx)
        {
            owner.VisitImportSelectors(node, ctx);
        }

        protected override void BeforeChildren(SclImportSelectors node, TContext ctx)
        {
            owner.BeforeChildrenImportSelectors(node, ctx);
        }

        protected override void AfterChildren(SclImportSelectors node, TContext ctx)
        {
            // As with every delegate here, AfterChildren only forwards, so any collected result
            // has to be stored by the provider, since the hook returns nothing.
            owner.AfterChildrenImportSelectors(node, ctx);
        }
        protected override void EnterNode(SclImportSelectors node, TContext ctx)
        {
            owner.EnterNodeImportSelectors(node, ctx);
        }

        protected override void ExitNode(SclImportSelectors node, TContext ctx)
        {
            owner.ExitNodeImportSelectors(node, ctx);
        }
    }    
    /// <summary>
    /// Modifier nodes come as SclModifierAccess, SclModifierLocal and SclModifierOverride; each
    /// gets its own delegate so the provider has a separate method family per kind.
    /// </summary>
    private class ModifierAccessDelegate : AstDelegate<SclModifierAccess, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public ModifierAccessDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SclModifierAccess node, TContext ctx)
        {
            // Calls VisitModifierAccess with the node unchanged; the access modifier and qualifier
            // nodes beneath it reach their own delegates as separate node types.
            owner.VisitModifierAccess(node, ctx);
        }

        protected override void BeforeChildren(SclModifierAccess node, TContext ctx)
        {
            owner.BeforeChildrenModifierAccess(node, ctx);
        }

        protected override void AfterChildren(SclModifierAccess node, TContext ctx)
        {
            owner.AfterChildrenModifierAccess(node, ctx);
        }
        protected override void EnterNode(SclModifierAccess node, TContext ctx)
        {
            owner.EnterNodeModifierAccess(node, ctx);
        }

        protected override void ExitNode(SclModifierAccess node, TContext ctx)
        {
            owner.ExitNodeModifierAccess(node, ctx);
        }
    }    
    /// <summary>
    /// Forwards all hooks for SclModifierLocal nodes; the local-modifier keyword node is a separate
    /// type handled by LocalModifierKeywordDelegate.
    /// </summary>
    private class ModifierLocalDelegate : AstDelegate<SclModifierLocal, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public ModifierLocalDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SclModifierLocal node, TContext ctx)
        {
            owner.VisitModifierLocal(node, ctx);
        }

        protected override void BeforeChildren(SclModifierLocal node, TContext ctx)
        {
            owner.BeforeChildrenModifierLocal(node, ctx);
        }

        protected override void AfterChildren(SclModifierLocal node, TContext ctx)
        {
            owner.AfterChildrenModifierLocal(node, ctx);
        }
        protected override void EnterNode(SclModifierLocal node, TContext ctx)
        {
            owner.EnterNodeModifierLocal(node, ctx);
        }

        protected override void ExitNode(SclModifierLocal node, TContext ctx)
        {
            owner.ExitNodeModifierLocal(node, ctx);
        }
    }    
    /// <summary>
    /// Dispatch for SclModifierOverride nodes to the provider's ModifierOverride methods.
    /// </summary>
    private class ModifierOverrideDelegate : AstDelegate<SclModifierOverride, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public ModifierOverrideDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SclModifierOverride node, TContext ctx)
        {
            owner.VisitModifierOverride(node, ctx);
        }

        protected override void BeforeChildren(SclModifierOverride node, TContext ctx)
        {
            owner.BeforeChildrenModifierOverride(node, ctx);
        }

        protected override void AfterChildren(SclModifierOverride node, TContext ctx)
        {
            owner.AfterChildrenModifierOverride(node, ctx);
        }
        protected override void EnterNode(SclModifierOverride node, TContext ctx)
        {
            owner.EnterNodeModifierOverride(node, ctx);
        }

        protected override void ExitNode(SclModifierOverride node, TContext ctx)
        {
            owner.ExitNodeModifierOverride(node, ctx);
        }
    }    
    /// <summary>
    /// Routes SclAnnotation nodes to the provider's Annotation methods; constructor annotations are
    /// a separate node type with their own delegate.
    /// </summary>
    private class AnnotationDelegate : AstDelegate<SclAnnotation, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public AnnotationDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SclAnnotation node, TContext ctx)
        {
            // All annotation handling happens in VisitAnnotation; this override adds nothing
            // beyond passing the node and context along.
            owner.VisitAnnotation(node, ctx);
        }

        protected override void BeforeChildren(SclAnnotation node, TContext ctx)
        {
            owner.BeforeChildrenAnnotation(node, ctx);
        }

        protected override void AfterChildren(SclAnnotation node, TContext ctx)
        {
            owner.AfterChildrenAnnotation(node, ctx);
        }
        protected override void EnterNode(SclAnnotation node, TContext ctx)
        {
            owner.EnterNodeAnnotation(node, ctx);
        }

        protected override void ExitNode(SclAnnotation node, TContext ctx)
        {
            owner.ExitNodeAnnotation(node, ctx);
        }
    }    
    /// <summary>
    /// Forwards hooks for SclBindings nodes, which are a separate node type from the single
    /// SclBindingId and SclBindingUnderscore nodes.
    /// </summary>
    private class BindingsDelegate : AstDelegate<SclBindings, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public BindingsDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SclBindings node, TContext ctx)
        {
            owner.VisitBindings(node, ctx);
        }

        protected override void BeforeChildren(SclBindings node, TContext ctx)
        {
            owner.BeforeChildrenBindings(node, ctx);
        }

        protected override void AfterChildren(SclBindings node, TContext ctx)
        {
            owner.AfterChildrenBindings(node, ctx);
        }
        protected override void EnterNode(SclBindings node, TContext ctx)
        {
            owner.EnterNodeBindings(node, ctx);
        }

        protected override void ExitNode(SclBindings node, TContext ctx)
        {
            owner.ExitNodeBindings(node, ctx);
        }
    }    
    private partial class ConstrAnnotationDelegate : AstDelegate<SclConstrAnnotation, TContext>
    {
        /// <summary>
        /// Same single-reference state as the other delegates: readonly, set in the constructor,
        /// and used by both overrides in this declaration.
        /// </summary>
        private readonly SclDelegateProvider<TContext> owner;

        public ConstrAnnotationDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// In this declaration only Visit and BeforeChildren are overridden for
        /// SclConstrAnnotation, so these two hooks reach the provider's ConstrAnnotation methods
        /// through here.
        /// </summary>
        protected override void Visit(SclConstrAnnotation node, TContext ctx)
        {
            owner.VisitConstrAnnotation(node, ctx);
        }

        protected override void BeforeChildren(SclConstrAnnotation node, TContext ctx)
        {
            // Forwards the node and context to BeforeChildrenConstrAnnotation without inspecting
            // either, like every other hook in these delegates.
            owner.BeforeChildrenConstrAnnotation(node, ctx);
        }
    }    
}
