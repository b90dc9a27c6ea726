using Snowflake.SnowConvert.Databases.Abstractions.Models.Diagnostics;

namespace Snowflake.SnowConvert.Cli.Commands.Data;

/// <summary>
/// Serializable DTO shape for <c>scai data diagnostics --json</c>. Lives in the CLI assembly
/// so the core diagnostics service stays JSON-free per Rule of 1.
/// </summary>
public sealed record DataDiagnosticsSessionJson(
    string Account,
    string Role,
    string Warehouse,
    string Database);

/// <summary>
/// One entry per diagnostic check; Status carries the enum name as text, so renaming an enum member
/// changes the JSON output.
/// </summary>
public sealed record DataDiagnosticsCheckJson(
    string Name,
    string Status,
    string Details);

/// <summary>
/// Stateless projection only: it adds no ordering or filtering, so checks appear in the order the
/// diagnostics result lists them.
/// </summary>
public static class DataDiagnosticsJsonMapper
{
    /// <summary>
    /// Thin projection of a <see cref="DiagnosticResult"/> onto the JSON DTO shape: the session,
    /// each check with its status as text, and the pass/fail/warning counts.
    /// </summary>
    public static DataDiagnosticsJsonResult From(DiagnosticResult result) =>
        new(
            new DataDiagnosticsSessionJson(
                result.Session.Account,
                result.Session.Role,
                result.Session.Warehouse,
                result.Session.Database),
            result.Checks.Select(c => new DataDiagnosticsCheckJson(
                c.Name,
                c.Status.ToString(),
                c.Details)).ToList(),
            result.PassCount,
            result.FailCount,
            result.WarningCount);
}
