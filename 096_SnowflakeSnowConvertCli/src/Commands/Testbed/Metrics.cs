namespace Snowflake.SnowConvert.Cli.Commands.Testbed;

/// <summary>Per-command payload for <c>init</c>.</summary>
internal sealed record InitMetrics(int TablesPersisted, int ProceduresPersisted, int DiagnosticCount);

/// <summary>Per-command payload for <c>testbed propose-enrichments</c>.</summary>
internal sealed record EnrichmentMetrics(int Proposed, int Applied, int Skipped);

/// <summary>Per-command payload for <c>testbed compile</c>.</summary>
internal sealed record CompileMetrics(int Clusters, int CoupledObjects, int SingletonObjects, int LargestCluster);

/// <summary>Per-command payload for <c>testbed generate</c>.</summary>
internal sealed record GenerateMetrics(int Tables, long RowsWritten, int CsvFiles, int WarningCount);
