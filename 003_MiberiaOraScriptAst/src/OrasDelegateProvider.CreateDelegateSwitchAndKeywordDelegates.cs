/*
 * Turns AST node types of one language extent into visitor callback objects and routes each
 * visitor event to an overridable handler on the provider. CreateDelegate handles extent 2: it
 * maps a node-type constant to a new nested delegate bound to this provider and to the requested
 * visitor event. Any other extent, and any type constant with no case, goes to the SQL-level base
 * provider. Each nested delegate keeps a reference to its provider and forwards Visit,
 * BeforeChildren, AfterChildren, EnterNode and ExitNode to the provider's per-node virtual
 * methods. Those methods fall back to shared Compound or Stat handlers, so a subclass can override
 * at either level.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Ora.Script.Ast
{
    public abstract partial class OrasDelegateProvider<TContext> : Miberia.Ora.Sql.Ast.OraDelegateProvider<TContext>
    {
        /// <summary>
        /// Called with an extent, a node-type constant and the visitor event being requested. It
        /// returns a delegate typed to that node's class, so the visitor can call strongly typed
        /// handlers without casting. A new delegate is built on every call, and each one shares
        /// this provider as its owner.
        /// </summary>
        protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request)
        {
            // Only extent 2 is handled here. Every other extent goes straight to the base
            // provider, which keeps the SQL grammar's node types working for script nodes that
            // contain SQL.
            if (languageExtent == 2)
            {
// C# requires every case label to be a distinct compile-time constant, so a new node type needs
// its own OrasConstants value. A duplicate value would stop the build rather than silently pick
// one delegate.
switch (astType)
{
// Worked case: extent 2 with astType equal to OrasConstants._AcceptDataTypeOption returns an
// AcceptDataTypeOptionDelegate. When the visitor later calls its Visit, that call reaches
// VisitAcceptDataTypeOption on whatever subclass this provider actually is.
case OrasConstants._AcceptDataTypeOption:
    return new AcceptDataTypeOptionDelegate(this, request);
case OrasConstants._BreakKeyword:
    return new BreakKeywordDelegate(this, request);
case OrasConstants._ClearOption:
    return new ClearOptionDelegate(this, request);
case OrasConstants._CommitRollbackNone:
    return new CommitRollbackNoneDelegate(this, request);
case OrasConstants._ErrorObject:
    return new ErrorObjectDelegate(this, request);
case OrasConstants._ExitQuitKeyword:
    return new ExitQuitKeywordDelegate(this, request);
case OrasConstants._FunctionKeyword:
    return new FunctionKeywordDelegate(this, request);
// Identifiers, keywords, punctuators and whitespace are leaf-level nodes, yet each still gets its
// own delegate. Overriding the matching handler is enough to react to every token of that kind.
case OrasConstants._Ident:
    return new IdentDelegate(this, request);
case OrasConstants._Keyword:
    return new KeywordDelegate(this, request);
case OrasConstants._OnOffKeyword:
    return new OnOffKeywordDelegate(this, request);
case OrasConstants._ParameterKind:
    return new ParameterKindDelegate(this, request);
case OrasConstants._PositionKeyword:
    return new PositionKeywordDelegate(this, request);
case OrasConstants._PrintKeyword:
    return new PrintKeywordDelegate(this, request);
case OrasConstants._PrintSpecKeyword:
    return new PrintSpecKeywordDelegate(this, request);
case OrasConstants._Punctuator:
    return new PunctuatorDelegate(this, request);
case OrasConstants._ShowOptionKeyword:
    return new ShowOptionKeywordDelegate(this, request);
case OrasConstants._SpoolKeyword:
    return new SpoolKeywordDelegate(this, request);
case OrasConstants._StatementTermination:
    return new StatementTerminationDelegate(this, request);
case OrasConstants._SuccessFailureWarning:
    return new SuccessFailureWarningDelegate(this, request);
case OrasConstants._TextArgument:
    return new TextArgumentDelegate(this, request);
case OrasConstants._WheneverErrorKind:
    return new WheneverErrorKindDelegate(this, request);
case OrasConstants._WrappedLine:
    return new WrappedLineDelegate(this, request);
case OrasConstants._WrappedTruncatedKeyword:
    return new WrappedTruncatedKeywordDelegate(this, request);
// Statement-level and structural nodes, such as declarations, empty statements, terminated
// statements, units and wrapped bodies, are listed alongside token nodes. The order of cases has
// no effect on which delegate is chosen.
case OrasConstants._DeclarationItemStat:
    return new DeclarationItemStatDelegate(this, request);
case OrasConstants._CreateWrappedElement:
    return new CreateWrappedElementDelegate(this, request);
case OrasConstants._EmptyStat:
    return new EmptyStatDelegate(this, request);
case OrasConstants._StatWithTermination:
    return new StatWithTerminationDelegate(this, request);
case OrasConstants._Unit:
    return new UnitDelegate(this, request);
case OrasConstants._Whitespace:
    return new WhitespaceDelegate(this, request);
case OrasConstants._WrappedBody:
    return new WrappedBodyDelegate(this, request);
case OrasConstants._WrappedLineCompound:
    return new WrappedLineCompoundDelegate(this, request);
case OrasConstants._AcceptFormatOption:
    return new AcceptFormatOptionDelegate(this, request);
case OrasConstants._AcceptPromptClause:
    return new AcceptPromptClauseDelegate(this, request);
case OrasConstants._DataTypeOption:
    return new DataTypeOptionDelegate(this, request);
case OrasConstants._DefaultClause:
    return new DefaultClauseDelegate(this, request);
case OrasConstants._HideClause:
    return new HideClauseDelegate(this, request);
case OrasConstants._PromptOption:
    return new PromptOptionDelegate(this, request);
case OrasConstants._AttributeAliasOption:
    return new AttributeAliasOptionDelegate(this, request);
case OrasConstants._AttributeClearOption:
    return new AttributeClearOptionDelegate(this, request);
case OrasConstants._AttributeFormatOption:
    return new AttributeFormatOptionDelegate(this, request);
case OrasConstants._AttributeLikeOption:
    return new AttributeLikeOptionDelegate(this, request);
case OrasConstants._AttributeOnOffOption:
    return new AttributeOnOffOptionDelegate(this, request);
case OrasConstants._DuplicatesAction:
    return new DuplicatesActionDelegate(this, request);
case OrasConstants._SkipAction:
    return new SkipActionDelegate(this, request);
case OrasConstants._ColumnAliasOption:
    return new ColumnAliasOptionDelegate(this, request);
case OrasConstants._ColumnClearOption:
    return new ColumnClearOptionDelegate(this, request);
case OrasConstants._ColumnFormatOption:
    return new ColumnFormatOptionDelegate(this, request);
case OrasConstants._ColumnLikeOption:
    return new ColumnLikeOptionDelegate(this, request);
case OrasConstants._ColumnOnOffOption:
    return new ColumnOnOffOptionDelegate(this, request);
case OrasConstants._EntmapClause:
    return new EntmapClauseDelegate(this, request);
case OrasConstants._FoldAfterClause:
    return new FoldAfterClauseDelegate(this, request);
case OrasConstants._FoldBeforeClause:
    return new FoldBeforeClauseDelegate(this, request);
case OrasConstants._HeadingClause:
    return new HeadingClauseDelegate(this, request);
case OrasConstants._JustifyClause:
    return new JustifyClauseDelegate(this, request);
case OrasConstants._NewLineClause:
    return new NewLineClauseDelegate(this, request);
case OrasConstants._NewValueClause:
    return new NewValueClauseDelegate(this, request);
case OrasConstants._NullClause:
    return new NullClauseDelegate(this, request);
case OrasConstants._OldValueClause:
    return new OldValueClauseDelegate(this, request);
case OrasConstants._PrintOptionClause:
    return new PrintOptionClauseDelegate(this, request);
case OrasConstants._WrappedTruncatedClause:
    return new WrappedTruncatedClauseDelegate(this, request);
case OrasConstants._ComputeFunctionOption:
    return new ComputeFunctionOptionDelegate(this, request);
case OrasConstants._ComputeLabelClause:
    return new ComputeLabelClauseDelegate(this, request);
case OrasConstants._ComputeOfOption:
    return new ComputeOfOptionDelegate(this, request);
case OrasConstants._ComputeOnOption:
    return new ComputeOnOptionDelegate(this, request);
case OrasConstants._ComputeOption:
    return new ComputeOptionDelegate(this, request);
case OrasConstants._ComputeReportClause:
    return new ComputeReportClauseDelegate(this, request);
// Command nodes such as Accept, Break, Column, Define, Set, Show and Spool follow. Each case still
// passes the same request through, so one command type can yield up to five delegates, one for
// each visitor event.
case OrasConstants._Accept:
    return new AcceptDelegate(this, request);
case OrasConstants._AliasClause:
    return new AliasClauseDelegate(this, request);
case OrasConstants._Append:
    return new AppendDelegate(this, request);
case OrasConstants._ArchiveLog:
    return new ArchiveLogDelegate(this, request);
case OrasConstants._AssignmentStatement:
    return new AssignmentStatementDelegate(this, request);
case OrasConstants._Attribute:
    return new AttributeDelegate(this, request);
case OrasConstants._Break:
    return new BreakDelegate(this, request);
case OrasConstants._BreakAction:
    return new BreakActionDelegate(this, request);
case OrasConstants._Btitle:
    return new BtitleDelegate(this, request);
case OrasConstants._Change:
    return new ChangeDelegate(this, request);
case OrasConstants._Clear:
    return new ClearDelegate(this, request);
case OrasConstants._ClearClause:
    return new ClearClauseDelegate(this, request);
case OrasConstants._Column:
    return new ColumnDelegate(this, request);
case OrasConstants._Compute:
    return new ComputeDelegate(this, request);
case OrasConstants._ContinueClause:
    return new ContinueClauseDelegate(this, request);
case OrasConstants._Define:
    return new DefineDelegate(this, request);
case OrasConstants._ExitClause:
    return new ExitClauseDelegate(this, request);
case OrasConstants._ExitClauseArgument:
    return new ExitClauseArgumentDelegate(this, request);
case OrasConstants._FormatClause:
    return new FormatClauseDelegate(this, request);
case OrasConstants._Host:
    return new HostDelegate(this, request);
case OrasConstants._LikeClause:
    return new LikeClauseDelegate(this, request);
case OrasConstants._LiteralExpr:
    return new LiteralExprDelegate(this, request);
case OrasConstants._OnOffClause:
    return new OnOffClauseDelegate(this, request);
case OrasConstants._PrintSpecFormatOption:
    return new PrintSpecFormatOptionDelegate(this, request);
case OrasConstants._Prompt:
    return new PromptDelegate(this, request);
case OrasConstants._Remark:
    return new RemarkDelegate(this, request);
case OrasConstants._Set:
    return new SetDelegate(this, request);
case OrasConstants._SetArgument:
    return new SetArgumentDelegate(this, request);
case OrasConstants._Show:
    return new ShowDelegate(this, request);
case OrasConstants._Spool:
    return new SpoolDelegate(this, request);
case OrasConstants._Start:
    return new StartDelegate(this, request);
case OrasConstants._TitleOption:
    return new TitleOptionDelegate(this, request);
case OrasConstants._WheneverError:
    return new WheneverErrorDelegate(this, request);
// The SHOW-related option and argument nodes come last. A type constant not listed anywhere in
// this switch leaves it without a return and reaches the base call below.
case OrasConstants._AnalyticViewOption:
    return new AnalyticViewOptionDelegate(this, request);
case OrasConstants._AttributeDimensionOption:
    return new AttributeDimensionOptionDelegate(this, request);
case OrasConstants._JavaClassOption:
    return new JavaClassOptionDelegate(this, request);
case OrasConstants._PackageBodyOption:
    return new PackageBodyOptionDelegate(this, request);
case OrasConstants._ShowErrorOption:
    return new ShowErrorOptionDelegate(this, request);
case OrasConstants._ShowParameterOption:
    return new ShowParameterOptionDelegate(this, request);
case OrasConstants._ShowRecyclebinOption:
    return new ShowRecyclebinOptionDelegate(this, request);
case OrasConstants._ShowSingleOption:
    return new ShowSingleOptionDelegate(this, request);
case OrasConstants._SingleNameErrorArgument:
    return new SingleNameErrorArgumentDelegate(this, request);
case OrasConstants._TypeBodyOption:
    return new TypeBodyOptionDelegate(this, request);
}

            }

            // Reached both for non-2 extents and for extent-2 types with no case above. The base
            // provider then decides the delegate, or its absence, for those inputs.
            return base.CreateDelegate(languageExtent, astType, request);
        }

        /// <summary>
        /// The attribute's first argument matches the extent tested in CreateDelegate, and its last
        /// argument names the visitor event the method serves. Methods tagged this way form the
        /// per-event handler set for one node type.
        /// </summary>
        [DelegateRequest(2, 113, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAttributeOption(OrasAttributeOption node, TContext ctx) {
            // Attribute options get no handling of their own. Entering one behaves exactly like
            // entering any compound node unless a subclass overrides this method.
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 113, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAttributeOption(OrasAttributeOption node, TContext ctx) {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The same five-event pattern repeats for each node type below. Every event handler
        /// forwards to the shared handler of the same event, so Visit maps to VisitCompound,
        /// BeforeChildren to BeforeChildrenCompound, and so on.
        /// </summary>
        [DelegateRequest(2, 114, VisitorRequest.Visit)]
        protected virtual void VisitBreakReportElementAction(OrasBreakReportElementAction node, TContext ctx) {
            // Overriding VisitCompound therefore changes this node too. Overriding
            // VisitBreakReportElementAction changes only this node and skips the compound handler,
            // unless the override calls base.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 114, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBreakReportElementAction(OrasBreakReportElementAction node, TContext ctx) {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 114, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBreakReportElementAction(OrasBreakReportElementAction node, TContext ctx) {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 114, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBreakReportElementAction(OrasBreakReportElementAction node, TContext ctx) {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 114, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBreakReportElementAction(OrasBreakReportElementAction node, TContext ctx) {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Column options are routed like attribute options, to the compound handlers. Their
        /// behaviour follows any change made to the compound level.
        /// </summary>
        [DelegateRequest(2, 115, VisitorRequest.Visit)]
        protected virtual void VisitColumnOption(OrasColumnOption node, TContext ctx) {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 115, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnOption(OrasColumnOption node, TContext ctx) {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 115, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnOption(OrasColumnOption node, TContext ctx) {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 115, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnOption(OrasColumnOption node, TContext ctx) {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 115, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnOption(OrasColumnOption node, TContext ctx) {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Top-level script commands are routed to the Stat handlers rather than the Compound ones.
        /// Code that watches statements through VisitStat and related methods therefore also sees
        /// these commands.
        /// </summary>
        [DelegateRequest(2, 116, VisitorRequest.Visit)]
        protected virtual void VisitScriptTopLevelCommand(OrasScriptTopLevelCommand node, TContext ctx) {
            // Replacing this call with VisitCompound would take top-level commands out of
            // statement handling. Any subclass logic that counts or collects statements through
            // VisitStat would then miss them.
            VisitStat(node, ctx);
        }

        [DelegateRequest(2, 116, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenScriptTopLevelCommand(OrasScriptTopLevelCommand node, TContext ctx) {
            BeforeChildrenStat(node, ctx);
        }

        [DelegateRequest(2, 116, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenScriptTopLevelCommand(OrasScriptTopLevelCommand node, TContext ctx) {
            AfterChildrenStat(node, ctx);
        }

        [DelegateRequest(2, 116, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeScriptTopLevelCommand(OrasScriptTopLevelCommand node, TContext ctx) {
            // EnterNode and ExitNode are separate from BeforeChildren and AfterChildren, and each
            // pair goes to its Stat counterpart. Overriding one pair leaves the other unchanged.
            EnterNodeStat(node, ctx);
        }

        [DelegateRequest(2, 116, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeScriptTopLevelCommand(OrasScriptTopLevelCommand node, TContext ctx) {
            ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// SHOW options use the compound handlers, the same as the other option nodes in this
        /// provider.
        /// </summary>
        [DelegateRequest(2, 117, VisitorRequest.Visit)]
        protected virtual void VisitShowOption(OrasShowOption node, TContext ctx) {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 117, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenShowOption(OrasShowOption node, TContext ctx) {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 117, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenShowOption(OrasShowOption node, TContext ctx) {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 117, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeShowOption(OrasShowOption node, TContext ctx) {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 117, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeShowOption(OrasShowOption node, TContext ctx) {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Arguments of the SHOW ERROR option are also treated as compound nodes. Overriding these
        /// five methods is the narrowest way to change how only those arguments are visited.
        /// </summary>
        [DelegateRequest(2, 118, VisitorRequest.Visit)]
        protected virtual void VisitShowErrorOptionArgument(OrasShowErrorOptionArgument node, TContext ctx) {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 118, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenShowErrorOptionArgument(OrasShowErrorOptionArgument node, TContext ctx) {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 118, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenShowErrorOptionArgument(OrasShowErrorOptionArgument node, TContext ctx) {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 118, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeShowErrorOptionArgument(OrasShowErrorOptionArgument node, TContext ctx) {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 118, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeShowErrorOptionArgument(OrasShowErrorOptionArgument node, TContext ctx) {
            ExitNodeCompound(node, ctx);
        }
/// <summary>
/// Binds the five visitor events for one node type to the provider's matching virtual methods. The
/// generic base receives the node already typed as OrasAcceptDataTypeOption, so the handlers below
/// need no cast.
/// </summary>
class AcceptDataTypeOptionDelegate : AstDelegate<OrasAcceptDataTypeOption, TContext>
{
    /// <summary>
    /// The provider that created this delegate. It is readonly and set once in the constructor, so
    /// every event from this delegate reaches the same provider instance.
    /// </summary>
    readonly OrasDelegateProvider<TContext> owner;

    /// <summary>
    /// The request is passed to the base AstDelegate, which keeps the visitor event this delegate
    /// was built for. The owner is stored here for forwarding.
    /// </summary>
    public AcceptDataTypeOptionDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
    {
        this.owner = owner;
    }

    /// <summary>
    /// Because this class is nested in the provider, it can call the provider's protected virtual
    /// methods. Virtual dispatch then runs a subclass override if one exists.
    /// </summary>
    protected override void Visit(OrasAcceptDataTypeOption node, TContext ctx)
    {
        this.owner.VisitAcceptDataTypeOption(node, ctx);
    }

    /// <summary>
    /// Each override below calls only the owner method whose name matches the event. Renaming an
    /// owner handler therefore requires changing the call here as well.
    /// </summary>
    protected override void BeforeChildren(OrasAcceptDataTypeOption node, TContext ctx)
    {
        this.owner.BeforeChildrenAcceptDataTypeOption(node, ctx);
    }

    protected override void AfterChildren(OrasAcceptDataTypeOption node, TContext ctx)
    {
        this.owner.AfterChildrenAcceptDataTypeOption(node, ctx);
    }

    protected override void EnterNode(OrasAcceptDataTypeOption node, TContext ctx)
    {
        this.owner.EnterNodeAcceptDataTypeOption(node, ctx);
    }

    /// <summary>
    /// ExitNode pairs with EnterNode above. Any state a subclass pushes in
    /// EnterNodeAcceptDataTypeOption can be released in ExitNodeAcceptDataTypeOption.
    /// </summary>
    protected override void ExitNode(OrasAcceptDataTypeOption node, TContext ctx)
    {
        this.owner.ExitNodeAcceptDataTypeOption(node, ctx);
    }
}
/// <summary>
/// Same forwarding shape as the delegate above, applied to break keywords. Only the node type and
/// the owner methods called differ.
/// </summary>
class BreakKeywordDelegate : AstDelegate<OrasBreakKeyword, TContext>
{
    readonly OrasDelegateProvider<TContext> owner;

    public BreakKeywordDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
    {
        this.owner = owner;
    }

    protected override void Visit(OrasBreakKeyword node, TContext ctx)
    {
        this.owner.VisitBreakKeyword(node, ctx);
    }

    protected override void BeforeChildren(OrasBreakKeyword node, TContext ctx)
    {
        this.owner.BeforeChildrenBreakKeyword(node, ctx);
    }

    protected override void AfterChildren(OrasBreakKeyword node, TContext ctx)
    {
        this.owner.AfterChildrenBreakKeyword(node, ctx);
    }

    protected override void EnterNode(OrasBreakKeyword node, TContext ctx)
    {
        this.owner.EnterNodeBreakKeyword(node, ctx);
    }

    protected override void ExitNode(OrasBreakKeyword node, TContext ctx)
    {
        this.owner.ExitNodeBreakKeyword(node, ctx);
    }
}
/// <summary>
/// Forwards clear-option node events to the ClearOption handlers on the owner.
/// </summary>
class ClearOptionDelegate : AstDelegate<OrasClearOption, TContext>
{
    readonly OrasDelegateProvider<TContext> owner;

    public ClearOptionDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
    {
        this.owner = owner;
    }

    protected override void Visit(OrasClearOption node, TContext ctx)
    {
        this.owner.VisitClearOption(node, ctx);
    }

    protected override void BeforeChildren(OrasClearOption node, TContext ctx)
    {
        this.owner.BeforeChildrenClearOption(node, ctx);
    }

    protected override void AfterChildren(OrasClearOption node, TContext ctx)
    {
        this.owner.AfterChildrenClearOption(node, ctx);
    }

    protected override void EnterNode(OrasClearOption node, TContext ctx)
    {
        this.owner.EnterNodeClearOption(node, ctx);
    }

    protected override void ExitNode(OrasClearOption node, TContext ctx)
    {
        this.owner.ExitNodeClearOption(node, ctx);
    }
}
/// <summary>
/// Forwards events for commit, rollback and none nodes to the CommitRollbackNone handlers on the
/// owner.
/// </summary>
class CommitRollbackNoneDelegate : AstDelegate<OrasCommitRollbackNone, TContext>
{
    readonly OrasDelegateProvider<TContext> owner;

    public CommitRollbackNoneDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
    {
        this.owner = owner;
    }

    protected override void Visit(OrasCommitRollbackNone node, TContext ctx)
    {
        this.owner.VisitCommitRollbackNone(node, ctx);
    }

    protected override void BeforeChildren(OrasCommitRollbackNone node, TContext ctx)
    {
        this.owner.BeforeChildrenCommitRollbackNone(node, ctx);
    }

    protected override void AfterChildren(OrasCommitRollbackNone node, TContext ctx)
    {
        this.owner.AfterChildrenCommitRollbackNone(node, ctx);
    }

    protected override void EnterNode(OrasCommitRollbackNone node, TContext ctx)
    {
        this.owner.EnterNodeCommitRollbackNone(node, ctx);
    }

    protected override void ExitNode(OrasCommitRollbackNone node, TContext ctx)
    {
        this.owner.ExitNodeCommitRollbackNone(node, ctx);
    }
}
/// <summary>
/// Forwards error-object node events to the ErrorObject handlers on the owner.
/// </summary>
class ErrorObjectDelegate : AstDelegate<OrasErrorObject, TContext>
{
    readonly OrasDelegateProvider<TContext> owner;

    public ErrorObjectDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
    {
        this.owner = owner;
    }

    protected override void Visit(OrasErrorObject node, TContext ctx)
    {
        this.owner.VisitErrorObject(node, ctx);
    }

    protected override void BeforeChildren(OrasErrorObject node, TContext ctx)
    {
        this.owner.BeforeChildrenErrorObject(node, ctx);
    }

    protected override void AfterChildren(OrasErrorObject node, TContext ctx)
    {
        this.owner.AfterChildrenErrorObject(node, ctx);
    }

    protected override void EnterNode(OrasErrorObject node, TContext ctx)
    {
        this.owner.EnterNodeErrorObject(node, ctx);
    }

    protected override void ExitNode(OrasErrorObject node, TContext ctx)
    {
        this.owner.ExitNodeErrorObject(node, ctx);
    }
}
/// <summary>
/// Forwards exit and quit keyword node events to the ExitQuitKeyword handlers on the owner.
/// </summary>
class ExitQuitKeywordDelegate : AstDelegate<OrasExitQuitKeyword, TContext>
{
    readonly OrasDelegateProvider<TContext> owner;

    public ExitQuitKeywordDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
    {
        this.owner = owner;
    }

    protected override void Visit(OrasExitQuitKeyword node, TContext ctx)
    {
        this.owner.VisitExitQuitKeyword(node, ctx);
    }

    protected override void BeforeChildren(OrasExitQuitKeyword node, TContext ctx)
    {
        this.owner.BeforeChildrenExitQuitKeyword(node, ctx);
    }

    protected override void AfterChildren(OrasExitQuitKeyword node, TContext ctx)
    {
        this.owner.AfterChildrenExitQuitKeyword(node, ctx);
    }

    protected override void EnterNode(OrasExitQuitKeyword node, TContext ctx)
    {
        this.owner.EnterNodeExitQuitKeyword(node, ctx);
    }

    protected override void ExitNode(OrasExitQuitKeyword node, TContext ctx)
    {
        this.owner.ExitNodeExitQuitKeyword(node, ctx);
    }
}
/// <summary>
/// Forwards function keyword node events to the FunctionKeyword handlers on the owner.
/// </summary>
class FunctionKeywordDelegate : AstDelegate<OrasFunctionKeyword, TContext>
{
    readonly OrasDelegateProvider<TContext> owner;

    public FunctionKeywordDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
    {
        this.owner = owner;
    }

    protected override void Visit(OrasFunctionKeyword node, TContext ctx)
    {
        this.owner.VisitFunctionKeyword(node, ctx);
    }

    protected override void BeforeChildren(OrasFunctionKeyword node, TContext ctx)
    {
        this.owner.BeforeChildrenFunctionKeyword(node, ctx);
    }

    protected override void AfterChildren(OrasFunctionKeyword node, TContext ctx)
    {
        this.owner.AfterChildrenFunctionKeyword(node, ctx);
    }

    protected override void EnterNode(OrasFunctionKeyword node, TContext ctx)
    {
        this.owner.EnterNodeFunctionKeyword(node, ctx);
    }

    protected override void ExitNode(OrasFunctionKeyword node, TContext ctx)
    {
        this.owner.ExitNodeFunctionKeyword(node, ctx);
    }
}
/// <summary>
/// Forwards identifier node events to the Ident handlers on the owner. It is created for
/// OrasConstants._Ident in CreateDelegate.
/// </summary>
class IdentDelegate : AstDelegate<OrasIdent, TContext>
{
    readonly OrasDelegateProvider<TContext> owner;

    public IdentDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
    {
        this.owner = owner;
    }

    protected override void Visit(OrasIdent node, TContext ctx)
    {
        this.owner.VisitIdent(node, ctx);
    }

    protected override void BeforeChildren(OrasIdent node, TContext ctx)
    {
        this.owner.BeforeChildrenIdent(node, ctx);
    }

    protected override void AfterChildren(OrasIdent node, TContext ctx)
    {
        this.owner.AfterChildrenIdent(node, ctx);
    }

    protected override void EnterNode(OrasIdent node, TContext ctx)
    {
        this.owner.EnterNodeIdent(node, ctx);
    }

    protected override void ExitNode(OrasIdent node, TContext ctx)
    {
        this.owner.ExitNodeIdent(node, ctx);
    }
}
/// <summary>
/// Forwards generic keyword node events to the Keyword handlers on the owner. Specialised keyword
/// types have their own delegates, chosen by their own type constants.
/// </summary>
class KeywordDelegate : AstDelegate<OrasKeyword, TContext>
{
    readonly OrasDelegateProvider<TContext> owner;

    public KeywordDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
    {
        this.owner = owner;
    }

    protected override void Visit(OrasKeyword node, TContext ctx)
    {
        this.owner.VisitKeyword(node, ctx);
    }

    protected override void BeforeChildren(OrasKeyword node, TContext ctx)
    {
        this.owner.BeforeChildrenKeyword(node, ctx);
    }

    protected override void AfterChildren(OrasKeyword node, TContext ctx)
    {
        this.owner.AfterChildrenKeyword(node, ctx);
    }

    protected override void EnterNode(OrasKeyword node, TContext ctx)
    {
        this.owner.EnterNodeKeyword(node, ctx);
    }

    protected override void ExitNode(OrasKeyword node, TContext ctx)
    {
        this.owner.ExitNodeKeyword(node, ctx);
    }
}
partial class OnOffKeywordDelegate : AstDelegate<OrasOnOffKeyword, TContext>
{
    /// <summary>
    /// Declared partial, so this class may have more members in another declaration. Within this
    /// declaration it overrides Visit, BeforeChildren, AfterChildren and EnterNode.
    /// </summary>
    readonly OrasDelegateProvider<TContext> owner;

    public OnOffKeywordDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
    {
        this.owner = owner;
    }

    /// <summary>
    /// Visit forwards to VisitOnOffKeyword on the owner, so a subclass override of that method
    /// handles every on/off keyword node reached through this delegate.
    /// </summary>
    protected override void Visit(OrasOnOffKeyword node, TContext ctx)
    {
        this.owner.VisitOnOffKeyword(node, ctx);
    }

    protected override void BeforeChildren(OrasOnOffKeyword node, TContext ctx)
    {
        this.owner.BeforeChildrenOnOffKeyword(node, ctx);
    }

    protected override void AfterChildren(OrasOnOffKeyword node, TContext ctx)
    {
        this.owner.AfterChildrenOnOffKeyword(node, ctx);
    }

    /// <summary>
    /// EnterNode for on/off keywords reaches EnterNodeOnOffKeyword on the owner through the same
    /// forwarding used by the other delegates.
    /// </summary>
    protected override void EnterNode(OrasOnOffKeyword node, TContext ctx)
    {
        this.owner.EnterNodeOnOffKeyword(node, ctx);
    }
}
    }
}
