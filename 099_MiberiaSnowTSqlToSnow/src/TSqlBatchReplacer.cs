using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Common.DynamicSql.Markers;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.TSqlToSnow.Insert;
using Miberia.Snow.TSqlToSnow.Procedure;
using Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Replaces the top level node of type <see cref="TSqlsBatch"/> during a transformation.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlBatchReplacer: TopLevelUnitReplaceAstDelegate<TSqlsBatch, TSqlsBatch, TSqlToSnowContext>
{
    private readonly TSqltoSSCompoundHandler CompoundHandler;

    public const string BlockResultSetConst = "BlockResultSet";

    /// <summary>
    /// Initializes a new instance of the <see cref="TSqlBatchReplacer"/> class.
    /// </summary>
    /// <param name="compoundHandler">
    /// Incoming compoundHandler passed as Import to avoid creating multiple instances of the 
    /// class. Compound handler has a state to take care of in the execution so sharing its instance
    /// helps to control it. (For example the <see cref="TSqlToSSReturnResultsetsEmitter"/>)
    /// </param>
    [ImportingConstructor]
    public TSqlBatchReplacer([Import(AllowDefault = true)] TSqltoSSCompoundHandler compoundHandler)
    {
        CompoundHandler = compoundHandler;
    }
    protected static TSqlEmit TSql => TSqlEmit.Instance;
    protected static TSqlsEmit TSqls => TSqlsEmit.Instance;
    /// <summary>
    /// True if the Ansi -> Snow conversion should preserve the inner comments of a compound subtree.
    /// </summary>
    public override bool PreserveInnerComments => false;
    protected override bool IsApplicable(TSqlsBatch node, TSqlToSnowContext context) =>
        context.ShouldMigrateToSnowScript && node.IsAnonymousBlockNeeded(context.ItemInstance);

    protected override void BeforeChildren(TSqlsBatch node, TSqlToSnowContext ctx)
    {
        ctx.DynamicProcedureCallIndex = 0;
        ctx.BatchToAnonymousBlock = true;
        ctx.BatchDynamicSqlResultSetCaptured = false;
        ctx.ScalarReturns.Clear();
        ctx.TotalResultSet = TSqlDecorations.GetProcedureResultsetCount(node, ctx.ItemInstance);
        ctx.IsInsideBatchWithGotoLabel = TSqlDecorations.IsInsideBatchWithGotoLabel(node, ctx.ItemInstance);
        // Forward-skip claims take precedence; exit labels are collected only when no forward skip
        // was found, so a batch holds at most one kind of claim.
        var forwardSkipClaim = TSqlForwardGotoSkipShape.Collect(GetBatchStatements(node));
        var exitLabelClaim = TSqlBatchExitLabelClaim.None;
        if (forwardSkipClaim.IsEmpty)
        {
            exitLabelClaim = TSqlBatchExitLabelShape.Collect(GetBatchStatements(node));
        }
        if (node.Descendants(includeSelf: false).OfType<TSqlsBatch>().Any())
        {
            // A batch that holds a nested batch gives up its forward-jump and
            // exit-label claims.
            forwardSkipClaim = TSqlForwardGotoSkipClaim.None;
            exitLabelClaim = TSqlBatchExitLabelClaim.None;
        }
        List<SqlDeclarationItemWithSemiColon>? enclosingDeclarations = null;
        bool displacedSaved = false;
        // An enclosing frame means this batch is nested: the outer batch is flagged so it will not
        // lower its own jumps, and its declarations are moved aside so they do not end up in this
        // block.
        if (ctx.BatchGotoClaimFrames.TryPeek(out var enclosingFrame))
        {
            enclosingFrame.NestedBatchConverted = true;
            enclosingDeclarations = ctx.AnonymousBlockDeclarations;
            displacedSaved = true;
            ctx.AnonymousBlockDeclarations = null;
        }
        // The frame keeps the claims that were active before this batch so RestoreEnclosingClaims
        // can bring them back once the outermost batch is done.
        var claimFrame = new TSqlBatchGotoClaimFrame(node, forwardSkipClaim, exitLabelClaim, ctx.GotoForwardSkipClaim, ctx.GotoExitLabelClaim)
        {
            DisplacedDeclarations = enclosingDeclarations,
            DisplacedDeclarationsSaved = displacedSaved,
            IsDynamicSqlString = ctx.IsInsideDynamicSqlBlock
        };
        ctx.BatchGotoClaimFrames.Push(claimFrame);
        ctx.GotoForwardSkipClaim = forwardSkipClaim;
        ctx.GotoExitLabelClaim = exitLabelClaim;
        // The string scope depends on IsDynamicSqlString, which was copied into the frame just
        // above, so this call must come after the frame is built.
        EnterStringScope(node, claimFrame, ctx);
        // This runs last because it may override TotalResultSet, which was computed a few lines
        // earlier.
        ApplyDynamicSqlResultSetShape(node, ctx);
    }

    protected override void AfterChildren(TSqlsBatch node, TSqlToSnowContext ctx)
    {
        ctx.IsInsideBatchWithGotoLabel = false;
        // The refusal is consulted only while this batch was being classified.
        ctx.DynamicSqlBlockResultSetRefused = false;
        ctx.BindRemainingBatchAsScriptingVariables = false;
    }

    private void ApplyDynamicSqlResultSetShape(TSqlsBatch node, TSqlToSnowContext ctx)
    {
        // The flag is cleared first so that a refusal from an earlier batch cannot leak into a
        // batch that is not dynamic SQL.
        ctx.DynamicSqlBlockResultSetRefused = false;
        if (!ctx.IsInsideDynamicSqlBlock)
        {
            return;
        }
        // Row-dependent select assignments are decorated before classification, and the classifier
        // reads those decorations.
        TSqlRowDependentSelectAssignDecorator.Decorate(
            node, null, ctx.ItemInstance, ctx.TypeSolver, ctx.SymbolResolver, TSqlAggregateFunctionNames.All);
        if (!TSqlDynamicSqlResultSetShape.TryGetOrClassify(node, ctx.ItemInstance, out var shapesReturnSet))
        {
            ctx.DynamicSqlBlockResultSetRefused = true;
            // The sticky WasRefused flag remains set after AfterChildren clears the per-batch
            // flag.
            ctx.DynamicSqlBlockResultSetWasRefused = true;
            return;
        }
        if (!shapesReturnSet)
        {
            return;
        }
        TSqlDynamicSqlResultSetShape.MarkSingleResultSetQueries(node, ctx.ItemInstance);
        // A dynamic-SQL batch classified as returning rows returns exactly one result set,
        // whatever count was computed earlier.
        ctx.TotalResultSet = 1;
        ctx.DynamicSqlBlockReturnedResultSet = true;
    }

    static IEnumerable<ISqlStatement> GetBatchStatements(TSqlsBatch node) =>
        node.Statements.OfType<TSqlsStat>().Select(scriptStat => scriptStat.Statement).OfType<ISqlStatement>();

    /// <summary>
    /// Takes an incoming node with the 'TSql+' dialect constructs and applies the restructuration,
    /// to create a new node with only 'Snow' dialect elements AST.
    /// </summary>
    /// <param name="node">Current UnitRule AST.</param>
    /// <param name="ctx">Transformation context.</param>
    /// <param name="result">Resulting unit.</param>
    protected override bool ReplaceTopLevel(TSqlsBatch node, TSqlToSnowContext ctx, out TSqlsBatch result)
    {
        var claimFrame = PopClaimFrame(node, ctx);
        var forwardSkipClaim = claimFrame?.ForwardSkip ?? ctx.GotoForwardSkipClaim;
        var exitLabelClaim = claimFrame?.ExitLabel ?? ctx.GotoExitLabelClaim;
        // If a nested batch was converted inside this one, this batch keeps its GOTO and
        // exit-label statements and only marks them.
        var canLower = claimFrame?.NestedBatchConverted != true;
        try
        {
            ctx.GotoForwardSkipClaim = forwardSkipClaim;
            ctx.GotoExitLabelClaim = exitLabelClaim;
            return ReplaceBatch(node, ctx, forwardSkipClaim, exitLabelClaim, canLower, claimFrame, out result);
        }
        finally
        {
            RestoreEnclosingClaims(claimFrame, ctx);
            // The scope is popped in finally so that a failed replacement still leaves the
            // resolver balanced with the Push made in EnterStringScope.
            if (claimFrame?.StringScope is { } stringScope && ctx.SymbolResolver is { } resolver)
            {
                stringScope.Pop(resolver);
            }
        }
    }

    /// <summary>
    /// Makes <paramref name="frame"/> the innermost owner of the NVARCHAR
    /// variables a dynamic-SQL string batch declares. Other batches get no scope.
    /// </summary>
    private static void EnterStringScope(
        TSqlsBatch node, TSqlBatchGotoClaimFrame frame, TSqlToSnowContext ctx)
    {
        if (!frame.IsDynamicSqlString || ctx.SymbolResolver is not { } resolver)
        {
            return;
        }
        var declarations = TSqlDecorations.GetDynamicSqlStringDeclarations(node, ctx.ItemInstance) ?? [];
        frame.StringScope = TSqlDynamicSqlStringScope.Create(
            declarations, ctx.ExecutedStringParameters, resolver);
        // Create may return null when there is nothing to own; in that case nothing is pushed and
        // nothing is popped later.
        frame.StringScope?.Push(resolver);
    }

    private static void RestoreEnclosingClaims(TSqlBatchGotoClaimFrame? frame, TSqlToSnowContext ctx)
    {
        // The enclosing block's hoisted declarations were set aside on entry so that this batch
        // would start with an empty list; they are handed back here even if the replacement threw.
        if (frame is { DisplacedDeclarationsSaved: true })
        {
            ctx.AnonymousBlockDeclarations = frame.DisplacedDeclarations;
        }
        // While an enclosing batch is still open, its claims stay on its own frame and are re-read
        // from there in ReplaceTopLevel, so the context only holds empty claims between siblings.
        if (ctx.BatchGotoClaimFrames.Count > 0)
        {
            ctx.GotoForwardSkipClaim = TSqlForwardGotoSkipClaim.None;
            ctx.GotoExitLabelClaim = TSqlBatchExitLabelClaim.None;
            return;
        }
        // Only when the outermost batch finishes are the claims that were active before it put
        // back.
        ctx.GotoForwardSkipClaim = frame?.EnclosingForwardSkip;
        ctx.GotoExitLabelClaim = frame?.EnclosingExitLabel;
    }

    /// <summary>
    /// Pops the claim frame owning <paramref name="node"/> and discards any
    /// frames left on top of it. Returns null when no frame owns the node.
    /// </summary>
    private static TSqlBatchGotoClaimFrame? PopClaimFrame(TSqlsBatch node, TSqlToSnowContext ctx)
    {
        // The frame stack records the pre-transformation batch, so the original node is matched
        // when the framework supplies one; matching by reference keeps structurally equal batches
        // distinct.
        var replacedNode = ctx.OriginalNode ?? node;
        // Without an owning frame nothing is popped, so a batch entered without BeforeChildren
        // leaves the enclosing frames untouched.
        if (!ctx.BatchGotoClaimFrames.Any(frame => ReferenceEquals(frame.Batch, replacedNode)))
        {
            return null;
        }
        var frame = ctx.BatchGotoClaimFrames.Pop();
        // Frames pushed above the owner belong to inner batches that never reached
        // ReplaceTopLevel; they are discarded so the stack cannot keep stale claims.
        while (!ReferenceEquals(frame.Batch, replacedNode))
        {
            frame = ctx.BatchGotoClaimFrames.Pop();
        }
        return frame;
    }

    private bool ReplaceBatch(
        TSqlsBatch node,
        TSqlToSnowContext ctx,
        TSqlForwardGotoSkipClaim forwardSkipClaim,
        TSqlBatchExitLabelClaim exitLabelClaim,
        bool canLower,
        TSqlBatchGotoClaimFrame? frame,
        out TSqlsBatch result)
    {
        var newBody = new List<ISqlStatement>();
        var nvarcharVariables = new List<IScriptStat>();
        foreach (var statement in node.Statements)
        {
            // Assignments to dynamic-SQL variables whose value was already consumed by native
            // lowering are dropped; any non-script statement is also skipped.
            if (statement is TSqlsStat scriptStat && scriptStat.Statement is ISqlStatement iSql
                && !IsConsumedDynamicSqlAssignment(iSql, ctx))
            {
                if (TryLowerDynamicSqlInsert(iSql, ctx, out var lowered))
                {
                    newBody.Add(Sf.Stat(lowered, semicolon: true));
                    continue;
                }

                if (iSql is SqlExecute executeWithReturnValues
                    && TSqlDecorations.IsExecuteWithReturnValues(
                        executeWithReturnValues, ctx.ItemInstance)
                    && ctx.TotalResultSet == 1)
                {
                    // The result is bound to the block-result-set variable.
                    iSql = Sf.AssignStat(
                        Sql.SimpleName(BlockResultSetConst),
                        Sql.SubQuery(executeWithReturnValues, lpar: true, rpar: true));
                }
                var converted = iSql;
                // Commented-out, erroneous and labeled multi-statements are not wrapped as a
                // Snowflake statement and are kept as they are.
                if (!statement.IsCommented(ctx.ItemInstance) && !iSql.IsError &&
                    iSql is not TSqlLabeledMultiStat)
                {
                    // This is the right ansi statement to insert into an anonymous block
                    var statStatement = Sf.Stat(iSql!, semicolon: true);
                    converted = statStatement;
                }

                ctx.CurrentItem.SourceBuilder.CopyDecorations(converted, statement);
                if (frame?.IsDynamicSqlString == true
                    && iSql is SqlExecute execute
                    && TSqlDecorations.GetExecuteOutputVariables(execute, ctx.ItemInstance).Count > 0)
                {
                    // A fresh counter for each EXEC keeps the helper identifiers numbered from
                    // zero within this call.
                    var helperDynamicSqlIdentifier = 0;
                    newBody.AddRange(TSqlExecuteSpExecuteSqlHelper.TransformExecuteSpExecuteSqlInsideProcedure(
                        converted, execute, ctx, singleReturnset: true, declareMultipleResultSetVariable: false, ref helperDynamicSqlIdentifier));
                    continue;
                }

                newBody.Add(converted);
            }
        }
        // This second pass catches consumed assignments that only appear after wrapping or
        // lowering, nested inside SfStat or TSqlStat.
        newBody.RemoveAll(statement => IsConsumedDynamicSqlAssignment(statement, ctx));
        if (canLower &&
            TSqlForwardGotoSkipShape.Rewrite(newBody, forwardSkipClaim, ctx.ItemInstance) is { } skipBodyStatements)
        {
            newBody = skipBodyStatements;
        }
        // Marking runs even when the rewrite succeeded, so any jump the rewrite left behind is
        // reported.
        TSqlForwardGotoSkipShape.MarkUnconsumedJumps(newBody, ctx, EwiProcessor, forwardSkipClaim);
        if (canLower &&
            TSqlBatchExitLabelShape.Rewrite(newBody, exitLabelClaim, ctx.ItemInstance) is { } withoutExitLabel)
        {
            newBody = withoutExitLabel;
        }
        else
        {
            TSqlBatchExitLabelShape.MarkUnconsumed(newBody, ctx, EwiProcessor, exitLabelClaim);
        }
        // The capture flag is read and cleared in one place so that the next batch starts without
        // it.
        var hadCapturedResultSet = ctx.BatchDynamicSqlResultSetCaptured;
        ctx.BatchDynamicSqlResultSetCaptured = false;

        // The inline shortcut applies only when nothing needs a block: no result sets, no captured
        // rows, no hoisted declarations and exactly one EXEC statement.
        if (ctx.TotalResultSet == 0 && !hadCapturedResultSet
            && (ctx.AnonymousBlockDeclarations is null || ctx.AnonymousBlockDeclarations.Count == 0)
            && node.Statements.Count == 1
            && node.Statements[0] is TSqlsStat singleStat
            && singleStat.Statement is SqlExecute)
        {
            // A single EXEC with no result set stays inline.
            result = node;
            RecordStringBatch(frame, emittedAsBlock: false, ctx);
            // The inline path has to reset the same per-batch context state as the block path at
            // the end of this method.
            ctx.StaticSpExecuteSqlTexts.Clear();
            ctx.BatchToAnonymousBlock = false;
            ctx.BindRemainingBatchAsScriptingVariables = false;
            ctx.CurrentResultSet = 1;
            return true;
        }

        if (ctx.TotalResultSet > 0)
        {
            ctx.AnonymousBlockDeclarations ??= [];
            TSqlToSSReturnResultsetsEmitter.GetReturnVariableDeclaration(
                ctx.TotalResultSet, ctx.AnonymousBlockDeclarations, BlockResultSetConst);
            newBody = CompoundHandler.AddReturnResultSet(newBody, ctx.TotalResultSet, ctx, BlockResultSetConst);
        }
        else if (hadCapturedResultSet)
        {
            ctx.AnonymousBlockDeclarations ??= [];
            // The call's rows are dynamic and returned as the block's single
            // result set, so the block's return variable takes the dynamic type.
            TSqlToSSReturnResultsetsEmitter.GetReturnVariableDeclaration(
                1, ctx.AnonymousBlockDeclarations, BlockResultSetConst, initializeEmpty: false);
            // Returns are rewritten before the result-set return is appended, so that only the
            // original returns are retyped.
            newBody = RetypeReturnsForCapturedRows(newBody, ctx);
            newBody = CompoundHandler.AddReturnResultSet(newBody, 1, ctx, BlockResultSetConst);
        }
        else if (CompoundHandler.ShouldAddDefaultReturn(newBody, ctx))
        {
            newBody = CompoundHandler.AddDefaultReturn(newBody);
        }
        TSqlToSSCursorUtils.MarkUninitializedCursorsAsError(ctx, ctx.AnonymousBlockDeclarations, newBody);

        var newCompoundStat = Sf.CompoundStat(ObtainDeclareValue(ctx), newBody);
        nvarcharVariables.Add(RestoreHoistedDeclarationMarkers(
            newCompoundStat, frame, ctx, out var blockRetainedAnonymousScope));
        RecordStringBatch(frame, blockRetainedAnonymousScope, ctx);
        result = TSqls.Batch(nvarcharVariables, go: node.Go);

        // Now we can empty the declarations with the values from the unit
        ctx.AnonymousBlockDeclarations?.Clear();
        ctx.StaticSpExecuteSqlTexts.Clear();
        ctx.BatchToAnonymousBlock = false;
        ctx.BindRemainingBatchAsScriptingVariables = false;
        ctx.CurrentResultSet = 1;
        return true;
    }

    // The dyn-sql result set is captured into a dynamic block variable, so each
    // return is rewritten to return that single result set.
    private List<ISqlStatement> RetypeReturnsForCapturedRows(
        List<ISqlStatement> statements, TSqlToSnowContext ctx)
    {
        var retypedReturns = new HashSet<SqlReturnStatement>(ReferenceEqualityComparer.Instance);
        var rewritten = TSqlCapturedResultSetReturnRewriter.Rewrite(statements, original =>
        {
            retypedReturns.Add(original);
            return original.Copy(TSqlToSSReturnResultsetsEmitter.EmitSingleResultSetReturn(BlockResultSetConst).ReturnValue, ctx);
        }, ctx);
        TSqlCapturedResultSetReturnRewriter.MarkUnreachedReturns(
            ctx.ScalarReturns, retypedReturns, ctx, EwiProcessor);
        return rewritten ?? statements;
    }

    private static void RecordStringBatch(
        TSqlBatchGotoClaimFrame? frame, bool emittedAsBlock, TSqlToSnowContext ctx)
    {
        if (frame is { IsDynamicSqlString: true } && !ctx.IsEmbeddedInProceduralBlock)
        {
            ctx.ExecutedStringParameters?.RecordBatch(
                emittedAsBlock, returnsResultSet: ctx.TotalResultSet > 0);
        }
    }

    /// <summary>
    /// Rebuilds the block's statement with the hoisted declaration markers:
    /// opening markers are placed before it and closing markers after it.
    /// Closing markers inside the block that pair with an opening marker are
    /// pruned from the block and moved after it.
    /// </summary>
    private TSqlsStat RestoreHoistedDeclarationMarkers(
        SfCompoundStat block, TSqlBatchGotoClaimFrame? frame, TSqlToSnowContext ctx,
        out bool delimitsBlock)
    {
        delimitsBlock = false;
        // A Snowflake Scripting block at the top level ends with END; so the next statement
        // starts on its own.
        var term = TSqls.StatementTermination(StatementTerminationEnum.Semicolon);
        if (frame is not { HoistedDeclarationMarkers: { Count: > 0 } })
        {
            return TSqls.Stat(block, term);
        }
        // Marker text is compared ordinally and duplicates are dropped, so each marker is emitted
        // once even if it was recorded more than once.
        var seen = new HashSet<string>(StringComparer.Ordinal);
        var opening = new List<IComment>();
        var closing = new List<IComment>();
        var pairNames = new HashSet<string>(StringComparer.Ordinal);
        foreach (var comment in frame.HoistedDeclarationMarkers)
        {
            var text = MarkerText(comment);
            if (text is null || !seen.Add(text))
            {
                continue;
            }
            if (IsClosingMarker(text))
            {
                closing.Add(comment);
                continue;
            }
            opening.Add(comment);
            pairNames.Add(MarkerName(text));
        }
        // A closing marker inside the block is moved after it only when its name matches an
        // opening marker; unpaired closers stay where they are.
        block = block.PruneComments((_, _, comment, _) =>
        {
            var text = MarkerText(comment);
            if (text is null || !IsClosingMarker(text) || !pairNames.Contains(MarkerName(text)))
            {
                return false;
            }
            if (seen.Add(text))
            {
                closing.Add(comment);
            }
            return true;
        }, ctx);
        // The block counts as delimited only when at least one opening marker precedes it.
        delimitsBlock = opening.Count > 0;
        return TSqls.Stat(block, term).AddOriginalComments(new Dictionary<CommentPos, List<IComment>>
        {
            [CommentPos.Above] = opening,
            [CommentPos.Right] = closing,
        }, null);
    }

    private static string? MarkerText(IComment comment) =>
        MarkerCommentFilter.IsAnalyzerMarker(comment) && comment is BlockComment block
            ? string.Concat(block.Lines).Trim()
            : null;

    // ">>" then the closing counterpart name.
    private static bool IsClosingMarker(string text) =>
        text.StartsWith(">>", StringComparison.Ordinal);

    // Name portion of a marker, with any "#" or "~" suffix dropped.
    private static string MarkerName(string text)
    {
        // This assumes every marker text starts with a two-character prefix; a shorter text would
        // throw here.
        var body = text[2..]; // drop the leading "<<" or ">>"
        var hash = body.IndexOfAny(['#', '~']);
        return hash < 0 ? body : body[..hash];
    }

    private SqlDeclareStatement? ObtainDeclareValue(TSqlToSnowContext ctx)
    {
        // Declarations of variables that were replaced by native dynamic-SQL aliases are removed
        // before the DECLARE section is built.
        ctx.AnonymousBlockDeclarations?.RemoveAll(declaration =>
            declaration.Item is SqlLocalVariableDeclare declare
            && declare.VariablesNames.Names.Any(name =>
                ctx.NativeDynamicSqlIdentifierAliases.ContainsKey(name.GetName(NameFormat.Original))));

        // A block without declarations gets no DECLARE section at all.
        if (ctx.AnonymousBlockDeclarations is null || ctx.AnonymousBlockDeclarations.Count == 0)
        {
            return null;
        }
        return Sql.DeclareStatement(declare: true, value: Sql.DeclarationItemList(ctx.AnonymousBlockDeclarations));
    }

    private static bool IsConsumedDynamicSqlAssignment(ISqlStatement statement, TSqlToSnowContext context)
    {
        var assignment = statement as SfAssignStat ??
            (statement as TSqlStat)?.Stat as SfAssignStat ??
            (statement as SfStat)?.Stat as SfAssignStat;
        return assignment?.Name is SqlName target &&
               context.ConsumedNativeDynamicSqlVariables.Contains(target.GetName(NameFormat.Original));
    }

    private bool TryLowerDynamicSqlInsert(ISqlStatement statement, TSqlToSnowContext context, out ISqlStatement lowered)
    {
        lowered = statement;
        if (statement is not SqlInsertStatement
            {
                Body: TSqlInsertBodyStatement
                {
                    IntoBody: TSqlInsertIntoBodyStatement
                    {
                        InsertBody:
                        {
                            Value: TSqlInsertIntoExecute
                            {
                                Execute: var execute
                            }
                        }
                    }
                }
            })
        {
            return false;
        }

        // The insert target is the text before the first EXECUTE.
        var insertText = Miberia.Snow.Common.CommonUtils.PrettyPrint(statement, context.CurrentFileLocator);
        // The sp_executesql spellings are searched first, then the string forms of EXEC; the first
        // one found is used.
        var executeIndex = insertText.IndexOf(
            "EXECUTE sp_executesql", StringComparison.OrdinalIgnoreCase);
        if (executeIndex < 0)
        {
            executeIndex = insertText.IndexOf("EXEC sp_executesql", StringComparison.OrdinalIgnoreCase);
        }
        // EXEC ('SELECT ...') is the same dynamic payload in its string form.
        if (executeIndex < 0)
        {
            executeIndex = insertText.IndexOf("EXECUTE (", StringComparison.OrdinalIgnoreCase);
        }
        if (executeIndex < 0)
        {
            executeIndex = insertText.IndexOf("EXEC(", StringComparison.OrdinalIgnoreCase);
        }
        if (executeIndex < 0)
        {
            executeIndex = insertText.IndexOf("EXEC (", StringComparison.OrdinalIgnoreCase);
        }
        if (executeIndex <= 0)
        {
            return false;
        }
        var target = insertText[..executeIndex];
        if (TSqlRuntimeDynamicSqlNativeLowering.TryLower(
                execute, context, out lowered, target))
        {
            return true;
        }

        // Dynamic SQL can be executed through sp_executesql. Keep the insert
        // target visible to the lowering and let it turn the concrete
        // payload into a native Snowflake INSERT.
        if (execute.ExecuteBody is TSqlExecuteSpExecSqlBody { Parameters.Count: > 2 } execSqlBody &&
            execSqlBody.Parameters[0] is TSqlExecuteProcedureArg { Value: var firstParameter  } &&
            TSqlSpExecuteSqlNativeLowering.TryLowerInputBindings(
                execute, execSqlBody, firstParameter, context, out var loweredStatement,
                out var split, target) &&
            loweredStatement is ISqlStatement loweredDynamicSql)
        {
            if (split is TSqlNvarcharSplitDisclosure.Runtime)
            {
                // No INSERT appended after a runtime-split payload: it would
                // duplicate rows already written by the payload's own forwards.
                if (TSqlSpExecuteSqlSourceRestorer.TryRestoreInsertStatementArgument(
                        statement as SqlInsertStatement, context,
                        out var restoredInsertStatement, out _))
                {
                    lowered = restoredInsertStatement!;
                }
                else
                {
                    lowered = statement;
                }
                return true;
            }

            // A static-literal split cannot be represented, so the lowered statement is emitted
            // together with a disclosure comment.
            if (split is TSqlNvarcharSplitDisclosure.StaticLiteral)
            {
                loweredDynamicSql = TSqlUnrepresentableSplitComment.Disclose(loweredDynamicSql, context);
            }

            lowered = loweredDynamicSql!;
            return true;
        }

        // Non-parameterized sp_executesql payloads keep the raw EXECUTE body,
        // so the recovered static Snowflake block is emitted here in its place.
        if (TSqlDynamicSqlInsertExecuteHandler.TryLowerRecoveredStaticPayload(
                execute, target, context, out var recoveredDynamicSql))
        {
            lowered = recoveredDynamicSql!;
            return true;
        }

        return false;
    }
}
