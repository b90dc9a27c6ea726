/*
 * Marks collection-derived table factors for commenting out in the Db2->Snow pass. IssueToApply
 * always names the unsupported-unnest issue, while the base replacer decides applicability and
 * does the commenting out.
 */
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("Db2->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class Db2UnnestOperatorReplacer : BaseCommentOutEwiReplacer<SqlCollectionDerivedTableFactor, Db2ToSnowContext>
    {
        protected override IssueName IssueToApply(SqlCollectionDerivedTableFactor node, Db2ToSnowContext ctx)
        {
            return IssueName.UnSupportedUnnestOperatorInCollectionTableOperator;
        }
    }
}
