using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Replacer that handles legacy SqlLegacy* binary operations and TSQL-specific operators.
    ///
    /// The legacy comparison operations SqlLegacyDifferent, SqlLegacyGtEq, SqlLegacyLtEq and
    /// SqlLegacyNotEq are rebuilt as their standard counterparts.
    ///
    /// For TSQL-specific operators, this replacer converts non-standard SQL operators:
    /// - TSqlNotGreaterThan (!&gt;) -> SqlLtEq (&lt;=)
    /// - TSqlNotLessThan (!&lt;) -> SqlGtEq (&gt;=)
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlLegacyBinaryOperationReplacer : TSqlSingleReplaceAstDelegate<SqlExpr, SqlExpr, TSqlToSnowContext>
    {
        /// <summary>
        /// High priority lets legacy operators be rewritten into standard ones before other
        /// replacers look at these nodes.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.High;

        /// <summary>
        /// Determines whether this replacer should process the given node.
        /// This applies to SqlLegacy* binary operations
        /// and TSQL-specific operators (like TSqlNotGreaterThan, TSqlNotLessThan).
        /// </summary>
        /// <param name="node">The node to check.</param>
        /// <param name="context">The replacement context.</param>
        /// <returns>True if the node is a SqlLegacy* binary operation or TSQL-specific operator.</returns>
        protected override bool IsApplicable(SqlExpr node, TSqlToSnowContext context)
        {
            // Accepts any SqlExpr matching these types; anything else that gets here falls to the
            // default branch and is returned as is.
            return node is ISqlLegacyOperation or TSqlNotGreaterThan or TSqlNotLessThan;
        }

        /// <summary>
        /// Creates a replacement node for the given legacy binary operation.
        /// - SqlLegacyNotEq is normalized to SqlNotEq (&lt;&gt;)
        /// - TSqlNotGreaterThan (!&gt;) is converted to SqlLtEq (&lt;=)
        /// - TSqlNotLessThan (!&lt;) is converted to SqlGtEq (&gt;=)
        /// </summary>
        /// <param name="node">The legacy node to replace.</param>
        /// <param name="ctx">The replacement context.</param>
        /// <returns>The replacement node.</returns>
        protected override SqlExpr NewNode(SqlExpr node, TSqlToSnowContext ctx)
        {
            // Handle TSQL-specific operators first
            switch (node)
            {
                // !> means "not greater than", which is the same as <= for non-NULL operands, so
                // the operands keep their order.
                case TSqlNotGreaterThan notGreaterThan:
                    return Sql.LtEq(notGreaterThan.Left, notGreaterThan.Right);
                // !< means "not less than", which is the same as >=.
                case TSqlNotLessThan notLessThan:
                    return Sql.GtEq(notLessThan.Left, notLessThan.Right);
                // Handle SqlLegacy* operations
                case SqlLegacyDifferent legacyBinOperation:
                    return Sql.Different(legacyBinOperation.Left, legacyBinOperation.Right, legacyBinOperation.Alias.GetValueOrDefault());
                case SqlLegacyGtEq legacyBinOperation:
                    return Sql.GtEq(legacyBinOperation.Left, legacyBinOperation.Right, legacyBinOperation.Alias.GetValueOrDefault());
                case SqlLegacyLtEq legacyBinOperation:
                    return Sql.LtEq(legacyBinOperation.Left, legacyBinOperation.Right, legacyBinOperation.Alias.GetValueOrDefault());
                case SqlLegacyNotEq legacyBinOperation:
                    return Sql.NotEq(legacyBinOperation.Left, legacyBinOperation.Right, legacyBinOperation.Alias.GetValueOrDefault());
                // Only reached by an ISqlLegacyOperation type not listed above; such a node is
                // returned unchanged.
                default:
                    return node;
            }
        }
    }
}
