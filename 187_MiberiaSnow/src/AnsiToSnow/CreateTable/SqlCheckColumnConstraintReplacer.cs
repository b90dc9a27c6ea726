/*
 * Hands column-level CHECK constraints from the ANSI and Nz sources to the shared comment-out
 * base, naming _00134 as the EWI to attach.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.AnsiToSnow.CreateTable;
using Constants = Miberia.Snow.Constants.Statics;

/// <summary>
/// Comments out a column-level check constraint node and adds an EWI.
/// </summary>
[Export(Constants.AnsiToSnowExportKey, typeof(IExtensibleAstDelegate))]
[Export(Constants.NzToSnowExportKey, typeof(IExtensibleAstDelegate))]
public class SqlCheckColumnConstraintReplacer : BaseCommentOutEwiReplacer<SqlCheckColumnConstraint, ToSnowContext>
{
    /// <summary>
    /// The issue is fixed; neither the node nor the context affects it.
    /// </summary>
    protected override Issues.IssueName IssueToApply(SqlCheckColumnConstraint node, ToSnowContext ctx) =>
        Issues.IssueName._00134;
}
