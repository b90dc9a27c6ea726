using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Workflow;

/// <summary>
/// Decides whether a servicer instance may claim a workflow, based on the servicer's
/// affinity and the affinity stored for the workflow. Empty or unset values don't
/// constrain: an unset servicer affinity claims everything, and a workflow without an
/// affinity is claimable by any instance. With both values set the servicer affinity is
/// matched against the whole workflow affinity and may use <c>*</c> to span any run of
/// characters.
/// </summary>
internal static class WorkflowAffinity
{
    public static bool Claims(string? servicerAffinity, string? workflowAffinity)
    {
        // Either value empty or null means no constraint, so the check short-circuits before any
        // pattern is built.
        if (string.IsNullOrEmpty(servicerAffinity) || string.IsNullOrEmpty(workflowAffinity))
        {
            return true;
        }

        try
        {
            // Escape first, then turn each escaped star back into ".*", so every other character
            // matches literally. For example "team*" matches "team-a" but not "my-team-a", because
            // the pattern is anchored.
            var pattern = "^" + Regex.Escape(servicerAffinity).Replace("\\*", ".*") + "$";
            return Regex.IsMatch(workflowAffinity, pattern);
        }
        catch (Exception)
        {
            // Unparseable affinity: claim rather than orphan the workflow.
            return true;
        }
    }
}
