/*
 * Comments out ON COMMIT clauses of table definitions with EWI _00331, for the same twelve source
 * dialects as SqlOnCommitPreserveRowsReplacer. It adds no applicability test of its own, so it
 * does not filter by commit action.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.AnsiToSnow.CreateTable;
using Constants = Miberia.Snow.Constants.Statics;

[Export(Constants.BqToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.Db2ToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.DbxToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.GpToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.SparkToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.HvToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.NzToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.PgToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.RsToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.SyToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.T12ToSqlSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.VtToSnowExportKey, typeof(IExtensibleAstDelegate))]
public class SqlUnsupportedOnCommitReplacer : BaseCommentOutEwiReplacer<SqlCreateTableOnCommit, ToSnowContext>
{
    /// <summary>
    /// High, below the VeryHigh of the PRESERVE ROWS remover that shares this node type.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override Issues.IssueName IssueToApply(SqlCreateTableOnCommit node, ToSnowContext ctx) =>
        Issues.IssueName._00331;

    /// <summary>
    /// A single argument, the commit action's friendly name, so the message names the action that
    /// was commented out.
    /// </summary>
    protected override string[] EwiArguments(SqlCreateTableOnCommit node, ToSnowContext ctx) =>
        [node.CommitAction.GetFriendlyName()];
}
