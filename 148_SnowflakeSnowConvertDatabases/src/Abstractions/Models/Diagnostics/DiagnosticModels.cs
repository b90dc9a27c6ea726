/*
 * Records for a diagnostics run; DiagnosticResult recomputes its counts by scanning Checks on
 * every access.
 */
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Databases.Abstractions.Models.Diagnostics;

public record DiagnosticCheck(string Name, DiagnosticStatus Status, string Details);

public record SessionInfo(string? Account, string? Role, string? Warehouse, string? Database);

public record DiagnosticResult(SessionInfo Session, List<DiagnosticCheck> Checks)
{
    public int PassCount => Checks.Count(c => c.Status == DiagnosticStatus.Pass);
    public int FailCount => Checks.Count(c => c.Status == DiagnosticStatus.Fail);
    public int WarningCount => Checks.Count(c => c.Status == DiagnosticStatus.Warning);
    /// <summary>
    /// Warnings do not count here, so a result whose checks are all Pass or Warning still gives
    /// true.
    /// </summary>
    public bool AllPassed => FailCount == 0;
}
