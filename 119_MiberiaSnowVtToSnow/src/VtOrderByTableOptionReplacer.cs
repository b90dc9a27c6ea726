/*
 * Translation rule that comments out an ORDER BY inside a table definition and attaches the
 * ORDERBYUSEDINTABLEDEFINITION issue.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.Assessment;
using Miberia.Vt.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.VtToSnow
{
    [Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
    public class VtOrderByTableOptionReplacer : BaseCommentOutEwiReplacer<SqlOrderBy, VtToSnowContext>
    {
        protected override bool IsApplicable(SqlOrderBy node, VtToSnowContext context)
        {
            // Only an ORDER BY whose immediate parent is a CREATE TABLE qualifies; an ORDER BY
            // anywhere else is untouched by this rule.
            return context.Parent is SqlCreateTable;
        }

        protected override IssueName IssueToApply(SqlOrderBy node, VtToSnowContext ctx)
        {
            return IssueName.ORDERBYUSEDINTABLEDEFINITION;
        }
    }
}
