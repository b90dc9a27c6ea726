/*
 * Describes one run of a tool, built from either a controller or a code processor descriptor and
 * closed by Finalize. The controller form reads the session ID and type name, then uses reflection
 * for the simple assembly name and version. The processor form copies the descriptor and stamps
 * the start time. Both forms record the machine name and the tool kind.
 */
using System.Reflection;
using Miberia.Common.Contracts.AssessmentModel.Enums;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Contracts.Controller;

namespace Miberia.Common.Contracts.AssessmentModel.Models;

public class ToolExecution
{
    public ToolExecution(IController tool)
    {
        ExecutionId = tool.SessionId;
        ToolName = tool.GetType().Name;
        var assembly = tool.GetType().Assembly.GetName();
        AssemblyName = assembly.Name;
        ToolVersion = assembly.Version.ToString();
        Kind = ToolKind.Controller;
        SystemName = Environment.MachineName;
    }

    public ToolExecution(CodeProcessorDescriptor descriptor, Guid executionId)
    {
        ExecutionId = executionId;
        ToolName = descriptor.Name;
        AssemblyName = descriptor.AssemblyName;
        ToolVersion = descriptor.Version;
        StartTimeStamp = DateTime.Now;
        Kind = ToolKind.CodeProcessorWorker;
        SystemName = Environment.MachineName;
    }

    public Guid ExecutionId { get; set; }
    public string ToolName { get; set; }
    public string ToolVersion { get; set; }
    public string AssemblyName { get; set; }
    public string LogFile { get; set; }
    public ExecutionStatus? Status { get; set; }
    public DateTime StartTimeStamp { get; set; }
    public DateTime EndTimeStamp { get; set; }
    public ICodeModelWriter Model { get; set; }
    public ToolKind Kind { get; set; }
    public string SystemName { get; set; }

    /// <summary>
    /// Closes the run by recording the final status and stamping the end time in local time. It
    /// also disposes the attached code model writer, if there is one.
    /// </summary>
    public void Finalize(ExecutionStatus status)
    {
        Status = status;
        EndTimeStamp = DateTime.Now;
        Model?.Dispose();
    }
}
