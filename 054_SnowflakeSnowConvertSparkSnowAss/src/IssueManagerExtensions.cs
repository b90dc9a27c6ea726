/*
 * Lets an IIssueManager register an issue from its code string alone. Each overload looks the code
 * up in the shared SclIssueResources catalogue and forwards the resulting issue with either an AST
 * node or an explicit file position.
 */
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;

namespace Snowflake.SnowConvert.SparkSnow.Assessment;

public static class IssueManagerExtensions
{
    public static string GetAndRegisterIssue(this IIssueManager manager, string issueCode, string projectId, Zenletia.Common.AST.IAst? node = null, bool shouldAddEwiToInventory = true, params object[] args)
    {
        // GetIssue returns null for a code missing from the catalogue, and that null is passed on
        // to RegisterIssue unchanged.
        var issue = SclIssueResources.GetInstance().GetIssue(issueCode);
        return manager.RegisterIssue(issue, projectId, node, null, shouldAddEwiToInventory, args);
    }

    public static string GetAndRegisterIssue(this IIssueManager manager, string issueCode, string projectId, string fileId, int line, int column, string nodeType, bool shouldAddEwiToInventory = true, params object[] args)
    {
        var issue = SclIssueResources.GetInstance().GetIssue(issueCode);
        // The position overload passes a constant 0 ahead of line and column, so callers cannot
        // supply that argument.
        return manager.RegisterIssue(issue, projectId, fileId, 0, line, column, nodeType, shouldAddEwiToInventory, args);
    }
}
