  /*
   * Connects each keyword node type of the Ora SQL AST to the visitor machinery through a set of
   * private nested delegates. Each delegate derives from AstDelegate for one node type and the
   * provider's TContext. Each hook it overrides calls the OraDelegateProvider method whose name is
   * the hook name followed by the node type's name without its Ora prefix, passing node and
   * context on unchanged. The delegates keep no state beyond the owner reference, so results reach
   * the caller only through ctx or the provider. When and in what order the hooks fire is decided
   * by AstDelegate, not by these classes.
   */
  using Zenletia.Common.Tools;
  using Zenletia.Common.Visitor;
  using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast {
partial class OraDelegateProvider<TContext> {
    private partial class CreateTypeOptionKeywordsDelegate : AstDelegate<OraCreateTypeOptionKeywords, TContext> {
        /// <summary>
        /// Passes the node and context to the provider's BeforeChildrenCreateTypeOptionKeywords and
        /// adds no logic, so behaviour for OraCreateTypeOptionKeywords nodes is changed in that
        /// provider method; this class body overrides no Visit.
        /// </summary>
        protected override void BeforeChildren(OraCreateTypeOptionKeywords node, TContext ctx){
            owner.BeforeChildrenCreateTypeOptionKeywords(node, ctx);
        }
        /// <summary>
        /// The AfterChildren forward is kept separate from BeforeChildren so the provider can act
        /// on both sides of the child walk; removing either override leaves that side to the
        /// AstDelegate base.
        /// </summary>
        protected override void AfterChildren(OraCreateTypeOptionKeywords node, TContext ctx){
            owner.AfterChildrenCreateTypeOptionKeywords(node, ctx);
        }
        /// <summary>
        /// Enter and Exit forwards come in a matching pair like Before and After; keep both when
        /// editing, since the provider's EnterNodeCreateTypeOptionKeywords and
        /// ExitNodeCreateTypeOptionKeywords are reached through these overrides.
        /// </summary>
        protected override void EnterNode(OraCreateTypeOptionKeywords node, TContext ctx){
            owner.EnterNodeCreateTypeOptionKeywords(node, ctx);
        }
        protected override void ExitNode(OraCreateTypeOptionKeywords node, TContext ctx){
            owner.ExitNodeCreateTypeOptionKeywords(node, ctx);
        }
    }

    /// <summary>
    /// Binds OraCriticalHighLowMediumNoneKeyword nodes to the provider; because the type argument
    /// fixes the node class, every hook receives an already typed node and the provider methods
    /// need no cast.
    /// </summary>
    private class CriticalHighLowMediumNoneKeywordDelegate : AstDelegate<OraCriticalHighLowMediumNoneKeyword, TContext> {
        /// <summary>
        /// Assigned once in the constructor and readonly afterwards; every hook dereferences it, so
        /// a delegate built with a null owner fails with a NullReferenceException at its first hook
        /// rather than at construction.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;

        /// <summary>
        /// The base constructor receives request and runs before this body, so owner is still null
        /// while AstDelegate's constructor executes; any hook invoked from there would dereference
        /// that null.
        /// </summary>
        public CriticalHighLowMediumNoneKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }
        /// <summary>
        /// Visit is forwarded the same way as the four traversal hooks, giving
        /// VisitCriticalHighLowMediumNoneKeyword the node instance and context exactly as the walk
        /// supplied them.
        /// </summary>
        protected override void Visit(OraCriticalHighLowMediumNoneKeyword node, TContext ctx){
            owner.VisitCriticalHighLowMediumNoneKeyword(node, ctx);
        }
        protected override void BeforeChildren(OraCriticalHighLowMediumNoneKeyword node, TContext ctx){
            owner.BeforeChildrenCriticalHighLowMediumNoneKeyword(node, ctx);
        }
        protected override void AfterChildren(OraCriticalHighLowMediumNoneKeyword node, TContext ctx){
            owner.AfterChildrenCriticalHighLowMediumNoneKeyword(node, ctx);
        }
        protected override void EnterNode(OraCriticalHighLowMediumNoneKeyword node, TContext ctx){
            owner.EnterNodeCriticalHighLowMediumNoneKeyword(node, ctx);
        }
        protected override void ExitNode(OraCriticalHighLowMediumNoneKeyword node, TContext ctx){
            owner.ExitNodeCriticalHighLowMediumNoneKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Same forwarding shape for OraCurrentUserDefinerKeyword; as a nested class of the generic
    /// provider it shares the provider's TContext, so the context type cannot differ between a
    /// delegate and its owner.
    /// </summary>
    private class CurrentUserDefinerKeywordDelegate : AstDelegate<OraCurrentUserDefinerKeyword, TContext> {
        /// <summary>
        /// Being nested, this delegate may call provider members of any accessibility, so the
        /// provider's per-node methods can stay hidden from outside callers.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;

        public CurrentUserDefinerKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }
        /// <summary>
        /// ctx is passed by value; if TContext is a value type, changes the provider makes to its
        /// parameter copy do not come back through this hook, so shared traversal state needs a
        /// reference-type context.
        /// </summary>
        protected override void Visit(OraCurrentUserDefinerKeyword node, TContext ctx){
            owner.VisitCurrentUserDefinerKeyword(node, ctx);
        }
        protected override void BeforeChildren(OraCurrentUserDefinerKeyword node, TContext ctx){
            owner.BeforeChildrenCurrentUserDefinerKeyword(node, ctx);
        }
        protected override void AfterChildren(OraCurrentUserDefinerKeyword node, TContext ctx){
            owner.AfterChildrenCurrentUserDefinerKeyword(node, ctx);
        }
        protected override void EnterNode(OraCurrentUserDefinerKeyword node, TContext ctx){
            owner.EnterNodeCurrentUserDefinerKeyword(node, ctx);
        }
        protected override void ExitNode(OraCurrentUserDefinerKeyword node, TContext ctx){
            owner.ExitNodeCurrentUserDefinerKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Routes OraCurrvalNextValKeyword hooks; each override returns void, so whatever the provider
    /// computes for this node has to be recorded in ctx or in the provider itself.
    /// </summary>
    private class CurrvalNextValKeywordDelegate : AstDelegate<OraCurrvalNextValKeyword, TContext> {
        private readonly OraDelegateProvider<TContext> owner;

        /// <summary>
        /// Only code inside OraDelegateProvider can call this constructor, since the class is
        /// private and nested; each instance stays tied to the one provider passed here.
        /// </summary>
        public CurrvalNextValKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }
        protected override void Visit(OraCurrvalNextValKeyword node, TContext ctx){
            owner.VisitCurrvalNextValKeyword(node, ctx);
        }
        protected override void BeforeChildren(OraCurrvalNextValKeyword node, TContext ctx){
            owner.BeforeChildrenCurrvalNextValKeyword(node, ctx);
        }
        /// <summary>
        /// No try or catch surrounds the forward, so an exception thrown by
        /// AfterChildrenCurrvalNextValKeyword leaves this hook unchanged and reaches whatever
        /// invoked it.
        /// </summary>
        protected override void AfterChildren(OraCurrvalNextValKeyword node, TContext ctx){
            owner.AfterChildrenCurrvalNextValKeyword(node, ctx);
        }
        protected override void EnterNode(OraCurrvalNextValKeyword node, TContext ctx){
            owner.EnterNodeCurrvalNextValKeyword(node, ctx);
        }
        protected override void ExitNode(OraCurrvalNextValKeyword node, TContext ctx){
            owner.ExitNodeCurrvalNextValKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Handles OraDatabaseEventKeyword nodes; the five overrides map one to one onto provider
    /// methods named Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode followed by
    /// DatabaseEventKeyword.
    /// </summary>
    private class DatabaseEventKeywordDelegate : AstDelegate<OraDatabaseEventKeyword, TContext> {
        private readonly OraDelegateProvider<TContext> owner;

        public DatabaseEventKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }
        /// <summary>
        /// Example of the naming rule: for an OraDatabaseEventKeyword node the Visit hook calls
        /// owner.VisitDatabaseEventKeyword, dropping the Ora prefix; renaming either side without
        /// the other stops this from compiling.
        /// </summary>
        protected override void Visit(OraDatabaseEventKeyword node, TContext ctx){
            owner.VisitDatabaseEventKeyword(node, ctx);
        }
        protected override void BeforeChildren(OraDatabaseEventKeyword node, TContext ctx){
            owner.BeforeChildrenDatabaseEventKeyword(node, ctx);
        }
        protected override void AfterChildren(OraDatabaseEventKeyword node, TContext ctx){
            owner.AfterChildrenDatabaseEventKeyword(node, ctx);
        }
        protected override void EnterNode(OraDatabaseEventKeyword node, TContext ctx){
            owner.EnterNodeDatabaseEventKeyword(node, ctx);
        }
        protected override void ExitNode(OraDatabaseEventKeyword node, TContext ctx){
            owner.ExitNodeDatabaseEventKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for OraDataNoneMetadataKeyword; it holds no per-node state besides owner, so
    /// nothing carries over from one node to the next through the delegate itself.
    /// </summary>
    private class DataNoneMetadataKeywordDelegate : AstDelegate<OraDataNoneMetadataKeyword, TContext> {
        private readonly OraDelegateProvider<TContext> owner;

        /// <summary>
        /// The VisitorRequest is not kept in a field here; it goes to AstDelegate, so any use this
        /// delegate makes of it happens in the base class.
        /// </summary>
        public DataNoneMetadataKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }
        protected override void Visit(OraDataNoneMetadataKeyword node, TContext ctx){
            owner.VisitDataNoneMetadataKeyword(node, ctx);
        }
        /// <summary>
        /// Each hook passes its node argument through untouched, so when the base supplies the same
        /// node to both, work started in BeforeChildrenDataNoneMetadataKeyword can be finished in
        /// AfterChildrenDataNoneMetadataKeyword through ctx.
        /// </summary>
        protected override void BeforeChildren(OraDataNoneMetadataKeyword node, TContext ctx){
            owner.BeforeChildrenDataNoneMetadataKeyword(node, ctx);
        }
        protected override void AfterChildren(OraDataNoneMetadataKeyword node, TContext ctx){
            owner.AfterChildrenDataNoneMetadataKeyword(node, ctx);
        }
        protected override void EnterNode(OraDataNoneMetadataKeyword node, TContext ctx){
            owner.EnterNodeDataNoneMetadataKeyword(node, ctx);
        }
        protected override void ExitNode(OraDataNoneMetadataKeyword node, TContext ctx){
            owner.ExitNodeDataNoneMetadataKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Forwards for OraDatapumpAccessParameterKeyword; the override keyword matters, since a
    /// same-named method without it would hide rather than replace the base hook and the provider
    /// method would no longer be reached through the base.
    /// </summary>
    private class DatapumpAccessParameterKeywordDelegate : AstDelegate<OraDatapumpAccessParameterKeyword, TContext> {
        private readonly OraDelegateProvider<TContext> owner;

        /// <summary>
        /// Stores the provider so every hook of this delegate reports to the OraDelegateProvider
        /// instance passed here.
        /// </summary>
        public DatapumpAccessParameterKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }
        protected override void Visit(OraDatapumpAccessParameterKeyword node, TContext ctx){
            owner.VisitDatapumpAccessParameterKeyword(node, ctx);
        }
        protected override void BeforeChildren(OraDatapumpAccessParameterKeyword node, TContext ctx){
            owner.BeforeChildrenDatapumpAccessParameterKeyword(node, ctx);
        }
        protected override void AfterChildren(OraDatapumpAccessParameterKeyword node, TContext ctx){
            owner.AfterChildrenDatapumpAccessParameterKeyword(node, ctx);
        }
        protected override void EnterNode(OraDatapumpAccessParameterKeyword node, TContext ctx){
            owner.EnterNodeDatapumpAccessParameterKeyword(node, ctx);
        }
        protected override void ExitNode(OraDatapumpAccessParameterKeyword node, TContext ctx){
            owner.ExitNodeDatapumpAccessParameterKeyword(node, ctx);
        }
    }

    /// <summary>
    /// OraDateTimestampKeyword nodes reach the provider through this class; new handling for the
    /// node means changing the matching provider method, not this delegate.
    /// </summary>
    private class DateTimestampKeywordDelegate : AstDelegate<OraDateTimestampKeyword, TContext> {
        private readonly OraDelegateProvider<TContext> owner;

        /// <summary>
        /// Neither argument is checked for null: owner is only used once a hook runs, and request
        /// is handed to the base as is.
        /// </summary>
        public DateTimestampKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }
        protected override void Visit(OraDateTimestampKeyword node, TContext ctx){
            owner.VisitDateTimestampKeyword(node, ctx);
        }
        protected override void BeforeChildren(OraDateTimestampKeyword node, TContext ctx){
            owner.BeforeChildrenDateTimestampKeyword(node, ctx);
        }
        protected override void AfterChildren(OraDateTimestampKeyword node, TContext ctx){
            owner.AfterChildrenDateTimestampKeyword(node, ctx);
        }
        /// <summary>
        /// EnterNode and ExitNode are forwarded separately from BeforeChildren and AfterChildren;
        /// how the two pairs nest in time is fixed by the AstDelegate base, so provider code should
        /// not assume an order this class does not set.
        /// </summary>
        protected override void EnterNode(OraDateTimestampKeyword node, TContext ctx){
            owner.EnterNodeDateTimestampKeyword(node, ctx);
        }
        protected override void ExitNode(OraDateTimestampKeyword node, TContext ctx){
            owner.ExitNodeDateTimestampKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for OraDaysMonthsYearsKeyword with the standard five forwards; its only field is
    /// the owner reference, so two providers walking trees at once need their own delegate
    /// instances to reach the right owner.
    /// </summary>
    private class DaysMonthsYearsKeywordDelegate : AstDelegate<OraDaysMonthsYearsKeyword, TContext> {
        private readonly OraDelegateProvider<TContext> owner;

        public DaysMonthsYearsKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }
        /// <summary>
        /// The node is passed as received; the delegate never inspects which keyword the node
        /// holds, leaving that choice to VisitDaysMonthsYearsKeyword.
        /// </summary>
        protected override void Visit(OraDaysMonthsYearsKeyword node, TContext ctx){
            owner.VisitDaysMonthsYearsKeyword(node, ctx);
        }
        protected override void BeforeChildren(OraDaysMonthsYearsKeyword node, TContext ctx){
            owner.BeforeChildrenDaysMonthsYearsKeyword(node, ctx);
        }
        protected override void AfterChildren(OraDaysMonthsYearsKeyword node, TContext ctx){
            owner.AfterChildrenDaysMonthsYearsKeyword(node, ctx);
        }
        protected override void EnterNode(OraDaysMonthsYearsKeyword node, TContext ctx){
            owner.EnterNodeDaysMonthsYearsKeyword(node, ctx);
        }
        protected override void ExitNode(OraDaysMonthsYearsKeyword node, TContext ctx){
            owner.ExitNodeDaysMonthsYearsKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Connects OraDdlEventKeyword nodes to the provider; the Ddl spelling must match the provider
    /// method names letter for letter, as C# names are case sensitive.
    /// </summary>
    private class DdlEventKeywordDelegate : AstDelegate<OraDdlEventKeyword, TContext> {
        private readonly OraDelegateProvider<TContext> owner;

        public DdlEventKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }
        protected override void Visit(OraDdlEventKeyword node, TContext ctx){
            owner.VisitDdlEventKeyword(node, ctx);
        }
        protected override void BeforeChildren(OraDdlEventKeyword node, TContext ctx){
            owner.BeforeChildrenDdlEventKeyword(node, ctx);
        }
        protected override void AfterChildren(OraDdlEventKeyword node, TContext ctx){
            owner.AfterChildrenDdlEventKeyword(node, ctx);
        }
        /// <summary>
        /// The context goes to EnterNodeDdlEventKeyword exactly as received, with nothing added or
        /// wrapped, as in every hook of this class.
        /// </summary>
        protected override void EnterNode(OraDdlEventKeyword node, TContext ctx){
            owner.EnterNodeDdlEventKeyword(node, ctx);
        }
        protected override void ExitNode(OraDdlEventKeyword node, TContext ctx){
            owner.ExitNodeDdlEventKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Forwards for OraDeduplicateOrKeepDuplicatesKeyword; like its siblings it carries no logic,
    /// so tests of node handling belong against the provider methods it calls.
    /// </summary>
    private class DeduplicateOrKeepDuplicatesKeywordDelegate : AstDelegate<OraDeduplicateOrKeepDuplicatesKeyword, TContext> {
        private readonly OraDelegateProvider<TContext> owner;

        public DeduplicateOrKeepDuplicatesKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }
        protected override void Visit(OraDeduplicateOrKeepDuplicatesKeyword node, TContext ctx){
            owner.VisitDeduplicateOrKeepDuplicatesKeyword(node, ctx);
        }
        protected override void BeforeChildren(OraDeduplicateOrKeepDuplicatesKeyword node, TContext ctx){
            owner.BeforeChildrenDeduplicateOrKeepDuplicatesKeyword(node, ctx);
        }
        protected override void AfterChildren(OraDeduplicateOrKeepDuplicatesKeyword node, TContext ctx){
            owner.AfterChildrenDeduplicateOrKeepDuplicatesKeyword(node, ctx);
        }
        protected override void EnterNode(OraDeduplicateOrKeepDuplicatesKeyword node, TContext ctx){
            owner.EnterNodeDeduplicateOrKeepDuplicatesKeyword(node, ctx);
        }
        protected override void ExitNode(OraDeduplicateOrKeepDuplicatesKeyword node, TContext ctx){
            owner.ExitNodeDeduplicateOrKeepDuplicatesKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for OraDegreeOrInstancesKeyword; because owner is readonly, the provider it reports
    /// to cannot be swapped after construction, and a new delegate is needed to target another
    /// provider.
    /// </summary>
    private class DegreeOrInstancesKeywordDelegate : AstDelegate<OraDegreeOrInstancesKeyword, TContext> {
        private readonly OraDelegateProvider<TContext> owner;

        public DegreeOrInstancesKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }
        protected override void Visit(OraDegreeOrInstancesKeyword node, TContext ctx){
            owner.VisitDegreeOrInstancesKeyword(node, ctx);
        }
        protected override void BeforeChildren(OraDegreeOrInstancesKeyword node, TContext ctx){
            owner.BeforeChildrenDegreeOrInstancesKeyword(node, ctx);
        }
        protected override void AfterChildren(OraDegreeOrInstancesKeyword node, TContext ctx){
            owner.AfterChildrenDegreeOrInstancesKeyword(node, ctx);
        }
        protected override void EnterNode(OraDegreeOrInstancesKeyword node, TContext ctx){
            owner.EnterNodeDegreeOrInstancesKeyword(node, ctx);
        }
        /// <summary>
        /// ExitNode is the last override written in the class, but the source order of overrides
        /// has no effect on when the base invokes them.
        /// </summary>
        protected override void ExitNode(OraDegreeOrInstancesKeyword node, TContext ctx){
            owner.ExitNodeDegreeOrInstancesKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Handles OraDeleteDisableEnableAllKeyword, a node type separate from
    /// OraDeleteDisableEnableKeyword below; each type has its own delegate and its own provider
    /// methods, so changing one set of forwards leaves the other untouched.
    /// </summary>
    private class DeleteDisableEnableAllKeywordDelegate : AstDelegate<OraDeleteDisableEnableAllKeyword, TContext> {
        private readonly OraDelegateProvider<TContext> owner;

        public DeleteDisableEnableAllKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }
        /// <summary>
        /// Calls VisitDeleteDisableEnableAllKeyword, the All variant, matching this delegate's node
        /// type rather than the one handled by the next class.
        /// </summary>
        protected override void Visit(OraDeleteDisableEnableAllKeyword node, TContext ctx){
            owner.VisitDeleteDisableEnableAllKeyword(node, ctx);
        }
        protected override void BeforeChildren(OraDeleteDisableEnableAllKeyword node, TContext ctx){
            owner.BeforeChildrenDeleteDisableEnableAllKeyword(node, ctx);
        }
        protected override void AfterChildren(OraDeleteDisableEnableAllKeyword node, TContext ctx){
            owner.AfterChildrenDeleteDisableEnableAllKeyword(node, ctx);
        }
        protected override void EnterNode(OraDeleteDisableEnableAllKeyword node, TContext ctx){
            owner.EnterNodeDeleteDisableEnableAllKeyword(node, ctx);
        }
        protected override void ExitNode(OraDeleteDisableEnableAllKeyword node, TContext ctx){
            owner.ExitNodeDeleteDisableEnableAllKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Counterpart for OraDeleteDisableEnableKeyword without the All suffix, with its own five
    /// forwards to the provider's DeleteDisableEnableKeyword methods.
    /// </summary>
    private class DeleteDisableEnableKeywordDelegate : AstDelegate<OraDeleteDisableEnableKeyword, TContext> {
        private readonly OraDelegateProvider<TContext> owner;

        public DeleteDisableEnableKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }
        protected override void Visit(OraDeleteDisableEnableKeyword node, TContext ctx){
            owner.VisitDeleteDisableEnableKeyword(node, ctx);
        }
        protected override void BeforeChildren(OraDeleteDisableEnableKeyword node, TContext ctx){
            owner.BeforeChildrenDeleteDisableEnableKeyword(node, ctx);
        }
        protected override void AfterChildren(OraDeleteDisableEnableKeyword node, TContext ctx){
            owner.AfterChildrenDeleteDisableEnableKeyword(node, ctx);
        }
        protected override void EnterNode(OraDeleteDisableEnableKeyword node, TContext ctx){
            owner.EnterNodeDeleteDisableEnableKeyword(node, ctx);
        }
        protected override void ExitNode(OraDeleteDisableEnableKeyword node, TContext ctx){
            owner.ExitNodeDeleteDisableEnableKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Routes OraDirectNodirectIOKeyword hooks; the mixed capitalisation of the name is repeated
    /// exactly in the provider method names it calls.
    /// </summary>
    private class DirectNodirectIOKeywordDelegate : AstDelegate<OraDirectNodirectIOKeyword, TContext> {
        private readonly OraDelegateProvider<TContext> owner;

        public DirectNodirectIOKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }
        protected override void Visit(OraDirectNodirectIOKeyword node, TContext ctx){
            owner.VisitDirectNodirectIOKeyword(node, ctx);
        }
        protected override void BeforeChildren(OraDirectNodirectIOKeyword node, TContext ctx){
            owner.BeforeChildrenDirectNodirectIOKeyword(node, ctx);
        }
        protected override void AfterChildren(OraDirectNodirectIOKeyword node, TContext ctx){
            owner.AfterChildrenDirectNodirectIOKeyword(node, ctx);
        }
        protected override void EnterNode(OraDirectNodirectIOKeyword node, TContext ctx){
            owner.EnterNodeDirectNodirectIOKeyword(node, ctx);
        }
        protected override void ExitNode(OraDirectNodirectIOKeyword node, TContext ctx){
            owner.ExitNodeDirectNodirectIOKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for OraDmlDdlQueryKeyword; every call site passes node before ctx, the argument
    /// order used by every forward of these delegates.
    /// </summary>
    private class DmlDdlQueryKeywordDelegate : AstDelegate<OraDmlDdlQueryKeyword, TContext> {
        private readonly OraDelegateProvider<TContext> owner;

        public DmlDdlQueryKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }
        protected override void Visit(OraDmlDdlQueryKeyword node, TContext ctx){
            owner.VisitDmlDdlQueryKeyword(node, ctx);
        }
        protected override void BeforeChildren(OraDmlDdlQueryKeyword node, TContext ctx){
            owner.BeforeChildrenDmlDdlQueryKeyword(node, ctx);
        }
        protected override void AfterChildren(OraDmlDdlQueryKeyword node, TContext ctx){
            owner.AfterChildrenDmlDdlQueryKeyword(node, ctx);
        }
        protected override void EnterNode(OraDmlDdlQueryKeyword node, TContext ctx){
            owner.EnterNodeDmlDdlQueryKeyword(node, ctx);
        }
        protected override void ExitNode(OraDmlDdlQueryKeyword node, TContext ctx){
            owner.ExitNodeDmlDdlQueryKeyword(node, ctx);
        }
    }

    /// <summary>
    /// OraDNFSDisableDirectoryKeyword uses an all-capital prefix while the next two classes use
    /// Dnfs; provider method names follow each node type's own spelling, so a rename on one side
    /// only breaks the call.
    /// </summary>
    private class DNFSDisableDirectoryKeywordDelegate : AstDelegate<OraDNFSDisableDirectoryKeyword, TContext> {
        private readonly OraDelegateProvider<TContext> owner;

        public DNFSDisableDirectoryKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }
        protected override void Visit(OraDNFSDisableDirectoryKeyword node, TContext ctx){
            owner.VisitDNFSDisableDirectoryKeyword(node, ctx);
        }
        protected override void BeforeChildren(OraDNFSDisableDirectoryKeyword node, TContext ctx){
            owner.BeforeChildrenDNFSDisableDirectoryKeyword(node, ctx);
        }
        protected override void AfterChildren(OraDNFSDisableDirectoryKeyword node, TContext ctx){
            owner.AfterChildrenDNFSDisableDirectoryKeyword(node, ctx);
        }
        protected override void EnterNode(OraDNFSDisableDirectoryKeyword node, TContext ctx){
            owner.EnterNodeDNFSDisableDirectoryKeyword(node, ctx);
        }
        protected override void ExitNode(OraDNFSDisableDirectoryKeyword node, TContext ctx){
            owner.ExitNodeDNFSDisableDirectoryKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Forwards for OraDnfsSkipDateCacheKeyword, a node type distinct from the Readsize variant
    /// that follows, each bound to its own provider methods.
    /// </summary>
    private class DnfsSkipDateCacheKeywordDelegate : AstDelegate<OraDnfsSkipDateCacheKeyword, TContext> {
        private readonly OraDelegateProvider<TContext> owner;

        public DnfsSkipDateCacheKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }
        protected override void Visit(OraDnfsSkipDateCacheKeyword node, TContext ctx){
            owner.VisitDnfsSkipDateCacheKeyword(node, ctx);
        }
        protected override void BeforeChildren(OraDnfsSkipDateCacheKeyword node, TContext ctx){
            owner.BeforeChildrenDnfsSkipDateCacheKeyword(node, ctx);
        }
        protected override void AfterChildren(OraDnfsSkipDateCacheKeyword node, TContext ctx){
            owner.AfterChildrenDnfsSkipDateCacheKeyword(node, ctx);
        }
        protected override void EnterNode(OraDnfsSkipDateCacheKeyword node, TContext ctx){
            owner.EnterNodeDnfsSkipDateCacheKeyword(node, ctx);
        }
        protected override void ExitNode(OraDnfsSkipDateCacheKeyword node, TContext ctx){
            owner.ExitNodeDnfsSkipDateCacheKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Readsize variant of the previous delegate; all five forwards target the
    /// DnfsSkipDateCacheReadsizeKeyword methods, so this class never runs the plain
    /// DnfsSkipDateCacheKeyword handlers.
    /// </summary>
    private class DnfsSkipDateCacheReadsizeKeywordDelegate : AstDelegate<OraDnfsSkipDateCacheReadsizeKeyword, TContext> {
        private readonly OraDelegateProvider<TContext> owner;

        public DnfsSkipDateCacheReadsizeKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }
        protected override void Visit(OraDnfsSkipDateCacheReadsizeKeyword node, TContext ctx){
            owner.VisitDnfsSkipDateCacheReadsizeKeyword(node, ctx);
        }
        protected override void BeforeChildren(OraDnfsSkipDateCacheReadsizeKeyword node, TContext ctx){
            owner.BeforeChildrenDnfsSkipDateCacheReadsizeKeyword(node, ctx);
        }
        protected override void AfterChildren(OraDnfsSkipDateCacheReadsizeKeyword node, TContext ctx){
            owner.AfterChildrenDnfsSkipDateCacheReadsizeKeyword(node, ctx);
        }
        protected override void EnterNode(OraDnfsSkipDateCacheReadsizeKeyword node, TContext ctx){
            owner.EnterNodeDnfsSkipDateCacheReadsizeKeyword(node, ctx);
        }
        protected override void ExitNode(OraDnfsSkipDateCacheReadsizeKeyword node, TContext ctx){
            owner.ExitNodeDnfsSkipDateCacheReadsizeKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for OraDropPreserveKeyword; its constructor and hooks follow the same shape as the
    /// others, keeping per-node behaviour in the provider rather than in the delegate.
    /// </summary>
    private class DropPreserveKeywordDelegate : AstDelegate<OraDropPreserveKeyword, TContext> {
        private readonly OraDelegateProvider<TContext> owner;

        public DropPreserveKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }
        protected override void Visit(OraDropPreserveKeyword node, TContext ctx){
            owner.VisitDropPreserveKeyword(node, ctx);
        }
        protected override void BeforeChildren(OraDropPreserveKeyword node, TContext ctx){
            owner.BeforeChildrenDropPreserveKeyword(node, ctx);
        }
        protected override void AfterChildren(OraDropPreserveKeyword node, TContext ctx){
            owner.AfterChildrenDropPreserveKeyword(node, ctx);
        }
        protected override void EnterNode(OraDropPreserveKeyword node, TContext ctx){
            owner.EnterNodeDropPreserveKeyword(node, ctx);
        }
        protected override void ExitNode(OraDropPreserveKeyword node, TContext ctx){
            owner.ExitNodeDropPreserveKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Forwards OraEditioningOrNonEditionableKeyword hooks to the matching provider methods,
    /// passing node and context unchanged.
    /// </summary>
    private class EditioningOrNonEditionableKeywordDelegate : AstDelegate<OraEditioningOrNonEditionableKeyword, TContext> {
        private readonly OraDelegateProvider<TContext> owner;

        public EditioningOrNonEditionableKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }
        protected override void Visit(OraEditioningOrNonEditionableKeyword node, TContext ctx){
            owner.VisitEditioningOrNonEditionableKeyword(node, ctx);
        }
        protected override void BeforeChildren(OraEditioningOrNonEditionableKeyword node, TContext ctx){
            owner.BeforeChildrenEditioningOrNonEditionableKeyword(node, ctx);
        }
        protected override void AfterChildren(OraEditioningOrNonEditionableKeyword node, TContext ctx){
            owner.AfterChildrenEditioningOrNonEditionableKeyword(node, ctx);
        }
        protected override void EnterNode(OraEditioningOrNonEditionableKeyword node, TContext ctx){
            owner.EnterNodeEditioningOrNonEditionableKeyword(node, ctx);
        }
        protected override void ExitNode(OraEditioningOrNonEditionableKeyword node, TContext ctx){
            owner.ExitNodeEditioningOrNonEditionableKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Handles OraEnableDisableForceKeyword nodes; it overrides all five hooks, so no hook for this
    /// type falls back to the base default.
    /// </summary>
    private class EnableDisableForceKeywordDelegate : AstDelegate<OraEnableDisableForceKeyword, TContext> {
        private readonly OraDelegateProvider<TContext> owner;

        public EnableDisableForceKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }
        protected override void Visit(OraEnableDisableForceKeyword node, TContext ctx){
            owner.VisitEnableDisableForceKeyword(node, ctx);
        }
        protected override void BeforeChildren(OraEnableDisableForceKeyword node, TContext ctx){
            owner.BeforeChildrenEnableDisableForceKeyword(node, ctx);
        }
        protected override void AfterChildren(OraEnableDisableForceKeyword node, TContext ctx){
            owner.AfterChildrenEnableDisableForceKeyword(node, ctx);
        }
        protected override void EnterNode(OraEnableDisableForceKeyword node, TContext ctx){
            owner.EnterNodeEnableDisableForceKeyword(node, ctx);
        }
        protected override void ExitNode(OraEnableDisableForceKeyword node, TContext ctx){
            owner.ExitNodeEnableDisableForceKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for OraEnforcedTrustedKeyword, forwarding each hook to the provider's
    /// EnforcedTrustedKeyword methods.
    /// </summary>
    private class EnforcedTrustedKeywordDelegate : AstDelegate<OraEnforcedTrustedKeyword, TContext> {
        private readonly OraDelegateProvider<TContext> owner;

        public EnforcedTrustedKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }
        protected override void Visit(OraEnforcedTrustedKeyword node, TContext ctx){
            owner.VisitEnforcedTrustedKeyword(node, ctx);
        }
        protected override void BeforeChildren(OraEnforcedTrustedKeyword node, TContext ctx){
            owner.BeforeChildrenEnforcedTrustedKeyword(node, ctx);
        }
        protected override void AfterChildren(OraEnforcedTrustedKeyword node, TContext ctx){
            owner.AfterChildrenEnforcedTrustedKeyword(node, ctx);
        }
        protected override void EnterNode(OraEnforcedTrustedKeyword node, TContext ctx){
            owner.EnterNodeEnforcedTrustedKeyword(node, ctx);
        }
        protected override void ExitNode(OraEnforcedTrustedKeyword node, TContext ctx){
            owner.ExitNodeEnforcedTrustedKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Forwards for OraErrorCodeErrorIndexKeyword, the last delegate here that overrides all five
    /// hooks.
    /// </summary>
    private class ErrorCodeErrorIndexKeywordDelegate : AstDelegate<OraErrorCodeErrorIndexKeyword, TContext> {
        private readonly OraDelegateProvider<TContext> owner;

        public ErrorCodeErrorIndexKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }
        protected override void Visit(OraErrorCodeErrorIndexKeyword node, TContext ctx){
            owner.VisitErrorCodeErrorIndexKeyword(node, ctx);
        }
        protected override void BeforeChildren(OraErrorCodeErrorIndexKeyword node, TContext ctx){
            owner.BeforeChildrenErrorCodeErrorIndexKeyword(node, ctx);
        }
        protected override void AfterChildren(OraErrorCodeErrorIndexKeyword node, TContext ctx){
            owner.AfterChildrenErrorCodeErrorIndexKeyword(node, ctx);
        }
        protected override void EnterNode(OraErrorCodeErrorIndexKeyword node, TContext ctx){
            owner.EnterNodeErrorCodeErrorIndexKeyword(node, ctx);
        }
        protected override void ExitNode(OraErrorCodeErrorIndexKeyword node, TContext ctx){
            owner.ExitNodeErrorCodeErrorIndexKeyword(node, ctx);
        }
    }

    private partial class ErrorNullDefaultKeywordDelegate : AstDelegate<OraErrorNullDefaultKeyword, TContext> {
        /// <summary>
        /// Same readonly owner reference as the other delegates; in this class body it is used only
        /// by Visit.
        /// </summary>
        private readonly OraDelegateProvider<TContext> owner;

        /// <summary>
        /// Takes the same two arguments as the other delegates, so the provider can construct it
        /// the same way.
        /// </summary>
        public ErrorNullDefaultKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }
        /// <summary>
        /// Forwards Visit to VisitErrorNullDefaultKeyword; no other hook is overridden in this
        /// class body.
        /// </summary>
        protected override void Visit(OraErrorNullDefaultKeyword node, TContext ctx){
            owner.VisitErrorNullDefaultKeyword(node, ctx);
        }
    }
}
}
