/*
 * Carries the license ID, session ID and execution start timestamp, all as strings fixed at
 * construction.
 */
namespace Miberia.Common.Contracts.CodeProcessor;

[Serializable]
public class ExecutionMetadata
{
    public ExecutionMetadata(string licenseId, string sessionId, string executionStartTimestamp)
    {
        LicenseId = licenseId;
        SessionId = sessionId;
        ExecutionStartTimestamp = executionStartTimestamp;
    }
    
    public string LicenseId { get; }
    public string SessionId { get; }
    public string ExecutionStartTimestamp { get; }
}
