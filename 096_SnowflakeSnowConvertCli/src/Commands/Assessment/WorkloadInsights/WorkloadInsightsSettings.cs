/*
 * Holds the input file list for the workload insights command.
 */
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.WorkloadInsights
{
    using System;
    using System.ComponentModel;

/// <summary>
/// Settings for <c>scai assessment workload-insights</c>.
/// </summary>
public sealed class WorkloadInsightsSettings : CommandSettings
{
    /// <summary>
    /// Spectre collects repeated --input flags into this array, and the empty default lets the
    /// command check Length without a null test.
    /// </summary>
    [CommandOption("--input <FILE>")]
    [Description("Path to a SQL Server .xel, Teradata .csv, or .csv extract from SYS_QUERY_HISTORY (repeatable). Read in place.")]
    public string[] InputPaths { get; set; } = Array.Empty<string>();
}
}
