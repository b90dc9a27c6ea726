using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Utilities;

/// <summary>
/// Derives the dbt project group name for a converted folder.
/// </summary>
public static class InfPcWorkloadDbtProjectNaming
{
    /// <summary>
    /// Returns the DDL-formatted full name for the given folder name.
    /// </summary>
    public static string GroupName(string folderName)
        => InfPcNameUtilities.GetFormattedFullNameForDdl(folderName);
}
