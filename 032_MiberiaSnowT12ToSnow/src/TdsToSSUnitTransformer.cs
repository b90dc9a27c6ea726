/*
 * Turns one parsed script unit into a single EXECUTE IMMEDIATE statement whose $$ body is a
 * compound block with a declare section, the translated statements and an exception handler.
 * EnterNode registers the unit, opens its catalog scope and decorates parse errors. Transform then
 * pulls SET statements into declarations, marks error-level patterns, and emits the body either
 * directly or, when labels exist, as a loop of IF sections keyed on SC_LABEL. AfterChildren
 * depends on Transform having filled localCtx: it adds warnings and generated declarations, guards
 * empty bodies and closes the scope. Statements queued in ctx.PostExecuteImmediateStats are
 * emitted right after the EXECUTE IMMEDIATE.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using Miberia.SnowFlake.Script.Ast;
using Miberia.Snow.T12ToSnow.Lineage;
using Miberia.Common.SymbolTable;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// A transformer delegate for T12 Scripts to Snow for Scripts unit
    /// </summary>
    [Export("Script->Snow", typeof(IExtensibleAstDelegate))]
    public class TdsToSSUnitTransformer : TdBaseTransformAstDelegate<TdsUnit, T12ScriptsToSnowTransformerContext, ScriptsUnitToSnowLocalContext>
    {
        /// <summary>
        /// Size of the drop-if-exists pattern: ERRORLEVEL with severity 0, a DROP, an IF testing
        /// the error code, and a second ERRORLEVEL. The scan loop stops at Count minus this value
        /// so that i + 3 stays in range; with 6 statements, i runs from 0 to 2.
        /// </summary>
        private const int DropIfExistsPatternLength = 4;
        /// <summary>
        /// Compared with the trimmed text of a severity number. It starts the drop pattern, and in
        /// the remapping pass it clears a key.
        /// </summary>
        private const string ZeroSeverity = "0";
        /// <summary>
        /// Key used when a severity has no error-code parameter, or none of its three forms is set.
        /// </summary>
        private const string UnknownErrorCode = "UNKNOWN";

        /// <summary>
        /// Can be null; Transform reads it through ?. and then treats the unit as having no labels.
        /// </summary>
        private readonly ILabelHandler LabelHandler;
        private readonly ITdsImportInformationCollector ImportInformationCollector;
        private readonly ITdsRunInformationCollector RunInformationCollector;
        private readonly IBteqRunChainIndex BteqRunChainIndex;

        /// <summary>
        /// Imported under the contract name "Unit" with AllowDefault, and used in EnterNode to
        /// register each unit.
        /// </summary>
        private readonly ISqlCodeUnitStateHandler codeUnitStateHandler;

        [ImportingConstructor]
        public TdsToSSUnitTransformer(
                [Import(typeof(ILabelHandler))] ILabelHandler labelHandler,
                    ITdsImportInformationCollector importInformationCollector,
                    ITdsRunInformationCollector runInformationCollector,
                    IBteqRunChainIndex bteqRunChainIndex,
                    [Import("Unit", AllowDefault = true)] ISqlCodeUnitStateHandler codeUnitStateHandler)
        {
            // MEF composition supplies all five services, because the constructor is marked as the
            // importing one.
            this.LabelHandler = labelHandler;
            ImportInformationCollector = importInformationCollector;
            RunInformationCollector = runInformationCollector;
            BteqRunChainIndex = bteqRunChainIndex;

            this.codeUnitStateHandler = codeUnitStateHandler;
        }

        protected ISqlCodeUnitStateHandler CodeUnitStateHandler => codeUnitStateHandler;

        protected override void EnterNode(TdsUnit node, T12ScriptsToSnowTransformerContext ctx, ref ScriptsUnitToSnowLocalContext localCtx)
        {
            // Registers the unit with the replacer context before its scope is opened.
            CodeUnitStateHandler.AddCodeUnit<TdsUnit, T12ToSnowReplacerContext>(node, ctx.T12ToSnowReplacerContext);

            // Open a catalog scope for this unit. Closed in <see cref="AfterChildren"/>.
            ctx.T12ToSnowReplacerContext.TryOpenScope(node);

            // Mark every statement of this unit that failed to parse.
            DecorateUnitLevelParsingErrors(node, ctx);

            // Refine the logon/run chain information of this unit.
            Miberia.Snow.T12ToSnow.Lineage.TdsRunRefinement.Refine(node, ctx.ItemInstance, BteqRunChainIndex);
        }

        /// <summary>
        /// Adds a parsing-error marker on each statement of the unit's
        /// statement list whose inner node failed to parse.
        /// </summary>
        private void DecorateUnitLevelParsingErrors(TdsUnit node, T12ScriptsToSnowTransformerContext ctx)
        {
            // Only top-level entries that carry a terminator wrapper are inspected; other
            // unit-level items are never decorated here.
            foreach (var statWithTermination in node.Stats.OfType<IScriptStatWithTermination>())
            {
                var stat = statWithTermination.GetStat();
                // The property pattern keeps only compound nodes flagged as errors, so well-formed
                // statements fall through to continue.
                if (stat is not ICompound { IsError: true } errNode)
                {
                    continue;
                }

                var errorArgs = ParsingErrorInformationHelper.GetArgumentsForParsingError(errNode, ctx);
                // The warning is built from the arguments of the failing node and placed as a
                // comment before that node.
                EwiProcessor.AddEwiDecoration(errNode, errNode, ctx, IssueName.T12UnitLevelParsingError, CommentPos.Pre, errorArgs);
            }
        }

        protected override bool IsApplicable(TdsUnit delegator, T12ScriptsToSnowTransformerContext context, out ScriptsUnitToSnowLocalContext localCtx)
        {
            // Every unit is accepted. localCtx starts empty, and Transform fills its builders.
            localCtx = default;
            return true;
        }

        protected override void AfterChildren(TdsUnit node, T12ScriptsToSnowTransformerContext ctx, ref ScriptsUnitToSnowLocalContext localCtx)
        {
            // The flag is read after the children have been translated, so one warning covers the
            // whole unit however many references occurred. It goes before the compound block.
            if (ctx.T12ToSnowReplacerContext.HasBashVariableReference)
            {
                var processedComment = EwiProcessor.ProcessEWI(node, ctx, IssueName.T12ScriptBashOutsideUnitsProcessingError);
                NodeCommentsUtils.AddCommentsViaBuilder(localCtx.CompoundBuilder, processedComment, CommentPos.Pre, SfLanguageServices.Instance);
            }

            // The declarations go into the same list builder that SetDeclareSection stored. They
            // land after the status object, SC_LABEL and SET declarations, in generation order.
            AddGeneratedVariableDeclarations(ctx, ref localCtx);

            // Make sure every block holding formatting commands still has an
            // executable statement.
            foreach (var block in localCtx.FormattingCommandBlocks ?? new List<ISequenceBuilder<ISqlStatement>>())
            {
                // The ?? covers a localCtx whose block list was never set. Each recorded block,
                // whether the unit body or a label section, is checked on its own.
                BteqFormattingNoOpGuard.EnsureExecutable(block, ctx.ItemInstance);
            }

            // The unit body itself must not be left without an executable statement.
            if (localCtx.CompoundBuilder is SfCompoundStat.Builder rootBuilder)
            {
                // Only the compound block builder exposes the statements builder, so another
                // builder type skips the empty-body guard.
                EnsureExecutableBody(rootBuilder.StatementsBuilder, ctx);
            }

            // The label-section map that BuildLabelStateMachine published for this unit's children
            // is dropped once they are done.
            ctx.LabelSections = null;
            base.AfterChildren(node, ctx, ref localCtx);

            // Close the catalog scope opened in EnterNode.
            ctx.T12ToSnowReplacerContext.TryCloseScope(node);
        }

        /// <summary>
        /// Appends an empty statement to the unit body when none of its
        /// statements is executable, so the body stays syntactically valid.
        /// Gives up as soon as a nested builder is still open.
        /// </summary>
        private static void EnsureExecutableBody(SequenceBuilder<ISqlStatement> statements, T12ScriptsToSnowTransformerContext ctx)
        {
            // The sequence builder hands out its entries built, nested builders included.
            foreach (var item in statements)
            {
                // Each entry is tested alone, wrapped in a one-element array, and the first
                // executable one ends the search. A body with none gets the NULL statement below.
                if (item != null && EmptyBranchGuard.HasExecutableStatement(new ISqlStatement[] { item }, ctx.ItemInstance))
                {
                    return;
                }
            }

            // A NULL statement is the smallest executable statement that keeps the block valid.
            statements.Add(Sf.Stat(Sql.NullStatement()));
        }

        /// <summary>
        /// Hoists the statements collected in
        /// <see cref="T12ScriptsToSnowTransformerContext.PostExecuteImmediateStats"/>
        /// into the unit's top-level statement stream, after the EXECUTE IMMEDIATE.
        /// </summary>
        private static void DrainPostExecuteImmediateStats(ISequenceBuilder<IScriptStat> statsBuilder, T12ScriptsToSnowTransformerContext ctx)
        {
            // Statements are added in the order they were collected, after whatever statsBuilder
            // already holds, which is the EXECUTE IMMEDIATE.
            foreach (var captureStat in ctx.PostExecuteImmediateStats)
            {
                statsBuilder.Add(captureStat);
            }

            // Clearing the shared list keeps the next unit from emitting these statements a second
            // time.
            ctx.PostExecuteImmediateStats.Clear();
        }

        protected override void Transform(TdsUnit node, IBuilderSlot target, T12ScriptsToSnowTransformerContext ctx, ref ScriptsUnitToSnowLocalContext localCtx)
        {
            //--------------------------------------------
            // inputs
            //--------------------------------------------
            var statsBuilder = (ISequenceBuilder<IScriptStat>)target;
            // The stat is null here; it is filled by the EXECUTE builder below, and the statement
            // ends with a semicolon.
            var execStat = new SfsStatWithTermination.Builder(null)
            {
                Semicolon = true
            };
            // This chain builds EXECUTE IMMEDIATE $$ ... $$ and yields the body's statement list,
            // which receives exactly one compound block.
            var execStart = execStat.GetStatBuilder<SqlExecute, SqlExecute.Builder>(SqlExecute.Factory);
            execStart.ExecuteStart =
                Sql.ExecuteImmediate();
            var sqlStatements = execStart
                .GetExecuteBodyBuilder(SfExecuteDollarSignBody.Factory)
                .GetDollarSignBodyBuilder(SfDoubleDollarSignBody.Factory)
                .StatsBuilder;
            var compoundStatBuilder = sqlStatements.AddWithFactory<SfCompoundStat, SfCompoundStat.Builder>(SfCompoundStat.Factory);

            // Only entries that are script statements take part in translation; other items in
            // node.Stats are left out of the body.
            var statsBeforeLabel = node.Stats.OfType<ITdsScriptStatement>();
            // The first SET of each name is removed from the sequence here and becomes a
            // declaration. Everything after this point sees the reduced list.
            var sets = GetSetVariables(ref statsBeforeLabel);
            // Pattern detection runs before the label split, so a pattern that spans statements
            // still in one list is found.
            DetectAndMarkErrorLevelPatterns(statsBeforeLabel, ctx);
            BteqOsRmCleanupMarker.Mark(statsBeforeLabel, ctx);

            // The handler rebinds statsBeforeLabel through its out argument and returns the
            // labels. With no handler the list stays unchanged and labels is empty.
            var labels = LabelHandler?.GetLabelsWithStats(statsBeforeLabel, out statsBeforeLabel) ?? new List<LabelValue>();

            // Mark the IF branches of the unit and its labels.
            BteqFormattingNoOpGuard.MarkIfBranches(statsBeforeLabel, labels, ctx);

            // Set before any child is translated, so the children and AfterChildren reach the same
            // compound block and block list.
            localCtx.CompoundBuilder = compoundStatBuilder;
            localCtx.FormattingCommandBlocks = new List<ISequenceBuilder<ISqlStatement>>();

            // The collectors and these markers get the full node.Stats, SET statements included.
            // The comment-out, formatting and empty-section markers get the reduced list plus the
            // labels.
            ImportInformationCollector.Collect(node.Stats, statsBuilder, ctx);
            RunInformationCollector.Collect(node.Stats, statsBuilder, ctx);
            BteqPageBreakCommentOutMarker.Mark(node.Stats, ctx);
            BteqFormattingCommentOutMarker.Mark(statsBeforeLabel, labels, ctx);
            BteqFormattingBlockMarker.Mark(node.Stats, ctx);
            BteqMessageOutBlockMarker.Mark(node.Stats, ctx);
            BteqEmptySectionMarker.Mark(statsBeforeLabel, labels, ctx);

            // With labels, the body becomes the label loop. BuildLabelStateMachine sets the
            // exception section itself, so this path returns before the code below.
            if (labels.Any())
            {
                ctx.UnitHasLabels = true;
                // Because labels is non-empty here, the declare section also gets SC_LABEL.
                SetDeclareSection(ref compoundStatBuilder, statsBeforeLabel, labels, sets, ctx, ref localCtx);
                BuildLabelStateMachine(compoundStatBuilder, statsBeforeLabel, labels, localCtx.FormattingCommandBlocks, ctx);
                // The EXECUTE is added only once its body is fully built, and the drained
                // statements follow it.
                statsBuilder.AddWithBuilder(execStat);
                DrainPostExecuteImmediateStats(statsBuilder, ctx);
                return;
            }

            // No labels: the declare section holds only the status object, the SETs and later
            // generated declarations.
            SetDeclareSection(ref compoundStatBuilder, statsBeforeLabel, labels, sets, ctx, ref localCtx);
            // In the label path these two markers run per section inside AddLabelSection, so here
            // they run once on the whole body.
            BteqStrayTerminatorMarker.Mark(statsBeforeLabel, ctx);
            BteqRetryRemovalMarker.Mark(statsBeforeLabel, ctx);
            // The remaining statements are wrapped in a sequence, built, and translated into the
            // compound block's statement list.
            new SequenceBuilder<ITdsScriptStatement>(statsBeforeLabel.ToList()).Build().SetTarget(compoundStatBuilder.StatementsBuilder, ctx);

            // Remember the body when it holds formatting commands.
            if (BteqFormattingNoOpGuard.HasFormattingCommand(statsBeforeLabel))
            {
                localCtx.FormattingCommandBlocks.Add(compoundStatBuilder.StatementsBuilder);
            }

            // Same catch-all handler as in the label path.
            compoundStatBuilder.Exception = GetExceptionSection(ctx);
            statsBuilder.AddWithBuilder(execStat);
            DrainPostExecuteImmediateStats(statsBuilder, ctx);
        }

        private static List<TdsSetVariable> GetSetVariables(ref IEnumerable<ITdsScriptStatement> statsBeforeLabel)
        {
            // Order is kept in both lists. SET a, SET B, SET A gives the declarations [a, B] and
            // leaves SET A in the body as an assignment, because names are compared ignoring case.
            var setVariableList = new List<TdsSetVariable>();
            var remainingStats = new List<ITdsScriptStatement>();
            foreach (var stat in statsBeforeLabel)
            {
                if (stat is TdsStatementSColon { Statement: TdsSetVariable setVariable } && !setVariableList.Any(s => s.Name.Text.Equals(setVariable.Name.Text, System.StringComparison.OrdinalIgnoreCase)))
                {
                    setVariableList.Add(setVariable);
                }
                else
                {
                    remainingStats.Add(stat);
                }
            }

            // The caller's sequence is replaced through ref by the statements that were not taken.
            statsBeforeLabel = remainingStats;
            return setVariableList;
        }

        private static void DetectAndMarkErrorLevelPatterns(IEnumerable<ITdsScriptStatement> statsBeforeLabel, T12ScriptsToSnowTransformerContext ctx)
        {
            // Materialised once, because the pattern scan needs indexed access and both passes
            // must see the same sequence.
            var stats = statsBeforeLabel.ToList();
            // First pass: find each run of the four-statement pattern and mark its nodes.
            for (var i = 0; i <= stats.Count - DropIfExistsPatternLength; i++)
            {
                if (stats[i] is not TdsStatementSColon activeErrorLevel || activeErrorLevel.Statement is not TdsErrorLevel)
                {
                    continue;
                }

                // The first ERRORLEVEL must set severity 0. An empty result from
                // GetFirstSeverityValue also rejects it.
                if (GetFirstSeverityValue((TdsErrorLevel)activeErrorLevel.Statement) != ZeroSeverity)
                {
                    continue;
                }

                // The second statement must be a top-level SQL statement that is a DROP; it
                // becomes the statement rewritten as IF EXISTS.
                if (stats[i + 1] is not TdsStatementSColon { Statement: ISqlTopLevelStatement dropStatement } activeDrop || dropStatement is not IDropStatement)
                {
                    continue;
                }

                // The third statement must be an IF with the error-code keyword on either side of
                // a binary condition.
                if (stats[i + 2] is not TdsStatementSColon { Statement: TdsIf ifNode } activeStatusIf || !IsIfErrorLevel(ifNode, out TdsStatusCodeKeyWord secondErrorLevel))
                {
                    continue;
                }

                // The fourth statement can be any ERRORLEVEL; its severity is not checked.
                if (stats[i + 3] is not TdsStatementSColon { Statement: TdsErrorLevel } activeResetErrorLevel)
                {
                    continue;
                }

                // The three surrounding statements are marked consumed, and the DROP is marked to
                // become DROP IF EXISTS.
                TdDecorations.MarkConsumedByDropIfExistsPattern(activeErrorLevel, ctx.ItemInstance);
                TdDecorations.MarkDropStatementForIfExists(dropStatement, ctx.ItemInstance);
                TdDecorations.MarkConsumedByDropIfExistsPattern(activeStatusIf, ctx.ItemInstance);
                TdDecorations.MarkConsumedByDropIfExistsPattern(activeResetErrorLevel, ctx.ItemInstance);

                // Collect the comments that sit on the four source nodes of the
                // pattern so they are kept on the drop statement.
                var collectedComments = new List<IComment>();
                // Comments from all four nodes, the DROP included, are flattened into one list so
                // none are lost.
                foreach (var sourceNode in new[] { activeErrorLevel, activeDrop, activeStatusIf, activeResetErrorLevel })
                {
                    var collected = Common.CommentUtils.CopyNodeComments(sourceNode, EmbeddedCommentsBehavior.All);
                    if (collected != null)
                    {
                        collectedComments.AddRange(NodeCommentsUtils.GetFlatComments(collected));
                    }
                }

                if (collectedComments.Any())
                {
                    TdDecorations.MarkDropPatternCollectedComments(dropStatement, ctx.ItemInstance, collectedComments);
                }

                // Together with the loop's i++, this moves 4 places. A match at 0 resumes at 4, so
                // patterns never overlap.
                i += 3;
            }

            // Second pass: holds the error-code keys that a live ERRORLEVEL has mapped to a
            // nonzero severity. Keys are compared ignoring case.
            var activeRemappings = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var stat in stats)
            {
                // Consumed pattern ERRORLEVELs are skipped here, so their severity 0 and their
                // reset never change the active set.
                if (stat is TdsStatementSColon { Statement: TdsErrorLevel activeScopedErrorLevel } activeStatement && !TdDecorations.IsConsumedByDropIfExistsPattern(activeStatement, ctx.ItemInstance))
                {
                    UpdateActiveRemappings(activeScopedErrorLevel, activeRemappings);
                    continue;
                }

                // Error-code references are marked only while no remapping is active. After
                // ERRORLEVEL maps key X to severity 4, later IFs stay unmarked until X is mapped
                // back to 0.
                if (activeRemappings.Count == 0 &&
                    stat is TdsStatementSColon { Statement: var statementInstruction } decoratedStatement)
                {
                    switch (statementInstruction)
                    {
                        case TdsIf decoratedIf:
                            // The pattern's own IF is left alone, because the DROP rewrite already
                            // covers it.
                            if (TdDecorations.IsConsumedByDropIfExistsPattern(decoratedStatement, ctx.ItemInstance))
                            {
                                continue;
                            }

                            if (IsIfErrorLevel(decoratedIf, out var errorLevelKeyword))
                            {
                                TdDecorations.MarkTreatAsErrorCode(errorLevelKeyword, ctx.ItemInstance);
                            }

                            // An IF can wrap an EXIT or QUIT that returns the error code; that
                            // keyword is marked as well.
                            var nestedExitOrQuit = GetNestedExitOrQuit(decoratedIf.Instruction);
                            if (nestedExitOrQuit != null && IsExitOrQuitErrorLevel(nestedExitOrQuit, out var nestedExitErrorLevelKeyword))
                            {
                                TdDecorations.MarkTreatAsErrorCode(nestedExitErrorLevelKeyword, ctx.ItemInstance);
                            }

                            break;

                        // A top-level EXIT or QUIT whose argument is the error-code keyword.
                        case TdsExitOrQuit exitOrQuit when IsExitOrQuitErrorLevel(exitOrQuit, out var exitErrorLevel):
                            TdDecorations.MarkTreatAsErrorCode(exitErrorLevel, ctx.ItemInstance);
                            break;
                    }
                }
            }
        }

        private static string GetFirstSeverityValue(TdsErrorLevel node)
        {
            if (!node.Parameters.HasValue2)
            {
                // With no severity list, the empty string never equals "0", so the pattern is
                // rejected.
                return string.Empty;
            }

            // The first severity that carries a number decides; later severities are ignored.
            foreach (var severity in node.Parameters.Value2.SeverityPunctuator)
            {
                if (severity.N.HasValue)
                {
                    return severity.N.Value.Text.Trim();
                }
            }

            return string.Empty;
        }

        private static bool IsIfErrorLevel(TdsIf node, [NotNullWhen(true)] out TdsStatusCodeKeyWord? errorLevelKeyword)
        {
            errorLevelKeyword = null;
            // Only a binary operation at the root of the condition is examined. Left is checked
            // before Right, and the first error-code keyword is returned.
            if (node.Conditions is TdsBinaryOperation binaryOperation)
            {
                foreach (var side in new IAst[] { binaryOperation.Left, binaryOperation.Right })
                {
                    if (side is TdsStatusCodeKeyWord statusCode && statusCode.Keyword.Kind == Miberia.T12Data.Script.Ast.Keyword.ErrorCode)
                    {
                        errorLevelKeyword = statusCode;
                        return true;
                    }
                }
            }

            return false;
        }

        private static TdsExitOrQuit? GetNestedExitOrQuit(ITdsScriptStatement instruction)
        {
            // The inner command of an IF may be wrapped in a
            // <see cref="TdsStatementSColon"/>, so unwrap that before
            // checking for the quit/exit shape.
            return instruction switch
            {
                TdsExitOrQuit exitOrQuit => exitOrQuit,
                TdsStatementSColon { Statement: TdsExitOrQuit nestedExitOrQuit } => nestedExitOrQuit,
                _ => null,
            };
        }

        private static bool IsExitOrQuitErrorLevel(TdsExitOrQuit node, [NotNullWhen(true)] out TdsStatusCodeKeyWord? errorLevelKeyword)
        {
            errorLevelKeyword = null;
            // Needs an argument whose first alternative is present; an EXIT with any other
            // argument form is not an error-code exit.
            if (node.Argument is not { HasValue: true, Value: { Arguments.HasValue1: true } })
            {
                return false;
            }

            var keyword = node.Argument.Value.Arguments.Value1;
            if (keyword.Keyword.Kind != Miberia.T12Data.Script.Ast.Keyword.ErrorCode)
            {
                return false;
            }

            errorLevelKeyword = keyword;
            return true;
        }

        private static void UpdateActiveRemappings(TdsErrorLevel node, HashSet<string> activeRemappings)
        {
            // An ERRORLEVEL without severities leaves the active set unchanged.
            if (!node.Parameters.HasValue2)
            {
                return;
            }

            foreach (var severity in node.Parameters.Value2.SeverityPunctuator)
            {
                // A severity counts only when it has both a number and an error-code parameter.
                if (severity.N is not { HasValue: true } || severity.SeverityParameter is not { HasValue: true })
                {
                    continue;
                }

                var key = GetErrorCodeKey(severity);
                // Severity 0 removes the key and any other value adds it. Adding twice or removing
                // a missing key is harmless, because the set has no duplicates.
                if (severity.N.Value.Text.Trim() == ZeroSeverity)
                {
                    activeRemappings.Remove(key);
                }
                else
                {
                    activeRemappings.Add(key);
                }
            }
        }

        private static string GetErrorCodeKey(TdsSeverity severity)
        {
            if (severity.SeverityParameter is not { HasValue: true } parameter)
            {
                return UnknownErrorCode;
            }

            // The forms are tried in the order Value1, Value3, Value2.
            var errorCode = parameter.Value.ErrorCode;
            if (errorCode.HasValue1)
            {
                return errorCode.Value1.Text.Trim();
            }

            if (errorCode.HasValue3)
            {
                return errorCode.Value3.Text.Trim();
            }

            if (errorCode.HasValue2)
            {
                // A list form becomes one key joined with commas, so codes a, b, c give "a,b,c".
                // That is a different key from any single code.
                return string.Join(",", errorCode.Value2.ErrNos.LiteralPunctuator.Select(l => l.Text.Trim()));
            }

            return UnknownErrorCode;
        }

        private void SetDeclareSection(ref SfCompoundStat.Builder compoundStatBuilder, IEnumerable<ITdsScriptStatement> statsBeforeLabels, IEnumerable<LabelValue> labels, List<TdsSetVariable> sets, T12ScriptsToSnowTransformerContext ctx, ref ScriptsUnitToSnowLocalContext localCtx)
        {
            // Declares the block's DECLARE section and returns its item list. Every later
            // declaration for this unit is appended to this list.
            var declareSectionBuilder = compoundStatBuilder.GetDeclareSectionBuilder<SqlDeclareStatement, SqlDeclareStatement.Builder>(SqlDeclareStatement.Factory);

            // set declare keyword in script
            declareSectionBuilder.Declare = true;

            var declareSectionItemList = declareSectionBuilder
                .GetValueBuilder<SqlDeclarationItemList, SqlDeclarationItemList.Builder>(SqlDeclarationItemList.Factory);

            // status variable of OBJECT type
            var nameList = new List<SqlName>
            {
                Sql.SimpleName(ctx.StatusVariablesObjectName),
            };

            // Builds OBJECT_CONSTRUCT('SQLCODE', 0). The 0 is built as a name expression, so it is
            // emitted bare rather than quoted.
            var functionCall = Sql.FunctionExpr(
                 name: Sql.SingleNameExpr("OBJECT_CONSTRUCT"),
                 argumentList: Sql.ArgumentList(new List<SqlArgumentBase>() {
                    Sql.Argument(Sql.LiteralExpr("SQLCODE")),
                    Sql.Argument(Sql.SingleNameExpr("0"))
                }));
            var functionAssignmentValue = Sql.AssignEqual(assign: Sql.AssignOperator(AssignOperators.Equal));
            // The status object is declared first, as OBJECT, and initialised to the success value
            // above. The exception handler overwrites it on error.
            var statusObjectDeclare = Sql.LocalVariableDeclare(
                variablesNames: Sql.NameList(nameList),
                dataType: Sql.DataTypeAttribute(
                    dataType: Sf.ObjectType()),
                assignExpression: Sql.LocalVariableAssignExpression(functionAssignmentValue, functionCall));

            // item for status object declare
            var statusObjectDeclareItem = Sql.DeclarationItemWithSemiColon(statusObjectDeclare);
            declareSectionItemList.ListBuilder.Add(statusObjectDeclareItem);

            // Stored so AfterChildren can append generated declarations after these.
            localCtx.DeclarationBuilder = declareSectionItemList.ListBuilder;

            // add all user variables
            if (sets.Any())
            {
                // Each SET translates itself into a declaration item in the same list.
                sets.ForEach(set => set.SetTarget(declareSectionItemList.ListBuilder, ctx));
            }

            // SC_LABEL is declared only when the unit has labels, since only the label loop reads
            // it.
            if (!labels.Any())
            {
                return;
            }

            // SC_PROCESS
            var functionAssignmentValueVarchar = Sql.AssignEqual(assign: Sql.AssignOperator(AssignOperators.Equal));
            var stringValue = Sql.LiteralExpr("SC_PROCESS");
            var varcharType = Sql.DataTypeAttribute(
                dataType: Sql.SimpleDataType(
                    typeAlias: Sql.TypeAliasKeyword(SqlTypeAlias.VARCHAR)));
            // SC_LABEL VARCHAR = 'SC_PROCESS', so the first pass of the loop matches the section
            // of statements before the first label.
            var labelVariableDeclare = Sql.LocalVariableDeclare(
                variablesNames: Sql.NameList(new List<SqlName>() { Sql.SimpleName("SC_LABEL") }),
                dataType: varcharType,
                assignExpression: Sql.LocalVariableAssignExpression(functionAssignmentValueVarchar, stringValue));

            // item for label declare
            var labelDeclareItem = Sql.DeclarationItemWithSemiColon(labelVariableDeclare);
            declareSectionItemList.ListBuilder.Add(labelDeclareItem);
        }

        private void BuildLabelStateMachine(SfCompoundStat.Builder compoundStatBuilder, IEnumerable<ITdsScriptStatement> statsBeforeLabels, IEnumerable<LabelValue> labels, List<ISequenceBuilder<ISqlStatement>> formattingCommandBlocks, T12ScriptsToSnowTransformerContext ctx)
        {
            // loop within all sections
            var loopBuilder = compoundStatBuilder.StatementsBuilder
                .AddWithFactory<SfStat, SfStat.Builder>(SfStat.Factory);
            // A semicolon-terminated LOOP is appended to the compound block, and every section is
            // placed inside its body.
            loopBuilder.Semicolon = true;
            var loopBodyBuilder = loopBuilder
                .GetStatBuilder<SqlLoop, SqlLoop.Builder>(SqlLoop.Factory).GetBodyBuilder();
            // The flag sets the closing END on the loop body.
            loopBodyBuilder.End_ = true;

            // queue of labels: each section ends with the node of the label that follows it
            var labelsAux = new Queue<LabelValue>(labels);

            // Section keys of the labels of this unit.
            var labelSections = TdsLabelSections.Create(statsBeforeLabels, labels.ToList());
            // Published so that child translations can look up section keys; AfterChildren clears
            // it.
            ctx.LabelSections = labelSections;

            // inner code of the first section
            var inputStats = statsBeforeLabels.ToList();

            // The first label is dequeued before the loop, which keeps the queue one label ahead
            // of the foreach. With labels L1 and L2, SC_PROCESS gets the leading statements plus
            // L1's node, and L1's section gets its statements plus L2's node.
            if (labelsAux.TryDequeue(out var firstLabel))
            {
                inputStats.Add(firstLabel.LabelNode);
            }
            AddLabelSection(loopBodyBuilder.StatementsBuilder, "SC_PROCESS", inputStats, formattingCommandBlocks, ctx);

            // inner code of the rest of sections
            foreach (var label in labels)
            {
                var labelInputStats = label.LabelStats.ToList();
                // The last label finds the queue empty, so its section holds only its own
                // statements.
                if (labelsAux.TryDequeue(out var nextLabel))
                {
                    labelInputStats.Add(nextLabel.LabelNode);
                }

                // Each label's section is keyed by the key that TdsLabelSections gives its node,
                // not by SC_PROCESS.
                AddLabelSection(loopBodyBuilder.StatementsBuilder, labelSections.KeyOf(label.LabelNode), labelInputStats, formattingCommandBlocks, ctx);
            }

            // Leave the loop if no section matched.
            loopBodyBuilder.StatementsBuilder.Add(Sf.Stat(Sql.FlowInterruptionStatement(
                FlowInterruptionAction.Leave,
                null,
                null,
                null), true));

            // return 0 after the loop
            compoundStatBuilder.StatementsBuilder.Add(Sf.Stat(
                Sql.ReturnStatement(Sql.SignedNumericLiteral(0)), true));

            // exception
            compoundStatBuilder.Exception = GetExceptionSection(ctx);
        }

        private void AddLabelSection(SequenceBuilder<ISqlStatement> loopStatementsBuilder, string sectionName, IEnumerable<ITdsScriptStatement> sectionStats, List<ISequenceBuilder<ISqlStatement>> formattingCommandBlocks, T12ScriptsToSnowTransformerContext ctx)
        {
            // Each section becomes IF (SC_LABEL = 'sectionName') with its statements inside,
            // appended in order to the loop body.
            var conditionalIfBuilder = loopStatementsBuilder
                .AddWithFactory<SfStat, SfStat.Builder>(SfStat.Factory);
            conditionalIfBuilder.Semicolon = true;
            var conditionalIfStatement = conditionalIfBuilder
                .GetStatBuilder<SqlIfStatement, SqlIfStatement.Builder>(SqlIfStatement.Factory);
            conditionalIfStatement.ConditionalExpression = Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(Sql.Eql(Sql.SingleNameExpr("SC_LABEL"), Sql.LiteralExpr(sectionName))));

            // These markers run per section, because the label path skips them in Transform.
            BteqStrayTerminatorMarker.Mark(sectionStats, ctx);
            BteqRetryRemovalMarker.Mark(sectionStats, ctx);
            // The section's statements are translated directly into the IF body.
            new SequenceBuilder<ITdsScriptStatement>(sectionStats.ToList()).Build().SetTarget(conditionalIfStatement.StatementsBuilder, ctx);

            // Remember this section's body when it holds formatting commands.
            if (BteqFormattingNoOpGuard.HasFormattingCommand(sectionStats))
            {
                // The IF body is recorded so that AfterChildren can add an executable statement if
                // formatting commands leave it empty.
                formattingCommandBlocks.Add(conditionalIfStatement.StatementsBuilder);
            }
        }

        private SqlExceptionHandlerSection GetExceptionSection(T12ScriptsToSnowTransformerContext ctx)
        {
            // The handler catches OTHER, so every error raised in the block reaches it.
            var exceptionOther = Sf.ExceptionOther();

            // status variable assignment inside exception other
            var functionCall = GetObjectConstructorWithErrorsVariables();

            // On error, the status object is set to an object holding SQLCODE, SQLERRM and
            // SQLSTATE.
            var statusSnowflakeVariableAssign = Sf.Stat(Sf.AssignStat(
                name: Sql.SimpleName(ctx.StatusVariablesObjectName),
                expr: functionCall), true);

            var exceptionActions = new List<ISqlStatement> {
                statusSnowflakeVariableAssign,
            };

            // The handler uses CONTINUE, and its only action is the status assignment.
            var continueHandler = Sql.ConditionHandlerKeyword(ConditionHandler.Continue);
            var exceptionHandler = Sf.ExceptionHandler(
                true,
                Sequence.Create<SqlExceptionCondition, SqlComma>(exceptionOther),
                Sql.ContinueOrExitWithHandler(continueHandler),
                true,
                exceptionActions);
            // Wraps the single handler in an EXCEPTION section, the form the compound block's
            // Exception property takes.
            return Sql.ExceptionHandlerSection(
                DeclareOrExceptionKeyword.Exception,
                null,
                false,
                new List<SqlExceptionHandler>() { exceptionHandler });
        }

        private SqlExpr GetObjectConstructorWithErrorsVariables()
        {
            // Each of these names gives a key/value pair in the object built below.
            var unitErrorVariableList = new List<string>() {
                    "SQLCODE",
                    "SQLERRM",
                    "SQLSTATE",
            };

            return GetObjectConstructorWithVariablesList(unitErrorVariableList);
        }

        private SqlExpr GetObjectConstructorWithVariablesList(List<string> variableNameList)
        {
            var arguments = new List<SqlArgumentBase>();
            foreach (var variableName in variableNameList)
            {
                // Each name adds two arguments: the quoted name as key and the bare name as value.
                // Three names give six arguments, 'SQLCODE', SQLCODE, and so on.
                arguments.Add(Sql.Argument(Sql.LiteralExpr(variableName)));
                arguments.Add(Sql.Argument(Sql.SingleNameExpr(variableName)));
            }

            var argumentList = Sql.ArgumentList(arguments);

            return Sql.FunctionExpr(Sql.SingleNameExpr("OBJECT_CONSTRUCT"), argumentList);
        }

        private static void AddGeneratedVariableDeclarations(T12ScriptsToSnowTransformerContext ctx, ref ScriptsUnitToSnowLocalContext localCtx)
        {
            // The declarations keep the order in which they were generated during the children's
            // translation.
            foreach (var declaration in ctx.T12ToSnowReplacerContext.GeneratedVariableDeclarations)
            {
                localCtx.DeclarationBuilder.Add(declaration);
            }
        }
    }
}
