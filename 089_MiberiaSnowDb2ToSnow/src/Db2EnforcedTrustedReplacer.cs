/*
 * Comments out DB2 TRUSTED keywords and reports them with the same
 * NotSupportedCreateTableOptionWarning issue that Db2CreateTableOptionReplacer uses for
 * unsupported create table options.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Db2ToSnow;

[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class Db2EnforcedTrustedReplacer : BaseCommentOutEwiReplacer<Db2TrustedKeyword, Db2ToSnowContext>
{
    #region BaseReplaceAstDelegate Members

    protected override IssueName IssueToApply(Db2TrustedKeyword node, Db2ToSnowContext ctx)
    {
        return IssueName.NotSupportedCreateTableOptionWarning;
    }

    #endregion
}
