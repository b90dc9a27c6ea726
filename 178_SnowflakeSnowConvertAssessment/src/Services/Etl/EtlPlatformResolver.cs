using System;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Assessment.Services.Informatica;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Etl;

/// <summary>
/// Resolves the ETL platform. <c>--platform</c> is only needed in the one ambiguous state (both
/// assessments present) and is auto-resolved otherwise.
/// </summary>
public sealed class EtlPlatformResolver : IEtlPlatformResolver
{
    /// <summary>The <c>--platform</c> option.</summary>
    public const string PlatformOption = "--platform";

    /// <summary>Value selecting the SSIS platform.</summary>
    public const string SsisValue = "ssis";

    /// <summary>Value selecting the Informatica platform.</summary>
    public const string InformaticaValue = "informatica";

    private readonly IFileSystemService _fs;
    private readonly ILogger<EtlPlatformResolver> _logger;

    /// <summary>Initializes a new instance of the <see cref="EtlPlatformResolver"/> class.</summary>
    /// <param name="fs">Project artifact file system.</param>
    /// <param name="logger">Logger sink.</param>
    public EtlPlatformResolver(IFileSystemService fs, ILogger<EtlPlatformResolver> logger)
    {
        ArgumentNullException.ThrowIfNull(fs);
        ArgumentNullException.ThrowIfNull(logger);
        _fs = fs;
        _logger = logger;
    }

    /// <inheritdoc />
    public Result<EtlPlatform> Resolve(string projectRoot, EtlPlatform? requested)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(projectRoot);

        // An explicit platform is returned without checking whether its artifacts exist.
        if (requested.HasValue)
        {
            return Result<EtlPlatform>.Success(requested.Value);
        }

        // Both platforms' analysis files are looked for in the same ETL assessment directory.
        var informaticaOutput = ProjectPaths.GetEtlAssessmentDirectory(projectRoot);

        // Without an Informatica analysis the platform defaults to SSIS.
        if (InformaticaArtifactFiles.NewestAnalysis(_fs, informaticaOutput, _logger) is null)
        {
            // With no Informatica analysis the result is SSIS even if no SSIS assessment exists
            // either.
            return Result<EtlPlatform>.Success(EtlPlatform.Ssis);
        }

        if (!HasSsisAssessment(informaticaOutput))
        {
            return Result<EtlPlatform>.Success(EtlPlatform.Informatica);
        }

        // Reached only when both platforms' analyses sit in the same directory; the caller has to
        // choose.
        return Result<EtlPlatform>.Failure(
            "ASM0054",
            $"Both an SSIS assessment (etl_assessment_analysis_*.json) and an Informatica assessment " +
            $"(informatica_assessment_analysis_*.json) are in '{informaticaOutput}'. " +
            $"Pass {PlatformOption} {SsisValue} or {PlatformOption} {InformaticaValue}.");
    }

    /// <summary>
    /// Lenient SSIS-artifact probe for the ambiguity detection. Only the analysis-json match
    /// matters here; IO and access errors are logged and treated as no SSIS assessment.
    /// </summary>
    private bool HasSsisAssessment(string directory)
    {
        try
        {
            // A missing directory returns false without listing.
            return _fs.DirectoryExists(directory) &&
                _fs.GetFiles(directory, "etl_assessment_analysis_*.json", System.IO.SearchOption.TopDirectoryOnly).Length > 0;
        }
        catch (Exception e) when (e is System.IO.IOException or UnauthorizedAccessException)
        {
            // Only IO and access errors are absorbed; other exceptions still propagate.
            _logger.LogWarning(e, "Cannot list {Directory}; treating it as holding no SSIS assessment.", directory);
            return false;
        }
    }
}
