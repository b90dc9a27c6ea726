/*
 * Rewrites a UNION-style set operation ending in FOR JSON PATH into the same scalar JSON query
 * used for a single select. Applicability needs a top-level set operation without its own ORDER
 * BY, offset, fetch or INTO, a FOR JSON PATH clause readable from the last arm, a key tree from
 * the first arm and renderable values in every arm. NewNode then strips the FOR clause from the
 * last arm only and passes the rebuilt set operation to TSqlForJsonPathQueryBuilder.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Select;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Json
{
    /// <summary>
    /// Handles set-operation FOR JSON PATH statements. The clause is read from the last arm, while
    /// the JSON keys come from the column aliases of the first arm. Every arm must select only
    /// renderable literal values.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlForJsonPathSetOperationReplacer : TSqlSingleReplaceAstDelegate<SqlSetOperation, SqlSelect, TSqlToSnowContext>
    {
        /// <summary>
        /// Same priority as the single-select replacer.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Level10;

        protected override bool IsApplicable(SqlSetOperation node, TSqlToSnowContext context)
        {
            // Nested set operations, parenthesized selects and subqueries are declined, so only
            // the outermost set operation is rewritten.
            if (context.Parent is SqlSetOperation or SqlSetOperationPart or TSqlParenthesizedSelect or SqlSubQuery ||
                node.OrderBy.HasValue || node.ResultOffset.HasValue ||
                node.FetchFirstClause.HasValue || node.TryGetIntoClause(out _) ||
                !TSqlForJsonPathSelectReplacer.TryReadForJsonPath(GetLastArm(node), context.CurrentFileLocator, out _) ||
                !TSqlForJsonPathSelectReplacer.TryGetKeyTree(GetFirstArm(node), context.CurrentFileLocator, out _))
            {
                return false;
            }
            // Value checks run last, after the cheaper clause and key checks have passed.
            return AreAllArmValuesRenderable(node, context.CurrentFileLocator);
        }

        protected override SqlSelect NewNode(SqlSetOperation node, TSqlToSnowContext ctx)
        {
            // Options and keys come from the original node, while the possibly rewritten node
            // supplies the query that is wrapped.
            if (!(ctx.OriginalNode is SqlSetOperation original) ||
                !TSqlForJsonPathSelectReplacer.TryReadForJsonPath(GetLastArm(original), ctx.CurrentFileLocator, out var options) ||
                !TSqlForJsonPathSelectReplacer.TryGetKeyTree(GetFirstArm(original), ctx.CurrentFileLocator, out var root))
            {
                return null;
            }

            // Only the last part carries the FOR clause, so the other parts are kept unchanged.
            int lastIndex = node.Parts.Count - 1;
            var parts = new Sequence<ISqlQuery>(node.Parts.Select((part, index) =>
            {
                if (index != lastIndex)
                    return part;
                var lastPart = (SqlSetOperationPart)part;
                // The cast holds because IsApplicable already required every part to be a
                // SqlSetOperationPart over a select.
                return lastPart.Copy(null, TSqlForClauseRemover.WithoutForClause((SqlSelect)lastPart.Query, ctx), ctx);
            }));
            var query = node.Copy(null, parts, null, null, null, ctx);

            // Columns are matched by position, so every arm feeds the keys taken from the first
            // arm's aliases or column names.
            return TSqlForJsonPathQueryBuilder.Build(query, root, options);
        }

        /// <summary>
        /// Checks the left arm and then each part; a part that is not a SqlSetOperationPart over a
        /// select makes the whole statement inapplicable.
        /// </summary>
        private static bool AreAllArmValuesRenderable(SqlSetOperation node, AstLocatorToken locator)
        {
            if (!TSqlForJsonPathSelectReplacer.AreValuesRenderable(node.Left as SqlSelect, locator))
                return false;
            foreach (var part in node.Parts)
            {
                if (!(part is SqlSetOperationPart setPart) ||
                    !TSqlForJsonPathSelectReplacer.AreValuesRenderable(setPart.Query as SqlSelect, locator))
                    return false;
            }
            return true;
        }
        private static SqlSelect GetFirstArm(SqlSetOperation node) => node.Left as SqlSelect;
        /// <summary>
        /// Returns null when there are no parts or the last part is not a select, which makes
        /// TryReadForJsonPath return false.
        /// </summary>
        private static SqlSelect GetLastArm(SqlSetOperation node) => !node.Parts.Any() ? null : (node.Parts[node.Parts.Count - 1] as SqlSetOperationPart)?.Query as SqlSelect;
    }
}
