/*
 * Routes a set of dialect syntax-tree node types to per-node hook methods on the enclosing
 * provider, using small private adapter classes. Each adapter derives from AstDelegate for one
 * node type and keeps the TdDelegateProvider passed to its constructor, handing the VisitorRequest
 * to its base. Each overridden traversal hook passes the same node and context to the owner method
 * named after that hook and node type. Most adapters forward all five hooks: Visit,
 * BeforeChildren, AfterChildren, EnterNode and ExitNode. The only state an adapter holds is the
 * owner reference, so all per-traversal data travels in the TContext argument or lives on the
 * owner. The local variable declaration adapter casts its node to the ANSI SqlLocalVariableDeclare
 * type before forwarding, and the log access type adapter overrides only three hooks.
 */
namespace Miberia.T12Data.Sql.Ast;

public abstract partial class TdDelegateProvider<TContext> : global::Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
{
    /// <summary>
    /// Adapter for TdApproximateNumericLiteral nodes. The generic AstDelegate base is closed over
    /// this node type and the provider's TContext, so every hook below receives the node already
    /// typed and passes it to the owner without a cast.
    /// </summary>
    private class ApproximateNumericLiteralDelegate : global::Zenletia.Common.Tools.AstDelegate<TdApproximateNumericLiteral, TContext>
    {
        /// <summary>
        /// Provider whose per-node methods receive every forwarded hook. The field is readonly, so
        /// an adapter stays bound to one provider for its whole lifetime and cannot be pointed at
        /// another mid-traversal.
        /// </summary>
        private readonly TdDelegateProvider<TContext> owner;

        /// <summary>
        /// The VisitorRequest goes straight to the AstDelegate base and is not read here. The owner
        /// is stored without a null check, so a null owner only shows up as a
        /// NullReferenceException when the first hook is forwarded.
        /// </summary>
        public ApproximateNumericLiteralDelegate(TdDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdApproximateNumericLiteral node, TContext ctx)
        {
            // This class is nested inside TdDelegateProvider, so C# lets it call the owner's
            // members even if they are private or protected. The owner's hook methods therefore do
            // not need to be public for this forwarding to compile.
            owner.VisitApproximateNumericLiteral(node, ctx);
        }

        protected override void BeforeChildren(TdApproximateNumericLiteral node, TContext ctx)
        {
            // BeforeChildren and AfterChildren go to owner methods separate from EnterNode and
            // ExitNode. Handling placed in one pair of owner methods does not run for the other
            // pair.
            owner.BeforeChildrenApproximateNumericLiteral(node, ctx);
        }

        protected override void AfterChildren(TdApproximateNumericLiteral node, TContext ctx)
        {
            owner.AfterChildrenApproximateNumericLiteral(node, ctx);
        }

        protected override void EnterNode(TdApproximateNumericLiteral node, TContext ctx)
        {
            // The enter hook forwards with no extra logic around the call. Any work done when
            // entering an approximate numeric literal must live in
            // EnterNodeApproximateNumericLiteral on the owner.
            owner.EnterNodeApproximateNumericLiteral(node, ctx);
        }

        protected override void ExitNode(TdApproximateNumericLiteral node, TContext ctx)
        {
            // Exit counterpart of the enter hook above, mapped one to one to
            // ExitNodeApproximateNumericLiteral.
            owner.ExitNodeApproximateNumericLiteral(node, ctx);
        }

    }

    /// <summary>
    /// Adapter for TdCharsetSuffixedCharacterLiteral nodes. It is built like the numeric literal
    /// adapter: one owner reference and five overridden hooks, each a single forwarding call with
    /// unchanged arguments.
    /// </summary>
    private class CharsetSuffixedCharacterLiteralDelegate : global::Zenletia.Common.Tools.AstDelegate<TdCharsetSuffixedCharacterLiteral, TContext>
    {
        /// <summary>
        /// Each adapter declares its own owner field, so this one is what every hook in this class
        /// dereferences.
        /// </summary>
        private readonly TdDelegateProvider<TContext> owner;

        public CharsetSuffixedCharacterLiteralDelegate(TdDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            // This assignment is the only place the owner is set. Every hook below depends on it
            // having been given a provider instance.
            this.owner = owner;
        }

        protected override void Visit(TdCharsetSuffixedCharacterLiteral node, TContext ctx)
        {
            // Node and context pass through unchanged. These hooks return void, so any result of
            // visiting has to be recorded by the owner method or in the context.
            owner.VisitCharsetSuffixedCharacterLiteral(node, ctx);
        }

        protected override void BeforeChildren(TdCharsetSuffixedCharacterLiteral node, TContext ctx)
        {
            owner.BeforeChildrenCharsetSuffixedCharacterLiteral(node, ctx);
        }

        protected override void AfterChildren(TdCharsetSuffixedCharacterLiteral node, TContext ctx)
        {
            owner.AfterChildrenCharsetSuffixedCharacterLiteral(node, ctx);
        }

