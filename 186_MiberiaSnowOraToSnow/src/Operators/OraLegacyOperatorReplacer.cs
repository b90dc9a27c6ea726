/*
 * Rewrites Oracle's legacy comparison operators into their standard equivalents, keeping the same
 * left and right operands. IsApplicable selects only the four legacy node types. NewNode maps each
 * type to the matching standard node.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.Operators
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraLegacyOperatorReplacer : OraSingleReplaceAstDelegate<SqlEvaluationOperation, SqlEvaluationOperation, OraToSnowContext>
    {
        protected override bool IsApplicable(SqlEvaluationOperation node, OraToSnowContext context)
        {
            return node is SqlLegacyGtEq || node is SqlLegacyLtEq || node is SqlLegacyNotEq || node is SqlLegacyDifferent;
        }

        protected override SqlEvaluationOperation NewNode(SqlEvaluationOperation node, OraToSnowContext ctx)
        {
            // NotEq and Different keep the legacy node's alias, or its default if none is set. The
            // fallback arm returns the node unchanged.
            var neOpNode =
                node switch
                {
                    SqlLegacyGtEq => Sql.GtEq(node.Left, node.Right),
                    SqlLegacyLtEq => Sql.LtEq(node.Left, node.Right),
                    SqlLegacyNotEq notEq => Sql.NotEq(node.Left, node.Right, notEq.Alias.GetValueOrDefault()),
                    SqlLegacyDifferent different => Sql.Different(node.Left, node.Right, different.Alias.GetValueOrDefault()),
                    _ => node,
                };

            return neOpNode;
        }
    }
}
