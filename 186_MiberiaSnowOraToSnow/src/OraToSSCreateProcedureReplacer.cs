using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Common.DynamicSql.Markers;
using Miberia.Snow.Common.InlineProcedures;
using Miberia.Snow.Common.ProceduralScope;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Converts a CREATE PROCEDURE into a Snowflake procedure, resetting per-procedure context
    /// state before the body is visited and restoring it afterwards.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSCreateProcedureReplacer
        : OraProceduralScopeReplaceAstDelegate<SqlCreateProcedure, SfCreateProcedure>
    {
        private readonly ISqlDataTypeMapper dataTypeMapper;

        [ImportingConstructor]
        public OraToSSCreateProcedureReplacer(
            [Import("Embedded", AllowDefault = true)]ISqlCodeUnitStateHandler embeddedUnitStateHandler,
            [Import("Ora->Snow")] ISqlDataTypeMapper dataTypeMapper
        ) : base(embeddedUnitStateHandler)
        {
            this.dataTypeMapper = dataTypeMapper;
        }

        public override bool AutoPreserveComments => false;

        protected override bool IsApplicable(SqlCreateProcedure node, OraToSnowContext context)
        {
            return context.ShouldMigrateToSnowScript;
        }

        protected override void InitTopLevelDependencies(SqlCreateProcedure node, OraToSnowContext ctx)
        {
            // Set implicit schema so column references in the procedure body can be qualified as SCHEMA.TABLE.COL
            ctx.SetCurrentImplicitSchemaName(node.SchemaQualifiedRoutineName);

            // Derive unqualified procedure name
            var routineName = node.SchemaQualifiedRoutineName.GetName();
            // Cleared again in ReplaceProceduralScope so later routines do not inherit this name.
            ctx.ProcedureOrFunctionName = routineName;

            // Populate parameter symbols via the standard SymbolUtils path
            ctx.ArgumentSymbols = SymbolUtils.GetProcedureParameterSymbols(ctx, node, out _);
        }

        protected override void BeforeChildren(SqlCreateProcedure node, OraToSnowContext ctx)
        {
            // Reset per-procedure cursor counter so temp cursor names are unique and predictable within each procedure
            ctx.TemporaryCursorCounter = 0;
            // Reset per-procedure cursor FOR loop variable tracking
            ctx.CursorForLoopVariableNames.Clear();
            // Reset per-procedure EXECUTE IMMEDIATE select-into counter
            ctx.ExecuteImmediateSelectIntoCounter = 0;
            // Reset per-procedure package-cursor state so it cannot bleed across procedure bodies.
            ctx.PackageCursorState.ResetCounters();
            // Treat every create procedure node as an embedded script.
            ctx.IncreaseEmbeddedLevel();
            // Paired with the DecreaseEmbeddedLevel and flag reset in AfterChildren; both must
            // stay balanced.
            ctx.IsInsideProcedure = true;
            // Reset procedural scope context so state from a previous procedure body does not leak; its target is a
            // Snowflake Scripting procedure (IsSnowScriptTarget, which the OraToSS body replacers check, reads that).
            ctx.ProceduralContext.Update(ProceduralObjectKind.None, ProceduralObjectKind.Procedure, Constants.TargetLanguages.SnowScript);
            // Initialize nested PROCEDURE declaration registry.
            ctx.NestedProceduresNames = new System.Collections.Generic.HashSet<string>(
                System.StringComparer.OrdinalIgnoreCase);
            // Resolve the BULK COLLECT INTO targets from the procedure body so
            // OraToSSBulkCollectIterationReplacer can validate the IF guard against them.
            ctx.BulkCollectIntoTargets =
                node.RoutineBody is OraPlRoutineBody { SourceBody: OraPlProcedureDeclareSectionBody procDeclBody }
                    ? OraDecorations.GetBulkCollectIntoTargets(procDeclBody, ctx.ItemInstance)
                    : null;
            // The base call runs last so everything it visits sees the reset counters and freshly
            // resolved BULK COLLECT targets.
            base.BeforeChildren(node, ctx);
        }

        protected override bool ReplaceProceduralScope(SqlCreateProcedure node, OraToSnowContext ctx, out SfCreateProcedure result)
        {
            var schemaName = node.SchemaQualifiedRoutineName;

            var tagComment = ObjectTaggingProvider.GetObjectTagComment(ctx);

            result = OraProceduralTransformationUtils.EmitSfProcedure(
                schemaName,
                node.ParameterList.HasValue ? node.ParameterList.Value : null,
                returnsType: Sql.ReturnsDataType(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar))),
                node.RoutineBody,
                ctx,
                tagComment,
                Miberia.SnowFlake.Sql.Ast.LanguageName.SQL);

            // DBMS_SQL.RETURN_RESULT: when the helper recognizes the pattern it returns a rewritten procedure.
            var sqlSource = ctx.OriginalNode as SqlCreateProcedure;
            // OriginalNode is used because `node` may already have been altered by child
            // replacements, whereas the rewriter needs the source form.
            if (sqlSource != null
                && OraDbmsSqlReturnResultRewriter.TryRewriteReturnResult(
                       sqlSource, result, dataTypeMapper, ctx, EwiProcessor, out var dbmsSqlRewrittenResult))
            {
                result = dbmsSqlRewrittenResult;
            }

            // Clear implicit schema to avoid bleeding into subsequent routines
            ctx.CurrentImplicitSchema = string.Empty;
            ctx.ProcedureOrFunctionName = string.Empty;

            // After the body has been emitted, combine the declaration and body eligibility signals;
            // emit the procedure inline when it is eligible and record the generation counters.
            var inlineEligibility = ComputeFinalEligibility(ctx, result);
            // Eligibility is computed on the emitted result, because body disqualifiers are only
            // detectable after conversion.
            if (inlineEligibility is { IsInline: true })
            {
                result = InlineProcedureEmit.MakeInline(result, ctx);
            }
            CountInlineProcedureGeneration(inlineEligibility);
            OraToSnowTransformationUtils.AddObjectVersioningWarning(node, result, ctx);
            MarkerCommentFilter.PreserveOriginalCommentsExceptMarkers(node, ref result, ctx, PreserveInnerComments);
            // Runs after comment preservation so the issue comment is placed at the start of the
            // final result.
            AttachInlineProcedureMarker(inlineEligibility, result, ctx);
            return true;
        }

        private void CountInlineProcedureGeneration(InlineProcedureEligibility? eligibility)
        {
            // The counters are bumped only for inline output; the assumptions counter is a subset
            // of the generated count.
            if (eligibility == null || !eligibility.IsInline)
            {
                return;
            }
            SourceCalculator.Add("HybridInlineProceduresGenerated", 1);
            if (eligibility.HasUnresolvedHybridAssumption)
            {
                SourceCalculator.Add("HybridInlineProceduresGeneratedWithAssumptions", 1);
            }
        }

        private void AttachInlineProcedureMarker(InlineProcedureEligibility? eligibility, SfCreateProcedure result, OraToSnowContext ctx)
        {
            if (eligibility == null)
            {
                return;
            }

            // An unresolved-assumption marker takes precedence; a non-inline procedure with
            // assumptions gets only this one.
            if (eligibility.HasUnresolvedHybridAssumption)
            {
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.MigratedWithAssumptions, CommentPos.Start,
                    eligibility.GetUnresolvedObjectListText());
                return;
            }

            if (!eligibility.IsInline)
            {
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.NonInlineProcedureSkeleton, CommentPos.Start,
                    eligibility.GetReasonListText());
            }
        }

        private InlineProcedureEligibility? ComputeFinalEligibility(
            OraToSnowContext ctx,
            SfCreateProcedure converted)
        {
            // Null means no eligibility data, in which case no inlining, counters or markers are
            // applied.
            if (ctx.OriginalNode is not SqlCreateProcedure sqlSource) return null;
            var declarationReport = InlineProcedureDecorations.GetInlineProcedureEligibility(sqlSource, ctx.ItemInstance);
            if (declarationReport is null) return null;
            var accumulator = new InlineProcedureEligibilityAccumulator();
            foreach (var reason in declarationReport.Reasons) accumulator.AddReason(reason);
            foreach (var unresolved in declarationReport.UnresolvedObjectNames) accumulator.AddUnresolvedObject(unresolved);
            InlineProcedureBodyAnalyzer.CollectBodyDisqualifiers(converted, accumulator);
            return accumulator.Build();
        }

        protected override void AfterChildren(SqlCreateProcedure node, OraToSnowContext ctx)
        {
            ctx.DecreaseEmbeddedLevel();
            ctx.IsInsideProcedure = false;
            base.AfterChildren(node, ctx);
        }
    }
}
