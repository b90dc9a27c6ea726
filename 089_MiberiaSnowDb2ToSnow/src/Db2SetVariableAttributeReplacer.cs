/*
 * Comments out each DB2 variable attribute and attaches the EWI that Snowflake context variables
 * are not available; the base class does both, and this class only names the issue.
 */
namespace Miberia.Snow.Db2ToSnow
{
    using Zenletia.Common.Tools.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.DB2.Sql.Ast;
    using Miberia.Snow.Common;
    using Miberia.Snow.Issues;
    using System.ComponentModel.Composition;

    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2SetVariableAttributeReplacer : BaseCommentOutEwiReplacer<Db2VariableAttribute, Db2ToSnowContext>
    {
        protected override IssueName IssueToApply(Db2VariableAttribute node, Db2ToSnowContext ctx)
            => IssueName.Ewi_SfCtxVariablesAreNotAvailable;
    }
}
