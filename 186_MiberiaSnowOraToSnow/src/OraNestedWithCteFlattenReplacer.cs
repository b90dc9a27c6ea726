/*
 * Merges a WITH whose statement is itself an unparenthesized WITH into one WITH, at low priority
 * in the Ora->Snow pipeline. IsApplicable accepts only an unparenthesized WITH whose statement is
 * a SELECT whose body passes AdmitsRowGeneratorRewrite in an Oracle context. NewNode joins the
 * outer and inner CTE lists, moves the RECURSIVE flag, and lifts the inner statement up.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;

using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraNestedWithCteFlattenReplacer : SqlWithQueryScopeReplacer
    {
        public override PriorityLevel SCPriority => PriorityLevel.Low;

        protected override bool IsApplicable(SqlWithCte node, ToSnowContext context)
            => !node.Lpar.HasValue
               && node.Statement is SqlSelect select
               && context is OraToSnowContext oraContext
               && select.SelectBody.AdmitsRowGeneratorRewrite(oraContext);

        protected override SqlWithCte NewNode(SqlWithCte node, ToSnowContext ctx)
        {
            // A parenthesized inner WITH, or a statement that is not a WITH, leaves the node
            // unchanged.
            if (node.Statement is not SqlWithCte inner || inner.Lpar.HasValue)
                return node;

            var ctes = new List<SqlWithElement>();
            // Outer CTEs come before inner ones, so WITH a AS (...) WITH b AS (...) SELECT ...
            // becomes WITH a, b SELECT ...
            ctes.AddRange(node.CTEs);
            ctes.AddRange(inner.CTEs);

            // If any CTE from either list was recursive, the merged list is treated as recursive.
            var hasRecursive = ctes.Any(
                element => element is SqlCommonTableExpression cte && cte.Recursive.HasValue);

            for (int i = 0; i < ctes.Count; i++)
            {
                // Elements that are not CTEs keep their index, so if element 0 is not a CTE, no
                // element gets the flag.
                if (ctes[i] is not SqlCommonTableExpression cte)
                    continue;

                // Only the first element carries RECURSIVE: for [a, b RECURSIVE], a gains the flag
                // and b loses it.
                var recursive = hasRecursive && i == 0;
                if (recursive != cte.Recursive.HasValue)
                    ctes[i] = new SqlCommonTableExpression.Builder(cte) { Recursive = recursive }.Build();
            }

            // The builder copies the outer node, and the inner WITH's statement replaces the
            // nested WITH.
            return new SqlWithCte.Builder(node)
            {
                CTEs = ctes.ToSeq<SqlWithElement, SqlComma>(),
                Statement = inner.Statement
            }.Build();
        }
    }
}
