/*
 * Comments out a remote function node through the base replacer, labeling it with the issue that
 * an API integration is required.
 */
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.BQToSnow.CreateFunction;

[System.ComponentModel.Composition.Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQRemoteFunctionReplacer : BaseCommentOutEwiReplacer<BQRemoteFunction, BQToSnowContext>
{
    /// <summary>
    /// The same issue is chosen for every node and context.
    /// </summary>
    protected override IssueName IssueToApply(BQRemoteFunction node, BQToSnowContext ctx)
    {
        return IssueName.BQRemoteFunctionRequiresApiIntegration;
    }
}
