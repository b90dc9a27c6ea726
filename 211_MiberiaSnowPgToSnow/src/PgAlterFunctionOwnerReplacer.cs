/*
 * Handles ALTER routine statements whose first option is an OWNER TO clause, for the GP, Nz, Pg
 * and RS to Snow contracts. The node is not rebuilt. It is decorated with the AlterFunctionOwner
 * issue, commented out by the pretty printer, marked as transformed and counted as out-of-scope
 * lines of code.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using System.ComponentModel.Composition;
using System.Linq;
using IssueName = Miberia.Snow.Issues.IssueName;

namespace Miberia.Snow.PgToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class PgAlterFunctionOwnerReplacer : TopLevelUnitReplaceAstDelegate<SqlAlterRoutineStatement, SqlAlterRoutineStatement, PgToSnowContext>
    {
        protected override void BeforeChildren(SqlAlterRoutineStatement node, PgToSnowContext ctx)
        {
            base.BeforeChildren(node, ctx);
            // Runs after the base call so this setting wins over whatever the base chose, and
            // child nodes are still visited.
            ctx.Visitor.SkipChildren(false);
        }

        protected override bool IsApplicable(SqlAlterRoutineStatement node, PgToSnowContext context)
        {
            // Only the first option is checked. An empty option list gives null, which is not a
            // PgOwnerToOption, so the statement is left alone.
            return node.Options.FirstOrDefault() is PgOwnerToOption;
        }

        protected override bool ReplaceTopLevel(SqlAlterRoutineStatement node, PgToSnowContext ctx, out SqlAlterRoutineStatement result)
        {
            // The same node comes back as the result, so everything in this method is done by
            // decorating and commenting out rather than by building a new node.
            result = node;

            ctx.EwiProcessor.AddEwiDecoration(result, ctx, IssueName.AlterFunctionOwner, default(CommentPos), "ALTER FUNCTION OWNER");
            PrettyPrinter.CommentOut(ctx.ItemInstance, result);

            node.MarkTransformation(ctx);
            OutOfScopeCodeUnitCalculator.AddOutOfScopeLinesOfCode(node, ctx.LocatorToken);

            return true;
        }
    }
}
