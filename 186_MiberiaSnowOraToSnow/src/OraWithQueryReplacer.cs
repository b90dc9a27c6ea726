/*
 * Flags a WITH clause that contains at least one OraSubavFactoringClause entry, handing the base
 * replacer the UnsupportedQueryConstruct issue with the argument SubavFactoring.
 */
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraWithQueryReplacer : Miberia.Snow.Common.BaseCommentOutEwiReplacer<OraWithCte, OraToSnowContext>
    {
        protected override bool IsApplicable(OraWithCte node, OraToSnowContext context)
        {
            // One such entry among the CTEs is enough, and the whole WITH node is targeted, not
            // only that entry.
            return node.CTEs.Any(item => item is OraSubavFactoringClause);
        }

        protected override IssueName IssueToApply(OraWithCte node, OraToSnowContext ctx) => IssueName.UnsupportedQueryConstruct;

        protected override string[] EwiArguments(OraWithCte node, OraToSnowContext ctx) => new[] { "SubavFactoring" };
    }
}
