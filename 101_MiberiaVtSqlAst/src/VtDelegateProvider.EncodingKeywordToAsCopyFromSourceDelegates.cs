/*
 * Routes tree-walk hooks for a set of Vt syntax-tree node types to methods on the enclosing
 * provider. Each nested delegate derives from AstDelegate for one node type. When the base invokes
 * one of its protected overrides, the delegate calls the provider method whose name is the hook
 * name followed by the node kind. Each constructor keeps only the provider reference and hands the
 * VisitorRequest straight to the AstDelegate base. When and in what order the hooks fire is
 * decided by AstDelegate, not here. Only CreateProcedureStartDelegate changes the argument on the
 * way, by casting the node to SqlCreateProcedureStart.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast;

public abstract partial class VtDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{

    partial class EncodingKeywordDelegate : AstDelegate<VtEncodingKeyword, TContext>
    {
        /// <summary>
        /// Passes the keyword node and the context to the provider's EnterNodeEncodingKeyword
        /// without inspecting either, so any entry-time handling of this node lives entirely in
        /// that provider method.
        /// </summary>
        protected override void EnterNode(VtEncodingKeyword node, TContext ctx) =>
            owner.EnterNodeEncodingKeyword(node, ctx);

        /// <summary>
        /// Exit counterpart of the hook above, forwarding the same pair of arguments to
        /// ExitNodeEncodingKeyword.
        /// </summary>
        protected override void ExitNode(VtEncodingKeyword node, TContext ctx) =>
            owner.ExitNodeEncodingKeyword(node, ctx);
    }

    /// <summary>
    /// Binds VtEventEvents nodes to the provider's EventEvents methods. Being nested in
    /// VtDelegateProvider, it can call those methods even when they are private or protected, which
    /// a class outside the provider could not.
    /// </summary>
    class EventEventsDelegate : AstDelegate<VtEventEvents, TContext>
    {
        /// <summary>
        /// Receives every forwarded call. It is readonly and assigned once in the constructor with
        /// no null check, so a null provider only surfaces as a NullReferenceException when the
        /// first hook fires.
        /// </summary>
        private readonly VtDelegateProvider<TContext> owner;

        /// <summary>
        /// The request is passed to the AstDelegate constructor untouched; this class neither reads
        /// nor keeps it.
        /// </summary>
        public EventEventsDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// The hook returns void, so nothing the provider's VisitEventEvents computes flows back
        /// through the delegate; any result must travel through the context object or the
        /// provider's own state.
        /// </summary>
        protected override void Visit(VtEventEvents node, TContext ctx) => owner.VisitEventEvents(node, ctx);

        protected override void BeforeChildren(VtEventEvents node, TContext ctx) => owner.BeforeChildrenEventEvents(node, ctx);

        protected override void AfterChildren(VtEventEvents node, TContext ctx) => owner.AfterChildrenEventEvents(node, ctx);

        protected override void EnterNode(VtEventEvents node, TContext ctx) =>
            owner.EnterNodeEventEvents(node, ctx);

        protected override void ExitNode(VtEventEvents node, TContext ctx) =>
            owner.ExitNodeEventEvents(node, ctx);
    }

    /// <summary>
    /// Routes VtFlexibleKeyword nodes. TContext here is the enclosing provider's type parameter, so
    /// this delegate and its owner always agree on the context type without a second generic
    /// argument.
    /// </summary>
    class FlexibleKeywordDelegate : AstDelegate<VtFlexibleKeyword, TContext>
    {
        private readonly VtDelegateProvider<TContext> owner;

        public FlexibleKeywordDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// The call goes through the owner instance, which at run time is an object of some
        /// concrete subclass, because VtDelegateProvider itself is abstract.
        /// </summary>
        protected override void Visit(VtFlexibleKeyword node, TContext ctx) => owner.VisitFlexibleKeyword(node, ctx);

        /// <summary>
        /// Each of these one-line hooks evaluates only the owner call, so an exception thrown by
        /// the provider propagates out of the delegate unchanged to whatever invoked the hook.
        /// </summary>
        protected override void BeforeChildren(VtFlexibleKeyword node, TContext ctx) => owner.BeforeChildrenFlexibleKeyword(node, ctx);

        protected override void AfterChildren(VtFlexibleKeyword node, TContext ctx) => owner.AfterChildrenFlexibleKeyword(node, ctx);

        protected override void EnterNode(VtFlexibleKeyword node, TContext ctx) =>
            owner.EnterNodeFlexibleKeyword(node, ctx);

        protected override void ExitNode(VtFlexibleKeyword node, TContext ctx) =>
            owner.ExitNodeFlexibleKeyword(node, ctx);
    }

    /// <summary>
    /// Connects VtIncludeExcludeMaterializeKeyword nodes to the provider methods ending in
    /// IncludeExcludeMaterializeKeyword. The binding is a direct compiled call, so renaming one of
    /// those methods requires editing the matching line here.
    /// </summary>
    class IncludeExcludeMaterializeKeywordDelegate : AstDelegate<VtIncludeExcludeMaterializeKeyword, TContext>
    {
        private readonly VtDelegateProvider<TContext> owner;

        public IncludeExcludeMaterializeKeywordDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// The node is forwarded with its Vt type intact, so the provider method must accept
        /// VtIncludeExcludeMaterializeKeyword or a type it converts to implicitly.
        /// </summary>
        protected override void Visit(VtIncludeExcludeMaterializeKeyword node, TContext ctx) => owner.VisitIncludeExcludeMaterializeKeyword(node, ctx);

        protected override void BeforeChildren(VtIncludeExcludeMaterializeKeyword node, TContext ctx) => owner.BeforeChildrenIncludeExcludeMaterializeKeyword(node, ctx);

        protected override void AfterChildren(VtIncludeExcludeMaterializeKeyword node, TContext ctx) => owner.AfterChildrenIncludeExcludeMaterializeKeyword(node, ctx);

        protected override void EnterNode(VtIncludeExcludeMaterializeKeyword node, TContext ctx) =>
            owner.EnterNodeIncludeExcludeMaterializeKeyword(node, ctx);

        protected override void ExitNode(VtIncludeExcludeMaterializeKeyword node, TContext ctx) =>
            owner.ExitNodeIncludeExcludeMaterializeKeyword(node, ctx);
    }

    /// <summary>
    /// Delegate for VtInheritedViewPrivilegesKeyword nodes. It shares the pattern of its siblings:
    /// a single owner field, a pass-through constructor and five overrides that each make one call.
    /// </summary>
    class InheritedViewPrivilegesKeywordDelegate : AstDelegate<VtInheritedViewPrivilegesKeyword, TContext>
    {
        private readonly VtDelegateProvider<TContext> owner;

        public InheritedViewPrivilegesKeywordDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// Whole-node visit handed to VisitInheritedViewPrivilegesKeyword with the context
        /// unchanged.
        /// </summary>
        protected override void Visit(VtInheritedViewPrivilegesKeyword node, TContext ctx) => owner.VisitInheritedViewPrivilegesKeyword(node, ctx);

        protected override void BeforeChildren(VtInheritedViewPrivilegesKeyword node, TContext ctx) => owner.BeforeChildrenInheritedViewPrivilegesKeyword(node, ctx);

        protected override void AfterChildren(VtInheritedViewPrivilegesKeyword node, TContext ctx) => owner.AfterChildrenInheritedViewPrivilegesKeyword(node, ctx);

        protected override void EnterNode(VtInheritedViewPrivilegesKeyword node, TContext ctx) =>
            owner.EnterNodeInheritedViewPrivilegesKeyword(node, ctx);

        protected override void ExitNode(VtInheritedViewPrivilegesKeyword node, TContext ctx) =>
            owner.ExitNodeInheritedViewPrivilegesKeyword(node, ctx);
    }

    /// <summary>
    /// Handles nodes typed as VtKeyword itself. Which delegate the walker picks for a node that is
    /// also one of the more specific keyword types is decided outside this class.
    /// </summary>
    class KeywordDelegate : AstDelegate<VtKeyword, TContext>
    {
        private readonly VtDelegateProvider<TContext> owner;

        public KeywordDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// Forwards to VisitKeyword. Its name is the generic form of the other keyword hooks, so a
        /// provider override aimed at a specific keyword kind belongs in the matching specific
        /// method instead.
        /// </summary>
        protected override void Visit(VtKeyword node, TContext ctx) => owner.VisitKeyword(node, ctx);

        protected override void BeforeChildren(VtKeyword node, TContext ctx) => owner.BeforeChildrenKeyword(node, ctx);

        protected override void AfterChildren(VtKeyword node, TContext ctx) => owner.AfterChildrenKeyword(node, ctx);

        protected override void EnterNode(VtKeyword node, TContext ctx) =>
            owner.EnterNodeKeyword(node, ctx);

        protected override void ExitNode(VtKeyword node, TContext ctx) =>
            owner.ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// Routes VtLanguageNameKeyword nodes to the LanguageNameKeyword hooks on the provider.
    /// </summary>
    class LanguageNameKeywordDelegate : AstDelegate<VtLanguageNameKeyword, TContext>
    {
        private readonly VtDelegateProvider<TContext> owner;

        public LanguageNameKeywordDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// As with the other hooks, the delegate adds no filtering: every node the base dispatches
        /// here reaches VisitLanguageNameKeyword.
        /// </summary>
        protected override void Visit(VtLanguageNameKeyword node, TContext ctx) => owner.VisitLanguageNameKeyword(node, ctx);

        protected override void BeforeChildren(VtLanguageNameKeyword node, TContext ctx) => owner.BeforeChildrenLanguageNameKeyword(node, ctx);

        protected override void AfterChildren(VtLanguageNameKeyword node, TContext ctx) => owner.AfterChildrenLanguageNameKeyword(node, ctx);

        protected override void EnterNode(VtLanguageNameKeyword node, TContext ctx) =>
            owner.EnterNodeLanguageNameKeyword(node, ctx);

        protected override void ExitNode(VtLanguageNameKeyword node, TContext ctx) =>
            owner.ExitNodeLanguageNameKeyword(node, ctx);
    }

    /// <summary>
    /// Routes VtLikeOperator nodes. The operator delegates follow the same shape as the keyword
    /// ones, differing only in node type and the suffix of the provider methods they call.
    /// </summary>
    class LikeOperatorDelegate : AstDelegate<VtLikeOperator, TContext>
    {
        private readonly VtDelegateProvider<TContext> owner;

        public LikeOperatorDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// Visit hook for this operator node, forwarded unchanged.
        /// </summary>
        protected override void Visit(VtLikeOperator node, TContext ctx) => owner.VisitLikeOperator(node, ctx);

        protected override void BeforeChildren(VtLikeOperator node, TContext ctx) => owner.BeforeChildrenLikeOperator(node, ctx);

        protected override void AfterChildren(VtLikeOperator node, TContext ctx) => owner.AfterChildrenLikeOperator(node, ctx);

        protected override void EnterNode(VtLikeOperator node, TContext ctx) =>
            owner.EnterNodeLikeOperator(node, ctx);

        protected override void ExitNode(VtLikeOperator node, TContext ctx) =>
            owner.ExitNodeLikeOperator(node, ctx);
    }

    /// <summary>
    /// Delegate for VtLocalGlobalKeyword nodes, bound to the provider's LocalGlobalKeyword hooks.
    /// </summary>
    class LocalGlobalKeywordDelegate : AstDelegate<VtLocalGlobalKeyword, TContext>
    {
        private readonly VtDelegateProvider<TContext> owner;

        /// <summary>
        /// Adding a new node kind follows the same recipe: derive from AstDelegate for that node,
        /// keep the owner in a readonly field, pass the request to base, and override the hooks to
        /// call the provider.
        /// </summary>
        public LocalGlobalKeywordDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        protected override void Visit(VtLocalGlobalKeyword node, TContext ctx) => owner.VisitLocalGlobalKeyword(node, ctx);

        protected override void BeforeChildren(VtLocalGlobalKeyword node, TContext ctx) => owner.BeforeChildrenLocalGlobalKeyword(node, ctx);

        protected override void AfterChildren(VtLocalGlobalKeyword node, TContext ctx) => owner.AfterChildrenLocalGlobalKeyword(node, ctx);

        protected override void EnterNode(VtLocalGlobalKeyword node, TContext ctx) =>
            owner.EnterNodeLocalGlobalKeyword(node, ctx);

        protected override void ExitNode(VtLocalGlobalKeyword node, TContext ctx) =>
            owner.ExitNodeLocalGlobalKeyword(node, ctx);
    }

    /// <summary>
    /// Routes VtOperator nodes to the provider's Operator hooks. LikeOperatorDelegate and
    /// RegexOperatorDelegate have their own classes and provider methods, so handling placed in
    /// VisitOperator does not reach nodes dispatched to those delegates.
    /// </summary>
    class OperatorDelegate : AstDelegate<VtOperator, TContext>
    {
        private readonly VtDelegateProvider<TContext> owner;

        public OperatorDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// Forwards the base operator visit to VisitOperator.
        /// </summary>
        protected override void Visit(VtOperator node, TContext ctx) => owner.VisitOperator(node, ctx);

        protected override void BeforeChildren(VtOperator node, TContext ctx) => owner.BeforeChildrenOperator(node, ctx);

        protected override void AfterChildren(VtOperator node, TContext ctx) => owner.AfterChildrenOperator(node, ctx);

        protected override void EnterNode(VtOperator node, TContext ctx) =>
            owner.EnterNodeOperator(node, ctx);

        protected override void ExitNode(VtOperator node, TContext ctx) =>
            owner.ExitNodeOperator(node, ctx);
    }

    /// <summary>
    /// Delegate for VtPunctuator nodes. Its five overrides call the provider's Punctuator methods
    /// one to one.
    /// </summary>
    class PunctuatorDelegate : AstDelegate<VtPunctuator, TContext>
    {
        private readonly VtDelegateProvider<TContext> owner;

        public PunctuatorDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// Node and context arrive from the AstDelegate base and go straight on to VisitPunctuator.
        /// </summary>
        protected override void Visit(VtPunctuator node, TContext ctx) => owner.VisitPunctuator(node, ctx);

        protected override void BeforeChildren(VtPunctuator node, TContext ctx) => owner.BeforeChildrenPunctuator(node, ctx);

        protected override void AfterChildren(VtPunctuator node, TContext ctx) => owner.AfterChildrenPunctuator(node, ctx);

        protected override void EnterNode(VtPunctuator node, TContext ctx) =>
            owner.EnterNodePunctuator(node, ctx);

        protected override void ExitNode(VtPunctuator node, TContext ctx) =>
            owner.ExitNodePunctuator(node, ctx);
    }

    /// <summary>
    /// Routes VtRegexOperator nodes to the RegexOperator hooks.
    /// </summary>
    class RegexOperatorDelegate : AstDelegate<VtRegexOperator, TContext>
    {
        private readonly VtDelegateProvider<TContext> owner;

        public RegexOperatorDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// Visit forwarding for this node; the method is protected, so only AstDelegate and its
        /// subclasses can trigger it, not outside callers.
        /// </summary>
        protected override void Visit(VtRegexOperator node, TContext ctx) => owner.VisitRegexOperator(node, ctx);

        protected override void BeforeChildren(VtRegexOperator node, TContext ctx) => owner.BeforeChildrenRegexOperator(node, ctx);

        protected override void AfterChildren(VtRegexOperator node, TContext ctx) => owner.AfterChildrenRegexOperator(node, ctx);

        protected override void EnterNode(VtRegexOperator node, TContext ctx) =>
            owner.EnterNodeRegexOperator(node, ctx);

        protected override void ExitNode(VtRegexOperator node, TContext ctx) =>
            owner.ExitNodeRegexOperator(node, ctx);
    }

    /// <summary>
    /// Delegate for VtSetDropKeyword nodes, calling the provider's SetDropKeyword hooks.
    /// </summary>
    class SetDropKeywordDelegate : AstDelegate<VtSetDropKeyword, TContext>
    {
        private readonly VtDelegateProvider<TContext> owner;

        public SetDropKeywordDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// Forwards the visit unchanged; the provider decides what, if anything, to do with the
        /// node.
        /// </summary>
        protected override void Visit(VtSetDropKeyword node, TContext ctx) => owner.VisitSetDropKeyword(node, ctx);

        protected override void BeforeChildren(VtSetDropKeyword node, TContext ctx) => owner.BeforeChildrenSetDropKeyword(node, ctx);

        protected override void AfterChildren(VtSetDropKeyword node, TContext ctx) => owner.AfterChildrenSetDropKeyword(node, ctx);

        protected override void EnterNode(VtSetDropKeyword node, TContext ctx) =>
            owner.EnterNodeSetDropKeyword(node, ctx);

        protected override void ExitNode(VtSetDropKeyword node, TContext ctx) =>
            owner.ExitNodeSetDropKeyword(node, ctx);
    }

    /// <summary>
    /// Routes VtTypeAliasKeyword nodes to the TypeAliasKeyword hooks of the provider.
    /// </summary>
    class TypeAliasKeywordDelegate : AstDelegate<VtTypeAliasKeyword, TContext>
    {
        private readonly VtDelegateProvider<TContext> owner;

        public TypeAliasKeywordDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// Single-call override; the delegate holds no per-node state between hooks, so anything
        /// that must persist from one hook to the next has to live in the context or the provider.
        /// </summary>
        protected override void Visit(VtTypeAliasKeyword node, TContext ctx) => owner.VisitTypeAliasKeyword(node, ctx);

        protected override void BeforeChildren(VtTypeAliasKeyword node, TContext ctx) => owner.BeforeChildrenTypeAliasKeyword(node, ctx);

        protected override void AfterChildren(VtTypeAliasKeyword node, TContext ctx) => owner.AfterChildrenTypeAliasKeyword(node, ctx);

        protected override void EnterNode(VtTypeAliasKeyword node, TContext ctx) =>
            owner.EnterNodeTypeAliasKeyword(node, ctx);

        protected override void ExitNode(VtTypeAliasKeyword node, TContext ctx) =>
            owner.ExitNodeTypeAliasKeyword(node, ctx);
    }

    /// <summary>
    /// Delegate for VtUsingParameters nodes. Unlike the keyword delegates above, this node kind is
    /// named for a clause part, but the forwarding is identical.
    /// </summary>
    class UsingParametersDelegate : AstDelegate<VtUsingParameters, TContext>
    {
        private readonly VtDelegateProvider<TContext> owner;

        public UsingParametersDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// Hands the node to VisitUsingParameters.
        /// </summary>
        protected override void Visit(VtUsingParameters node, TContext ctx) => owner.VisitUsingParameters(node, ctx);

        protected override void BeforeChildren(VtUsingParameters node, TContext ctx) => owner.BeforeChildrenUsingParameters(node, ctx);

        protected override void AfterChildren(VtUsingParameters node, TContext ctx) => owner.AfterChildrenUsingParameters(node, ctx);

        protected override void EnterNode(VtUsingParameters node, TContext ctx) =>
            owner.EnterNodeUsingParameters(node, ctx);

        protected override void ExitNode(VtUsingParameters node, TContext ctx) =>
            owner.ExitNodeUsingParameters(node, ctx);
    }
    /// <summary>
    /// Routes VtCreateProcedureStart nodes. It is the only delegate in this set that casts before
    /// forwarding: every hook passes the node as SqlCreateProcedureStart, so the provider's
    /// CreateProcedureStart methods take that type rather than the Vt type.
    /// </summary>
    class CreateProcedureStartDelegate : AstDelegate<VtCreateProcedureStart, TContext>
    {
        private readonly VtDelegateProvider<TContext> owner;

        public CreateProcedureStartDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// The cast is repeated in each of the five overrides. A change to the parameter type of
        /// one provider method must be matched in the others.
        /// </summary>
        protected override void Visit(VtCreateProcedureStart node, TContext ctx) => owner.VisitCreateProcedureStart((SqlCreateProcedureStart)node, ctx);

        protected override void BeforeChildren(VtCreateProcedureStart node, TContext ctx) => owner.BeforeChildrenCreateProcedureStart((SqlCreateProcedureStart)node, ctx);

        protected override void AfterChildren(VtCreateProcedureStart node, TContext ctx) => owner.AfterChildrenCreateProcedureStart((SqlCreateProcedureStart)node, ctx);

        /// <summary>
        /// Entry hook, forwarded with the same SqlCreateProcedureStart cast as the other four.
        /// </summary>
        protected override void EnterNode(VtCreateProcedureStart node, TContext ctx) =>
            owner.EnterNodeCreateProcedureStart((SqlCreateProcedureStart)node, ctx);

        protected override void ExitNode(VtCreateProcedureStart node, TContext ctx) =>
            owner.ExitNodeCreateProcedureStart((SqlCreateProcedureStart)node, ctx);
    }

    /// <summary>
    /// Delegate for VtExternalRoutineBody nodes, bound to the ExternalRoutineBody hooks. The node
    /// is passed with its Vt type, with no cast, unlike the procedure-start delegate just above.
    /// </summary>
    class ExternalRoutineBodyDelegate : AstDelegate<VtExternalRoutineBody, TContext>
    {
        private readonly VtDelegateProvider<TContext> owner;

        public ExternalRoutineBodyDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// Forwards the visit to VisitExternalRoutineBody.
        /// </summary>
        protected override void Visit(VtExternalRoutineBody node, TContext ctx) => owner.VisitExternalRoutineBody(node, ctx);

        protected override void BeforeChildren(VtExternalRoutineBody node, TContext ctx) => owner.BeforeChildrenExternalRoutineBody(node, ctx);

        protected override void AfterChildren(VtExternalRoutineBody node, TContext ctx) => owner.AfterChildrenExternalRoutineBody(node, ctx);

        protected override void EnterNode(VtExternalRoutineBody node, TContext ctx) =>
            owner.EnterNodeExternalRoutineBody(node, ctx);

        protected override void ExitNode(VtExternalRoutineBody node, TContext ctx) =>
            owner.ExitNodeExternalRoutineBody(node, ctx);
    }

    /// <summary>
    /// Routes VtAutoIncrementSequence nodes to the provider's AutoIncrementSequence hooks.
    /// </summary>
    class AutoIncrementSequenceDelegate : AstDelegate<VtAutoIncrementSequence, TContext>
    {
        private readonly VtDelegateProvider<TContext> owner;

        public AutoIncrementSequenceDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// One call per hook; the context object is the same reference the base passed in, so
        /// changes the provider makes to it are visible to later hooks.
        /// </summary>
        protected override void Visit(VtAutoIncrementSequence node, TContext ctx) => owner.VisitAutoIncrementSequence(node, ctx);

        protected override void BeforeChildren(VtAutoIncrementSequence node, TContext ctx) => owner.BeforeChildrenAutoIncrementSequence(node, ctx);

        protected override void AfterChildren(VtAutoIncrementSequence node, TContext ctx) => owner.AfterChildrenAutoIncrementSequence(node, ctx);

        protected override void EnterNode(VtAutoIncrementSequence node, TContext ctx) =>
            owner.EnterNodeAutoIncrementSequence(node, ctx);

        protected override void ExitNode(VtAutoIncrementSequence node, TContext ctx) =>
            owner.ExitNodeAutoIncrementSequence(node, ctx);
    }

    /// <summary>
    /// Delegate for VtDefaultUsingClause nodes. It is distinct from SetUsingClauseDelegate below,
    /// so each clause kind reaches its own provider methods.
    /// </summary>
    class DefaultUsingClauseDelegate : AstDelegate<VtDefaultUsingClause, TContext>
    {
        private readonly VtDelegateProvider<TContext> owner;

        public DefaultUsingClauseDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// Visit forwarding to VisitDefaultUsingClause.
        /// </summary>
        protected override void Visit(VtDefaultUsingClause node, TContext ctx) => owner.VisitDefaultUsingClause(node, ctx);

        protected override void BeforeChildren(VtDefaultUsingClause node, TContext ctx) => owner.BeforeChildrenDefaultUsingClause(node, ctx);

        protected override void AfterChildren(VtDefaultUsingClause node, TContext ctx) => owner.AfterChildrenDefaultUsingClause(node, ctx);

        protected override void EnterNode(VtDefaultUsingClause node, TContext ctx) =>
            owner.EnterNodeDefaultUsingClause(node, ctx);

        protected override void ExitNode(VtDefaultUsingClause node, TContext ctx) =>
            owner.ExitNodeDefaultUsingClause(node, ctx);
    }

    /// <summary>
    /// Routes VtSetUsingClause nodes to the SetUsingClause hooks.
    /// </summary>
    class SetUsingClauseDelegate : AstDelegate<VtSetUsingClause, TContext>
    {
        private readonly VtDelegateProvider<TContext> owner;

        public SetUsingClauseDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// Forwards unchanged; this delegate does not consult the column-constraint delegate below,
        /// even though the names overlap.
        /// </summary>
        protected override void Visit(VtSetUsingClause node, TContext ctx) => owner.VisitSetUsingClause(node, ctx);

        protected override void BeforeChildren(VtSetUsingClause node, TContext ctx) => owner.BeforeChildrenSetUsingClause(node, ctx);

        protected override void AfterChildren(VtSetUsingClause node, TContext ctx) => owner.AfterChildrenSetUsingClause(node, ctx);

        protected override void EnterNode(VtSetUsingClause node, TContext ctx) =>
            owner.EnterNodeSetUsingClause(node, ctx);

        protected override void ExitNode(VtSetUsingClause node, TContext ctx) =>
            owner.ExitNodeSetUsingClause(node, ctx);
    }

    /// <summary>
    /// Delegate for VtSetUsingColumnConstraint nodes, calling the provider's
    /// SetUsingColumnConstraint methods.
    /// </summary>
    class SetUsingColumnConstraintDelegate : AstDelegate<VtSetUsingColumnConstraint, TContext>
    {
        private readonly VtDelegateProvider<TContext> owner;

        public SetUsingColumnConstraintDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// Whole-node visit handed on with node and context as received.
        /// </summary>
        protected override void Visit(VtSetUsingColumnConstraint node, TContext ctx) => owner.VisitSetUsingColumnConstraint(node, ctx);

        protected override void BeforeChildren(VtSetUsingColumnConstraint node, TContext ctx) => owner.BeforeChildrenSetUsingColumnConstraint(node, ctx);

        protected override void AfterChildren(VtSetUsingColumnConstraint node, TContext ctx) => owner.AfterChildrenSetUsingColumnConstraint(node, ctx);

        protected override void EnterNode(VtSetUsingColumnConstraint node, TContext ctx) =>
            owner.EnterNodeSetUsingColumnConstraint(node, ctx);

        protected override void ExitNode(VtSetUsingColumnConstraint node, TContext ctx) =>
            owner.ExitNodeSetUsingColumnConstraint(node, ctx);
    }

    /// <summary>
    /// Routes VtInheritedPrivilegesOption nodes. This is a separate node kind from the
    /// inherited-view-privileges keyword handled earlier, with its own provider hooks.
    /// </summary>
    class InheritedPrivilegesOptionDelegate : AstDelegate<VtInheritedPrivilegesOption, TContext>
    {
        private readonly VtDelegateProvider<TContext> owner;

        public InheritedPrivilegesOptionDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// Forwards to VisitInheritedPrivilegesOption.
        /// </summary>
        protected override void Visit(VtInheritedPrivilegesOption node, TContext ctx) => owner.VisitInheritedPrivilegesOption(node, ctx);

        protected override void BeforeChildren(VtInheritedPrivilegesOption node, TContext ctx) => owner.BeforeChildrenInheritedPrivilegesOption(node, ctx);

        protected override void AfterChildren(VtInheritedPrivilegesOption node, TContext ctx) => owner.AfterChildrenInheritedPrivilegesOption(node, ctx);

        protected override void EnterNode(VtInheritedPrivilegesOption node, TContext ctx) =>
            owner.EnterNodeInheritedPrivilegesOption(node, ctx);

        protected override void ExitNode(VtInheritedPrivilegesOption node, TContext ctx) =>
            owner.ExitNodeInheritedPrivilegesOption(node, ctx);
    }

    /// <summary>
    /// Delegate for VtKsafeOption nodes, bound to the KsafeOption hooks.
    /// </summary>
    class KsafeOptionDelegate : AstDelegate<VtKsafeOption, TContext>
    {
        private readonly VtDelegateProvider<TContext> owner;

        public KsafeOptionDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// Single forwarding call; the node is not read or validated here.
        /// </summary>
        protected override void Visit(VtKsafeOption node, TContext ctx) => owner.VisitKsafeOption(node, ctx);

        protected override void BeforeChildren(VtKsafeOption node, TContext ctx) => owner.BeforeChildrenKsafeOption(node, ctx);

        protected override void AfterChildren(VtKsafeOption node, TContext ctx) => owner.AfterChildrenKsafeOption(node, ctx);

        protected override void EnterNode(VtKsafeOption node, TContext ctx) =>
            owner.EnterNodeKsafeOption(node, ctx);

        protected override void ExitNode(VtKsafeOption node, TContext ctx) =>
            owner.ExitNodeKsafeOption(node, ctx);
    }

    /// <summary>
    /// Routes VtPartitionClauseOption nodes to the PartitionClauseOption hooks on the provider.
    /// </summary>
    class PartitionClauseOptionDelegate : AstDelegate<VtPartitionClauseOption, TContext>
    {
        private readonly VtDelegateProvider<TContext> owner;

        public PartitionClauseOptionDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// Visit hook forwarded unchanged.
        /// </summary>
        protected override void Visit(VtPartitionClauseOption node, TContext ctx) => owner.VisitPartitionClauseOption(node, ctx);

        protected override void BeforeChildren(VtPartitionClauseOption node, TContext ctx) => owner.BeforeChildrenPartitionClauseOption(node, ctx);

        protected override void AfterChildren(VtPartitionClauseOption node, TContext ctx) => owner.AfterChildrenPartitionClauseOption(node, ctx);

        protected override void EnterNode(VtPartitionClauseOption node, TContext ctx) =>
            owner.EnterNodePartitionClauseOption(node, ctx);

        protected override void ExitNode(VtPartitionClauseOption node, TContext ctx) =>
            owner.ExitNodePartitionClauseOption(node, ctx);
    }

    /// <summary>
    /// Delegate for VtSegmentationSpecOption nodes, calling the SegmentationSpecOption hooks.
    /// </summary>
    class SegmentationSpecOptionDelegate : AstDelegate<VtSegmentationSpecOption, TContext>
    {
        private readonly VtDelegateProvider<TContext> owner;

        public SegmentationSpecOptionDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// Forwards the visit. As elsewhere, the void return means the delegate cannot veto or
        /// replace the node.
        /// </summary>
        protected override void Visit(VtSegmentationSpecOption node, TContext ctx) => owner.VisitSegmentationSpecOption(node, ctx);

        protected override void BeforeChildren(VtSegmentationSpecOption node, TContext ctx) => owner.BeforeChildrenSegmentationSpecOption(node, ctx);

        protected override void AfterChildren(VtSegmentationSpecOption node, TContext ctx) => owner.AfterChildrenSegmentationSpecOption(node, ctx);

        protected override void EnterNode(VtSegmentationSpecOption node, TContext ctx) =>
            owner.EnterNodeSegmentationSpecOption(node, ctx);

        protected override void ExitNode(VtSegmentationSpecOption node, TContext ctx) =>
            owner.ExitNodeSegmentationSpecOption(node, ctx);
    }

    /// <summary>
    /// Routes VtAsCopyColumns nodes to the provider's AsCopyColumns hooks.
    /// </summary>
    class AsCopyColumnsDelegate : AstDelegate<VtAsCopyColumns, TContext>
    {
        private readonly VtDelegateProvider<TContext> owner;

        public AsCopyColumnsDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// Hands the node to VisitAsCopyColumns.
        /// </summary>
        protected override void Visit(VtAsCopyColumns node, TContext ctx) => owner.VisitAsCopyColumns(node, ctx);

        protected override void BeforeChildren(VtAsCopyColumns node, TContext ctx) => owner.BeforeChildrenAsCopyColumns(node, ctx);

        protected override void AfterChildren(VtAsCopyColumns node, TContext ctx) => owner.AfterChildrenAsCopyColumns(node, ctx);

        protected override void EnterNode(VtAsCopyColumns node, TContext ctx) =>
            owner.EnterNodeAsCopyColumns(node, ctx);

        protected override void ExitNode(VtAsCopyColumns node, TContext ctx) =>
            owner.ExitNodeAsCopyColumns(node, ctx);
    }

    /// <summary>
    /// Delegate for VtAsCopyFrom nodes, bound to the AsCopyFrom hooks. The source part of the same
    /// construct has its own delegate, which follows.
    /// </summary>
    class AsCopyFromDelegate : AstDelegate<VtAsCopyFrom, TContext>
    {
        private readonly VtDelegateProvider<TContext> owner;

        public AsCopyFromDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// Visit forwarded to VisitAsCopyFrom.
        /// </summary>
        protected override void Visit(VtAsCopyFrom node, TContext ctx) => owner.VisitAsCopyFrom(node, ctx);

        protected override void BeforeChildren(VtAsCopyFrom node, TContext ctx) => owner.BeforeChildrenAsCopyFrom(node, ctx);

        protected override void AfterChildren(VtAsCopyFrom node, TContext ctx) => owner.AfterChildrenAsCopyFrom(node, ctx);

        protected override void EnterNode(VtAsCopyFrom node, TContext ctx) =>
            owner.EnterNodeAsCopyFrom(node, ctx);

        protected override void ExitNode(VtAsCopyFrom node, TContext ctx) =>
            owner.ExitNodeAsCopyFrom(node, ctx);
    }

    partial class AsCopyFromSourceDelegate : AstDelegate<VtAsCopyFromSource, TContext>
    {
        /// <summary>
        /// Provider reference for VtAsCopyFromSource nodes. In this part of the partial class it
        /// serves three overrides: Visit, BeforeChildren and AfterChildren.
        /// </summary>
        private readonly VtDelegateProvider<TContext> owner;

        /// <summary>
        /// Stores the provider and passes the request to base, following the same pattern as the
        /// other delegates.
        /// </summary>
        public AsCopyFromSourceDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

        /// <summary>
        /// Forwards the visit to VisitAsCopyFromSource.
        /// </summary>
        protected override void Visit(VtAsCopyFromSource node, TContext ctx) => owner.VisitAsCopyFromSource(node, ctx);

        /// <summary>
        /// Forwards to BeforeChildrenAsCopyFromSource with node and context unchanged.
        /// </summary>
        protected override void BeforeChildren(VtAsCopyFromSource node, TContext ctx) => owner.BeforeChildrenAsCopyFromSource(node, ctx);

        /// <summary>
        /// Forwards to AfterChildrenAsCopyFromSource. The provider owns any handling of this node
        /// at that point.
        /// </summary>
        protected override void AfterChildren(VtAsCopyFromSource node, TContext ctx) => owner.AfterChildrenAsCopyFromSource(node, ctx);
    }

}
