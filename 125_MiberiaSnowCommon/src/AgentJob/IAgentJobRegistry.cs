/*
 * Registry of agent jobs keyed by job name, to which steps and schedules are added under that name
 * and from which definitions, SSIS package names and a diagnostic summary are read.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Common.AgentJob;

public interface IAgentJobRegistry
{
    void RegisterJob(string jobName, string sourceFile = null);
    void RegisterStep(string jobName, AgentJobStepDefinition step);
    void RegisterSchedule(string jobName, AgentJobScheduleDefinition schedule);
    AgentJobDefinition GetJob(string jobName);
    IReadOnlyCollection<AgentJobDefinition> GetAllJobs();
    IReadOnlySet<string> GetSsisPackageNames();
    bool HasSsisStep(string jobName);
    /// <summary>
    /// Variables are keyed by source file and name, the same pair ResolveVariable takes to return a
    /// string.
    /// </summary>
    void TrackVariable(string sourceFile, string variableName, string literalFragment, bool isNewAssignment);
    string ResolveVariable(string sourceFile, string variableName);
    void Clear();
    string GetDiagnosticSummary();
}
