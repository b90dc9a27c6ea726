/*
 * Tracks entry into and exit from CREATE PROCEDURE on the preprocess context: nesting level,
 * original routine name, implicit schema and the inside-procedure flags.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.OraToSnow;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraCreateProcedurePreProcess : OraRoutinePreProcessDelegate<SqlCreateProcedure>
    {
        protected override string RoutineType => "Procedure";

        protected override void ExtendedBeforeChildren(SqlCreateProcedure node, OraPreprocessContext ctx)
        {
            // The level is decremented again in ExtendedExitNode, so enter and exit calls must
            // stay paired.
            ctx.ProcedureEmbedmentLevel++;

            string originalProcedureName = node.SchemaQualifiedRoutineName.GetName();
            ctx.OriginalProcedureOrFunctionName = originalProcedureName;
            ctx.SetCurrentImplicitSchemaName(node.SchemaQualifiedRoutineName);

            ctx.IsInsideProcedure = true;
            ctx.IsInsideTopLevelProcedure = true;
        }

        protected override void ExtendedExitNode(SqlCreateProcedure node, OraPreprocessContext ctx)
        {
            ctx.ProcedureEmbedmentLevel--;
            ctx.OriginalProcedureOrFunctionName = string.Empty;
            ctx.CurrentImplicitSchema = string.Empty;

            // On exit the flags are set to false rather than restored to earlier values.
            ctx.IsInsideProcedure = false;
            ctx.IsInsideTopLevelProcedure = false;
        }
    }
}
