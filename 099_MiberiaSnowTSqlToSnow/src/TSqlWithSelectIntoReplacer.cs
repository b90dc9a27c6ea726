/*
 * Statement handler for WITH bodies that WithSelectIntoTransformation recognizes, used only when
 * the context is not migrating to SnowScript. It replaces the statement with the single statement
 * returned by Transform, emitted with no explicit termination.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils.WithQuery;
using Miberia.Transact.Script.Ast;
using SnowFlake.Common.Script.Ast;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.Snow.TSqlToSnow
{
    [Export(typeof(ITSqlsStatHandler))]
    public class TSqlWithSelectIntoReplacer : TSqlsStatHandler
    {
        private readonly WithSelectIntoTransformation withSelectIntoTransformation;

        [ImportingConstructor]
        public TSqlWithSelectIntoReplacer(WithSelectIntoTransformation withSelectIntoTransformation)
        {
            this.withSelectIntoTransformation = withSelectIntoTransformation;
        }

        public override PriorityLevel SCPriority => PriorityLevel.Highest - 90;

        public override bool IsApplicable(TSqlsStat node, TSqlToSnowContext context)
        {
            return !context.ShouldMigrateToSnowScript &&
                node.Statement is SqlWithCte with &&
                WithSelectIntoTransformation.IsAppplicable(with.Statement);
        }

        public override bool ReplaceNode(TSqlsStat node, TSqlToSnowContext ctx, out ITSqlsStatement[] result)
        {
            // Marking comes before Transform runs, so it is recorded even if Transform fails.
            ctx.OriginalNode.MarkTransformation(ctx);

            var create = withSelectIntoTransformation.Transform((SqlWithCte)node.Statement);
            var termination = (TSqlsStatementTermination)null;
            // Exactly one statement replaces the original.
            result = [TSqls.Stat(create, termination)!];
            return true;
        }
    }
}
