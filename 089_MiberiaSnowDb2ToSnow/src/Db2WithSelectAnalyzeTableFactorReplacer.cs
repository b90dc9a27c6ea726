/*
 * Comments out a CTE, reporting it as an unsupported table factor, when its statement is a SELECT
 * whose FROM list includes a Db2AnalyzeTableFactor. The base replacer applies the issue once
 * IsApplicable agrees.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("Db2->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class Db2WithSelectAnalyzeTableFactorReplacer : BaseCommentOutEwiReplacer<SqlWithCte, Db2ToSnowContext>
    {
        protected override IssueName IssueToApply(SqlWithCte node, Db2ToSnowContext ctx)
        {
            return IssueName.UnsupportedTableFactor;
        }
        protected override bool IsApplicable(SqlWithCte node, Db2ToSnowContext context)
        {
            return IsSelectAnalyzeTable(node);
        }

        private static bool IsSelectAnalyzeTable(SqlWithCte node)
        {
            switch (node.Statement)
            {
                case SqlSelect select:
                    {
                        // A SELECT with no FROM clause yields null here, which ?? turns into
                        // false; statements other than SqlSelect are never matched.
                        return select.SelectBody.FromClause?.Tables.Any(x => x is Db2AnalyzeTableFactor) ?? false;
                    }
                default: 
                    return false;
            }
        }
    }
}
