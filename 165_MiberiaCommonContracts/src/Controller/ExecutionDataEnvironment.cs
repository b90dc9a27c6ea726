/*
 * Mutable holder for a session ID, the entry assembly name and version, OS details and the
 * controller version.
 */
namespace Miberia.Common.Contracts.Controller;

public class ExecutionDataEnvironment
{
    public Guid SessionId { get; set; }
    public string EntryAssemblyName { get; set; }
    public string EntryAssemblyVersion { get; set; }
    public string OS { get; set; }
    public string OSVersion { get; set; }
    public string ControllerVersion { get; set; }
}
