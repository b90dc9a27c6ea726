using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Ora.Script.Ast
{
    public abstract partial class OrasDelegateProvider<TContext> : Miberia.Ora.Sql.Ast.OraDelegateProvider<TContext>
    {
        /// <summary>
        /// Builds the callback object for one node kind and one visitor request. Each returned
        /// delegate keeps this provider as its owner and forwards every traversal phase to the
        /// matching virtual method here, so a subclass changes behaviour by overriding those
        /// methods, not by replacing the delegates.
        /// </summary>
        protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request)
        {
            // Only extent 2 holds the script node kinds; every other extent skips the switch and
            // goes straight to the base SQL provider, so SQL nodes inside a script keep their SQL
            // handling.
            if (languageExtent == 2)
            {
// Each case must pair a kind with the delegate whose node type matches it. A case that builds the
// wrong delegate compiles fine, because the kind is only an int here, and fails only when that
// node is visited.
switch (astType)
{
// Kinds missing from this switch, such as AttributeOption, ColumnOption or ShowOption, fall
// through to the base provider. Their DelegateRequest-marked methods below are how they get wired
// in, so adding a case for one of them here would change which path handles it.
case (int)OrasType.AcceptDataTypeOption:
    return new AcceptDataTypeOptionDelegate(this, request);
case (int)OrasType.BreakKeyword:
    return new BreakKeywordDelegate(this, request);
case (int)OrasType.ClearOption:
    return new ClearOptionDelegate(this, request);
case (int)OrasType.CommitRollbackNone:
    return new CommitRollbackNoneDelegate(this, request);
case (int)OrasType.ErrorObject:
    return new ErrorObjectDelegate(this, request);
case (int)OrasType.ExitQuitKeyword:
    return new ExitQuitKeywordDelegate(this, request);
case (int)OrasType.FunctionKeyword:
    return new FunctionKeywordDelegate(this, request);
case (int)OrasType.Ident:
    return new IdentDelegate(this, request);
case (int)OrasType.Keyword:
    return new KeywordDelegate(this, request);
case (int)OrasType.OnOffKeyword:
    return new OnOffKeywordDelegate(this, request);
case (int)OrasType.ParameterKind:
    return new ParameterKindDelegate(this, request);
case (int)OrasType.PositionKeyword:
    return new PositionKeywordDelegate(this, request);
case (int)OrasType.PrintKeyword:
    return new PrintKeywordDelegate(this, request);
case (int)OrasType.PrintSpecKeyword:
    return new PrintSpecKeywordDelegate(this, request);
case (int)OrasType.Punctuator:
    return new PunctuatorDelegate(this, request);
case (int)OrasType.ShowOptionKeyword:
    return new ShowOptionKeywordDelegate(this, request);
case (int)OrasType.SpoolKeyword:
    return new SpoolKeywordDelegate(this, request);
case (int)OrasType.StatementTermination:
    return new StatementTerminationDelegate(this, request);
case (int)OrasType.SuccessFailureWarning:
    return new SuccessFailureWarningDelegate(this, request);
case (int)OrasType.TextArgument:
    return new TextArgumentDelegate(this, request);
case (int)OrasType.WheneverErrorKind:
    return new WheneverErrorKindDelegate(this, request);
case (int)OrasType.WrappedLine:
    return new WrappedLineDelegate(this, request);
case (int)OrasType.WrappedTruncatedKeyword:
    return new WrappedTruncatedKeywordDelegate(this, request);
// From here the cases move from leaf tokens to statement and clause nodes; the order of cases has
// no effect on the result, since every kind maps to exactly one delegate.
case (int)OrasType.DeclarationItemStat:
    return new DeclarationItemStatDelegate(this, request);
case (int)OrasType.CreateWrappedElement:
    return new CreateWrappedElementDelegate(this, request);
case (int)OrasType.EmptyStat:
    return new EmptyStatDelegate(this, request);
case (int)OrasType.StatWithTermination:
    return new StatWithTerminationDelegate(this, request);
case (int)OrasType.Unit:
    return new UnitDelegate(this, request);
case (int)OrasType.Whitespace:
    return new WhitespaceDelegate(this, request);
case (int)OrasType.WrappedBody:
    return new WrappedBodyDelegate(this, request);
case (int)OrasType.WrappedLineCompound:
    return new WrappedLineCompoundDelegate(this, request);
case (int)OrasType.AcceptFormatOption:
    return new AcceptFormatOptionDelegate(this, request);
case (int)OrasType.AcceptPromptClause:
    return new AcceptPromptClauseDelegate(this, request);
case (int)OrasType.DataTypeOption:
    return new DataTypeOptionDelegate(this, request);
case (int)OrasType.DefaultClause:
    return new DefaultClauseDelegate(this, request);
case (int)OrasType.HideClause:
    return new HideClauseDelegate(this, request);
case (int)OrasType.PromptOption:
    return new PromptOptionDelegate(this, request);
case (int)OrasType.AttributeAliasOption:
    return new AttributeAliasOptionDelegate(this, request);
case (int)OrasType.AttributeClearOption:
    return new AttributeClearOptionDelegate(this, request);
case (int)OrasType.AttributeFormatOption:
    return new AttributeFormatOptionDelegate(this, request);
case (int)OrasType.AttributeLikeOption:
    return new AttributeLikeOptionDelegate(this, request);
case (int)OrasType.AttributeOnOffOption:
    return new AttributeOnOffOptionDelegate(this, request);
case (int)OrasType.DuplicatesAction:
    return new DuplicatesActionDelegate(this, request);
case (int)OrasType.SkipAction:
    return new SkipActionDelegate(this, request);
case (int)OrasType.ColumnAliasOption:
    return new ColumnAliasOptionDelegate(this, request);
case (int)OrasType.ColumnClearOption:
    return new ColumnClearOptionDelegate(this, request);
case (int)OrasType.ColumnFormatOption:
    return new ColumnFormatOptionDelegate(this, request);
case (int)OrasType.ColumnLikeOption:
    return new ColumnLikeOptionDelegate(this, request);
case (int)OrasType.ColumnOnOffOption:
    return new ColumnOnOffOptionDelegate(this, request);
case (int)OrasType.EntmapClause:
    return new EntmapClauseDelegate(this, request);
case (int)OrasType.FoldAfterClause:
    return new FoldAfterClauseDelegate(this, request);
case (int)OrasType.FoldBeforeClause:
    return new FoldBeforeClauseDelegate(this, request);
case (int)OrasType.HeadingClause:
    return new HeadingClauseDelegate(this, request);
case (int)OrasType.JustifyClause:
    return new JustifyClauseDelegate(this, request);
case (int)OrasType.NewLineClause:
    return new NewLineClauseDelegate(this, request);
case (int)OrasType.NewValueClause:
    return new NewValueClauseDelegate(this, request);
case (int)OrasType.NullClause:
    return new NullClauseDelegate(this, request);
case (int)OrasType.OldValueClause:
    return new OldValueClauseDelegate(this, request);
case (int)OrasType.PrintOptionClause:
    return new PrintOptionClauseDelegate(this, request);
case (int)OrasType.WrappedTruncatedClause:
    return new WrappedTruncatedClauseDelegate(this, request);
case (int)OrasType.ComputeFunctionOption:
    return new ComputeFunctionOptionDelegate(this, request);
case (int)OrasType.ComputeLabelClause:
    return new ComputeLabelClauseDelegate(this, request);
case (int)OrasType.ComputeOfOption:
    return new ComputeOfOptionDelegate(this, request);
case (int)OrasType.ComputeOnOption:
    return new ComputeOnOptionDelegate(this, request);
case (int)OrasType.ComputeOption:
    return new ComputeOptionDelegate(this, request);
case (int)OrasType.ComputeReportClause:
    return new ComputeReportClauseDelegate(this, request);
// Whole commands such as Accept, Break, Column and Set start here; their delegates forward to the
// command-level callbacks, not to the option or clause callbacks above.
case (int)OrasType.Accept:
    return new AcceptDelegate(this, request);
case (int)OrasType.AliasClause:
    return new AliasClauseDelegate(this, request);
case (int)OrasType.Append:
    return new AppendDelegate(this, request);
case (int)OrasType.ArchiveLog:
    return new ArchiveLogDelegate(this, request);
case (int)OrasType.AssignmentStatement:
    return new AssignmentStatementDelegate(this, request);
case (int)OrasType.Attribute:
    return new AttributeDelegate(this, request);
case (int)OrasType.Break:
    return new BreakDelegate(this, request);
case (int)OrasType.BreakAction:
    return new BreakActionDelegate(this, request);
case (int)OrasType.Btitle:
    return new BtitleDelegate(this, request);
case (int)OrasType.Change:
    return new ChangeDelegate(this, request);
case (int)OrasType.Clear:
    return new ClearDelegate(this, request);
case (int)OrasType.ClearClause:
    return new ClearClauseDelegate(this, request);
case (int)OrasType.Column:
    return new ColumnDelegate(this, request);
case (int)OrasType.Compute:
    return new ComputeDelegate(this, request);
case (int)OrasType.ContinueClause:
    return new ContinueClauseDelegate(this, request);
case (int)OrasType.Define:
    return new DefineDelegate(this, request);
case (int)OrasType.ExitClause:
    return new ExitClauseDelegate(this, request);
case (int)OrasType.ExitClauseArgument:
    return new ExitClauseArgumentDelegate(this, request);
case (int)OrasType.FormatClause:
    return new FormatClauseDelegate(this, request);
case (int)OrasType.Host:
    return new HostDelegate(this, request);
case (int)OrasType.LikeClause:
    return new LikeClauseDelegate(this, request);
case (int)OrasType.LiteralExpr:
    return new LiteralExprDelegate(this, request);
case (int)OrasType.OnOffClause:
    return new OnOffClauseDelegate(this, request);
case (int)OrasType.PrintSpecFormatOption:
    return new PrintSpecFormatOptionDelegate(this, request);
case (int)OrasType.Prompt:
    return new PromptDelegate(this, request);
case (int)OrasType.Remark:
    return new RemarkDelegate(this, request);
case (int)OrasType.Set:
    return new SetDelegate(this, request);
case (int)OrasType.SetArgument:
    return new SetArgumentDelegate(this, request);
case (int)OrasType.Show:
    return new ShowDelegate(this, request);
case (int)OrasType.Spool:
    return new SpoolDelegate(this, request);
case (int)OrasType.Start:
    return new StartDelegate(this, request);
case (int)OrasType.TitleOption:
    return new TitleOptionDelegate(this, request);
case (int)OrasType.WheneverError:
    return new WheneverErrorDelegate(this, request);
// These option kinds are the specific arguments of a show command; the general ShowOption and
// ShowErrorOptionArgument kinds have no case and are handled through the attribute-marked methods
// below.
case (int)OrasType.AnalyticViewOption:
    return new AnalyticViewOptionDelegate(this, request);
case (int)OrasType.AttributeDimensionOption:
    return new AttributeDimensionOptionDelegate(this, request);
case (int)OrasType.JavaClassOption:
    return new JavaClassOptionDelegate(this, request);
case (int)OrasType.PackageBodyOption:
    return new PackageBodyOptionDelegate(this, request);
case (int)OrasType.ShowErrorOption:
    return new ShowErrorOptionDelegate(this, request);
case (int)OrasType.ShowParameterOption:
    return new ShowParameterOptionDelegate(this, request);
case (int)OrasType.ShowRecyclebinOption:
    return new ShowRecyclebinOptionDelegate(this, request);
case (int)OrasType.ShowSingleOption:
    return new ShowSingleOptionDelegate(this, request);
case (int)OrasType.SingleNameErrorArgument:
    return new SingleNameErrorArgumentDelegate(this, request);
case (int)OrasType.TypeBodyOption:
    return new TypeBodyOptionDelegate(this, request);
}

            }

            // Reached for any other extent and for any script kind without a case above. The base
            // provider then decides what an unknown kind gets, so this call must stay last.
            return base.CreateDelegate(languageExtent, astType, request);
        }

        /// <summary>
        /// Attribute options are treated as compound nodes: entering one runs the shared compound
        /// entry logic unless a subclass overrides this method.
        /// </summary>
        [DelegateRequest(LangExtent.Oras, OrasType.AttributeOption, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAttributeOption(OrasAttributeOption node, TContext ctx) {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Pairs with the entry callback above. A subclass that overrides one of the two should
        /// usually override the other as well, so that per-node state pushed on entry is popped on
        /// exit.
        /// </summary>
        [DelegateRequest(LangExtent.Oras, OrasType.AttributeOption, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAttributeOption(OrasAttributeOption node, TContext ctx) {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The break report element action is handled as a compound node in all five phases.
        /// Overriding a single phase leaves the other four on the compound defaults.
        /// </summary>
        [DelegateRequest(LangExtent.Oras, OrasType.BreakReportElementAction, VisitorRequest.Visit)]
        protected virtual void VisitBreakReportElementAction(OrasBreakReportElementAction node, TContext ctx) {
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// Runs after the node is visited and before any child is traversed, so state set here is
        /// visible while the children are processed.
        /// </summary>
        [DelegateRequest(LangExtent.Oras, OrasType.BreakReportElementAction, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBreakReportElementAction(OrasBreakReportElementAction node, TContext ctx) {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Runs once all children have been traversed, so results gathered from the children are
        /// complete at this point.
        /// </summary>
        [DelegateRequest(LangExtent.Oras, OrasType.BreakReportElementAction, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBreakReportElementAction(OrasBreakReportElementAction node, TContext ctx) {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(LangExtent.Oras, OrasType.BreakReportElementAction, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBreakReportElementAction(OrasBreakReportElementAction node, TContext ctx) {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(LangExtent.Oras, OrasType.BreakReportElementAction, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBreakReportElementAction(OrasBreakReportElementAction node, TContext ctx) {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Column options reuse the compound callbacks in every phase, just like the other option
        /// kinds in this group.
        /// </summary>
        [DelegateRequest(LangExtent.Oras, OrasType.ColumnOption, VisitorRequest.Visit)]
        protected virtual void VisitColumnOption(OrasColumnOption node, TContext ctx) {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(LangExtent.Oras, OrasType.ColumnOption, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnOption(OrasColumnOption node, TContext ctx) {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(LangExtent.Oras, OrasType.ColumnOption, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnOption(OrasColumnOption node, TContext ctx) {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(LangExtent.Oras, OrasType.ColumnOption, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnOption(OrasColumnOption node, TContext ctx) {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(LangExtent.Oras, OrasType.ColumnOption, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnOption(OrasColumnOption node, TContext ctx) {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// A top-level script command is treated as a statement rather than a compound, so
        /// statement-level handling such as termination and per-statement state applies to it.
        /// </summary>
        [DelegateRequest(LangExtent.Oras, OrasType.ScriptTopLevelCommand, VisitorRequest.Visit)]
        protected virtual void VisitScriptTopLevelCommand(OrasScriptTopLevelCommand node, TContext ctx) {
            VisitStat(node, ctx);
        }

        /// <summary>
        /// Uses the statement before-children hook so top-level commands take part in the same
        /// per-statement bookkeeping as SQL statements.
        /// </summary>
        [DelegateRequest(LangExtent.Oras, OrasType.ScriptTopLevelCommand, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenScriptTopLevelCommand(OrasScriptTopLevelCommand node, TContext ctx) {
            BeforeChildrenStat(node, ctx);
        }

        [DelegateRequest(LangExtent.Oras, OrasType.ScriptTopLevelCommand, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenScriptTopLevelCommand(OrasScriptTopLevelCommand node, TContext ctx) {
            AfterChildrenStat(node, ctx);
        }

        [DelegateRequest(LangExtent.Oras, OrasType.ScriptTopLevelCommand, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeScriptTopLevelCommand(OrasScriptTopLevelCommand node, TContext ctx) {
            EnterNodeStat(node, ctx);
        }

        /// <summary>
        /// Pairs with the statement entry above; keep both on the statement path, or entry and exit
        /// bookkeeping will no longer match.
        /// </summary>
        [DelegateRequest(LangExtent.Oras, OrasType.ScriptTopLevelCommand, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeScriptTopLevelCommand(OrasScriptTopLevelCommand node, TContext ctx) {
            ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// The generic show option falls back to compound handling; the specific show argument
        /// kinds go through their own delegates in the switch.
        /// </summary>
        [DelegateRequest(LangExtent.Oras, OrasType.ShowOption, VisitorRequest.Visit)]
        protected virtual void VisitShowOption(OrasShowOption node, TContext ctx) {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(LangExtent.Oras, OrasType.ShowOption, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenShowOption(OrasShowOption node, TContext ctx) {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(LangExtent.Oras, OrasType.ShowOption, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenShowOption(OrasShowOption node, TContext ctx) {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(LangExtent.Oras, OrasType.ShowOption, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeShowOption(OrasShowOption node, TContext ctx) {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(LangExtent.Oras, OrasType.ShowOption, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeShowOption(OrasShowOption node, TContext ctx) {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Show error arguments are also compound, so their child identifiers are traversed through
        /// the default compound hooks.
        /// </summary>
        [DelegateRequest(LangExtent.Oras, OrasType.ShowErrorOptionArgument, VisitorRequest.Visit)]
        protected virtual void VisitShowErrorOptionArgument(OrasShowErrorOptionArgument node, TContext ctx) {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(LangExtent.Oras, OrasType.ShowErrorOptionArgument, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenShowErrorOptionArgument(OrasShowErrorOptionArgument node, TContext ctx) {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(LangExtent.Oras, OrasType.ShowErrorOptionArgument, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenShowErrorOptionArgument(OrasShowErrorOptionArgument node, TContext ctx) {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(LangExtent.Oras, OrasType.ShowErrorOptionArgument, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeShowErrorOptionArgument(OrasShowErrorOptionArgument node, TContext ctx) {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(LangExtent.Oras, OrasType.ShowErrorOptionArgument, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeShowErrorOptionArgument(OrasShowErrorOptionArgument node, TContext ctx) {
            ExitNodeCompound(node, ctx);
        }
/// <summary>
/// Adapter that bridges the typed AstDelegate phases to the owner's virtual callbacks for accept
/// data type options. It holds no state of its own apart from the owner.
/// </summary>
class AcceptDataTypeOptionDelegate : AstDelegate<OrasAcceptDataTypeOption, TContext>
{
    /// <summary>
    /// The owner is fixed at construction and never changes, so each delegate always calls back
    /// into the provider that created it.
    /// </summary>
    readonly OrasDelegateProvider<TContext> owner;

    /// <summary>
    /// The request is passed to the base class, which uses it to decide which phase this delegate
    /// serves. The owner is expected to be non-null, since every phase dereferences it with no
    /// check.
    /// </summary>
    public AcceptDataTypeOptionDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
    {
        this.owner = owner;
    }

    /// <summary>
    /// Each override below forwards one phase with the node and context unchanged; any logic
    /// belongs in the owner's overridable methods.
    /// </summary>
    protected override void Visit(OrasAcceptDataTypeOption node, TContext ctx)
    {
        this.owner.VisitAcceptDataTypeOption(node, ctx);
    }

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

    protected override void ExitNode(OrasAcceptDataTypeOption node, TContext ctx)
    {
        this.owner.ExitNodeAcceptDataTypeOption(node, ctx);
    }
}
/// <summary>
/// Same forwarding pattern for break keywords. Every delegate below follows this shape, one class
/// per node kind.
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
/// Forwards the clear option phases to the owner.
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
/// Forwards the commit, rollback or none keyword phases to the owner.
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
/// Forwards the error object phases to the owner.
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
/// Forwards the exit or quit keyword phases to the owner.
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
/// Forwards the function keyword phases to the owner.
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
/// Forwards the identifier phases to the owner. Identifiers are leaves, so the children hooks run
/// with no children in between.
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
/// Forwards the generic keyword phases to the owner.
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
    /// This class is partial, so more members may come from another declaration. Only four phases
    /// are overridden in this part; ExitNode is not forwarded here.
    /// </summary>
    readonly OrasDelegateProvider<TContext> owner;

    public OnOffKeywordDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
    {
        this.owner = owner;
    }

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
    /// EnterNode is the last phase forwarded in this part of the class. Whatever ExitNode does for
    /// this node comes from the base class or from the rest of the partial class, so a change to
    /// the owner's exit callback for this kind may not take effect.
    /// </summary>
    protected override void EnterNode(OrasOnOffKeyword node, TContext ctx)
    {
        this.owner.EnterNodeOnOffKeyword(node, ctx);
    }
}
    }
}
