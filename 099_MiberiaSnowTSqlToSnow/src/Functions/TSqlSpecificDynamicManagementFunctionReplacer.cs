/*
 * Picks out three specific dynamic management functions and reports each with its own issue,
 * reusing the base replacer and its table-valued call handling for everything else. The table
 * drives both which names this class marks and which issue each marked name gets.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.Functions;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSpecificDynamicManagementFunctionReplacer : TSqlDynamicManagementFunctionReplacer
{
    /// <summary>
    /// The table ignores case, so dm_exec_query_plan matches DM_EXEC_QUERY_PLAN; adding an entry
    /// both marks the name and sets its issue.
    /// </summary>
    private static readonly Dictionary<string, IssueName> SpecificIssues = new(StringComparer.OrdinalIgnoreCase)
    {
        ["DM_DB_INDEX_OPERATIONAL_STATS"] = IssueName.DMV_FUNCTION_NO_EQUIVALENT,
        ["DM_EXEC_QUERY_PLAN"] = IssueName.T0048,
        ["DM_IO_VIRTUAL_FILE_STATS"] = IssueName.DMV_DMF_CALL_ALWAYS_NULL
    };

    [ImportingConstructor]
    public TSqlSpecificDynamicManagementFunctionReplacer(TableValuedFunctionCallCommonReplacer commonReplacer)
        : base(commonReplacer)
    {
    }

    public override PriorityLevel SCPriority => PriorityLevel.ObjectId;

    /// <summary>
    /// Only names present in the table are marked here; any other name is not marked by this class.
    /// </summary>
    protected override bool IsMarkedFunctionName(string objectName)
    {
        return SpecificIssues.ContainsKey(objectName);
    }

    protected override IssueName GetIssue(string objectName)
    {
        // A table hit returns its specific issue, and any other name falls back to the issue the
        // base class picks.
        if (SpecificIssues.TryGetValue(objectName, out var issueName))
        {
            return issueName;
        }

        return base.GetIssue(objectName);
    }
}
