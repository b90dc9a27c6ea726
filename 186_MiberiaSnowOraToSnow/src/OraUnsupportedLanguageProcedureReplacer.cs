/*
 * Handles procedures whose routine body is a call specification, that is, one bound through a
 * LANGUAGE clause. The procedure stays in the output but is flagged with an issue before it,
 * commented out, marked as transformed, and counted as out-of-scope lines of code. Children are
 * skipped, so nothing inside the procedure is converted.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Ora.Sql.Ast;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraUnsupportedLanguageProcedureReplacer :
        Miberia.Snow.Common.Replacers.TopLevelUnitReplaceAstDelegate<SqlCreateProcedure, SqlCreateProcedure, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override bool IsApplicable(SqlCreateProcedure node, OraToSnowContext context)
        {
            // Reads RoutineBody directly; a procedure whose source body is not a call
            // specification does not match.
            return node.RoutineBody is OraPlRoutineBody { SourceBody: OraPlCallSpecification };
        }

        protected override void InitTopLevelDependencies(SqlCreateProcedure node, OraToSnowContext ctx)
        {
            ctx.Visitor.SkipChildren();
        }

        protected override bool ReplaceTopLevel(SqlCreateProcedure node, OraToSnowContext ctx, out SqlCreateProcedure result)
        {
            result = node;

            // The issue message carries the procedure's friendly name.
            ctx.EwiProcessor.AddEwiDecoration(result, ctx, IssueName.UnsupportedLanguageClauseProcedure, CommentPos.Before, node.GetFriendlyName());

            // Here the procedure is commented out before it is marked and counted.
            PrettyPrinter.CommentOut(ctx.ItemInstance, result);

            // The transformation is recorded with the default assessment status.
            node.MarkTransformation(ctx, default(AssessmentStatus), true, true, null);

            base.OutOfScopeCodeUnitCalculator.AddOutOfScopeLinesOfCode(node, ctx.LocatorToken);

            // Returning true reports the replacement; the result is the same node, now decorated
            // and commented out.
            return true;
        }
    }
}
