/*
 * Comments out, with a warning issue, any derived table that appears anywhere inside a DB2 DELETE
 * statement.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2DeleteFromDerivedTableReplacer : BaseCommentOutEwiReplacer<SqlDerivedTableFactor, Db2ToSnowContext>
    {
        protected override bool IsApplicable(SqlDerivedTableFactor node, Db2ToSnowContext context)
        {
            // Any ancestor counts, not just the direct parent; a derived table outside a DELETE is
            // left untouched.
            return context.GetParents().FirstOfType<Db2DeleteStatement>(context) != null;
        }

        protected override IssueName IssueToApply(SqlDerivedTableFactor node, Db2ToSnowContext ctx)
        {
            return IssueName.Detected_DataBase_Construction_ModInquiry;
        }
    }
}
