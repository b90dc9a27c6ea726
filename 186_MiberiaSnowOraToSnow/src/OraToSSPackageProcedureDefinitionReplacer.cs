/*
 * Converts a procedure defined inside an Oracle package into a Snowflake CREATE PROCEDURE,
 * applying only when migrating to Snowflake Scripting inside a package and never to a valid nested
 * procedure. Before children are visited, it resets per-procedure context state, raises the
 * embedded level, records any owner-lookup IN OUT parameter and gathers BULK COLLECT INTO targets.
 * After children, it clears the owner-lookup state and lowers the level. The replacement returns
 * VARCHAR, carries a tag comment and is marked as a split candidate when the splitter stored its
 * source.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.DynamicSql.Markers;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;
using Miberia.Snow.Constants;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSPackageProcedureDefinitionReplacer : OraProceduralScopeReplaceAstDelegate<OraPlProcedureDefinition, SfCreateProcedure>
    {
        /// <summary>
        /// Package Replacer wants to be the first to be applied and then their children being iterated.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Highest;

        /// <summary>
        /// Package Declaration definition is merely an informational structure, the information is copied inside the CreateProcedure
        /// Too low-level comments (like the ones contained in the declaration of formal parameters) are not important (and do not
        /// align to vertical comment attachment)
        /// </summary>
        public override bool AutoPreserveComments => false;

        /// <summary>
        /// Both imports allow a default, so either field can be null.
        /// </summary>
        private readonly OraPackageSplitter PackageSplitter;
        internal readonly IOutParameterHelper OutParameterHelper;

        [ImportingConstructor]
        public OraToSSPackageProcedureDefinitionReplacer(
            [Import("Embedded", AllowDefault = true)] ISqlCodeUnitStateHandler embeddedUnitStateHandler,
            [Import(AllowDefault = true)] OraPackageSplitter? packageSplitter,
            [Import(AllowDefault = true)] IOutParameterHelper? outParameterHelper
        ) : base(embeddedUnitStateHandler)
        {
            PackageSplitter = packageSplitter;
            OutParameterHelper = outParameterHelper;
        }

        protected override bool IsApplicable(OraPlProcedureDefinition node, OraToSnowContext context)
        {
            // Requiring a current package name means a procedure outside a package is not handled
            // by this replacer.
            return context.ShouldMigrateToSnowScript
                && !string.IsNullOrEmpty(context.CurrentPackageName)
                && !(node is ISqlNestedProcedureDefinition nested && Decorations.IsValidNestedProcedure(nested, context.ItemInstance));
        }

        protected override void InitTopLevelDependencies(OraPlProcedureDefinition node, OraToSnowContext ctx)
        {
            ctx.ProcedureOrFunctionName = node.Heading.Name.GetName();
        }

        protected override void BeforeChildren(OraPlProcedureDefinition node, OraToSnowContext ctx)
        {
            // The context keeps these counters and scratch collections between procedures.
            // Resetting them here stops one procedure's numbering or scratch variables from
            // carrying into the next.
            ctx.ExecuteImmediateSelectIntoCounter = 0;
            ctx.PackageCursorState.ResetCounters();
            ctx.PackageVariableSelectIntoScratchVariables.Clear();
            // The embedded level raised here is lowered in AfterChildren, and the two calls must
            // stay paired.
            ctx.IncreaseEmbeddedLevel();
            //The context needs to clear previously held procedures or functions
            // Its target is a Snowflake Scripting procedure: IsSnowScriptTarget, which the OraToSS body replacers check, reads that.
            ctx.ProceduralContext.Update(ProceduralScope.ProceduralObjectKind.None, ProceduralScope.ProceduralObjectKind.Procedure,
                TargetLanguages.SnowScript);

            // Clearing first ensures a value from an earlier procedure cannot survive when no
            // owner-lookup parameter is found.
            ctx.PackageOwnerLookupInOutParameterName = string.Empty;
            ctx.UsePackageOwnerLookupInOutInput = false;
            if (OraToSSPackageOwnerLookupReplacer.TryGetOwnerLookupInOutParameter(
                    node, ctx, out var ownerLookupParameterName))
            {
                ctx.PackageOwnerLookupInOutParameterName = ownerLookupParameterName;
                ctx.UsePackageOwnerLookupInOutInput = true;
            }

            // Targets are read only from a routine body whose source is a declare-section body. A
            // missing or different body sets them to null.
            ctx.BulkCollectIntoTargets = node.RoutineBody.HasValue
                && node.RoutineBody.Value is OraPlRoutineBody { SourceBody: OraPlProcedureDeclareSectionBody declareSection }
                ? OraDecorations.GetBulkCollectIntoTargets(declareSection, ctx.ItemInstance)
                : null;

            base.BeforeChildren(node, ctx);
        }

        protected override void AfterChildren(OraPlProcedureDefinition node, OraToSnowContext ctx)
        {
            // The owner-lookup state is cleared again on exit so it does not leak into whatever
            // the visitor handles next.
            ctx.PackageOwnerLookupInOutParameterName = string.Empty;
            ctx.UsePackageOwnerLookupInOutInput = false;

            ctx.DecreaseEmbeddedLevel();
            base.AfterChildren(node, ctx);
        }

        protected override bool ReplaceProceduralScope(OraPlProcedureDefinition node, OraToSnowContext ctx, out SfCreateProcedure result)
        {
            var name = OraCreatePackageTransformationUtils.GetProceduralObjectNewName(
                node.Heading.Name, ctx, SourceCalculator);

            var tagComment = ObjectTaggingProvider.GetObjectTagComment(ctx);

            // The emitted procedure always declares RETURNS VARCHAR, whatever the source declares,
            // and uses SQL as its language.
            result = OraProceduralTransformationUtils.EmitSfProcedure(
                name,
                node.Heading.ParametersList.Value,
                Sql.ReturnsDataType(
                    Sql.SimpleDataType(
                        Sql.TypeAliasKeyword(SqlTypeAlias.Varchar))),
                node.RoutineBody.Value,
                ctx,
                tagComment,
                Miberia.SnowFlake.Sql.Ast.LanguageName.SQL);

            // The splitter import allows a default; without a splitter the marking is skipped.
            if (PackageSplitter?.IsSourceStored(ctx.CurrentFileName, ctx.OriginalNode.GetHashCode()) == true)
            {
                // The hash code of the original node is both the key checked with the splitter and
                // the value stored on the result.
                result.SetSplitObjectCandidateDecoration(ctx.OriginalNode.GetHashCode(), ctx.ItemInstance);
            }

            // The result is passed by ref so this call can replace it. Original comments are
            // copied except marker comments, with inner comments controlled by
            // PreserveInnerComments.
            MarkerCommentFilter.PreserveOriginalCommentsExceptMarkers(node, ref result, ctx, PreserveInnerComments);

            // Returning true reports that a replacement was produced.
            return true;
        }
    }
}
