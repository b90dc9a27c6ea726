/*
 * Converts a top-level Oracle CREATE PROCEDURE into a Snowflake procedure that returns a string.
 * It is skipped when the context migrates to Snowflake Scripting. BeforeChildren sets up the
 * procedural scope, parameter symbols and the inside-procedure flag before the body is visited,
 * and AfterChildren resets the flag. ReplaceProceduralScope builds the body from the old and new
 * names and emits the procedure with an object tag comment. It then adds versioning and
 * nested-routine issues and clears the implicit schema that InitTopLevelDependencies set.
 */
namespace Miberia.Snow.OraToSnow
{
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Tools.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.Snow.Assessment;
    using Miberia.Snow.Common;
    using Miberia.Snow.Issues;
    using Miberia.SnowFlake.Sql.Ast;

    /// <summary>
    /// Replaces the Oracle SqlCreateProcedure node with a Snowflake procedure.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraCreateProcedureReplacer : OraProceduralScopeReplaceAstDelegate<
        SqlCreateProcedure,
        SfCreateProcedure>
    {
        public override bool PreserveInnerComments => false;

        /// <summary>
        /// The Embedded state handler import allows a default and is passed to the base class as
        /// is.
        /// </summary>
        [ImportingConstructor]
        public OraCreateProcedureReplacer(
            [Import("Embedded", AllowDefault = true)]
            ISqlCodeUnitStateHandler embeddedUnitStateHandler)
            : base(embeddedUnitStateHandler)
        {

        }

        protected override bool IsApplicable(SqlCreateProcedure node, OraToSnowContext context)
        {
            // Ignore top level procedures if they will be migrated to SnowScript.
            return !context.ShouldMigrateToSnowScript;
        }

        protected override void InitTopLevelDependencies(SqlCreateProcedure node, OraToSnowContext ctx)
        {
            ctx.SetCurrentImplicitSchemaName(node.SchemaQualifiedRoutineName);
        }

        /// <summary>
        /// Context state is set before base.BeforeChildren runs, so the base logic and child
        /// replacers see the SnowScript target and the parameter symbols.
        /// </summary>
        protected override void BeforeChildren(SqlCreateProcedure node, OraToSnowContext ctx)
        {
            ctx.ProceduralContext.Update(ProceduralScope.ProceduralObjectKind.None, ProceduralScope.ProceduralObjectKind.None, Constants.TargetLanguages.SnowScript);
            ctx.ArgumentSymbols = SymbolUtils.GetProcedureParameterSymbols(ctx, node, out _);
            ctx.IsInsideProcedure = true;
            base.BeforeChildren(node, ctx);
        }

        protected override void AfterChildren(SqlCreateProcedure node, OraToSnowContext ctx)
        {
            ctx.IsInsideProcedure = false;
            base.AfterChildren(node, ctx);
        }

        protected override bool ReplaceProceduralScope(
            SqlCreateProcedure node,
            OraToSnowContext ctx,
            out SfCreateProcedure result)
        {
            var routineName = node.SchemaQualifiedRoutineName;
            // OriginalNode holds the procedure before children were replaced, so the body utility
            // gets both the possibly renamed name and the original one.
            var oldRoutineName = ((SqlCreateProcedure)ctx.OriginalNode).SchemaQualifiedRoutineName.GetName();

            var body = OraProceduralTransformationUtils.GetProceduralBody(
                node,
                routineName.GetName(),
                oldRoutineName,
                ctx,
                out _);

            var commentClause = this.ObjectTaggingProvider.GetObjectTagComment(ctx);

            result = OraProceduralTransformationUtils.EmitSfProcedure(
                routineName,
                node.ParameterList.HasValue ? node.ParameterList.Value : null,
                Sql.ReturnsDataType(Sf.StringType()),
                body,
                ctx,
                commentClause);

            OraToSnowTransformationUtils.AddObjectVersioningWarning(node, result, ctx);

            // Clears the schema set in InitTopLevelDependencies so it does not leak into later
            // top-level objects.
            ctx.CurrentImplicitSchema = string.Empty;

            if (OraDecorations.IsRoutineWithNestedRoutines(node, ctx.ItemInstance))
            {
                this.EwiProcessor.AddEwiDecoration(result, ctx, IssueName.NENESTEDROUTINES);
            }

            return true;
        }
    }
}
