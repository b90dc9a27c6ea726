/*
 * Comments out a DATA_COMPRESSION table option with an EWI, for both the TSql and Sy pipelines,
 * through the shared comment-out base class that asks IssueToApply which issue to attach.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Replaces TSqlTableOptionDataCompression with an EWI.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDataCompressionReplacer()
    : BaseCommentOutEwiReplacer<TSqlTableOptionDataCompression, TSqlToSnowContext>
{
    /// <summary>
    /// Every such option gets the same issue, whatever compression setting it names.
    /// </summary>
    protected override IssueName IssueToApply(
        TSqlTableOptionDataCompression node,
        TSqlToSnowContext ctx) => IssueName.DataCompressionNotSupported;
}