        protected override void EnterNode(TdCharsetSuffixedCharacterLiteral node, TContext ctx)
        {
            owner.EnterNodeCharsetSuffixedCharacterLiteral(node, ctx);
        }

        protected override void ExitNode(TdCharsetSuffixedCharacterLiteral node, TContext ctx)
        {
            // Last hook for this node type, forwarding to ExitNodeCharsetSuffixedCharacterLiteral,
            // the counterpart of the EnterNode call above.
            owner.ExitNodeCharsetSuffixedCharacterLiteral(node, ctx);
        }

    }

    /// <summary>
    /// Adapter for TdCurrentTimestampLiteral nodes. The node type is fixed by the generic argument,
    /// so the owner's CurrentTimestampLiteral methods only ever receive nodes of this type through
    /// this adapter.
    /// </summary>
    private class CurrentTimestampLiteralDelegate : global::Zenletia.Common.Tools.AstDelegate<TdCurrentTimestampLiteral, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public CurrentTimestampLiteralDelegate(TdDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdCurrentTimestampLiteral node, TContext ctx)
        {
            // Visit forwards to VisitCurrentTimestampLiteral and adds nothing around the call.
            // Behaviour specific to this node belongs in the owner method, not here.
            owner.VisitCurrentTimestampLiteral(node, ctx);
        }

        protected override void BeforeChildren(TdCurrentTimestampLiteral node, TContext ctx)
        {
            owner.BeforeChildrenCurrentTimestampLiteral(node, ctx);
        }

        protected override void AfterChildren(TdCurrentTimestampLiteral node, TContext ctx)
        {
            owner.AfterChildrenCurrentTimestampLiteral(node, ctx);
        }

        protected override void EnterNode(TdCurrentTimestampLiteral node, TContext ctx)
        {
            // If TContext is a value type, C# passes ctx by copy. Changes the owner makes to its
            // own parameter would then not flow back through this call. A reference-type context
            // is shared between caller and owner.
            owner.EnterNodeCurrentTimestampLiteral(node, ctx);
        }

