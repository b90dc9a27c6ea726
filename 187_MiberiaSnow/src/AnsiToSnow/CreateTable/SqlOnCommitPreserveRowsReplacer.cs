/*
 * Removes ON COMMIT clauses whose action is PRESERVE ROWS from table definitions through the
 * shared remove-node base, for twelve source dialects.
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
public class SqlOnCommitPreserveRowsReplacer : BaseRemoveNodeReplacer<SqlCreateTableOnCommit, ToSnowContext>
{
    /// <summary>
    /// VeryHigh ranks above the High of SqlUnsupportedOnCommitReplacer, which targets the same node
    /// type for the same twelve dialect keys.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

    protected override bool IsApplicable(SqlCreateTableOnCommit node, ToSnowContext ctx) => IsPreserveCommitAction(node);

    /// <summary>
    /// Any other commit action fails this type test, so this replacer leaves the clause alone.
    /// </summary>
    private bool IsPreserveCommitAction(SqlCreateTableOnCommit node) => node.CommitAction is SqlPreserveCommitAction;
}
