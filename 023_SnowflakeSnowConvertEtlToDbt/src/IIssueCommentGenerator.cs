using Zenletia.Common.AST;
using Miberia.Snow.Issues;

namespace Snowflake.SnowConvert.EtlToDbt;

/// <remarks>
/// Sits in contrast with <see cref="IIssueGenerator"/>, this class adds the generated issue as a comment in the AST
/// </remarks>
public interface IIssueCommentGenerator
{
    /// <summary>
    /// Returns the node carrying the issue comment; TNode must be a reference-type compound node.
    /// </summary>
    TNode AddIssueCommentToSqlNode<TNode>(TNode node, (IssueName issueName, object[] arguments) issueDetails) 
        where TNode : class, ICompound;
}
