/*
 * Converts a T-SQL CREATE PROCEDURE node into a Snowflake CREATE PROCEDURE when the context asks
 * for Snowflake Scripting output. The migrated name and parameter symbols are set up in the
 * context first. BeforeChildren and AfterChildren are paired: they set and then restore
 * per-procedure context state while the body's children are converted, including a stack that
 * saves the outer reads-nest-level flag. ReplaceTopLevel then emits the procedure, renames
 * numbered procedure versions, resets the execute-as and PolyBase flags, decides inline
 * eligibility, and attaches comments and issue markers.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.DynamicSql.Markers;
using Miberia.Snow.Common.InlineProcedures;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.SnowFlake.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;

namespace Miberia.Snow.TSqlToSnow
{
    using Miberia.Transact.Script.Ast;
    using static Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils.TSqlOwnerRightsProcedureBody;
    using static Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineEmitter;

    /// <summary>
    /// Exported under both contract names, so the same replacer serves the Sy and TSql pipelines.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlToSSCreateProcedureReplacer : TSqlTopLevelObjectReplaceAstDelegate<SqlCreateProcedure, SfCreateProcedure>
    {
        /// <summary>
        /// Used only by RunsAsOwnerWithoutExecuteAs, to check the source language.
        /// </summary>
        private readonly IMigrationDataService migrationDataService;

        [ImportingConstructor]
        public TSqlToSSCreateProcedureReplacer(IMigrationDataService migrationDataService)
        {
            this.migrationDataService = migrationDataService;
        }

        public override Common.PriorityLevel SCPriority => Common.PriorityLevel.PreAny;

        /// <summary>
        /// Comments are not preserved automatically because ReplaceTopLevel copies parameter
        /// comments itself and restores the original comments through MarkerCommentFilter.
        /// </summary>
        public override bool AutoPreserveComments => false;

        protected override void InitTopLevelDependencies(SqlCreateProcedure node, TSqlToSnowContext ctx)
        {
            // The name provider picks the naming rules for this routine name, and GetNewName gives
            // the migrated name that is stored as the context's current procedure name.
            var nameProvider = TSqlNameProvider.ForRoutineName(ctx, node.SchemaQualifiedRoutineName);
            var migratedProcedureName = nameProvider.GetNewName(node.SchemaQualifiedRoutineName);
            ctx.ProcedureOrFunctionName = migratedProcedureName.GetName(NameFormat.QualifiedIdentifierString);
            // Parameter symbols stay on the context while the body converts and are set back to
            // null in ReplaceTopLevel.
            ctx.ArgumentSymbols = SymbolUtils.GetProcedureParameterSymbols(ctx, node, out _);
            // Cleared here and again after emission, so parameter types recorded for a previous
            // procedure cannot leak into this one.
            ctx.SnowScriptParameterDataTypes.Clear();
        }

        protected override bool IsApplicable(SqlCreateProcedure node, TSqlToSnowContext context)
        {
            return context.ShouldMigrateToSnowScript;
        }

        protected override void BeforeChildren(SqlCreateProcedure node, TSqlToSnowContext ctx)
        {
            // Children set this flag when they convert a PolyBase external table, and
            // ReplaceTopLevel reads it to decide how to build the routine name.
            ctx.ConvertedPolyBaseExternalTableInProcedure = false;
            // Undone by DecreaseEmbeddedLevel in AfterChildren, so the level stays balanced across
            // nested procedure conversions.
            ctx.IncreaseEmbeddedLevel();
            ctx.IsInsideProcedure = true;
            ctx.ProcedureDatabaseName = GetProcedureDatabaseName(node, ctx);
            ctx.SessionTableScope = TSqlSessionTableCallGraph.GetScope(node, ctx);
            // The outer value is saved on the stack, and this procedure starts with the flag
            // false; AfterChildren pops it back.
            ctx.ProcedureReadsNestLevelStack.Push(ctx.ProcedureReadsNestLevel);
            ctx.ProcedureReadsNestLevel = false;
            base.BeforeChildren(node, ctx);
        }

        protected override bool ReplaceTopLevel(SqlCreateProcedure node, TSqlToSnowContext ctx, out SfCreateProcedure result)
        {
            var routineName = node.SchemaQualifiedRoutineName;
            // When the body converted a PolyBase external table, the name is collapsed into one
            // simple identifier built from the normalized name with its delimiters stripped.
            if (ctx.ConvertedPolyBaseExternalTableInProcedure)
            {
                var routineNameWithoutPolyBaseSuffix = CommonUtils.StripIdentifierDelimiters(routineName.GetName(NameFormat.NormalizedNameNoBrackets));
                routineName = SqlEmit.Instance.SimpleName((SqlIdent)routineNameWithoutPolyBaseSuffix);
            }
            // This must be computed before the execute-as flags are reset below, because it reads
            // ProcedureHasExecuteAsClause. The OR keeps any owner-rights flag that the children
            // already set.
            var runsAsOwner = RunsAsOwnerWithoutExecuteAs(node, routineName, ctx);
            ctx.ProcedureExecutedAsOwner |= runsAsOwner;
            var body = new SfRoutineBody.Builder(AddEWIsForUnssuportedRoutineCharacteristics(node, ctx) as SfRoutineBody);

            // The original node is preferred for comments and version numbering because the node
            // being replaced may already have been rewritten; the current node is the fallback.
            var originalNode = ctx.OriginalNode as SqlCreateProcedure ?? node;
            var parameters = CommentUtils.CopyNodeComments(originalNode.ParameterList.Value,
                            EmbeddedCommentsBehavior.All);

            var commentClause = this.ObjectTaggingProvider.GetObjectTagComment(ctx);
            result = EmitProcedure(routineName, node.ParameterList.Value, ctx, body.Build(), parameters, commentClause);
            // Renaming uses the original node because its ProcedureStart carries the version
            // number.
            result = RenameNumberedProcedureVersion(originalNode, result, ctx);
            // These resets run after emission so the next procedure starts with clean execute-as,
            // PolyBase and parameter state.
            ctx.ResultSetToReturnDeclaration?.Clear();
            ctx.ArgumentSymbols = null;
            ctx.SnowScriptParameterDataTypes.Clear();
            ctx.ProcedureExecutedAsCaller = false;
            ctx.ProcedureExecutedAsOwner = false;
            ctx.ProcedureHasExecuteAsClause = false;
            ctx.ConvertedPolyBaseExternalTableInProcedure = false;

            // Eligibility is judged against the converted result. A null result means no
            // pre-conversion flag existed, so the procedure is not inlined and no marker is
            // attached.
            var inlineEligibility = ComputeFinalEligibility(originalNode, ctx, result);
            if (inlineEligibility != null && inlineEligibility.IsInline)
            {
                result = Common.InlineProcedures.InlineProcedureEmit.MakeInline(result, ctx);
            }

            // Original comments are restored after any inlining, so the inline form also keeps
            // them.
            MarkerCommentFilter.PreserveOriginalCommentsExceptMarkers(node, ref result, ctx, PreserveInnerComments);
            AttachInlineProcedureMarker(inlineEligibility, result, ctx);
            // The decoration goes on the routine body, not on the whole procedure.
            if (runsAsOwner)
            {
                EwiProcessor.AddEwiDecoration(result.RoutineBody, ctx, IssueName.RoutineExecutedAsOwnerNotSupported);
            }
            return true;
        }

        /// <summary>
        /// Returns the procedure unchanged when the original has no version number. For version 2,
        /// WithVersionSuffix builds a new name. If it returns null, a not-nameable issue is added
        /// and the original name is kept. Otherwise a renamed copy is returned, decorated with the
        /// old name, the version text and the new name.
        /// </summary>
        private SfCreateProcedure RenameNumberedProcedureVersion(SqlCreateProcedure originalProcedure, SfCreateProcedure procedure, TSqlToSnowContext ctx)
        {
            if (!TSqlNumberedProcedure.TryGetRenamedVersion(originalProcedure.ProcedureStart, out int version))
            {
                return procedure;
            }

            var originalName = procedure.SchemaQualifiedRoutineName;
            var renamedProcedureName = TSqlNumberedProcedure.WithVersionSuffix(originalName, version, ctx);
            if (renamedProcedureName is null)
            {
                TSqlNumberedProcedure.AddVersionNotNameableEwi(EwiProcessor, procedure, originalName, version, ctx);
                return procedure;
            }

            var renamedProcedure = procedure.Copy(schemaQualifiedRoutineName: renamedProcedureName,
                                                  trackerTokenSource: ctx);
            EwiProcessor.AddEwiDecoration(renamedProcedure,
                                          ctx,
                                          IssueName.ProcedureVersionFlattened,
                                          default,
                                          originalName.GetName(NameFormat.QualifiedNameDoubleQuotesUpperCase),
                                          version.ToString(CultureInfo.InvariantCulture),
                                          renamedProcedureName.GetName(NameFormat.QualifiedNameDoubleQuotesUpperCase));
            return renamedProcedure;
        }

        /// <summary>
        /// Copies the pre-conversion reasons and unresolved object names into an accumulator, then
        /// adds any disqualifiers found in the converted body, so the final verdict covers both the
        /// source and the output.
        /// </summary>
        private InlineProcedureEligibility ComputeFinalEligibility(SqlCreateProcedure originalProcedure,
                                                                   TSqlToSnowContext ctx,
                                                                   SfCreateProcedure converted)
        {
            var preFlag = originalProcedure.GetInlineProcedureEligibility(ctx.ItemInstance);
            if (preFlag is null)
            {
                return null;
            }

            var accumulator = new InlineProcedureEligibilityAccumulator();
            foreach (var reason in preFlag.Reasons)
            {
                accumulator.AddReason(reason);
            }
            foreach (var name in preFlag.UnresolvedObjectNames)
            {
                accumulator.AddUnresolvedObject(name);
            }

            Common.InlineProcedures.InlineProcedureBodyAnalyzer.CollectBodyDisqualifiers(converted, accumulator);
            return accumulator.Build();
        }

        /// <summary>
        /// An unresolved hybrid assumption takes precedence over plain ineligibility. An eligible
        /// result with no such assumption gets no decoration.
        /// </summary>
        private void AttachInlineProcedureMarker(InlineProcedureEligibility eligibility,
                                                 SfCreateProcedure result,
                                                 TSqlToSnowContext ctx)
        {
            if (eligibility is null)
            {
                return;
            }

            if (eligibility.HasUnresolvedHybridAssumption)
            {
                EwiProcessor.AddEwiDecoration(result,
                                              ctx,
                                              IssueName.ObjectReferenceNotResolvedForHybridInlineSqlTable,
                                              default,
                                              eligibility.GetUnresolvedObjectListText());
            }
            else if (!eligibility.IsInline)
            {
                EwiProcessor.AddEwiDecoration(result,
                                              ctx,
                                              IssueName.InlineProcedureBodyNotEligible,
                                              default,
                                              eligibility.GetReasonListText());
            }
        }

        /// <summary>
        /// Mirrors BeforeChildren: it lowers the embedded level, clears the per-procedure database
        /// and session-table scope, and restores the saved reads-nest-level flag.
        /// </summary>
        protected override void AfterChildren(SqlCreateProcedure node, TSqlToSnowContext ctx)
        {
            ctx.DecreaseEmbeddedLevel();
            ctx.IsInsideProcedure = false;
            ctx.ProcedureDatabaseName = string.Empty;
            ctx.SessionTableScope = TSqlProcedureSessionTableScope.Empty;
            ctx.BodyStartCreateTableStatements?.Clear();
            // If the stack is empty, TryPop fails and the flag becomes false; otherwise it takes
            // the value pushed in BeforeChildren.
            ctx.ProcedureReadsNestLevel = ctx.ProcedureReadsNestLevelStack.TryPop(out var savedReadsNestLevel) && savedReadsNestLevel;
            base.AfterChildren(node, ctx);
        }

        /// <summary>
        /// For a three-part name such as db.schema.proc, returns the first part without delimiters.
        /// Otherwise it falls back to the current USE database, or an empty string when there is
        /// none.
        /// </summary>
        private static string GetProcedureDatabaseName(SqlCreateProcedure node, TSqlToSnowContext ctx)
        {
            var routineName = node.SchemaQualifiedRoutineName;
            var nameParts = new List<string>();
            TSqlNameProvider.ForRoutineName(ctx, routineName).SplitName(routineName, ref nameParts);
            return nameParts.Count == 3
                ? CommonUtils.StripIdentifierDelimiters(nameParts[0])
                : CommonUtils.StripIdentifierDelimiters(ctx.CurrentUseDatabaseName ?? string.Empty);
        }

        /// <summary>
        /// True only for a Transact source language (compared case-insensitively), with no EXECUTE
        /// AS clause and an SfRoutineBody body. The routine name is resolved to its migrated form
        /// before the body is asked about owner rights.
        /// </summary>
        private bool RunsAsOwnerWithoutExecuteAs(
            SqlCreateProcedure node,
            SqlName routineName,
            TSqlToSnowContext ctx)
        {
            if (!string.Equals(
                    migrationDataService.SourceLanguage,
                    "Transact",
                    System.StringComparison.OrdinalIgnoreCase) ||
                ctx.ProcedureHasExecuteAsClause ||
                node.RoutineBody is not SfRoutineBody body)
            {
                return false;
            }

            var resolvedRoutineName = TSqlNameProvider
                .ForRoutineName(ctx, routineName)
                .GetNewName(routineName);
            return body.RunsWithOwnerRights(resolvedRoutineName, ctx.ItemInstance);
        }

        /// <summary>
        /// Adds the EXECUTE AS issue only when a clause exists that is neither CALLER nor OWNER,
        /// and adds a separate issue for FOR REPLICATION. It decorates and returns the node's own
        /// body object.
        /// </summary>
        private SqlRoutineBody AddEWIsForUnssuportedRoutineCharacteristics(SqlCreateProcedure node, TSqlToSnowContext ctx)
        {
            var body = node.RoutineBody;
            if(ctx != null && ctx.ProcedureHasExecuteAsClause && (!ctx.ProcedureExecutedAsCaller && !ctx.ProcedureExecutedAsOwner))
            {
                EwiProcessor.AddEwiDecoration(body, ctx, IssueName.ExecuteAsNotSupported);
            }
            if(ctx.ProcedureExecutedForReplication)
            {
                EwiProcessor.AddEwiDecoration(body, ctx, IssueName.ExecutedForReplicationIsNotSupported);
            }
            return body;
        }
    }
}
