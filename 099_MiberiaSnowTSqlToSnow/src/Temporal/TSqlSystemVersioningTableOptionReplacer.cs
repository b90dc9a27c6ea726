/*
 * Registered for both the Sy->Snow and TSql->Snow pipelines, it hands SYSTEM_VERSIONING table
 * options to the shared comment-out base and supplies only the issue that base attaches.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Temporal;

/// <summary>
/// Comments out the 'SYSTEM_VERSIONING = ...' table option.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSystemVersioningTableOptionReplacer
    : BaseCommentOutEwiReplacer<Miberia.Transact.Sql.Ast.TSqlTableOptionSystemVersioning, TSqlToSnowContext>
{
    /// <summary>
    /// The same system-versioning issue the sibling temporal replacers attach, so this option
    /// reports alongside the periods and row columns it refers to.
    /// </summary>
    protected override IssueName IssueToApply(
        Miberia.Transact.Sql.Ast.TSqlTableOptionSystemVersioning node, TSqlToSnowContext ctx)
        => IssueName.SystemVersioningNotSupported;
}
