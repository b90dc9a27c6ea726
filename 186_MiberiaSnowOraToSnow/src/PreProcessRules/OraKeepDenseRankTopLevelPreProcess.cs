/*
 * Flags a visited select through OraDecorations.SetHasKeepDenseRankSubquery when one of its
 * descendant compounds is a subquery that itself contains an OraKeepDenseRank node; a KEEP outside
 * any subquery of the select does not set the flag, and selects without a match get no decoration
 * here.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraKeepDenseRankTopLevelPreProcess :
        BaseSearchAstDelegate<SqlSelect, OraPreprocessContext>
    {
        protected override void Visit(SqlSelect node, OraPreprocessContext ctx)
        {
            bool hasKeepDenseRankSubquery = node.DescendentCompounds(false)
                .OfType<SqlSubQuery>()
                .Any(subquery => subquery.DescendentCompounds(false).OfType<OraKeepDenseRank>().Any());

            if (hasKeepDenseRankSubquery)
            {
                OraDecorations.SetHasKeepDenseRankSubquery(node, ctx.ItemInstance);
            }
        }
    }
}
