using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.AnsiToSnow.CreateTable;
using Constants = Miberia.Snow.Constants.Statics;
/// <summary>
/// Comments out WITH SYSTEM VERSIONING on a CREATE TABLE and adds an EWI; other table options pass
/// through.
/// </summary>
[Export(Constants.BqToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.Db2ToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.DbxToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.GpToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.SparkToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.HvToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.NzToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.PgToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.RsToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.VtToSnowExportKey, typeof(IExtensibleAstDelegate))]
public class SqlCreateTableOptionReplacer : BaseCommentOutEwiReplacer<ISqlCreateTableOption, ToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;
    protected override bool IsApplicable(ISqlCreateTableOption node, ToSnowContext context)
    {
        // Both checks are needed: the option must sit directly under CREATE TABLE and be system
        // versioning.
        if (context.Parent is SqlCreateTable && node is SqlWithSystemVersioning)
            return true;

        return false;
    }

    protected override Issues.IssueName IssueToApply(ISqlCreateTableOption node, ToSnowContext ctx) =>
        Issues.IssueName._00421;
}
