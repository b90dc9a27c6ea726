/*
 * Rewrites a block's condition handler sections into one Snowflake EXCEPTION section and returns
 * the rewritten block. The body is kept, minus the handler sections, and the new section is placed
 * after it. Three paths are tried in order. A named-condition dispatch comes first, then a single
 * SQLSTATE continue arm guarded beside an EXIT catch-all, then the general rewrite. The general
 * rewrite splits handlers into continue and exit arms, dispatches unconditional arms through an
 * IF/ELSEIF chain inside WHEN OTHER, and wraps statements covered by continue handlers in guarded
 * sub-blocks. A bypass flag may tie those sub-blocks to the exit section. Every path ends by
 * reporting the rewritten block back to the Teradata context.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;
using System.Globalization;

namespace Miberia.Snow.T12ToSnow.Procedure.SnowScript;

/// <summary>
/// Rewrites Teradata condition handler sections into Snowflake <c>EXCEPTION</c> sections.
/// Handlers dispatch on SQLSTATE, numeric <c>SQLCODE</c> or condition names, and CONTINUE
/// handlers wrap the statements they cover in guarded sub-blocks.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public sealed class TdSqlExceptionSectionHandlerReplacer
    : SqlExceptionSectionHandlerReplacer
{
    /// <summary>
    /// IsCatchAllHandler compares a handler's first condition type against this text, ignoring
    /// case; any such handler becomes the catch-all of its kind rather than a dispatch arm.
    /// </summary>
    private const string SqlExceptionConditionName = "SQLEXCEPTION";
    /// <summary>
    /// IsTeradataSqlState requires this prefix followed only by digits; the digits after it are
    /// parsed as the Teradata state number, so "T1234" yields 1234.
    /// </summary>
    private const string TeradataSqlStatePrefix = "T";
    /// <summary>
    /// BuildSqlStateGuard treats any comparison operator text other than this one as a
    /// warning-class comparison and keeps the SQLSTATE form for it.
    /// </summary>
    private const string EqualsOption = "=";

    public override PriorityLevel SCPriority => PriorityLevel.High;

    /// <summary>
    /// Composition constructor: AllowDefault lets the migration data service be absent, in which
    /// case null is passed on to the base replacer.
    /// </summary>
    [ImportingConstructor]
    public TdSqlExceptionSectionHandlerReplacer(
        [Import(AllowDefault = true)] IMigrationDataService? migrationDataService = null)
        : base(migrationDataService)
    {
    }

    /// <summary>
    /// A continue handler sub-block this replacer generated is applicable as well, so it
    /// passes through unchanged instead of being rewritten again.
    /// </summary>
    protected override bool IsApplicable(SqlCompoundStat node, ToSnowContext context)
    {
        // Reporting generated sub-blocks as applicable routes them into NewNode, which hands them
        // back untouched instead of rebuilding the guarded blocks built earlier.
        return TdDecorations.IsGeneratedContinueHandlerSubBlock(node, context.ItemInstance)
            || base.IsApplicable(node, context);
    }

    protected override SqlCompoundStat NewNode(SqlCompoundStat node, ToSnowContext ctx)
    {
        // A sub-block produced by BuildGuardedSubBlock or TryBuildSqlStateContinueDispatch already
        // holds its own native EXCEPTION section, so it is returned as is.
        if (TdDecorations.IsGeneratedContinueHandlerSubBlock(node, ctx.ItemInstance))
        {
            return node;
        }

        return RewriteTeradataHandlers(node, ctx);
    }

    /// <summary>
    /// Collects arms and catch-all bodies from every handler section, then picks one layout and
    /// builds a new block from the filtered body plus at most one EXCEPTION section. The layout
    /// depends on which kinds were found: continue only, exit only, or mixed. Each path calls
    /// LeaveRewrittenHandlerBlock before returning.
    /// </summary>
    private SqlCompoundStat RewriteTeradataHandlers(SqlCompoundStat node, ToSnowContext ctx)
    {
        // The named-condition path gets the first try; when the classifier yields no plan or the
        // builder returns null, the general rewrite below runs on the same node.
        if (TdContinueHandlerPlanClassifier.ClassifyNamedConditionDispatch(node, ctx.ItemInstance)
            is { } namedConditionDispatch)
        {
            SqlCompoundStat? constructAwareRewrite =
                TryBuildNamedConditionDispatch(node, namedConditionDispatch, ctx);
            if (constructAwareRewrite != null)
            {
                return constructAwareRewrite;
            }
        }

        // Arms are collected per kind in declaration order, and that order becomes the IF/ELSEIF
        // order. Only one catch-all per kind is kept: a later SQLEXCEPTION handler of the same
        // kind overwrites an earlier one.
        var continueArms = new List<DispatchArm>();
        var exitArms = new List<DispatchArm>();
        var continueSections = new List<SqlExceptionHandlerSection>();
        Sequence<ISqlStatement>? continueCatchAll = null;
        Sequence<ISqlStatement>? exitCatchAll = null;
        // An undo handler anywhere among the sections makes every exit body run ROLLBACK first and
        // re-raise last (see RollBackAround).
        var hasUndoHandler = false;
        var declarationSections = SqlExceptionSectionHandlerReplacer.GetHandlerSections(node);
        // Computed once for all sections, so BuildTeradataArms can skip an extra name arm for a
        // condition that another handler already names.
        var explicitlyHandledNames = ExplicitlyHandledNames(declarationSections, ctx);
        SqlExceptionHandlerSection? loneWarningSection = null;

        // A lone warning handler is not dispatched; it is only decorated below.
        if (TdContinueHandlerPlanClassifier.DeclaresOnlyWarningHandler(node))
        {
            // The first declared section is taken as that warning handler; the loop below skips it
            // by reference, so it contributes no arm.
            loneWarningSection = declarationSections[0];
        }

        foreach (SqlExceptionHandlerSection kHandlerSection in declarationSections)
        {
            if (!ReferenceEquals(kHandlerSection, loneWarningSection))
            {
                if (IsUndoHandler(kHandlerSection))
                {
                    hasUndoHandler = true;
                }

                // Any action other than CONTINUE, including a missing one, sends the handler's
                // arms to the exit side.
                var continueOrExit = DetermineActionType(kHandlerSection);
                var isContinue = continueOrExit == ConditionHandler.Continue;

                if (isContinue)
                {
                    continueSections.Add(kHandlerSection);
                }

                foreach (SqlExceptionHandler kHandler in kHandlerSection.ExceptionHandlers)
                {
                    // A body that is one plain BEGIN...END is flattened first; a body made only of
                    // non-executable statements then gets an executable statement appended.
                    var teradataReplacement = EnsureExecutableHandlerBody(
                        UnwrapHandlerBody(kHandler.Statements),
                        ctx);

                    if (IsCatchAllHandler(kHandler))
                    {
                        if (isContinue)
                        {
                            continueCatchAll = teradataReplacement;
                        }
                        else
                        {
                            exitCatchAll = teradataReplacement;
                        }
                    }
                    else
                    {
                        (isContinue ? continueArms : exitArms).AddRange(
                            BuildTeradataArms(kHandler, teradataReplacement, explicitlyHandledNames, ctx));
                    }
                }
            }
        }

        // Handler sections are removed because their replacement goes at the end. Empty
        // placeholders are removed only when they carry no comments, so commented placeholders
        // survive.
        var bodyStatements = node.Statements
            .Where(statement => statement.GetStatement() is not SqlExceptionHandlerSection)
            .Where(statement => !IsEmptyPlaceholder(statement)).ToList();

        // Inside the direct body of an EXIT SQLEXCEPTION handler, a SQLSTATE capture followed by a
        // SIGNAL of that variable is collapsed into a bare RAISE.
        if (IsDirectExitSqlExceptionHandlerBody(ctx))
        {
            bodyStatements = RewriteSetVarSignalRethrow(bodyStatements);
        }

        // These flags pick the layout below; several later steps clear hasContinueHandlers once a
        // step has consumed the continue handlers.
        var hasContinueHandlers = continueArms.Any() || continueCatchAll != null;
        var hasExitHandlers = exitArms.Any() || exitCatchAll != null;
        var mixedSplitMaterialized = false;
        string? bypassFlag = null;

        // A single literal SQLSTATE continue arm beside an EXIT catch-all gets its own
        // guarded sub-block.
        var sqlStatePreferredCase = TryBuildSqlStateContinueDispatch(
            node,
            continueArms,
            continueCatchAll,
            exitArms,
            exitCatchAll,
            hasUndoHandler,
            loneWarningSection,
            bodyStatements,
            ctx);
        // A non-null result is a complete replacement block, already reported to the context, so
        // nothing further applies.
        if (sqlStatePreferredCase != null)
        {
            return sqlStatePreferredCase;
        }

        // A warning continue handler beside exit handlers is decorated instead of dispatched.
        SqlExceptionHandlerSection? warningSection = loneWarningSection;
        // hasContinueHandlers guarantees continueSections is non-empty, because arms and
        // catch-alls only land on the continue side together with their section; so index 0 is
        // valid. Clearing everything turns the continue handler into a decorated warning only.
        if (warningSection == null && hasContinueHandlers && hasExitHandlers &&
            IsWarningContinueSplitEquivalent(node, ctx))
        {
            warningSection = continueSections[0];
            continueArms.Clear();
            continueCatchAll = null;
            continueSections.Clear();
            hasContinueHandlers = false;
        }

        // With no exit handlers and at least one named continue arm, every body statement is
        // wrapped in its own guarded sub-block, without consulting coverage marks. Clearing the
        // flag skips ApplyContinueHandlers, and no exit section follows.
        if (hasContinueHandlers && !hasExitHandlers &&
            continueArms.Any(arm => arm.ConditionName != null))
        {
            bodyStatements = WrapNamedContinueStatements(
                bodyStatements,
                continueArms,
                continueCatchAll,
                ctx);
            hasContinueHandlers = false;
        }

        // ApplyContinueHandlers also reports whether a mixed split was materialized and which
        // bypass flag, if any, the exit section must honour.
        if (hasContinueHandlers)
        {
            bodyStatements = ApplyContinueHandlers(
                node,
                bodyStatements,
                continueArms,
                continueCatchAll,
                continueSections,
                hasExitHandlers,
                ctx,
                out mixedSplitMaterialized,
                out bypassFlag);
        }

        SqlExceptionHandlerSection? teradataReplacementSection = null;
        if (hasExitHandlers)
        {
            // The bypass flag is passed on so each exit body starts with the exit guard and an
            // all-named section gains a clearing OTHER handler.
            teradataReplacementSection = BuildExitHandlerSection(
                exitArms,
                exitCatchAll,
                hasUndoHandler,
                ctx,
                bypassFlag);

            // A materialized mixed split keeps its continue handlers without the
            // non-executable nested handler decoration.
            var preserveMaterializedMixedSplit = mixedSplitMaterialized
                && IsMixedHandlerSplitEquivalent(node, ctx);

            // Continue handlers that are still active here were handled beside an exit section.
            // The exit section is flagged as a non-executable nested handler, and the continue
            // declarations are marked as migrated with warnings.
            if (hasContinueHandlers
                && !preserveMaterializedMixedSplit)
            {
                this.EwiProcessor.AddEwiDecoration(
                    teradataReplacementSection,
                    ContinueHandlerKeywords(continueSections[0]),
                    ctx,
                    IssuesCatalogRegister.NonExecutableNestedExceptionHandler);
                MarkContinueHandlerDeclarations(continueSections, ctx);
            }
        }

        // Runs before the warning decoration, because that decoration may read bodyStatements[0]
        // when no exit section exists.
        bodyStatements = EmptyBranchGuard.EnsureNonEmpty(bodyStatements, ctx.ItemInstance);

        if (warningSection != null)
        {
            // Warnings are advisory: the body runs as plain statements.
            this.EwiProcessor.AddEwiDecoration(
                teradataReplacementSection ?? bodyStatements[0],
                ContinueHandlerKeywords(warningSection),
                ctx,
                IssuesCatalogRegister.TeradataWarningHandler);
        }

        // The new EXCEPTION section is placed as the last statement of the body instead of being
        // passed as the block's exception part.
        if (teradataReplacementSection is not null)
        {
            bodyStatements.Add(teradataReplacementSection);
        }

        // Option.Empty for the exception part drops the old handler sections from the copy, so
        // only the appended section remains.
        SqlCompoundStat replacement = CopyBlock(
            node,
            Sequence.Create(bodyStatements),
            Option.Empty,
            Option.Empty,
            ctx);

        // Must run after the replacement exists: the enclosing continue plan, if any, is decorated
        // onto the new block rather than the source.
        LeaveRewrittenHandlerBlock(node, replacement, ctx);
        return replacement;
    }

    /// <summary>
    /// Builds a native Snowflake <c>EXCEPTION</c> section for named condition handlers that
    /// sit beside a catch-all handler. Returns <c>null</c> when the shape does not qualify,
    /// so the general rewrite runs instead.
    /// </summary>
    private SqlCompoundStat? TryBuildNamedConditionDispatch(
        SqlCompoundStat node,
        TdContinueHandlerPlanClassifier.NamedConditionDispatchPlan plan,
        ToSnowContext ctx)
    {
        // Declarations are tracked only by the Teradata context; any other context declines and
        // the general rewrite runs.
        if (ctx is not T12ToSnowReplacerContext teradataContext)
        {
            return null;
        }

        // The catch-all body goes into WHEN OTHER below; it is checked first, because it may raise
        // a name that has no declaration in the procedure.
        var catchAllStatements = UnwrapHandlerBody(plan.CatchAllSection.ExceptionHandlers.First.Statements);
        var declaredConditionNames = GetDeclaredConditionNames(teradataContext);
        if (RaisesUndeclaredName(catchAllStatements, declaredConditionNames))
        {
            return null;
        }

        // Named arms must not raise a named condition themselves.
        foreach (SqlExceptionHandlerSection section in plan.NamedSections)
        {
            // A named arm that raises a named condition declines the whole shape. The check covers
            // top-level statements and nested ones, and a bare RAISE does not count.
            if (RaisesNamedCondition(UnwrapHandlerBody(section.ExceptionHandlers.First.Statements)))
            {
                return null;
            }
        }

        List<SqlExceptionHandler> handlers = [];
        foreach (SqlExceptionHandlerSection section in plan.NamedSections)
        {
            SqlExceptionHandler conditionHandler = section.ExceptionHandlers.First;
            // Each named section contributes exactly its first handler, whose first condition must
            // be a simple name; any other shape declines after earlier sections may already have
            // registered declarations.
            if (conditionHandler.Condition.First is not SqlExceptionOrSequence namedCondition
                || namedCondition.Exception is not SqlSimpleName exceptionName)
            {
                return null;
            }

            // A section without an explicit action defaults to EXIT for the generated WHEN arm.
            ConditionHandler continueOrExit = DetermineActionType(section) ?? ConditionHandler.Exit;
            // Each condition name gets fresh dispatch data and a Snowflake EXCEPTION declaration
            // registered with the procedure, so the WHEN arm refers to a declared exception.
            var dispatchData = TdCustomExceptionData.Next(
                teradataContext,
                Sql.Literal(exceptionName.Name.Text));
            teradataContext.UpdateDeclarationItem(Sf.ExceptionDeclaration(exceptionName.Name, dispatchData));

            var arm = CreateNamedConditionArm(
                exceptionName,
                UnwrapHandlerBody(conditionHandler.Statements),
                continueOrExit,
                ctx.ItemInstance);
            this.EwiProcessor.AddEwiDecoration(arm, ctx, IssuesCatalogRegister.TeradataNamedConditionHandler);
            handlers.Add(arm);
        }

        // The catch-all becomes WHEN OTHER with no CONTINUE/EXIT action. It goes last, so the
        // named arms are matched before it; NonEmpty ensures it has at least NULL;.
        handlers.Add(Sf.ExceptionHandler(
            when: true,
            Sequence.Create<SqlExceptionCondition, SqlComma>(Sf.ExceptionOther()),
            continueOrExit: null,
            then: true,
            Sequence.Create<ISqlStatement>(NonEmpty(catchAllStatements, ctx.ItemInstance))));

        var namedSection = Sql.ExceptionHandlerSection(
            DeclareOrExceptionKeyword.Exception,
            exceptionActionHandler: null,
            @for: false,
            Sequence.Create(handlers));

        // Only a section holding exactly one handler whose first condition is a bare SQLWARNING is
        // looked for; the first such section is used for the decoration.
        var exhaustedHandlerSection = SqlExceptionSectionHandlerReplacer.GetHandlerSections(node)
            .FirstOrDefault(section => section.ExceptionHandlers.Count == 1
                && TdContinueHandlerPlanClassifier.IsBareSqlWarningCondition(
                    section.ExceptionHandlers.First.Condition.First));
        if (exhaustedHandlerSection is not null)
        {
            // A bare SQLWARNING handler has no counterpart in the native section.
            this.EwiProcessor.AddEwiDecoration(
                namedSection,
                ContinueHandlerKeywords(exhaustedHandlerSection),
                ctx,
                IssuesCatalogRegister.TeradataWarningHandler);
        }

        // Body filtering mirrors the general rewrite: handler sections and comment-free empty
        // placeholders are dropped before the native section is appended.
        var bodyStatements = node.Statements
            .Where(statement => statement.GetStatement() is not SqlExceptionHandlerSection)
            .Where(statement => !IsEmptyPlaceholder(statement))
            .ToList();
        bodyStatements = EmptyBranchGuard.EnsureNonEmpty(bodyStatements, ctx.ItemInstance);
        bodyStatements.Add(namedSection);

        // Unlike the general path, null is passed for the end label here and no empty Option.
        SqlCompoundStat replacement = CopyBlock(
            node,
            Sequence.Create(bodyStatements),
            Option.Empty,
            null,
            ctx);

        LeaveRewrittenHandlerBlock(node, replacement, ctx);
        return replacement;
    }

    /// <summary>
    /// <c>node.Copy</c> with these parts; a Snowflake block is copied as one, so it keeps its DECLARE section
    /// (the ANSI block's Copy builds an ANSI block, where the procedure body then gets no DECLARE section).
    /// </summary>
    private static SqlCompoundStat CopyBlock(
        SqlCompoundStat node,
        Sequence<ISqlStatement> statements,
        Option<SqlExceptionHandlerSection>? exception,
        Option<SqlName>? endLabelName,
        ToSnowContext ctx)
    {
        // SfCompoundStat.Copy is called with named arguments because its parameter list differs
        // from the base Copy; every other block uses the ANSI Copy.
        return node is SfCompoundStat sfBlock
            ? sfBlock.Copy(statements: statements, exception: exception, endLabelName: endLabelName, trackerTokenSource: ctx)
            : node.Copy(statements, exception, endLabelName, ctx);
    }

    /// <summary>
    /// Names of the <see cref="SfExceptionDeclaration"/> items already registered for the procedure.
    /// </summary>
    private static HashSet<string> GetDeclaredConditionNames(T12ToSnowReplacerContext ctx)
    {
        // Case-insensitive, so a raise of err1 matches a declaration of ERR1.
        var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var declaration in ctx.ProcedureDeclarationItemTracker.GetCurrentDeclarations())
        {
            if (declaration.Item is SfExceptionDeclaration exceptionDeclaration)
            {
                names.Add(exceptionDeclaration.Name.GetName());
            }
        }

        return names;
    }

    /// <summary>
    /// True when a raise within the statements names a condition that is not declared.
    /// </summary>
    private static bool RaisesUndeclaredName(
        Sequence<ISqlStatement>? statements,
        HashSet<string> declaredConditionNames)
    {
        // A null body raises nothing. Each statement's descendants are searched for SfRaise nodes;
        // a raise without a name is skipped, so a bare RAISE never counts as undeclared.
        if (statements == null)
        {
            return false;
        }

        foreach (ISqlStatement statement in statements)
        {
            foreach (SfRaise raise in statement.Descendants(false).OfType<SfRaise>())
            {
                if (raise.Name.HasValue
                    && !declaredConditionNames.Contains(raise.Name.Value.GetName()))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Unlike RaisesUndeclaredName, the top-level statement is checked directly as well as its
    /// descendants; any named raise returns true, declared or not.
    /// </summary>
    private static bool RaisesNamedCondition(Sequence<ISqlStatement>? statements)
    {
        if (statements == null)
        {
            return false;
        }

        foreach (ISqlStatement statement in statements)
        {
            if (statement.GetStatement() is SfRaise { Name.HasValue: true })
            {
                return true;
            }

            foreach (SfRaise raise in statement.Descendants(false).OfType<SfRaise>())
            {
                if (raise.Name.HasValue)
                {
                    return true;
                }
            }
        }

        return false;
    }

    private static bool IsWarningContinueSplitEquivalent(SqlCompoundStat node, ToSnowContext ctx)
    {
        // The split mark may sit on the node being rewritten or only on the node this
        // transformation started from; either one counts.
        return TdDecorations.IsWarningContinueSplitEquivalent(node, ctx.ItemInstance)
            || (ctx.OriginalNode is SqlCompoundStat originalNode
                && TdDecorations.IsWarningContinueSplitEquivalent(originalNode, ctx.ItemInstance));
    }

    /// <summary>
    /// Builds WHEN name CONTINUE/EXIT THEN body. A fresh simple name is made from the condition's
    /// name token, and NonEmpty ensures the body emits at least NULL;.
    /// </summary>
    private static SqlExceptionHandler CreateNamedConditionArm(
        SqlSimpleName exceptionName,
        Sequence<ISqlStatement>? body,
        ConditionHandler continueOrExit,
        IDecorable? instance)
    {
        return Sf.ExceptionHandler(
            when: true,
            Sequence.Create<SqlExceptionCondition, SqlComma>(
                Sql.ExceptionOrSequence(Sql.SimpleName(exceptionName.Name))),
            Sql.ContinueOrExitWithHandler(continueOrExit),
            then: true,
            Sequence.Create<ISqlStatement>(NonEmpty(body, instance)));
    }

    /// <summary>
    /// Closes the source block in the Teradata context and then reads the plan now on top of
    /// ContinueHandlerPlans. Only when that enclosing plan is ContinueOnly or MixedUnresolved is
    /// the rewritten block decorated, with its own plan, a covers-enclosing mark and coverage. The
    /// enclosing block's covering pass reads those facts later.
    /// </summary>
    private void LeaveRewrittenHandlerBlock(
        SqlCompoundStat source,
        SqlCompoundStat rewritten,
        ToSnowContext ctx)
    {
        if (ctx is not T12ToSnowReplacerContext teradataContext)
        {
            return;
        }

        teradataContext.LeaveContinueHandlerBlock(source);
        if (teradataContext.ContinueHandlerPlans.Count == 0)
        {
            return;
        }

        switch (teradataContext.ContinueHandlerPlans.Peek())
        {
            case TdContinueHandlerPlan.ContinueOnly:
            case TdContinueHandlerPlan.MixedUnresolved:
                // The plan comes from the source block, so its decoration carries over onto the
                // rewritten block that the enclosing rewrite will later see.
                var materializedPlan = PlanOf(source, ctx);
                if (materializedPlan != TdContinueHandlerPlan.None)
                {
                    TdDecorations.SetContinueHandlerPlan(rewritten, ctx.ItemInstance, materializedPlan);
                }

                // The covers-enclosing mark applies only inside an unresolved mixed plan, and only
                // when this block's own plan is a continue plan and its conditions cover those of
                // the innermost open continue-handler block.
                if (teradataContext.ContinueHandlerPlans.Peek() == TdContinueHandlerPlan.MixedUnresolved
                    && (materializedPlan == TdContinueHandlerPlan.ContinueOnly
                        || materializedPlan == TdContinueHandlerPlan.MixedUnresolved)
                    && teradataContext.ContinueHandlerBlocks.Count > 0 &&
                    TdContinueConditionCoverage.Covers(
                        source,
                        teradataContext.ContinueHandlerBlocks.Peek(),
                        ctx.ItemInstance))
                {
                    TdDecorations.SetContinueConditionsCoverEnclosing(rewritten, ctx.ItemInstance);
                }

                // Coverage is decorated with the enclosing plan, not this block's own plan.
                ContinueHandlerCoverage.Decorate(
                    rewritten,
                    ctx.ItemInstance,
                    teradataContext.ContinueHandlerPlans.Peek(),
                    this.EwiProcessor,
                    ctx);
                break;
        }
    }

    /// <summary>
    /// True when the block is the direct body of a catch-all handler that sits in an
    /// EXIT handler section.
    /// </summary>
    private static bool IsDirectExitSqlExceptionHandlerBody(ToSnowContext ctx)
    {
        // Parents are read in the order GetParents yields them. Until a handler is met, other
        // parents are skipped. The first handler must be a catch-all, or the result is false. The
        // parent right after it must be a handler section, and the answer is whether that section
        // is EXIT. Any other next parent, or running out of parents, gives false.
        var sawCatchAll = false;
        foreach (Compound parent in ctx.GetParents())
        {
            if (!sawCatchAll)
            {
                if (parent is SqlExceptionHandler parentHandler)
                {
                    if (!IsCatchAllHandler(parentHandler))
                    {
                        return false;
                    }

                    sawCatchAll = true;
                    continue;
                }

                continue;
            }

            if (parent is SqlExceptionHandlerSection parentSection)
            {
                return DetermineActionType(parentSection) == ConditionHandler.Exit;
            }

            return false;
        }

        return false;
    }

    /// <summary>
    /// <c>SELECT C INTO SQLSTATE</c> followed by <c>SIGNAL X</c> rethrows the exception already
    /// caught by the EXIT handler; in Snowflake <c>RAISE X</c> starts a new failure.
    /// </summary>
    private static List<ISqlStatement> RewriteSetVarSignalRethrow(List<ISqlStatement> statements)
    {
        // Scans consecutive pairs. When statement i captures SQLSTATE into a variable and
        // statement i+1 raises or signals that same variable (names compared ignoring case), both
        // are replaced by one bare RAISE; and the index skips past the pair. Example: [capture
        // into ERR, SIGNAL err, X] becomes [RAISE;, X]. The last statement can never start a pair.
        var rewritten = new List<ISqlStatement>(statements.Count);
        for (var index = 0; index < statements.Count; index++)
        {
            if (index + 1 < statements.Count)
            {
                var captureTarget = TryGetSqlStateCaptureTarget(statements[index]);
                if (captureTarget != null)
                {
                    var raisedName = GetRaisedOrSignaledName(statements[index + 1]);
                    if (raisedName != null
                        && captureTarget.GetName().Equals(raisedName.GetName(), StringComparison.OrdinalIgnoreCase))
                    {
                        rewritten.Add(Sf.Stat(Sf.Raise(null), semicolon: true));
                        index++;
                        continue;
                    }
                }
            }

            rewritten.Add(statements[index]);
        }

        return rewritten;
    }

    /// <summary>
    /// Only the first assigned value and the first assigned variable are read; the value must be a
    /// name spelled SQLSTATE, in any case, or there is no capture.
    /// </summary>
    private static ISqlName? TryGetSqlStateCaptureTarget(ISqlStatement statement)
    {
        if (statement.GetStatement() is not ISqlVariableAssignment assignment)
        {
            return null;
        }

        var assigned = assignment.GetAssignedValues().FirstOrDefault();
        if (assigned is not ISqlName assignedName
            || !assignedName.GetName().Equals("SQLSTATE", StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }

        return assignment.GetAssignedVariableNames().FirstOrDefault();
    }

    /// <summary>
    /// A RAISE with a name or a SIGNAL of a condition name yields that name; any other statement,
    /// including a bare RAISE, yields null.
    /// </summary>
    private static ISqlName? GetRaisedOrSignaledName(ISqlStatement statement)
    {
        return statement.GetStatement() switch
        {
            SfRaise { Name.HasValue: true } raise => raise.Name.Value,
            SqlSignal { Condition: SqlConditionName conditionName } => conditionName.ConditionName,
            _ => null,
        };
    }

    /// <summary>
    /// Applies only to exactly one continue arm that is a mapped, non-warning, unnamed literal
    /// SQLSTATE comparison, alongside no exit arms, an exit catch-all, no undo handler and no lone
    /// warning handler. The body becomes one guarded sub-block whose WHEN OTHER CONTINUE tests the
    /// state and otherwise re-raises; the exit section follows it in the outer block.
    /// </summary>
    private SqlCompoundStat? TryBuildSqlStateContinueDispatch(
        SqlCompoundStat node,
        List<DispatchArm> continueArms,
        Sequence<ISqlStatement>? continueCatchAll,
        List<DispatchArm> exitArms,
        Sequence<ISqlStatement>? exitCatchAll,
        bool hasUndoHandler,
        SqlExceptionHandlerSection? loneWarningSection,
        List<ISqlStatement> bodyStatements,
        ToSnowContext ctx)
    {
        if (continueArms.Count != 1
            || continueCatchAll != null
            || !continueArms[0].IsLiteralSqlState
            || continueArms[0].StateUnmapped
            || continueArms[0].IsWarningClass
            || continueArms[0].ConditionName != null
            || exitArms.Count != 0
            || exitCatchAll == null
            || hasUndoHandler
            || loneWarningSection != null)
        {
            return null;
        }

        // If the reserved flag cannot be declared it is dropped, and the dispatch and exit section
        // are built without a bypass.
        var rescueFlag = TdContinueBodyBypass.Reserve(ctx);
        if (rescueFlag != null && !TdContinueBodyBypass.Declare(ctx, rescueFlag))
        {
            rescueFlag = null;
        }

        // Produces IF guard THEN arm body ELSE RAISE; END IF, so an exception that fails the
        // SQLSTATE test leaves the sub-block and reaches the outer exit section.
        var sqlStateDispatch = BuildDispatchStatements(
            WithBypass(continueArms, rescueFlag),
            null,
            reRaiseWhenUnmatched: true,
            ctx.ItemInstance);
        var originalBody = EmptyBranchGuard.EnsureNonEmpty(bodyStatements, ctx.ItemInstance);

        var catchAllHandler = BuildOtherHandler(sqlStateDispatch, continueHandlers: true);
        List<SqlExceptionHandler> catchAllHandlers = [catchAllHandler];
        var exceptionSection = Sql.ExceptionHandlerSection(
            DeclareOrExceptionKeyword.Exception,
            exceptionActionHandler: null,
            @for: false,
            Sequence.Create(catchAllHandlers));

        var guardedBlock = Sf.CompoundStat(
            declareSection: null,
            atomic: false,
            Sequence.Create<ISqlStatement>(originalBody),
            exceptionSection);
        // The generated mark makes IsApplicable and NewNode pass this sub-block through unchanged
        // when the traversal reaches it.
        TdDecorations.MarkAsGeneratedContinueHandlerSubBlock(guardedBlock, ctx.ItemInstance);
        Miberia.Snow.Common.Decorations.MarkAsCompoundStatWithExceptionHandler(guardedBlock, ctx.ItemInstance);
        List<ISqlStatement> outerBody = [Sf.Stat(guardedBlock, semicolon: true)];
        // The exit section receives the same rescue flag as the continue arm, so its handlers can
        // tell a continued exception from one that escaped.
        outerBody.Add(BuildExitHandlerSection(exitArms, exitCatchAll, hasUndoHandler, ctx, rescueFlag));

        SqlCompoundStat replacement = CopyBlock(
            node,
            Sequence.Create(outerBody),
            Option.Empty,
            null,
            ctx);

        LeaveRewrittenHandlerBlock(node, replacement, ctx);
        return replacement;
    }

    /// <summary>
    /// Uses the block's continue plan. ContinueOnly appends one native CONTINUE dispatch section,
    /// MixedUnresolved covers statements with guarded sub-blocks, and any other plan leaves the
    /// body unchanged. The out values stay false and null unless the mixed path sets them.
    /// </summary>
    private List<ISqlStatement> ApplyContinueHandlers(
        SqlCompoundStat node,
        List<ISqlStatement> bodyStatements,
        List<DispatchArm> continueArms,
        Sequence<ISqlStatement>? continueCatchAll,
        List<SqlExceptionHandlerSection> continueSections,
        bool hasExitHandlers,
        ToSnowContext ctx,
        out bool mixedSplitMaterialized,
        out string? bypassFlag)
    {
        mixedSplitMaterialized = false;
        bypassFlag = null;

        var scope = new ContinueScope(continueArms, continueCatchAll);
        var plan = PlanOf(node, ctx);

        // Coverage is decorated before the plan branches, so CoverageOf and CoverageKind read
        // facts even for compounds that had none yet.
        EnsureCoverage(bodyStatements, plan, ctx);

        if (plan == TdContinueHandlerPlan.ContinueOnly)
        {
            return ApplyContinueOnlyNativeHandler(bodyStatements, scope, continueSections, ctx);
        }

        if (plan == TdContinueHandlerPlan.MixedUnresolved)
        {
            return CoverUnresolvedMixedContinueHandlers(
                bodyStatements,
                scope,
                continueSections,
                hasExitHandlers,
                ctx,
                out mixedSplitMaterialized,
                out bypassFlag);
        }

        return bodyStatements;
    }

    /// <summary>
    /// For the two continue plans, each statement that is itself a compound without facts is
    /// decorated. Otherwise its wrapped payload compound is decorated when it lacks facts.
    /// Statements that already carry facts are left alone.
    /// </summary>
    private void EnsureCoverage(
        IEnumerable<ISqlStatement> statements,
        TdContinueHandlerPlan plan,
        ToSnowContext ctx)
    {
        switch (plan)
        {
            case TdContinueHandlerPlan.ContinueOnly:
            case TdContinueHandlerPlan.MixedUnresolved:
                foreach (var statement in statements)
                {
                    if (statement is ICompound outerCompound
                        && !TdDecorations.TryGetContinueHandlerFacts(outerCompound, ctx.ItemInstance,
                            out _))
                    {
                        ContinueHandlerCoverage.Decorate(outerCompound, ctx.ItemInstance, plan,
                            this.EwiProcessor, ctx);
                    }
                    else
                    {
                        var payload = statement.GetStatement();
                        if (payload is ICompound compound
                            && !TdDecorations.TryGetContinueHandlerFacts(compound, ctx.ItemInstance, out _))
                        {
                            ContinueHandlerCoverage.Decorate(compound, ctx.ItemInstance, plan, this.EwiProcessor, ctx);
                        }
                    }
                }

                break;
        }
    }

    /// <summary>
    /// The plan decorated on the node, else on the original node, else classified afresh.
    /// </summary>
    private static TdContinueHandlerPlan PlanOf(SqlCompoundStat node, ToSnowContext ctx)
    {
        // Lookup order: this node's decoration, then the decoration on the original node, and only
        // then a fresh classification.
        var plan = TdDecorations.GetContinueHandlerPlan(node, ctx.ItemInstance);
        if (plan == TdContinueHandlerPlan.None && ctx.OriginalNode is SqlCompoundStat originalNode)
        {
            plan = TdDecorations.GetContinueHandlerPlan(originalNode, ctx.ItemInstance);
        }

        if (plan == TdContinueHandlerPlan.None)
        {
            plan = TdContinueHandlerPlanClassifier.Classify(node, ctx.ItemInstance);
        }

        return plan;
    }

    private static bool IsMixedHandlerSplitEquivalent(SqlCompoundStat node, ToSnowContext ctx)
    {
        return TdDecorations.IsMixedHandlerSplitEquivalent(node, ctx.ItemInstance)
            || (ctx.OriginalNode is SqlCompoundStat originalNode
                && TdDecorations.IsMixedHandlerSplitEquivalent(originalNode, ctx.ItemInstance));
    }

    /// <summary>
    /// A need-wrap bit triggers the covering pass. Independently, a missing accounted bit prepends
    /// the original continue sections, flagged as untranslated, so a wrap can happen and still be
    /// declined.
    /// </summary>
    private List<ISqlStatement> CoverUnresolvedMixedContinueHandlers(
        List<ISqlStatement> bodyStatements,
        ContinueScope scope,
        List<SqlExceptionHandlerSection> continueSections,
        bool hasExitHandlers,
        ToSnowContext ctx,
        out bool materialized,
        out string? bypassFlag)
    {
        bypassFlag = null;
        var coverage = CoverageOf(bodyStatements, ctx.ItemInstance);
        if ((coverage & TdContinueHandlerFacts.NeedsWrap) != 0)
        {
            bodyStatements = CoverStatementsWithBypass(bodyStatements, scope, hasExitHandlers, ctx, out bypassFlag);
        }

        // Only resolved covering marks prove the wrap is exact. A need-wrap fact can survive
        // without a coverage mark, so it must keep the conservative decline path.
        materialized = (coverage & TdContinueHandlerFacts.Accounted) != 0;
        if (!materialized)
        {
            bodyStatements.InsertRange(0, DeclineContinueHandlers(continueSections, ctx));
        }

        return bodyStatements;
    }

    /// <summary>
    /// Wraps the covered body to resolve continue markers, and keeps the bypass flag only
    /// when a covered statement actually received a guarded sub-block.
    /// </summary>
    private List<ISqlStatement> CoverStatementsWithBypass(
        List<ISqlStatement> bodyStatements, ContinueScope scope,
        bool hasExitHandlers, ToSnowContext ctx, out string? bypassFlag)
    {
        // The bypass is used only when exit handlers exist and a flag could be reserved. The
        // covering pass runs with a bypass-wrapped copy of the scope. If that pass built no
        // sub-block, its result is kept and the flag stays unset. If declaring the flag fails, the
        // body is covered again with the plain scope and the bypassed result is discarded.
        bypassFlag = null;
        var reservedBypass = TdContinueBodyBypass.Reserve(ctx);

        if (!hasExitHandlers || reservedBypass == null)
        {
            return CoverStatements(bodyStatements, scope, ctx);
        }

        var scopedTo = WithBypass(scope, reservedBypass);
        var covered = CoverStatements(bodyStatements, scopedTo, ctx);
        if (!scopedTo.HasGuardedSubBlock)
        {
            return covered;
        }

        if (!TdContinueBodyBypass.Declare(ctx, reservedBypass))
        {
            return CoverStatements(bodyStatements, scope, ctx);
        }

        bypassFlag = reservedBypass;
        return covered;
    }

    private List<ISqlStatement> ApplyContinueOnlyNativeHandler(
        List<ISqlStatement> bodyStatements,
        ContinueScope scope,
        List<SqlExceptionHandlerSection> continueSections,
        ToSnowContext ctx)
    {
        // Declines, by prepending the flagged sections, when coverage is not fully accounted and
        // some arm guards on a bare name. Otherwise live labels are stripped, the body is kept
        // non-empty, and one dispatch section with CONTINUE actions is appended.
        var coverage = CoverageOf(bodyStatements, ctx.ItemInstance);
        var completeCoverage = (coverage & TdContinueHandlerFacts.Accounted) != 0;
        if (!completeCoverage && scope.Arms.Exists(TestsExceptionObjectAsBoolean))
        {
            bodyStatements.InsertRange(0, DeclineContinueHandlers(continueSections, ctx));
            return bodyStatements;
        }

        bodyStatements = EmptyBranchGuard.EnsureNonEmpty(
            bodyStatements.Select(statement => EmptyBranchGuard.WithoutLiveLabel(statement, ctx.ItemInstance)),
            statement => !StatementEmitsExecutableSql(statement, ctx.ItemInstance));

        bodyStatements.Add(BuildDispatchSection(scope.Arms, scope.CatchAll, true, ctx));
        return bodyStatements;
    }

    private static bool TestsExceptionObjectAsBoolean(DispatchArm arm)
    {
        // A bare name guard on an arm without a condition name can come from BuildTeradataGuard's
        // exception-value branch; name arms built by BuildTeradataArms carry a condition name and
        // never match.
        return arm.ConditionName == null && arm.Guard is SqlSingleNameExpr;
    }

    private static bool IsEmptyPlaceholder(ISqlStatement statement)
    {
        // A comment-free empty query is a placeholder whether it appears bare or as the payload of
        // a wrapper; one with comments is kept so the comments survive.
        if (statement is SfEmptyQuery emptyQuery)
        {
            return !emptyQuery.GetStart().HasComments;
        }

        return statement.GetStatement() is SfEmptyQuery wrappedEmptyQuery
            && !wrappedEmptyQuery.GetStart().HasComments;
    }

    private List<ISqlStatement> CoverStatements(
        IEnumerable<ISqlStatement> statements,
        ContinueScope scope,
        ToSnowContext ctx)
    {
        // Each labeled container is rebuilt around its covered body and relabeled, and each other
        // container is rebuilt by recursion. A leaf statement is wrapped in a guarded sub-block
        // when its coverage kind is Guard, which is the default when unmarked, and is otherwise
        // kept as is. Comment-free placeholders that are not containers are dropped.
        var covered = new List<ISqlStatement>();

        foreach (var statement in statements)
        {
            var payload = statement.GetStatement();
            if (LabeledStatementBody(payload) is { } labeledBody
                && payload is SqlBaseLabeledStat labeled
                && RebuildCoveredContainer(labeledBody, scope, ctx) is { } recursedLabeledBody)
            {
                covered.Add(TerminateRebuiltContainer(Relabel(labeled, recursedLabeledBody, ctx), ctx));
                continue;
            }

            if (RebuildCoveredContainer(statement, scope, ctx) is { } recursedContainer)
            {
                covered.Add(TerminateRebuiltContainer(recursedContainer, ctx));
            }
            else if (!IsEmptyPlaceholder(statement))
            {
                if (CoverageKind(statement, ctx) == ContinueHandlerCoverageKind.Guard)
                {
                    covered.Add(BuildGuardedSubBlock(statement, scope, ctx));
                }
                else
                {
                    covered.Add(statement);
                }
            }
        }

        return covered;
    }

    private static ISqlStatement TerminateRebuiltContainer(ISqlStatement container, ToSnowContext ctx)
    {
        // A container that prints as a comment keeps its non-executable form, with its live label
        // removed; any other container is terminated with a semicolon.
        return PrintsAsComment(container, ctx)
            ? StatementWithoutLiveLabel(container, ctx)
            : Sf.Stat(container, semicolon: true);
    }

    private static ISqlStatement StatementWithoutLiveLabel(ISqlStatement container, ToSnowContext ctx)
    {
        return EmptyBranchGuard.WithoutLiveLabel(container, ctx.ItemInstance);
    }

    private static bool PrintsAsComment(ISqlStatement statement, ToSnowContext ctx)
    {
        if (statement is ICompound compound
            && EmptyBranchGuard.IsNonExecutable(compound, ctx.ItemInstance))
        {
            return true;
        }

        return LabeledStatementBody(statement) is { } body
            && EmptyBranchGuard.IsNonExecutable(body, ctx.ItemInstance);
    }

    private static TdContinueHandlerFacts CoverageOf(
        IEnumerable<ISqlStatement> statements,
        IDecorable? instance)
    {
        // The facts of each statement and of its payload are OR-ed together and masked to the
        // accounted and need-wrap bits. Example: one statement accounted and another needing a
        // wrap gives both bits.
        var aggregate = TdContinueHandlerFacts.None;
        foreach (var statement in statements)
        {
            if (statement is ICompound outerCompound
                && TdDecorations.TryGetContinueHandlerFacts(outerCompound, instance, out var outerFacts))
            {
                aggregate |= outerFacts;
            }

            var payload = statement.GetStatement();
            if (payload is ICompound compound
                && TdDecorations.TryGetContinueHandlerFacts(compound, instance, out var payloadFacts))
            {
                aggregate |= payloadFacts;
            }
        }

        return aggregate & (TdContinueHandlerFacts.Accounted | TdContinueHandlerFacts.NeedsWrap);
    }

    private static ContinueHandlerCoverageKind CoverageKind(
        ISqlStatement statement,
        ToSnowContext ctx)
    {
        // A decoration on the statement itself wins over one on its payload; with neither, the
        // kind is Guard, so an unmarked statement gets wrapped.
        if (statement is ICompound outerCompound
            && TdDecorations.TryGetContinueHandlerCoverageKind(outerCompound, ctx.ItemInstance, out var outerKind))
        {
            return outerKind;
        }

        var payload = statement.GetStatement();
        if (payload is ICompound compound
            && TdDecorations.TryGetContinueHandlerCoverageKind(compound, ctx.ItemInstance, out var payloadKind))
        {
            return payloadKind;
        }

        return ContinueHandlerCoverageKind.Guard;
    }

    private static ISqlStatement? LabeledStatementBody(ISqlStatement statement)
    {
        return statement switch
        {
            SqlLabeledStat labeled => labeled.Statement,
            SqlEndLabeledStat end => end.Statement,
            _ => null,
        };
    }

    /// <summary>
    /// Rebuilds the labeled node around its covered body with <c>Copy</c>, so the label and
    /// the node's own children are kept.
    /// </summary>
    private static ISqlStatement Relabel(
        SqlBaseLabeledStat labeled,
        ISqlStatement body,
        ToSnowContext ctx)
    {
        return labeled switch
        {
            SqlLabeledStat part => part.Copy(null, body, ctx),
            SqlEndLabeledStat parted => parted.Copy(body, null, ctx),
            _ => labeled,
        };
    }

    private ISqlStatement? RebuildCoveredContainer(
        ISqlStatement statement,
        ContinueScope scope,
        ToSnowContext ctx)
    {
        // The coverage kind must match the statement's shape. A recurse mark on any other shape
        // returns null, and CoverStatements then keeps that statement unwrapped, since its kind is
        // not Guard. Snowflake blocks are recursed without a non-empty guard; ANSI blocks go
        // through CoveredStatements, which adds one.
        var coverage = CoverageKind(statement, ctx);

        return coverage switch
        {
            ContinueHandlerCoverageKind.RecurseLoopBody => statement.GetStatement() switch
            {
                SqlWhile wh => wh.Copy(null, RebuildCoveredLoopBody(wh.Body, scope, ctx), ctx),
                SqlForStatement forStat => RebuildCoveredForLoop(forStat, scope, ctx),
                SfForWithDeclarationStat forWith => forWith.Copy(
                    null,
                    null,
                    RebuildCoveredForLoop(forWith.ForStatement, scope, ctx),
                    ctx),
                _ => null,
            },
            ContinueHandlerCoverageKind.RecurseBranches => statement.GetStatement() switch
            {
                SqlBaseIf branching => RebuildCoveredBranches(branching, scope, ctx),
                _ => null,
            },
            ContinueHandlerCoverageKind.RecurseBlock => statement.GetStatement() switch
            {
                SfCompoundStat sfBlock => sfBlock.Copy(
                    declareSection: null,
                    atomic: null,
                    Sequence.Create(CoverStatements(sfBlock.Statements, scope, ctx)),
                    null,
                    null,
                    ctx),
                SqlCompoundStat block => block.Copy(
                    Sequence.Create(CoveredStatements(block.Statements, scope, ctx)),
                    null,
                    null,
                    ctx),
                _ => null,
            },
            _ => null,
        };
    }

    private SqlForStatement RebuildCoveredForLoop(SqlForStatement loop, ContinueScope scope, ToSnowContext ctx)
    {
        return loop.Copy(null, null, null, RebuildCoveredLoopBody(loop.LoopBody, scope, ctx), ctx);
    }

    /// <summary>
    /// A null statement list is treated as empty; the result is padded by EnsureNonEmpty so a
    /// rebuilt loop or branch body is never empty.
    /// </summary>
    private List<ISqlStatement> CoveredStatements(
        IEnumerable<ISqlStatement>? statements,
        ContinueScope scope,
        ToSnowContext ctx)
    {
        return EmptyBranchGuard.EnsureNonEmpty(
            CoverStatements(
                statements ?? Array.Empty<ISqlStatement>(),
                scope,
                ctx),
            ctx.ItemInstance);
    }

    private SqlBaseLoopBody RebuildCoveredLoopBody(
        SqlBaseLoopBody body,
        ContinueScope scope,
        ToSnowContext ctx)
    {
        var covered = CoveredStatements(body.Statements, scope, ctx);
        return body.Copy(Sequence.Create(covered), null, null, ctx);
    }

    /// <summary>
    /// Each THEN, ELSEIF and ELSE list is covered separately with the same scope; ELSE is rebuilt
    /// only when present.
    /// </summary>
    private SqlBaseIf RebuildCoveredBranches(
        SqlBaseIf branching,
        ContinueScope scope,
        ToSnowContext ctx)
    {
        var thenStatements = Sequence.Create(CoveredStatements(branching.Statements, scope, ctx));
        var coveredElseIf = branching.ElseIf
            .Select(elseIf => elseIf.Copy(
                null,
                null,
                null,
                Sequence.Create(CoveredStatements(elseIf.Statements, scope, ctx)),
                ctx))
            .ToList();
        Option<SqlElse> coveredElse = Option.Empty;
        if (branching.Else.HasValue)
        {
            coveredElse = branching.Else.Value.Copy(
                Sequence.Create(CoveredStatements(branching.Else.Value.Statements, scope, ctx)),
                ctx);
        }

        return branching.Copy(
            null,
            thenStatements,
            Sequence.Create(coveredElseIf),
            coveredElse,
            ctx);
    }

    /// <summary>
    /// Records the sub-block on the scope, which CoverStatementsWithBypass reads to decide whether
    /// the bypass flag is needed. Each call builds its own dispatch section without CONTINUE
    /// actions, so an exception in the wrapped statement is handled inside the sub-block and the
    /// enclosing block goes on with the next statement.
    /// </summary>
    private ISqlStatement BuildGuardedSubBlock(
        ISqlStatement statement,
        ContinueScope scope,
        ToSnowContext ctx)
    {
        scope.RecordGuardedSubBlock();

        SqlExceptionHandlerSection innerHandler = BuildDispatchSection(
            scope.Arms,
            scope.CatchAll,
            false,
            ctx);

        var wrappedBody = EmptyBranchGuard.EnsureNonEmpty([statement], ctx.ItemInstance);

        SfCompoundStat subBlock = Sf.CompoundStat(
            declareSection: null,
            atomic: false,
            Sequence.Create<ISqlStatement>(wrappedBody),
            innerHandler);
        TdDecorations.MarkAsGeneratedContinueHandlerSubBlock(subBlock, ctx.ItemInstance);
        Miberia.Snow.Common.Decorations.MarkAsCompoundStatWithExceptionHandler(subBlock, ctx.ItemInstance);

        // The generated block is wrapped as a terminated statement, and the diagnostic is attached
        // to that wrapper.
        SfStat formation = Sf.Stat(subBlock, semicolon: true);
        this.EwiProcessor.AddEwiDecoration(
            formation,
            ctx,
            IssuesCatalogRegister.NestedExceptionHandler);
        return formation;
    }

    private List<ISqlStatement> WrapNamedContinueStatements(
        IEnumerable<ISqlStatement> bodyStatements,
        List<DispatchArm> continueArms,
        Sequence<ISqlStatement>? continueCatchAll,
        ToSnowContext ctx)
    {
        // Unlike CoverStatements, no coverage kinds are read. Every non-container statement is
        // wrapped, and handler sections and comment-free placeholders are dropped. Recursive calls
        // rebuild a fresh scope from the same arms, so sub-block records do not reach this scope.
        var scope = new ContinueScope(continueArms, continueCatchAll);
        List<ISqlStatement> wrapped = [];

        foreach (ISqlStatement statement in bodyStatements)
        {
            if (IsEmptyPlaceholder(statement) || statement.GetStatement() is SqlExceptionHandlerSection)
            {
                continue;
            }

            var payload = statement.GetStatement();
            if (LabeledStatementBody(payload) is { } labeledBody
                && payload is SqlBaseLabeledStat labeled
                && TryRebuildNamedContinueContainer(labeledBody, scope, ctx) is { } rebuiltLabeledBody)
            {
                wrapped.Add(TerminateRebuiltContainer(Relabel(labeled, rebuiltLabeledBody, ctx), ctx));
                continue;
            }

            if (TryRebuildNamedContinueContainer(statement, scope, ctx) is { } rebuiltContainer)
            {
                wrapped.Add(TerminateRebuiltContainer(rebuiltContainer, ctx));
            }
            else
            {
                wrapped.Add(BuildGuardedSubBlock(statement, scope, ctx));
            }
        }

        return wrapped;
    }

    private ISqlStatement? TryRebuildNamedContinueContainer(
        ISqlStatement statement,
        ContinueScope scope,
        ToSnowContext ctx)
    {
        // Loops, IFs and blocks without their own EXCEPTION section are rebuilt with wrapped
        // contents. A block that already has a section returns null here and is wrapped whole by
        // the caller.
        return statement.GetStatement() switch
        {
            SqlWhile wh => wh.Copy(null, RebuildNamedContinueLoopBody(wh.Body, scope, ctx), ctx),
            SqlForStatement forStat => forStat.Copy(
                null,
                null,
                null,
                RebuildNamedContinueLoopBody(forStat.LoopBody, scope, ctx),
                ctx),
            SfForWithDeclarationStat forWith => forWith.Copy(
                null,
                null,
                forWith.ForStatement.Copy(
                    null,
                    null,
                    null,
                    RebuildNamedContinueLoopBody(forWith.ForStatement.LoopBody, scope, ctx),
                    ctx),
                ctx),
            SqlBaseIf branching => RebuildNamedContinueBranches(branching, scope, ctx),
            SfCompoundStat sfBlock when !sfBlock.Exception.HasValue => sfBlock.Copy(
                declareSection: null,
                atomic: null,
                Sequence.Create(WrapNamedContinueStatements(
                    sfBlock.Statements,
                    scope.Arms,
                    scope.CatchAll,
                    ctx)),
                null,
                null,
                ctx),
            SqlCompoundStat block when !block.Exception.HasValue => block.Copy(
                Sequence.Create(WrapNamedContinueStatements(
                    block.Statements,
                    scope.Arms,
                    scope.CatchAll,
                    ctx)),
                null,
                null,
                ctx),
            _ => null,
        };
    }

    /// <summary>
    /// Loop bodies are rewrapped without EnsureNonEmpty, unlike RebuildCoveredLoopBody.
    /// </summary>
    private SqlBaseLoopBody RebuildNamedContinueLoopBody(
        SqlBaseLoopBody body,
        ContinueScope scope,
        ToSnowContext ctx)
    {
        return body.Copy(
            Sequence.Create(WrapNamedContinueStatements(body.Statements, scope.Arms, scope.CatchAll, ctx)),
            null,
            null,
            ctx);
    }

    private SqlBaseIf RebuildNamedContinueBranches(
        SqlBaseIf branching,
        ContinueScope scope,
        ToSnowContext ctx)
    {
        var thenStatements = Sequence.Create(
            WrapNamedContinueStatements(branching.Statements, scope.Arms, scope.CatchAll, ctx));
        var coveredElseIf = branching.ElseIf
            .Select(elseIf => elseIf.Copy(
                null,
                null,
                null,
                Sequence.Create(WrapNamedContinueStatements(
                    elseIf.Statements,
                    scope.Arms,
                    scope.CatchAll,
                    ctx)),
                ctx))
            .ToList();
        Option<SqlElse> coveredElse = Option.Empty;
        if (branching.Else.HasValue)
        {
            coveredElse = branching.Else.Value.Copy(
                Sequence.Create(WrapNamedContinueStatements(
                    branching.Else.Value.Statements,
                    scope.Arms,
                    scope.CatchAll,
                    ctx)),
                ctx);
        }

        return branching.Copy(
            null,
            thenStatements,
            Sequence.Create(coveredElseIf),
            coveredElse,
            ctx);
    }

    /// <summary>
    /// The node a handler diagnostic is attached to: the section's handler keywords, or its
    /// DECLARE/EXCEPTION keyword when there are none.
    /// </summary>
    private static IAst ContinueHandlerKeywords(SqlExceptionHandlerSection section)
    {
        // The Value of an empty action-handler option is taken as null here, so the fallback to
        // the DECLARE/EXCEPTION keyword applies.
        IAst? actionHandler = section.ExceptionActionHandler.Value;
        return actionHandler ?? section.DeclareOrException;
    }

    /// <summary>
    /// Marks each continue handler declaration as transformed with an issue for the assessment.
    /// </summary>
    private static void MarkContinueHandlerDeclarations(
        List<SqlExceptionHandlerSection> continueSections,
        ToSnowContext ctx)
    {
        // The embedded status is used when the context asks for embedded marking; sections without
        // an action-handler node are not marked.
        var status = ctx is IEwiProcessorContext { ShouldMarkWithEmbeddedStatus: true }
            ? AssessmentStatus.EmbeddedMigratedWithWarnings
            : AssessmentStatus.MigratedWithWarnings;

        foreach (var section in continueSections)
        {
            if (section.ExceptionActionHandler.Value is { } declaration)
            {
                declaration.MarkTransformation(ctx, status, true, false, null);
            }
        }
    }

    /// <summary>
    /// Decoration-only decline: the surviving handler is kept as it is and flagged, rather
    /// than rebuilt.
    /// </summary>
    private List<ISqlStatement> DeclineContinueHandlers(
        List<SqlExceptionHandlerSection> sections,
        ToSnowContext ctx)
    {
        // The original sections are returned as statements and keep their place at the front of
        // the body; each is flagged as not translated.
        var declined = new List<ISqlStatement>();
        foreach (var section in sections)
        {
            this.EwiProcessor.AddEwiDecoration(
                section,
                ctx,
                IssuesCatalogRegister.ExceptionHandlerNotTranslated);
            declined.Add(section);
        }

        return declined;
    }

    /// <summary>
    /// An undo handler turns every exit body into ROLLBACK, body, RAISE.
    /// </summary>
    private SqlExceptionHandlerSection BuildExitHandlerSection(
        List<DispatchArm> arms,
        Sequence<ISqlStatement>? catchAll,
        bool hasUndoHandler,
        ToSnowContext ctx,
        string? bypassFlag = null) =>
        BuildDispatchSection(arms, catchAll, false, ctx, hasUndoHandler, bypassFlag);

    private SqlExceptionHandlerSection BuildDispatchSection(
        List<DispatchArm> arms,
        Sequence<ISqlStatement>? catchAll,
        bool continueHandlers,
        ToSnowContext ctx,
        bool rollsBack = false,
        string? bypassFlag = null)
    {
        // Each arm with a condition name gets its own WHEN name handler. Arms without a name are
        // collected into one IF chain under WHEN OTHER. Each body gets ROLLBACK/RAISE around it
        // when rollsBack is set, and the bypass guard is then put in front, so the guard runs
        // before ROLLBACK.
        var handlers = new List<SqlExceptionHandler>();
        var unconditionalArms = new List<DispatchArm>();

        foreach (var arm in arms)
        {
            if (arm.ConditionName == null)
            {
                unconditionalArms.Add(arm);
                continue;
            }

            var guardedHandler = BuildHandler(
                Sql.ExceptionOrSequence(
                    Sql.SimpleName(Sql.Ident(arm.ConditionName))),
                BypassedFirst(RollBackAround(ArmBody(arm, ctx.ItemInstance), rollsBack), bypassFlag),
                continueHandlers);
            this.EwiProcessor.AddEwiDecoration(
                guardedHandler,
                ctx,
                IssuesCatalogRegister.TeradataConditionHandlerDispatch);
            handlers.Add(guardedHandler);
        }

        // WHEN OTHER is added when there are unnamed arms or a catch-all, and also when no named
        // handler exists, so the section is never empty. Example: a named arm E1 plus one unnamed
        // SQLCODE arm with no catch-all gives WHEN E1 THEN ...; WHEN OTHER THEN IF SQLCODE = ...
        // THEN ... ELSE RAISE; END IF.
        if (unconditionalArms.Any() || catchAll != null || handlers.Count == 0)
        {
            var elseBody = BuildDispatchStatements(
                unconditionalArms,
                catchAll,
                reRaiseWhenUnmatched: true,
                ctx.ItemInstance);
            handlers.Add(BuildOtherHandler(BypassedFirst(RollBackAround(elseBody, rollsBack), bypassFlag), continueHandlers));
        }
        else if (bypassFlag != null)
        {
            // All-guarded sections: an exception no named handler takes must clear the
            // bypass flag and re-raise rather than fall through while the flag is still set.
            handlers.Add(BuildOtherHandler(
                TdContinueBodyBypass.ClearAndReRaise(bypassFlag),
                continueHandlers));
        }

        return Sql.ExceptionHandlerSection(
            DeclareOrExceptionKeyword.Exception,
            exceptionActionHandler: null,
            @for: false,
            Sequence.Create(handlers));
    }

    /// <summary>
    /// <c>RAISE;</c> re-raises the current exception inside an exception handler; in any other
    /// code path Snowflake rejects it (<c>RAISE may only be called in EXCEPTION block</c>).
    /// </summary>
    private static List<ISqlStatement> BuildDispatchStatements(
        List<DispatchArm> arms,
        Sequence<ISqlStatement>? catchAll,
        bool reRaiseWhenUnmatched,
        IDecorable? instance)
    {
        // With no arms, the catch-all body is returned directly, or NULL; when there is none.
        // Otherwise the first arm becomes the IF and the rest become ELSEIFs in order. ELSE holds
        // the catch-all, or a bare RAISE; when re-raising is asked for; with neither, no ELSE is
        // built.
        if (!arms.Any())
        {
            return NonEmpty(catchAll, instance);
        }

        SqlElse? elseBranch = null;
        if (catchAll != null)
        {
            elseBranch = Sql.Else(Sequence.Create<ISqlStatement>(NonEmpty(catchAll, instance)));
        }
        else if (reRaiseWhenUnmatched)
        {
            elseBranch = Sql.Else(Sequence.Create<ISqlStatement>(Sf.Stat(Sql.Raise(), semicolon: true)));
        }

        var elseIfTail = arms.Skip(1).Select<DispatchArm, SqlElseIf>(arm => Sf.ElseIf(
            Sql.ElseIfStartDefinition(),
            arm.Guard,
            true,
            Sequence.Create(ArmBody(arm, instance)))).ToList();

        var ifStatement = Sf.IfStatement(
            arms[0].Guard,
            Sequence.Create(ArmBody(arms[0], instance)),
            Sequence.Create(elseIfTail),
            elseBranch);

        return [Sf.Stat(ifStatement, semicolon: true)];
    }

    /// <summary>
    /// Decorates the first statement of an arm whose state has no Snowflake mapping.
    /// </summary>
    private void MarkUnmappedState(DispatchArm arm, ToSnowContext ctx)
    {
        // Only arms whose SQLSTATE had no code mapping are decorated; the target is the first
        // statement NonEmpty yields, which is NULL; for an empty body.
        if (arm.StateUnmapped)
        {
            var emittedFirst = NonEmpty(arm.Body, ctx.ItemInstance).FirstOrDefault();
            if (emittedFirst is not null)
            {
                this.EwiProcessor.AddEwiDecoration(
                    emittedFirst,
                    ctx,
                    IssuesCatalogRegister.DiagnosticArithmetic);
            }
        }
    }

    private static List<ISqlStatement> ArmBody(DispatchArm arm, IDecorable? instance)
    {
        return NonEmpty(arm.Body, instance);
    }

    private static List<ISqlStatement> RollBackAround(List<ISqlStatement> statements, bool rollsBack)
    {
        // Changes the list in place: ROLLBACK goes first and a bare RAISE last, so an undo handler
        // undoes its work and still re-raises.
        if (rollsBack)
        {
            statements.Insert(0, Sf.Stat(Sql.Rollback(), semicolon: true));
            statements.Add(Sf.Stat(Sql.Raise(), semicolon: true));
        }

        return statements;
    }

    /// <summary>
    /// Leads a sectioned handler body with its exception bypass guard (see
    /// <see cref="TdContinueBodyBypass"/>) when a bypass flag is in use.
    /// </summary>
    private static List<ISqlStatement> BypassedFirst(List<ISqlStatement> statements, string? bypassFlag)
    {
        // Changes the list in place; the guard is placed in front, before any ROLLBACK that
        // RollBackAround inserted.
        if (bypassFlag != null)
        {
            statements.Insert(0, TdContinueBodyBypass.ExitGuard(bypassFlag));
        }

        return statements;
    }

    /// <summary>
    /// Wraps each arm body with the continue bypass when a bypass flag is in use.
    /// </summary>
    private static List<DispatchArm> WithBypass(List<DispatchArm> arms, string? bypassFlag)
    {
        // Builds a new list of arms with bypass-wrapped bodies; the caller's list and arms are not
        // modified.
        return bypassFlag == null
            ? arms
            : arms.Select(arm => arm.WithBody(TdContinueBodyBypass.AroundContinueBody(bypassFlag, arm.Body)))
                .ToList();
    }

    /// <summary>
    /// A new scope is returned so a later RecordGuardedSubBlock is counted on the bypassed scope
    /// only; a null flag returns the same scope.
    /// </summary>
    private static ContinueScope WithBypass(ContinueScope scope, string? bypassFlag)
    {
        if (bypassFlag == null)
        {
            return scope;
        }

        var catchAll = scope.CatchAll != null
            ? TdContinueBodyBypass.AroundContinueBody(bypassFlag, scope.CatchAll)
            : null;
        return new ContinueScope(WithBypass(scope.Arms, bypassFlag), catchAll);
    }

    private static SqlExceptionHandler BuildOtherHandler(List<ISqlStatement> statements, bool continueHandlers) =>
        BuildHandler(Sf.ExceptionOther(), statements, continueHandlers);

    private static SqlExceptionHandler BuildHandler(
        SqlExceptionCondition condition,
        List<ISqlStatement> statements,
        bool continueHandlers)
    {
        // Continue handlers get an explicit CONTINUE action; others get no action keyword at all.
        SqlContinueOrExitWithHandler? actionHandler = null;
        if (continueHandlers)
        {
            actionHandler = Sql.ContinueOrExitWithHandler(ConditionHandler.Continue);
        }

        return Sf.ExceptionHandler(
            when: true,
            Sequence.Create<SqlExceptionCondition, SqlComma>(condition),
            actionHandler,
            then: true,
            Sequence.Create<ISqlStatement>(statements));
    }

    private static Sequence<ISqlStatement>? UnwrapHandlerBody(Sequence<ISqlStatement>? statements)
    {
        // A null list passes through, since its count is not 1. Only a single plain block without
        // its own EXCEPTION section and without local declarations is flattened: BEGIN a; b; END
        // becomes a; b.
        if (statements?.Count != 1)
        {
            return statements;
        }

        if (statements.First.GetStatement() is not SqlCompoundStat body
            || body.Exception.HasValue
            || DeclaresLocals(body))
        {
            return statements;
        }

        return body.Statements;
    }

    /// <summary>
    /// Formation sites must leave the handler non-empty: a body without executable
    /// statements receives one after them.
    /// </summary>
    private static Sequence<ISqlStatement>? EnsureExecutableHandlerBody(
        Sequence<ISqlStatement>? statements,
        ToSnowContext ctx)
    {
        // Null or empty bodies pass through unchanged; NonEmpty adds NULL; for them later. A body
        // with at least one executable statement is also returned as is.
        if (statements == null || statements.Count == 0
            || EmptyBranchGuard.HasExecutableStatement(statements,
                statement => IsNonExecutableHandlerStatement(statement, ctx.ItemInstance)))
        {
            return statements;
        }

        return Sequence.Create<ISqlStatement>(
            EmptyBranchGuard.EnsureNonEmpty(
                statements,
                statement => IsNonExecutableHandlerStatement(statement, ctx.ItemInstance)));
    }

    private static bool IsNonExecutableHandlerStatement(ISqlStatement statement, IDecorable? instance)
    {
        // A handler single-statement wrapper is judged by the statement it wraps.
        if (statement is TdHandlerSingleStatement handlerSingleStatement)
        {
            statement = handlerSingleStatement.HandlerStatement;
        }

        // Any statement that is not a compound counts as executable; a compound counts as
        // non-executable only when EmptyBranchGuard flags it.
        return statement is ICompound compound
            && EmptyBranchGuard.IsNonExecutable(compound, instance);
    }

    private static bool DeclaresLocals(SqlCompoundStat body)
    {
        // Only a Snowflake block whose DECLARE section is present and holds content counts; ANSI
        // blocks never do.
        return body is SfCompoundStat { DeclareSection.HasValue: true, DeclareSection.Value.Value.HasValue: true };
    }

    private static List<ISqlStatement> NonEmpty(Sequence<ISqlStatement>? statements, IDecorable? instance)
    {
        // Live labels are stripped from each statement. When no statement is left that emits
        // executable SQL, NULL; is appended. Example: a body holding only an empty query becomes
        // that query followed by NULL;.
        List<ISqlStatement> result = [];

        if (statements != null)
        {
            foreach (var statement in statements)
            {
                ISqlStatement retained = StatementWithoutLiveLabel(statement, instance);
                result.Add(retained);
            }
        }

        if (!HasExecutableHandlerBody(result, instance))
        {
            result.Add(Sf.Stat(Sql.NullStatement(), semicolon: true));
        }

        return result;
    }

    /// <summary>
    /// Drops a live label from a statement, looking through a
    /// <see cref="TdHandlerSingleStatement"/> wrapper.
    /// </summary>
    private static ISqlStatement StatementWithoutLiveLabel(ISqlStatement statement, IDecorable? instance)
    {
        // For a handler single-statement wrapper the inner statement is stripped; if nothing
        // changed, the wrapper itself is returned, otherwise the stripped inner statement replaces
        // it.
        if (statement is TdHandlerSingleStatement { HandlerStatement: { } guarded })
        {
            ISqlStatement withoutLabel = EmptyBranchGuard.WithoutLiveLabel(guarded, instance);
            return ReferenceEquals(withoutLabel, guarded) ? statement : withoutLabel;
        }

        return EmptyBranchGuard.WithoutLiveLabel(statement, instance);
    }

    /// <summary>
    /// A handler body must still emit SQL; one made only of non-executable statements
    /// receives a <c>NULL;</c> statement.
    /// </summary>
    private static bool HasExecutableHandlerBody(List<ISqlStatement> statements, IDecorable? instance)
    {
        return statements.Any(statement => StatementEmitsExecutableSql(statement, instance));
    }

    private static bool StatementEmitsExecutableSql(ISqlStatement statement, IDecorable? instance)
    {
        // The wrapper is looked through. An empty query never counts, any non-compound does, and a
        // compound counts unless EmptyBranchGuard flags it as non-executable.
        var payload = statement;
        if (payload is TdHandlerSingleStatement { HandlerStatement: { } guarded })
        {
            payload = guarded;
        }

        if (payload.GetStatement() is SfEmptyQuery)
        {
            return false;
        }

        return payload is not ICompound compound
            || !EmptyBranchGuard.IsNonExecutable(compound, instance);
    }

    private static bool IsCatchAllHandler(SqlExceptionHandler handler)
    {
        // Only the handler's first condition is checked, so a list starting with SQLEXCEPTION
        // makes the whole handler a catch-all.
        return handler.Condition.First.GetConditionType()
            .Equals(SqlExceptionConditionName, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Builds the dispatch arms for one handler: a named condition dispatches on its name
    /// (and on its signalled SQLSTATE when known), any other condition on a guard expression.
    /// </summary>
    private List<DispatchArm> BuildTeradataArms(
        SqlExceptionHandler handler,
        Sequence<ISqlStatement>? body,
        HashSet<string> explicitlyHandledNames,
        ToSnowContext ctx)
    {
        // A handler on one simple condition name is handled first. An unbound name gets a single
        // name arm. A name with a known signalled SQLSTATE gets the name arm plus an unnamed
        // SQLSTATE equality arm flagged as literal. Other names fall through to the guard path.
        if (handler.Condition.Count == 1
            && handler.Condition.First is SqlExceptionOrSequence { AdditionalExceptions.Count: 0 } namedCondition
            && namedCondition.Exception is SqlSimpleName customConditionName)
        {
            var name = customConditionName.Name.Text;
            SqlExpr nameReference = Sql.SingleNameExpr(Sql.Ident(name));

            if (TdDecorations.IsUnboundConditionReference(customConditionName, ctx.ItemInstance))
            {
                return
                [
                    new DispatchArm(nameReference, name, body)
                ];
            }

            var referencedSqlState = TdDecorations.GetSignaledConditionSqlState(customConditionName, ctx.ItemInstance);
            if (referencedSqlState != null)
            {
                return
                [
                    new DispatchArm(nameReference, name, body),
                    new DispatchArm(
                        Sql.Eql(
                            Sql.SingleNameExpr(Sql.Ident("SQLSTATE")),
                            Sql.LiteralExpr(Sql.Literal(referencedSqlState))),
                        body,
                        false,
                        false,
                        true)
                ];
            }
        }

        // Built positionally: the guard, the body, then the unmapped, warning-class and
        // literal-SQLSTATE flags from BuildTeradataGuard.
        var arm = new DispatchArm(
            BuildTeradataGuard(handler.Condition, ctx, out var unmapped, out var warningClass,
                out var literalSqlState),
            body,
            unmapped,
            warningClass,
            literalSqlState);
        MarkUnmappedState(arm, ctx);

        // A state condition that a named condition signals also dispatches on that name,
        // unless a handler in the block names it directly.
        List<DispatchArm> arms = [arm];
        // For a single error-state condition, the name that signals that state, if any, gets an
        // extra name arm with the same body, unless some handler in the block already names it.
        if (handler.Condition.Count == 1
            && handler.Condition.First is SqlExceptionOrSequence { AdditionalExceptions.Count: 0 } wrapped
            && wrapped.Exception is SqlErrorStateCondition errorState)
        {
            var errorStateName = TdDecorations.GetSignaledConditionName(errorState.StateCode, ctx.ItemInstance);
            if (errorStateName != null && !explicitlyHandledNames.Contains(errorStateName))
            {
                arms.Add(new DispatchArm(
                    Sql.SingleNameExpr(Sql.Ident(errorStateName)),
                    errorStateName,
                    body));
            }
        }

        return arms;
    }

    /// <summary>
    /// Condition names that handlers in these sections name directly, so no extra arm is
    /// added for them.
    /// </summary>
    private static HashSet<string> ExplicitlyHandledNames(
        IEnumerable<SqlExceptionHandlerSection> sections,
        ToSnowContext ctx)
    {
        // Names qualify exactly as in the first two branches of BuildTeradataArms: one simple
        // name, either unbound or with a known signalled SQLSTATE.
        var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var section in sections)
        {
            foreach (var handler in section.ExceptionHandlers)
            {
                if (handler.Condition.Count == 1
                    && handler.Condition.First is SqlExceptionOrSequence { AdditionalExceptions.Count: 0 } wrapped
                    && wrapped.Exception is SqlSimpleName { } namedCondition
                    && (TdDecorations.IsUnboundConditionReference(namedCondition, ctx.ItemInstance)
                        || TdDecorations.GetSignaledConditionSqlState(namedCondition, ctx.ItemInstance) != null))
                {
                    names.Add(namedCondition.Name.Text);
                }
            }
        }

        return names;
    }

    /// <summary>
    /// Builds the guard of an arm as the OR of one predicate per condition.
    /// <c>stateUnmapped</c>: a Teradata state with no Snowflake code mapping;
    /// <c>isWarningClass</c>: a non-equality state comparison;
    /// <c>isLiteralSqlState</c>: every predicate is a literal SQLSTATE comparison.
    /// </summary>
    private SqlExpr BuildTeradataGuard(
        Sequence<SqlExceptionCondition, SqlComma> conditions,
        ToSnowContext ctx,
        out bool stateUnmapped,
        out bool isWarningClass,
        out bool isLiteralSqlState)
    {
        // isLiteralSqlState starts true and is cleared only by a resolved SQLSTATE or a non-state
        // exception. An error-state condition keeps it, even when BuildSqlStateGuard turns it into
        // a SQLCODE test. An empty condition list therefore stays literal.
        stateUnmapped = false;
        isWarningClass = false;
        isLiteralSqlState = true;
        List<SqlExpr> alternatives = [];

        foreach (var condition in conditions)
        {
            // A SQLSTATE already resolved for the condition takes precedence.
            var overriddenState = SqlConditionSqlStateDispatchEmitter.GetResolvedSqlState(condition, ctx.ItemInstance);
            // A resolved state bypasses BuildSqlStateGuard entirely, so it is never mapped to
            // SQLCODE and never marked unmapped.
            if (overriddenState != null)
            {
                var overriddenPredicate = Sql.Eql(
                    Sql.SingleNameExpr(Sql.Ident("SQLSTATE")),
                    Sql.LiteralExpr(Sql.Literal(overriddenState)));
                if (TdConditionSqlStateMapping.IsEmptyCursorDispatch(overriddenState))
                {
                    this.EwiProcessor.AddEwiDecoration(
                        overriddenPredicate,
                        ctx,
                        IssuesCatalogRegister.TeradataSubBlockException);
                }

                alternatives.Add(overriddenPredicate);
                isLiteralSqlState = false;
            }
            else if (condition is SqlExceptionOrSequence { Exception: SqlErrorStateCondition { } errorState })
            {
                alternatives.Add(BuildSqlStateGuard(errorState, ctx, out var unmapped, out var warningClass));
                stateUnmapped |= unmapped;
                isWarningClass |= warningClass;
            }
            else if (condition is SqlExceptionOrSequence exceptionOrSequence)
            {
                // An exception without a value contributes no predicate but still clears the
                // literal flag.
                if (GetExceptionValue(exceptionOrSequence.Exception) is { } exceptionValue)
                {
                    alternatives.Add(exceptionValue);
                }

                isLiteralSqlState = false;
            }
        }

        // With no predicates, the guard is the literal TRUE, so the arm matches any exception
        // reaching it.
        if (alternatives.Count == 0)
        {
            return Sql.LiteralExpr(Sql.Literal("TRUE"));
        }

        // Predicates are OR-ed left to right: three conditions give (p1 OR p2) OR p3.
        var guard = alternatives[0];
        for (var index = 1; index < alternatives.Count; index++)
        {
            guard = Sql.Or(guard, alternatives[index]);
        }

        return guard;
    }

    /// <summary>
    /// <c>SQLSTATE = value</c>: a Teradata <c>T</c> state with a known Snowflake code becomes a
    /// numeric <c>SQLCODE</c> comparison; any other state keeps the original SQLSTATE comparison.
    /// </summary>
    private SqlExpr BuildSqlStateGuard(
        SqlErrorStateCondition errorState,
        ToSnowContext ctx,
        out bool stateUnmapped,
        out bool isWarningClass)
    {
        stateUnmapped = false;
        isWarningClass = false;
        // The identifier is the condition's own SQLSTATE token text, so the fallback comparison
        // keeps the spelling of the source.
        var sqlStateExpr = Sql.SingleNameExpr(Sql.Ident(errorState.SqlState.Value.Text));
        var sqlStateEq = Sql.Eql(sqlStateExpr, errorState.StateCode);

        // An absent operator is treated as equality, like an explicit "=".
        if (errorState.Value.HasValue && errorState.Value.Value.Text != EqualsOption)
        {
            // A non-equality comparison keeps its original SQLSTATE comparison, decorated.
            isWarningClass = true;
            this.EwiProcessor.AddEwiDecoration(
                sqlStateEq,
                ctx,
                IssuesCatalogRegister.SqlErrorStateWarningClass);
            return sqlStateEq;
        }

        var stateCodeText = GetStateCodeText(errorState.StateCode);
        if (!IsTeradataSqlState(stateCodeText))
        {
            return sqlStateEq;
        }

        // Example: "T1234" parses to 1234. If the mapping knows that number, the guard becomes
        // SQLCODE = the mapped code; otherwise, or if the digits overflow int, the arm is marked
        // unmapped and keeps the SQLSTATE comparison.
        if (int.TryParse(
                stateCodeText[TeradataSqlStatePrefix.Length..],
                NumberStyles.Integer,
                CultureInfo.InvariantCulture,
                out var teradataStateNumber)
            && TdsErrorCodeMapping.TryGetSnowflakeCode(teradataStateNumber, out var sqlCode))
        {
            return Sql.Eql(
                Sql.SingleNameExpr(Sql.Ident("SQLCODE")),
                Sql.LiteralExpr(Sql.Literal(sqlCode)));
        }

        stateUnmapped = true;
        return sqlStateEq;
    }

    private static bool IsTeradataSqlState(string stateCode)
    {
        // Case-insensitive prefix test: "t12" qualifies, "T" alone and "T12A" do not. char.IsDigit
        // accepts non-ASCII digits, which int.TryParse then rejects, leaving such a state
        // unmapped.
        return stateCode.StartsWith(TeradataSqlStatePrefix, StringComparison.OrdinalIgnoreCase)
               && stateCode.Length > TeradataSqlStatePrefix.Length
               && stateCode.Skip(TeradataSqlStatePrefix.Length).All(char.IsDigit);
    }

    private static string GetStateCodeText(SqlExpr stateCode)
    {
        // Surrounding single quotes are trimmed, so 'T1234' becomes T1234. A null text yields an
        // empty string, which fails IsTeradataSqlState.
        if (stateCode is SqlLiteralExpr literalExpr)
        {
            return literalExpr.Literal.Text?.Trim('\'') ?? string.Empty;
        }

        return stateCode.GetValue()?.Trim('\'') ?? string.Empty;
    }
}
