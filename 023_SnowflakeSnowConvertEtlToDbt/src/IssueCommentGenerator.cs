// Written for this build from its callers (the PowerCenter mapping processor and the Snowflake Scripting
// translators import IIssueCommentGenerator), which the first commit does not hold: the issue goes into the
// node as an EWI comment, as BaseEtlIrToDbtContext.AddIssueCommentOnlyToElement writes it.
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt;

[Export(typeof(IIssueCommentGenerator))]
[method: ImportingConstructor]
public class IssueCommentGenerator(IEtlEwiService ewiService) : IIssueCommentGenerator
{
    public TNode AddIssueCommentToSqlNode<TNode>(TNode node, (IssueName issueName, object[] arguments) issueDetails)
        where TNode : class, ICompound
    {
        var comment = ewiService.EwiFormatter.CreateEwiComment(issueDetails.issueName, issueDetails.arguments);
        return SqlUtils.AddCommentForEwiText(node, comment, !ewiService.IsNorvevex(issueDetails.issueName));
    }
}
