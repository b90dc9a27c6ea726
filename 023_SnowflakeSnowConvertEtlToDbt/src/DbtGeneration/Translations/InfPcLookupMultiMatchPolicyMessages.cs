/*
 * Produces a lookup policy's description: an enforced-check notice for Report Error under
 * duplicate-match enforcement, else an ordering warning naming the policy.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

public static class InfPcLookupMultiMatchPolicyMessages
{
    private const string PolicyReportError = "Report Error";

    public static string FormatDescription(string policyName, bool duplicateMatchEnforced = false)
    {
        // Report Error without enforcement still gets the ordering warning.
        if (policyName == PolicyReportError && duplicateMatchEnforced) return "REPORT ERROR POLICY ENFORCED BY DUPLICATE-MATCH CHECK.";

        return $"{policyName} POLICY REQUIRES PROPER ORDERING WHEN MULTIPLE ROWS MATCH. REPLACE NULL WITH APPROPRIATE ORDER BY COLUMN(S) TO ENSURE DETERMINISTIC MATCH SELECTION.";
    }
}
