/*
 * Comments out a WITH XMLNAMESPACES CTE and attaches the WithXmlNamespaces EWI, but only when
 * TSqlXmlFunctionHandler reports that the namespace prologue is not dropped. A dropped prologue is
 * removed by the namespace prologue replacer instead.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.XML;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlWithXmlNamespacesReplacer : BaseCommentOutEwiReplacer<
    TSqlXmlNameSpaceCTE,
    TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    protected override bool IsApplicable(TSqlXmlNameSpaceCTE node, TSqlToSnowContext ctx)
    {
        return !TSqlXmlFunctionHandler.IsNamespacePrologueDropped(node, ctx);
    }

    protected override IssueName IssueToApply(TSqlXmlNameSpaceCTE node, TSqlToSnowContext ctx)
        => IssueName.WithXmlNamespaces;
}
