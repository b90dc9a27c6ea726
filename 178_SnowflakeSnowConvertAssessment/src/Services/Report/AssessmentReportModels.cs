namespace Snowflake.SnowConvert.Assessment.Services.Report;

/// <summary>
/// What the report command hands to <see cref="IAssessmentReportService.Generate"/>. Every path
/// but <see cref="ProjectRoot"/> is optional: a null path is discovered by the report generator.
/// </summary>
public sealed record AssessmentReportInput
{
    public required string ProjectRoot { get; init; }

    /// <summary>HTML output path; null gives <c>&lt;projectRoot&gt;/assessment/report/index.html</c>.</summary>
    public string? OutputPath { get; init; }
    public string? RegistryDir { get; init; }
    public string? SnowConvertReportsDir { get; init; }
    public string? ExclusionJsonPath { get; init; }
    public string? DynamicSqlJsonPath { get; init; }
    public string? WavesJsonPath { get; init; }
    public string? AntiPatternsJsonPath { get; init; }
    public string? SsisJsonPath { get; init; }
    public string? InformaticaJsonPath { get; init; }
    public string? InformaticaSourceDir { get; init; }
    public string? DataLineageJsonPath { get; init; }
    public string? PluginVersion { get; init; }
    public DateTime GeneratedAtUtc { get; init; }

    /// <summary>Writes the HTML only.</summary>
    public bool SkipPdf { get; init; }

    /// <summary>Bound on the browser print run; must be positive unless <see cref="SkipPdf"/>.</summary>
    public TimeSpan PdfTimeout { get; init; }
}

/// <summary>
/// Where the report went: the HTML, and the PDF or the reason it was not written.
/// </summary>
public sealed record AssessmentReportOutput
{
    public required string HtmlPath { get; init; }
    public string? PdfPath { get; init; }
    public string? PdfSkippedReason { get; init; }
}
