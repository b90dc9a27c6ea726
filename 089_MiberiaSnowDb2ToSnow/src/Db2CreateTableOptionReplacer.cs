using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.DB2.Sql.Ast;

namespace Miberia.Snow.Db2ToSnow;

using Zenletia.Common.Tools.Composition;

/// <summary>
/// Replacer for DB2 create table options. Handles cases of:
/// - Comment-out not supported opt.
/// - EWI for options that are commented out.
/// </summary>
[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class Db2CreateTableOptionReplacer : BaseCommentOutEwiReplacer<ISqlCreateTableOption, Db2ToSnowContext>
{
    #region ReplaceAstDelegate Members. Replace Methods.
    
    protected override bool IsApplicable(ISqlCreateTableOption node, Db2ToSnowContext context)
    {
        // Only options directly under CREATE TABLE are commented out. ON COMMIT, CLUSTER BY and
        // DATA CAPTURE are left to other replacers, so excluding them here keeps them from getting
        // two warnings.
        return context.Parent is SqlCreateTable
            && node is not SqlCreateTableOnCommit
            && node is not SqlClusterBy
            && node is not Db2DataCapture;
    }

    protected override IssueName IssueToApply(ISqlCreateTableOption node, Db2ToSnowContext ctx)
    {
        return IssueName.NotSupportedCreateTableOptionWarning;
    }

    protected override string[] EwiArguments(ISqlCreateTableOption node, Db2ToSnowContext ctx)
    {
        // The warning text takes one argument, and it is given empty because the message does not
        // name the option.
        return new string[] { string.Empty };
    }

    #endregion
}
