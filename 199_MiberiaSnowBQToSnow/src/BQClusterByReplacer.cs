/*
 * Rewrites a CLUSTER BY node that has no left parenthesis into a copy with the cluster part and
 * the element list set to null and both parentheses marked present.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQClusterByReplacer : BaseReplaceAstDelegate<SqlClusterBy, SqlClusterBy, BQToSnowContext>
    {
        override public PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool IsApplicable(SqlClusterBy node, BQToSnowContext context)
        {
            // The result always has lpar set, so a node already rewritten no longer matches.
            return !node.Lpar.HasValue;
        }

        protected override bool Replace(SqlClusterBy node, BQToSnowContext ctx, out SqlClusterBy result)
        {
            result = node.Copy(cluster: null, lpar: true, elementList: null, rpar: true);
            return true;
        }
    }
}
