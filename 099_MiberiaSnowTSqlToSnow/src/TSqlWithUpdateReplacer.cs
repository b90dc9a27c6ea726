/*
 * Handles WITH ... UPDATE when not migrating to SnowScript. If the update doesn't write to a CTE,
 * the helper transforms it directly. Otherwise the CTE target rewriter builds a replacement from
 * the CTE and the source WITH, or returns null, which keeps the statement. Emit marks the original
 * node and wraps the result without termination.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Transact.Script.Ast;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using Miberia.Snow.TSqlToSnow.Utils.WithQuery;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.Snow.TSqlToSnow
{
    [Export(typeof(ITSqlsStatHandler))]
    public class TSqlWithUpdateReplacer : TSqlsStatHandler
    {
        internal readonly IWithUpdateHelper WithUpdateHelper;
        private readonly IWithUpdateCteTargetRewriter cteTargetRewriter;

        public override PriorityLevel SCPriority => PriorityLevel.Highest - 90;

        /// <summary>
        /// With AllowDefault the helper is null when no "Replacer" export exists; IsApplicable then
        /// returns false, which NewNodes relies on.
        /// </summary>
        [ImportingConstructor]
        public TSqlWithUpdateReplacer(
            [Import("Replacer", AllowDefault = true)] IWithUpdateHelper withUpdateHelper,
            IWithUpdateCteTargetRewriter cteTargetRewriter)
        {
            WithUpdateHelper = withUpdateHelper;
            this.cteTargetRewriter = cteTargetRewriter;
        }

        public override bool IsApplicable(TSqlsStat node, TSqlToSnowContext context)
        {
            return !context.ShouldMigrateToSnowScript &&
                node.Statement is SqlWithCte with &&
                WithUpdateHelper?.IsAppplicable(with.Statement) == true;
        }

        protected override ITSqlsStatement[] NewNodes(TSqlsStat node, TSqlToSnowContext ctx)
        {
            // Any statement other than a SqlWithCte is returned unchanged.
            if (node.Statement is not SqlWithCte with)
                return [node!];

            if (!cteTargetRewriter.WritesCte(with))
                return Emit(WithUpdateHelper.Transform(with), ctx);

            SqlDataManipulationLanguage? flag = cteTargetRewriter.BuildOrFlag(with, WithMergeReplacer.SourceWith(ctx, with), ctx);
            return flag is null
                ? [node!]
                : Emit(flag, ctx);
        }

        private static ITSqlsStatement[] Emit(SqlDataManipulationLanguage statement, TSqlToSnowContext ctx)
        {
            ctx.OriginalNode.MarkTransformation(ctx);
            var termination = (TSqlsStatementTermination)null;
            return [TSqls.Stat(statement, termination)!];
        }
    }
}
