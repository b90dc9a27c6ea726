namespace Miberia.Snow.Assessment;

/// <summary>
/// Telemetry interface containing data or behaviour required for Snow Product
/// </summary>
public interface ISnowTelemetry : IDataRecipient
{
    void AddReport(ReportKind kind, string reportName);
}
