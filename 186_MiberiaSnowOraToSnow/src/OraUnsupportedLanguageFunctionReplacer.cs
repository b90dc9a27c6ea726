/*
 * Handles functions whose body is a call specification, that is, one bound through a LANGUAGE
 * clause. The function is kept but commented out, flagged with an issue before it, marked as
 * transformed, and counted as out-of-scope lines of code. The visitor skips the function's
 * children, so nothing inside it is converted.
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
    public class OraUnsupportedLanguageFunctionReplacer :
        Miberia.Snow.Common.Replacers.TopLevelUnitReplaceAstDelegate<SqlCreateFunction, SqlCreateFunction, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override bool IsApplicable(SqlCreateFunction node, OraToSnowContext context)
        {
            // A body that is not an OraPlRoutineBody, or one whose source body is not a call
            // specification, does not match.
            return node.Body.Value is OraPlRoutineBody { SourceBody: OraPlCallSpecification };
        }

        protected override void InitTopLevelDependencies(SqlCreateFunction node, OraToSnowContext ctx)
        {
            ctx.Visitor.SkipChildren();
        }

        protected override bool ReplaceTopLevel(SqlCreateFunction node, OraToSnowContext ctx, out SqlCreateFunction result)
        {
            result = node;

            // The issue message carries the function's friendly name.
            ctx.EwiProcessor.AddEwiDecoration(result, ctx, IssueName.UnsupportedLanguageClauseFunction, CommentPos.Before, node.GetFriendlyName());

            // The transformation is recorded with the default assessment status.
            node.MarkTransformation(ctx, default(AssessmentStatus), true, true, null);

            // The function's lines are counted as out of scope before it is commented out.
            base.OutOfScopeCodeUnitCalculator.AddOutOfScopeLinesOfCode(node, ctx.LocatorToken);
            PrettyPrinter.CommentOut(ctx.ItemInstance, result);

            // Returning true reports the replacement; the result is the same node, now decorated
            // and commented out.
            return true;
        }
    }
}
