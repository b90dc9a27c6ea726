// Written for this build from its caller (120's SessionDataBuilder), in the form of 093's
// SeldavexWorkspaceSetup; the first commit does not hold it.
using Miberia.Common.Tasks;
using static Miberia.Common.Tasks.Workspace;

namespace Snowflake.SnowConvert.EtlToDbt.WorkspaceSetup;

public static class EtlWorkspaceSetup
{
    /// <summary>
    /// The ETL sources RelevantEtlFileNameCollector lists: SSIS packages, Informatica exports,
    /// DataStage exports and CP4D flows.
    /// </summary>
    public static readonly WorkspaceRelation
        EtlFiles = ("EtlFiles", ".dtsx;.xml;.dsx;.pjb;.json");

    /// <summary>
    /// etlInput is not used; the list file (etl_input.etlwsp) is found by its workspace extension.
    /// </summary>
    public static Setup CreateEtlWorkspaceSetup(string etlInput)
        => new Setup(
            ".etlwsp",
            EtlFiles);
}
