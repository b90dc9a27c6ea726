namespace Snowflake.SnowConvert.Cli.Services.Sandbox;

/// <summary>The pieces needed to assemble a sandbox request package.</summary>
/// <param name="PackageContent">Text of the package file, already read.</param>
/// <param name="PackageName">Name of the package.</param>
/// <param name="Parameters">Parameter values, keyed by parameter name.</param>
/// <param name="Connections">Connection values, keyed by connection name.</param>
/// <param name="Files">Files to put into the package.</param>
public sealed record SandboxPackageRequest(
    string PackageContent,
    string PackageName,
    IReadOnlyDictionary<string, string> Parameters,
    IReadOnlyDictionary<string, string> Connections,
    IReadOnlyList<SandboxPackageFile> Files);

/// <summary>The structured result of a sandbox query, carried up to the REPL to render.</summary>
/// <param name="Service">The sandbox's service.</param>
/// <param name="Engine">The engine that ran the query.</param>
/// <param name="Port">The port the query went through.</param>
/// <param name="SsisPort">SSIS port, or null.</param>
/// <param name="JobId">The job id, or null.</param>
/// <param name="Status">The query status.</param>
/// <param name="Result">The query output or the failure detail.</param>
/// <param name="RecordPath">Run-record path, or null.</param>
public sealed record SandboxQueryOutcome(string Service, string Engine, int Port, int? SsisPort, string? JobId, string Status, string Result, string? RecordPath);
