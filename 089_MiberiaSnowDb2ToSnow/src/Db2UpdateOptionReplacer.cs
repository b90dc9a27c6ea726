/*
 * Comments out update options with an option-not-supported issue in two cases: a DB2-specific
 * option under an UPDATE statement, or any option inside a DELETE statement.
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
    public class Db2UpdateOptionReplacer : BaseCommentOutEwiReplacer<SqlUpdateOption, Db2ToSnowContext>
    {
        protected override IssueName IssueToApply(SqlUpdateOption node, Db2ToSnowContext ctx)
        {
            return IssueName.DataExchange_DataMigration_OptionNotSupported;
        }

        protected override bool IsApplicable(SqlUpdateOption node, Db2ToSnowContext context)
        {
            // Under an UPDATE, a generic option that does not implement IDb2Ast is kept unless a
            // DELETE is also an ancestor.
            if (context.GetParents().HasOfType<Db2UpdateStatement>(context) && node is IDb2Ast)
                return true;

            return context.GetParents().FirstOfType<Db2DeleteStatement>(context) != null;
        }
    }
}
