/*
 * Registered only for Db2 to Snowflake. It returns the Db2-specific XML table function issue to
 * the comment-out base replacer for each XML table factor it receives.
 */
using Miberia.SnowFlake.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.Snow.Assessment;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common;

[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class SqlXmlTableFactorReplacer : BaseCommentOutEwiReplacer<SqlXmlTableFactor, ToSnowContext>
{
    protected override Issues.IssueName IssueToApply(SqlXmlTableFactor node, ToSnowContext ctx)
    {
        return IssueName.IssueDB2XmlTableFunction;
    }
}
