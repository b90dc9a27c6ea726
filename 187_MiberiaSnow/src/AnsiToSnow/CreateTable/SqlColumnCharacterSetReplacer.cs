/*
 * Mirrors SqlCollateReplacer for character-set clauses: a SqlCharacterSet whose direct parent is a
 * column definition is commented out with EWI _00423 through the shared comment-out base, for nine
 * source dialects.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.AnsiToSnow.CreateTable;
using Constants = Miberia.Snow.Constants.Statics;

/// <summary>
/// This delegate comments out the node SqlCharacterSet in the AST, that represents the specification of
/// a particular character set available in the another DBMS.
/// </summary>
[Export(Constants.Db2ToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.DbxToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.GpToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.SparkToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.HvToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.NzToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.PgToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.RsToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.VtToSnowExportKey, typeof(IExtensibleAstDelegate))]
public class SqlColumnCharacterSetReplacer : BaseCommentOutEwiReplacer<SqlCharacterSet, ToSnowContext>
{
    /// <summary>
    /// Same High priority as the COLLATE replacer, which handles the sibling column-level clause.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.High;
    /// <summary>
    /// A character set anywhere except directly under a column definition fails this test and is
    /// left as it is by this replacer.
    /// </summary>
    protected override bool IsApplicable(SqlCharacterSet node, ToSnowContext context) =>
        context.Parent is SqlColumnDefinition;

    /// <summary>
    /// The issue is the same for every match.
    /// </summary>
    protected override Issues.IssueName IssueToApply(SqlCharacterSet node, ToSnowContext ctx) =>
        Issues.IssueName._00423;
}