        protected override void ExitNode(TdCurrentTimestampLiteral node, TContext ctx)
        {
            owner.ExitNodeCurrentTimestampLiteral(node, ctx);
        }

    }

    /// <summary>
    /// Adapter for TdHexadecimalByteLiteral nodes. It is one of four hexadecimal adapters here
    /// (byte, character, integer and alias), each bound to its own set of owner methods rather than
    /// one shared hexadecimal handler.
    /// </summary>
    private class HexadecimalByteLiteralDelegate : global::Zenletia.Common.Tools.AstDelegate<TdHexadecimalByteLiteral, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        /// <summary>
        /// Constructed like every adapter here: the request goes to the base and the owner is kept
        /// for forwarding.
        /// </summary>
        public HexadecimalByteLiteralDelegate(TdDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdHexadecimalByteLiteral node, TContext ctx)
        {
            owner.VisitHexadecimalByteLiteral(node, ctx);
        }

        protected override void BeforeChildren(TdHexadecimalByteLiteral node, TContext ctx)
        {
            // Forwards to the owner's BeforeChildrenHexadecimalByteLiteral with the same node and
            // context pair it received.
            owner.BeforeChildrenHexadecimalByteLiteral(node, ctx);
        }

        protected override void AfterChildren(TdHexadecimalByteLiteral node, TContext ctx)
        {
            owner.AfterChildrenHexadecimalByteLiteral(node, ctx);
        }

        protected override void EnterNode(TdHexadecimalByteLiteral node, TContext ctx)
        {
            owner.EnterNodeHexadecimalByteLiteral(node, ctx);
        }

        protected override void ExitNode(TdHexadecimalByteLiteral node, TContext ctx)
        {
            // Exit hook for byte literals, kept separate from the character and integer exit hooks
            // so the owner can treat each literal form on its own.
            owner.ExitNodeHexadecimalByteLiteral(node, ctx);
        }

    }

    /// <summary>
    /// Adapter for TdHexadecimalCharacterLiteral nodes. Because it forwards to owner methods
    /// suffixed HexadecimalCharacterLiteral, character and byte hexadecimal literals can be handled
    /// differently by the owner.
    /// </summary>
    private class HexadecimalCharacterLiteralDelegate : global::Zenletia.Common.Tools.AstDelegate<TdHexadecimalCharacterLiteral, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public HexadecimalCharacterLiteralDelegate(TdDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdHexadecimalCharacterLiteral node, TContext ctx)
        {
            // Visit goes to VisitHexadecimalCharacterLiteral. The mapping from hook to owner
            // method is written out for each hook, so renaming an owner method means changing the
            // matching call here.
            owner.VisitHexadecimalCharacterLiteral(node, ctx);
        }

        protected override void BeforeChildren(TdHexadecimalCharacterLiteral node, TContext ctx)
        {
            owner.BeforeChildrenHexadecimalCharacterLiteral(node, ctx);
        }

        protected override void AfterChildren(TdHexadecimalCharacterLiteral node, TContext ctx)
        {
            owner.AfterChildrenHexadecimalCharacterLiteral(node, ctx);
        }

        protected override void EnterNode(TdHexadecimalCharacterLiteral node, TContext ctx)
        {
            // Enter hook for hexadecimal character literals, forwarded without any condition.
            owner.EnterNodeHexadecimalCharacterLiteral(node, ctx);
        }

        protected override void ExitNode(TdHexadecimalCharacterLiteral node, TContext ctx)
        {
            owner.ExitNodeHexadecimalCharacterLiteral(node, ctx);
        }

    }

    /// <summary>
    /// Adapter for TdHexadecimalIntegerLiteral nodes. It forwards all five hooks to owner methods
    /// named with the HexadecimalIntegerLiteral suffix.
    /// </summary>
    private class HexadecimalIntegerLiteralDelegate : global::Zenletia.Common.Tools.AstDelegate<TdHexadecimalIntegerLiteral, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public HexadecimalIntegerLiteralDelegate(TdDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdHexadecimalIntegerLiteral node, TContext ctx)
        {
            // Visit forwards to VisitHexadecimalIntegerLiteral with the node still typed as
            // TdHexadecimalIntegerLiteral, so the owner method can use that type's members
            // directly.
            owner.VisitHexadecimalIntegerLiteral(node, ctx);
        }

        protected override void BeforeChildren(TdHexadecimalIntegerLiteral node, TContext ctx)
        {
            owner.BeforeChildrenHexadecimalIntegerLiteral(node, ctx);
        }

        protected override void AfterChildren(TdHexadecimalIntegerLiteral node, TContext ctx)
        {
            owner.AfterChildrenHexadecimalIntegerLiteral(node, ctx);
        }

        protected override void EnterNode(TdHexadecimalIntegerLiteral node, TContext ctx)
        {
            // Enter hook for integer hexadecimal literals. Like every hook here, it does not
            // decide whether the owner is called; the call is unconditional.
            owner.EnterNodeHexadecimalIntegerLiteral(node, ctx);
        }

        protected override void ExitNode(TdHexadecimalIntegerLiteral node, TContext ctx)
        {
            owner.ExitNodeHexadecimalIntegerLiteral(node, ctx);
        }

    }

    /// <summary>
    /// Adapter for TdHexadecimalLiteralAlias nodes. This node type has its own five owner methods,
    /// separate from the three hexadecimal literal adapters above.
    /// </summary>
    private class HexadecimalLiteralAliasDelegate : global::Zenletia.Common.Tools.AstDelegate<TdHexadecimalLiteralAlias, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public HexadecimalLiteralAliasDelegate(TdDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdHexadecimalLiteralAlias node, TContext ctx)
        {
            // Alias nodes reach VisitHexadecimalLiteralAlias, not the byte, character or integer
            // visit methods. Owner logic written for those literals does not run for an alias node
            // through this adapter.
            owner.VisitHexadecimalLiteralAlias(node, ctx);
        }

        protected override void BeforeChildren(TdHexadecimalLiteralAlias node, TContext ctx)
        {
            owner.BeforeChildrenHexadecimalLiteralAlias(node, ctx);
        }

        protected override void AfterChildren(TdHexadecimalLiteralAlias node, TContext ctx)
        {
            owner.AfterChildrenHexadecimalLiteralAlias(node, ctx);
        }

        protected override void EnterNode(TdHexadecimalLiteralAlias node, TContext ctx)
        {
            owner.EnterNodeHexadecimalLiteralAlias(node, ctx);
        }

        protected override void ExitNode(TdHexadecimalLiteralAlias node, TContext ctx)
        {
            // Exit hook for alias nodes, paired with the EnterNodeHexadecimalLiteralAlias call
            // above.
            owner.ExitNodeHexadecimalLiteralAlias(node, ctx);
        }

    }

    /// <summary>
    /// Adapter for TdBeginIsolatedLoading nodes. Together with the checkpoint, end and in-session
    /// adapters that follow, it gives each isolated-loading node type its own forwarding class and
    /// owner methods.
    /// </summary>
    private class BeginIsolatedLoadingDelegate : global::Zenletia.Common.Tools.AstDelegate<TdBeginIsolatedLoading, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public BeginIsolatedLoadingDelegate(TdDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdBeginIsolatedLoading node, TContext ctx)
        {
            // Forwards to VisitBeginIsolatedLoading. Begin, checkpoint and end nodes are distinct
            // types, so each reaches only its own owner method.
            owner.VisitBeginIsolatedLoading(node, ctx);
        }

        protected override void BeforeChildren(TdBeginIsolatedLoading node, TContext ctx)
        {
            owner.BeforeChildrenBeginIsolatedLoading(node, ctx);
        }

        protected override void AfterChildren(TdBeginIsolatedLoading node, TContext ctx)
        {
            owner.AfterChildrenBeginIsolatedLoading(node, ctx);
        }

        protected override void EnterNode(TdBeginIsolatedLoading node, TContext ctx)
        {
            // Enter hook for begin nodes, forwarded with the node still typed as
            // TdBeginIsolatedLoading.
            owner.EnterNodeBeginIsolatedLoading(node, ctx);
        }

        protected override void ExitNode(TdBeginIsolatedLoading node, TContext ctx)
        {
            owner.ExitNodeBeginIsolatedLoading(node, ctx);
        }

    }

    /// <summary>
    /// Adapter for TdCheckpointIsolatedLoading nodes, forwarding every hook to the owner's
    /// CheckpointIsolatedLoading methods.
    /// </summary>
    private class CheckpointIsolatedLoadingDelegate : global::Zenletia.Common.Tools.AstDelegate<TdCheckpointIsolatedLoading, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public CheckpointIsolatedLoadingDelegate(TdDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdCheckpointIsolatedLoading node, TContext ctx)
        {
            // Visit forwards unchanged. Any handling of the checkpoint node's contents sits in
            // VisitCheckpointIsolatedLoading on the owner.
            owner.VisitCheckpointIsolatedLoading(node, ctx);
        }

        protected override void BeforeChildren(TdCheckpointIsolatedLoading node, TContext ctx)
        {
            owner.BeforeChildrenCheckpointIsolatedLoading(node, ctx);
        }

        protected override void AfterChildren(TdCheckpointIsolatedLoading node, TContext ctx)
        {
            owner.AfterChildrenCheckpointIsolatedLoading(node, ctx);
        }

        protected override void EnterNode(TdCheckpointIsolatedLoading node, TContext ctx)
        {
            owner.EnterNodeCheckpointIsolatedLoading(node, ctx);
        }

        protected override void ExitNode(TdCheckpointIsolatedLoading node, TContext ctx)
        {
            // Exit hook for checkpoint nodes, forwarded last among this class's overrides.
            owner.ExitNodeCheckpointIsolatedLoading(node, ctx);
        }

    }

    /// <summary>
    /// Adapter for TdEndIsolatedLoading nodes. Like the begin adapter, it overrides all five hooks.
    /// </summary>
    private class EndIsolatedLoadingDelegate : global::Zenletia.Common.Tools.AstDelegate<TdEndIsolatedLoading, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public EndIsolatedLoadingDelegate(TdDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdEndIsolatedLoading node, TContext ctx)
        {
            // Forwards to VisitEndIsolatedLoading. Nothing here links an end node to a preceding
            // begin node; any such pairing would be the owner's job.
            owner.VisitEndIsolatedLoading(node, ctx);
        }

        protected override void BeforeChildren(TdEndIsolatedLoading node, TContext ctx)
        {
            owner.BeforeChildrenEndIsolatedLoading(node, ctx);
        }

        protected override void AfterChildren(TdEndIsolatedLoading node, TContext ctx)
        {
            owner.AfterChildrenEndIsolatedLoading(node, ctx);
        }

        protected override void EnterNode(TdEndIsolatedLoading node, TContext ctx)
        {
            owner.EnterNodeEndIsolatedLoading(node, ctx);
        }

        protected override void ExitNode(TdEndIsolatedLoading node, TContext ctx)
        {
            // Exit hook for end nodes, mapped one to one to ExitNodeEndIsolatedLoading.
            owner.ExitNodeEndIsolatedLoading(node, ctx);
        }

    }

    /// <summary>
    /// Adapter for TdIsolatedLoadingInSession nodes, a separate node type from the begin,
    /// checkpoint and end forms, with its own owner methods.
    /// </summary>
    private class IsolatedLoadingInSessionDelegate : global::Zenletia.Common.Tools.AstDelegate<TdIsolatedLoadingInSession, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public IsolatedLoadingInSessionDelegate(TdDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdIsolatedLoadingInSession node, TContext ctx)
        {
            // Visit forwards to VisitIsolatedLoadingInSession with the same context instance it
            // was given.
            owner.VisitIsolatedLoadingInSession(node, ctx);
        }

        protected override void BeforeChildren(TdIsolatedLoadingInSession node, TContext ctx)
        {
            owner.BeforeChildrenIsolatedLoadingInSession(node, ctx);
        }

        protected override void AfterChildren(TdIsolatedLoadingInSession node, TContext ctx)
        {
            owner.AfterChildrenIsolatedLoadingInSession(node, ctx);
        }

        protected override void EnterNode(TdIsolatedLoadingInSession node, TContext ctx)
        {
            owner.EnterNodeIsolatedLoadingInSession(node, ctx);
        }

        protected override void ExitNode(TdIsolatedLoadingInSession node, TContext ctx)
        {
            // Exit hook for in-session nodes, the last of the isolated-loading forwards.
            owner.ExitNodeIsolatedLoadingInSession(node, ctx);
        }

    }

    /// <summary>
    /// Adapter for TdOverrideSession nodes, forwarding all five hooks to the owner's
    /// OverrideSession methods.
    /// </summary>
    private class OverrideSessionDelegate : global::Zenletia.Common.Tools.AstDelegate<TdOverrideSession, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public OverrideSessionDelegate(TdDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdOverrideSession node, TContext ctx)
        {
            // Forwards to VisitOverrideSession without inspecting the node, so the adapter stays
            // the same whatever the node holds.
            owner.VisitOverrideSession(node, ctx);
        }

        protected override void BeforeChildren(TdOverrideSession node, TContext ctx)
        {
            owner.BeforeChildrenOverrideSession(node, ctx);
        }

        protected override void AfterChildren(TdOverrideSession node, TContext ctx)
        {
            owner.AfterChildrenOverrideSession(node, ctx);
        }

        protected override void EnterNode(TdOverrideSession node, TContext ctx)
        {
            // Enter hook for override session nodes, forwarded unconditionally.
            owner.EnterNodeOverrideSession(node, ctx);
        }

        protected override void ExitNode(TdOverrideSession node, TContext ctx)
        {
            owner.ExitNodeOverrideSession(node, ctx);
        }

    }

    /// <summary>
    /// Adapter for TdDeclareStamentBody nodes. Both the node type and the owner methods use the
    /// name DeclareStament as written, so renaming one side alone stops this class from compiling.
    /// </summary>
    private class DeclareStamentBodyDelegate : global::Zenletia.Common.Tools.AstDelegate<TdDeclareStamentBody, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public DeclareStamentBodyDelegate(TdDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdDeclareStamentBody node, TContext ctx)
        {
            // Forwards to VisitDeclareStamentBody, the owner method matched to this body node
            // type.
            owner.VisitDeclareStamentBody(node, ctx);
        }

        protected override void BeforeChildren(TdDeclareStamentBody node, TContext ctx)
        {
            owner.BeforeChildrenDeclareStamentBody(node, ctx);
        }

        protected override void AfterChildren(TdDeclareStamentBody node, TContext ctx)
        {
            owner.AfterChildrenDeclareStamentBody(node, ctx);
        }

        protected override void EnterNode(TdDeclareStamentBody node, TContext ctx)
        {
            // Enter hook for declaration body nodes. Any handling tied to entering the body
            // belongs to EnterNodeDeclareStamentBody on the owner.
            owner.EnterNodeDeclareStamentBody(node, ctx);
        }

        protected override void ExitNode(TdDeclareStamentBody node, TContext ctx)
        {
            owner.ExitNodeDeclareStamentBody(node, ctx);
        }

    }

    /// <summary>
    /// Adapter for TdLocalConditionDeclaration nodes, kept separate from the local variable
    /// declaration adapter below so condition and variable declarations reach different owner
    /// methods.
    /// </summary>
    private class LocalConditionDeclarationDelegate : global::Zenletia.Common.Tools.AstDelegate<TdLocalConditionDeclaration, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public LocalConditionDeclarationDelegate(TdDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdLocalConditionDeclaration node, TContext ctx)
        {
            // Forwards to VisitLocalConditionDeclaration with the node still typed as
            // TdLocalConditionDeclaration; no cast is applied, unlike the variable declaration
            // adapter.
            owner.VisitLocalConditionDeclaration(node, ctx);
        }

        protected override void BeforeChildren(TdLocalConditionDeclaration node, TContext ctx)
        {
            owner.BeforeChildrenLocalConditionDeclaration(node, ctx);
        }

        protected override void AfterChildren(TdLocalConditionDeclaration node, TContext ctx)
        {
            owner.AfterChildrenLocalConditionDeclaration(node, ctx);
        }

        protected override void EnterNode(TdLocalConditionDeclaration node, TContext ctx)
        {
            owner.EnterNodeLocalConditionDeclaration(node, ctx);
        }

        protected override void ExitNode(TdLocalConditionDeclaration node, TContext ctx)
        {
            // Exit hook for local condition declarations, paired with the enter forward above.
            owner.ExitNodeLocalConditionDeclaration(node, ctx);
        }

    }

    /// <summary>
    /// Adapter for TdLocalVariableDeclare nodes, and the only adapter here that converts its node
    /// before forwarding it.
    /// </summary>
    private class LocalVariableDeclareDelegate : global::Zenletia.Common.Tools.AstDelegate<TdLocalVariableDeclare, TContext>
    {
        /// <summary>
        /// Owner reference used by all five casting forwards in this class.
        /// </summary>
        private readonly TdDelegateProvider<TContext> owner;

        public LocalVariableDeclareDelegate(TdDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdLocalVariableDeclare node, TContext ctx)
        {
            // The explicit cast to the ANSI SqlLocalVariableDeclare type makes overload resolution
            // choose the VisitLocalVariableDeclare that takes that type, so this Td node is
            // handled by the method for the ANSI node type. The same cast appears in all five
            // hooks and has to be kept in step if any of them changes.
            owner.VisitLocalVariableDeclare((global::Miberia.AnsiSql.AST.SqlLocalVariableDeclare)node, ctx);
        }

        protected override void BeforeChildren(TdLocalVariableDeclare node, TContext ctx)
        {
            // Same cast as in Visit, so BeforeChildren also reaches the overload taking
            // SqlLocalVariableDeclare.
            owner.BeforeChildrenLocalVariableDeclare((global::Miberia.AnsiSql.AST.SqlLocalVariableDeclare)node, ctx);
        }

        protected override void AfterChildren(TdLocalVariableDeclare node, TContext ctx)
        {
            owner.AfterChildrenLocalVariableDeclare((global::Miberia.AnsiSql.AST.SqlLocalVariableDeclare)node, ctx);
        }

        protected override void EnterNode(TdLocalVariableDeclare node, TContext ctx)
        {
            // Enter hook with the same cast. Removing it here alone would let this hook bind to a
            // different overload, if one exists, than the other four.
            owner.EnterNodeLocalVariableDeclare((global::Miberia.AnsiSql.AST.SqlLocalVariableDeclare)node, ctx);
        }

        protected override void ExitNode(TdLocalVariableDeclare node, TContext ctx)
        {
            // Exit hook, cast like the others, which keeps all five forwards on the ANSI-typed
            // owner methods.
            owner.ExitNodeLocalVariableDeclare((global::Miberia.AnsiSql.AST.SqlLocalVariableDeclare)node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdLoggingLimitSqlText nodes. With the summary and threshold adapters below, each
    /// logging-limit node type forwards to its own owner methods.
    /// </summary>
    private class LoggingLimitSqlTextDelegate : global::Zenletia.Common.Tools.AstDelegate<TdLoggingLimitSqlText, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public LoggingLimitSqlTextDelegate(TdDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdLoggingLimitSqlText node, TContext ctx)
        {
            // Forwards to VisitLoggingLimitSqlText with the node still typed as
            // TdLoggingLimitSqlText.
            owner.VisitLoggingLimitSqlText(node, ctx);
        }

        protected override void BeforeChildren(TdLoggingLimitSqlText node, TContext ctx)
        {
            owner.BeforeChildrenLoggingLimitSqlText(node, ctx);
        }

        protected override void AfterChildren(TdLoggingLimitSqlText node, TContext ctx)
        {
            owner.AfterChildrenLoggingLimitSqlText(node, ctx);
        }

        protected override void EnterNode(TdLoggingLimitSqlText node, TContext ctx)
        {
            owner.EnterNodeLoggingLimitSqlText(node, ctx);
        }

        protected override void ExitNode(TdLoggingLimitSqlText node, TContext ctx)
        {
            // Exit hook for SQL text limit nodes, mapped to ExitNodeLoggingLimitSqlText.
            owner.ExitNodeLoggingLimitSqlText(node, ctx);
        }

    }

    /// <summary>
    /// Adapter for TdLoggingLimitSummary nodes, forwarding all five hooks to the owner's
    /// LoggingLimitSummary methods.
    /// </summary>
    private class LoggingLimitSummaryDelegate : global::Zenletia.Common.Tools.AstDelegate<TdLoggingLimitSummary, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public LoggingLimitSummaryDelegate(TdDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdLoggingLimitSummary node, TContext ctx)
        {
            // Summary and SQL text limits are separate node types, so owner logic in
            // VisitLoggingLimitSqlText does not run for this node.
            owner.VisitLoggingLimitSummary(node, ctx);
        }

        protected override void BeforeChildren(TdLoggingLimitSummary node, TContext ctx)
        {
            owner.BeforeChildrenLoggingLimitSummary(node, ctx);
        }

        protected override void AfterChildren(TdLoggingLimitSummary node, TContext ctx)
        {
            owner.AfterChildrenLoggingLimitSummary(node, ctx);
        }

        protected override void EnterNode(TdLoggingLimitSummary node, TContext ctx)
        {
            owner.EnterNodeLoggingLimitSummary(node, ctx);
        }

        protected override void ExitNode(TdLoggingLimitSummary node, TContext ctx)
        {
            owner.ExitNodeLoggingLimitSummary(node, ctx);
        }

    }

    /// <summary>
    /// Adapter for TdLoggingLimitThreshold nodes, the last of the logging-limit adapters.
    /// </summary>
    private class LoggingLimitThresholdDelegate : global::Zenletia.Common.Tools.AstDelegate<TdLoggingLimitThreshold, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public LoggingLimitThresholdDelegate(TdDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdLoggingLimitThreshold node, TContext ctx)
        {
            // Forwards to VisitLoggingLimitThreshold without reading any value from the node, so
            // whatever the threshold holds is left for the owner to interpret.
            owner.VisitLoggingLimitThreshold(node, ctx);
        }

        protected override void BeforeChildren(TdLoggingLimitThreshold node, TContext ctx)
        {
            owner.BeforeChildrenLoggingLimitThreshold(node, ctx);
        }

        protected override void AfterChildren(TdLoggingLimitThreshold node, TContext ctx)
        {
            owner.AfterChildrenLoggingLimitThreshold(node, ctx);
        }

        protected override void EnterNode(TdLoggingLimitThreshold node, TContext ctx)
        {
            owner.EnterNodeLoggingLimitThreshold(node, ctx);
        }

        protected override void ExitNode(TdLoggingLimitThreshold node, TContext ctx)
        {
            // Exit hook for threshold nodes, forwarded unconditionally.
            owner.ExitNodeLoggingLimitThreshold(node, ctx);
        }

    }

    /// <summary>
    /// Adapter for TdLogAccessAuthorization nodes. It opens the eight log access adapters
    /// (authorization, database, function, function mapping, macro, procedure, table and type),
    /// each forwarding to owner methods named after its node type.
    /// </summary>
    private class LogAccessAuthorizationDelegate : global::Zenletia.Common.Tools.AstDelegate<TdLogAccessAuthorization, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public LogAccessAuthorizationDelegate(TdDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdLogAccessAuthorization node, TContext ctx)
        {
            // Forwards to VisitLogAccessAuthorization with the node and context unchanged.
            owner.VisitLogAccessAuthorization(node, ctx);
        }

        protected override void BeforeChildren(TdLogAccessAuthorization node, TContext ctx)
        {
            owner.BeforeChildrenLogAccessAuthorization(node, ctx);
        }

        protected override void AfterChildren(TdLogAccessAuthorization node, TContext ctx)
        {
            owner.AfterChildrenLogAccessAuthorization(node, ctx);
        }

        protected override void EnterNode(TdLogAccessAuthorization node, TContext ctx)
        {
            owner.EnterNodeLogAccessAuthorization(node, ctx);
        }

        protected override void ExitNode(TdLogAccessAuthorization node, TContext ctx)
        {
            owner.ExitNodeLogAccessAuthorization(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdLogAccessDatabase nodes, forwarding all five hooks to the owner's
    /// LogAccessDatabase methods.
    /// </summary>
    private class LogAccessDatabaseDelegate : global::Zenletia.Common.Tools.AstDelegate<TdLogAccessDatabase, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public LogAccessDatabaseDelegate(TdDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdLogAccessDatabase node, TContext ctx)
        {
            // Database-level log access nodes reach VisitLogAccessDatabase and not the table or
            // function methods, because each node type has its own adapter.
            owner.VisitLogAccessDatabase(node, ctx);
        }

        protected override void BeforeChildren(TdLogAccessDatabase node, TContext ctx)
        {
            owner.BeforeChildrenLogAccessDatabase(node, ctx);
        }

        protected override void AfterChildren(TdLogAccessDatabase node, TContext ctx)
        {
            owner.AfterChildrenLogAccessDatabase(node, ctx);
        }

        protected override void EnterNode(TdLogAccessDatabase node, TContext ctx)
        {
            owner.EnterNodeLogAccessDatabase(node, ctx);
        }

        protected override void ExitNode(TdLogAccessDatabase node, TContext ctx)
        {
            owner.ExitNodeLogAccessDatabase(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdLogAccessFunction nodes. Function and function mapping are separate node types
    /// with separate adapters, so owner logic for one does not run for the other.
    /// </summary>
    private class LogAccessFunctionDelegate : global::Zenletia.Common.Tools.AstDelegate<TdLogAccessFunction, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public LogAccessFunctionDelegate(TdDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdLogAccessFunction node, TContext ctx)
        {
            // Forwards to VisitLogAccessFunction with the node still typed as TdLogAccessFunction.
            owner.VisitLogAccessFunction(node, ctx);
        }

        protected override void BeforeChildren(TdLogAccessFunction node, TContext ctx)
        {
            owner.BeforeChildrenLogAccessFunction(node, ctx);
        }

        protected override void AfterChildren(TdLogAccessFunction node, TContext ctx)
        {
            owner.AfterChildrenLogAccessFunction(node, ctx);
        }

        protected override void EnterNode(TdLogAccessFunction node, TContext ctx)
        {
            owner.EnterNodeLogAccessFunction(node, ctx);
        }

        protected override void ExitNode(TdLogAccessFunction node, TContext ctx)
        {
            owner.ExitNodeLogAccessFunction(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdLogAccessFunctionMapping nodes, routed to the owner's LogAccessFunctionMapping
    /// methods.
    /// </summary>
    private class LogAccessFunctionMappingDelegate : global::Zenletia.Common.Tools.AstDelegate<TdLogAccessFunctionMapping, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public LogAccessFunctionMappingDelegate(TdDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdLogAccessFunctionMapping node, TContext ctx)
        {
            // Forwards to VisitLogAccessFunctionMapping. Nothing here passes data between this
            // node and a related function node.
            owner.VisitLogAccessFunctionMapping(node, ctx);
        }

        protected override void BeforeChildren(TdLogAccessFunctionMapping node, TContext ctx)
        {
            owner.BeforeChildrenLogAccessFunctionMapping(node, ctx);
        }

        protected override void AfterChildren(TdLogAccessFunctionMapping node, TContext ctx)
        {
            owner.AfterChildrenLogAccessFunctionMapping(node, ctx);
        }

        protected override void EnterNode(TdLogAccessFunctionMapping node, TContext ctx)
        {
            owner.EnterNodeLogAccessFunctionMapping(node, ctx);
        }

        protected override void ExitNode(TdLogAccessFunctionMapping node, TContext ctx)
        {
            owner.ExitNodeLogAccessFunctionMapping(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdLogAccessMacro nodes, forwarding all five hooks to the owner's LogAccessMacro
    /// methods.
    /// </summary>
    private class LogAccessMacroDelegate : global::Zenletia.Common.Tools.AstDelegate<TdLogAccessMacro, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public LogAccessMacroDelegate(TdDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdLogAccessMacro node, TContext ctx)
        {
            // Visit forwards to VisitLogAccessMacro without inspecting the node.
            owner.VisitLogAccessMacro(node, ctx);
        }

        protected override void BeforeChildren(TdLogAccessMacro node, TContext ctx)
        {
            owner.BeforeChildrenLogAccessMacro(node, ctx);
        }

        protected override void AfterChildren(TdLogAccessMacro node, TContext ctx)
        {
            owner.AfterChildrenLogAccessMacro(node, ctx);
        }

        protected override void EnterNode(TdLogAccessMacro node, TContext ctx)
        {
            owner.EnterNodeLogAccessMacro(node, ctx);
        }

        protected override void ExitNode(TdLogAccessMacro node, TContext ctx)
        {
            owner.ExitNodeLogAccessMacro(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdLogAccessProcedure nodes, forwarding all five hooks to the owner's
    /// LogAccessProcedure methods.
    /// </summary>
    private class LogAccessProcedureDelegate : global::Zenletia.Common.Tools.AstDelegate<TdLogAccessProcedure, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public LogAccessProcedureDelegate(TdDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdLogAccessProcedure node, TContext ctx)
        {
            // Forwards to VisitLogAccessProcedure, so procedure and macro log access nodes stay on
            // separate owner methods.
            owner.VisitLogAccessProcedure(node, ctx);
        }

        protected override void BeforeChildren(TdLogAccessProcedure node, TContext ctx)
        {
            owner.BeforeChildrenLogAccessProcedure(node, ctx);
        }

        protected override void AfterChildren(TdLogAccessProcedure node, TContext ctx)
        {
            owner.AfterChildrenLogAccessProcedure(node, ctx);
        }

        protected override void EnterNode(TdLogAccessProcedure node, TContext ctx)
        {
            owner.EnterNodeLogAccessProcedure(node, ctx);
        }

        protected override void ExitNode(TdLogAccessProcedure node, TContext ctx)
        {
            owner.ExitNodeLogAccessProcedure(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdLogAccessTable nodes, the last adapter here that overrides all five hooks.
    /// </summary>
    private class LogAccessTableDelegate : global::Zenletia.Common.Tools.AstDelegate<TdLogAccessTable, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public LogAccessTableDelegate(TdDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TdLogAccessTable node, TContext ctx)
        {
            // Forwards to VisitLogAccessTable with the node and context as received.
            owner.VisitLogAccessTable(node, ctx);
        }

        protected override void BeforeChildren(TdLogAccessTable node, TContext ctx)
        {
            owner.BeforeChildrenLogAccessTable(node, ctx);
        }

        protected override void AfterChildren(TdLogAccessTable node, TContext ctx)
        {
            owner.AfterChildrenLogAccessTable(node, ctx);
        }

        protected override void EnterNode(TdLogAccessTable node, TContext ctx)
        {
            owner.EnterNodeLogAccessTable(node, ctx);
        }

        protected override void ExitNode(TdLogAccessTable node, TContext ctx)
        {
            // Exit hook for table log access nodes, mapped to ExitNodeLogAccessTable.
            owner.ExitNodeLogAccessTable(node, ctx);
        }
    }

    private partial class LogAccessTypeDelegate : global::Zenletia.Common.Tools.AstDelegate<TdLogAccessType, TContext>
    {
        /// <summary>
        /// Owner reference for the TdLogAccessType adapter. This class is declared partial and, in
        /// this declaration, overrides only Visit, BeforeChildren and AfterChildren, so those three
        /// forwards are what this field serves here.
        /// </summary>
        private readonly TdDelegateProvider<TContext> owner;

        public LogAccessTypeDelegate(TdDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Visit forwards to VisitLogAccessType like the other adapters. Only three hooks reach the
        /// owner from this declaration.
        /// </summary>
        protected override void Visit(TdLogAccessType node, TContext ctx)
        {
            owner.VisitLogAccessType(node, ctx);
        }

        protected override void BeforeChildren(TdLogAccessType node, TContext ctx)
        {
            owner.BeforeChildrenLogAccessType(node, ctx);
        }

        protected override void AfterChildren(TdLogAccessType node, TContext ctx)
        {
            // AfterChildren is the last hook this declaration forwards. EnterNode and ExitNode for
            // TdLogAccessType are not sent to the owner by any method in this declaration.
            owner.AfterChildrenLogAccessType(node, ctx);
        }
    }
}
