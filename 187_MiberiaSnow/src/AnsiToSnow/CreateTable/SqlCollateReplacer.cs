/*
 * Comments out COLLATE clauses that belong directly to a column definition, for ten source
 * dialects, and attaches EWI _00420 through the shared comment-out base.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.AnsiToSnow.CreateTable;
using Constants = Miberia.Snow.Constants.Statics;
[Export(Constants.AnsiToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.Db2ToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.DbxToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.GpToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.SparkToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.HvToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.NzToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.PgToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.RsToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.VtToSnowExportKey, typeof(IExtensibleAstDelegate))]
public class SqlCollateReplacer : BaseCommentOutEwiReplacer<SqlCollate, ToSnowContext>
{
    /// <summary>
    /// High priority, the same level used by the character-set, constraint-name and table-option
    /// replacers beside it.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.High;
    /// <summary>
    /// Only the immediate parent is checked: a COLLATE whose parent is anything other than a column
    /// definition is not touched by this replacer.
    /// </summary>
    protected override bool IsApplicable(SqlCollate node, ToSnowContext context) =>
        context.Parent is SqlColumnDefinition;

    protected override Issues.IssueName IssueToApply(SqlCollate node, ToSnowContext ctx) =>
        Issues.IssueName._00420;
}
