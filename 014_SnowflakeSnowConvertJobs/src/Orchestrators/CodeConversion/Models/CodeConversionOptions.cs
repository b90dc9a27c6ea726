using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeConversion.Models;

[ExcludeFromCodeCoverage]
public class CodeConversionOptions
{
  public required string InputPath { get; set; }
  public required string OutputPath { get; set; }
  public required string SourceLanguage { get; set; }
  public required string ArtifactsPath { get; set; }
  public required string WorkingDirectoryPath { get; set; }

  /// <summary>
  /// Optional override for where the ETL replatform mapping files are taken from.
  /// </summary>
  public string? EtlReplatformSourcesPath { get; set; }

  /// <summary>
  /// Optional repointing directions that ask the engine to repoint the processed BI assets.
  /// </summary>
  public string? InputRepointing { get; set; }
  /// <summary>
  /// Counted as requested when the SeldavexRepointing engine parameter is non-blank.
  /// </summary>
  public string? SeldavexRepointing { get; set; }

  /// <summary>
  /// Whether detailed EWI diagnostic context should be shown.
  /// </summary>
  public bool ShowDetailedEwis { get; set; }

  /// <summary>
  /// Optional UTC cutoff for assessment report files; <c>null</c> disables the cutoff.
  /// </summary>
  public DateTime? ReportsNotBeforeUtc { get; set; }
}
