/*
 * Sends table-level CHECK constraint definitions from four source dialects through the shared
 * comment-out base with EWI _00134.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.AnsiToSnow.CreateTable;
using Constants = Miberia.Snow.Constants.Statics;

/// <summary>
/// Detects and comments out check constraints added to a table
/// </summary>
[Export(Constants.AnsiToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.BqToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.NzToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.RsToSnowExportKey, typeof(IExtensibleAstDelegate))]
public class SqlCheckTableConstraintReplacer : BaseCommentOutEwiReplacer<SqlCheckConstraintDefinition, ToSnowContext>
{
    /// <summary>
    /// This is the same issue as in SqlCheckColumnConstraintReplacer, so column-level and
    /// table-level CHECK constraints are reported alike, whatever the node or context.
    /// </summary>
    protected override Issues.IssueName IssueToApply(SqlCheckConstraintDefinition node, ToSnowContext ctx) =>
        Issues.IssueName._00134;
}
