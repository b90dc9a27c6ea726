/*
 * Comments out a SET clause with an option-not-supported issue when its direct parent is a DB2
 * DELETE statement.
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
    public class Db2UpdateSetExprElementReplacer : BaseCommentOutEwiReplacer<SqlUpdateSetClause, Db2ToSnowContext>
    {
        protected override bool IsApplicable(SqlUpdateSetClause node, Db2ToSnowContext context)
            => context.Parent is Db2DeleteStatement;

        protected override IssueName IssueToApply(SqlUpdateSetClause node, Db2ToSnowContext ctx)
        {
            return IssueName.DataExchange_DataMigration_OptionNotSupported;
        }
    }
}
