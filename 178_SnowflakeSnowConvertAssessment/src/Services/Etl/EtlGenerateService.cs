using System;
using System.Linq;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Assessment.Services.Informatica;
using Snowflake.SnowConvert.Assessment.Services.Ssis;

namespace Snowflake.SnowConvert.Assessment.Services.Etl;

/// <summary>
/// Default <see cref="IEtlGenerateService"/>. Reads the project's code-unit registry once and
/// dispatches to the SSIS assessment service or the Informatica one depending on which unit kinds
/// are present.
/// </summary>
public sealed class EtlGenerateService : IEtlGenerateService
{
    private readonly ICodeUnitRegistryProvider _registry;
    private readonly ISsisAssessmentService _ssis;
    private readonly IInformaticaAssessmentService _informatica;
    private readonly ILogger<EtlGenerateService> _logger;

    /// <summary>
    /// Initializes a new instance of the <see cref="EtlGenerateService"/> class.
    /// </summary>
    /// <param name="registry">Shared code-unit registry provider.</param>
    /// <param name="ssis">SSIS assessment orchestrator.</param>
    /// <param name="informatica">Informatica assessment orchestrator.</param>
    /// <param name="logger">Logger sink.</param>
    public EtlGenerateService(
        ICodeUnitRegistryProvider registry,
        ISsisAssessmentService ssis,
        IInformaticaAssessmentService informatica,
        ILogger<EtlGenerateService> logger)
    {
        ArgumentNullException.ThrowIfNull(registry);
        ArgumentNullException.ThrowIfNull(ssis);
        ArgumentNullException.ThrowIfNull(informatica);
        ArgumentNullException.ThrowIfNull(logger);
        _registry = registry;
        _ssis = ssis;
        _informatica = informatica;
        _logger = logger;
    }

    /// <inheritdoc />
    public Result<string> Generate(string projectRoot, string? reviewMode = null)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(projectRoot);

        // Read the registry ONCE and hand it to whichever service runs.
        if (!_registry.FindAll(projectRoot).TryRead(out var units, out var error))
        {
            return Result<string>.Failure("ASM0014", "Failed to load code unit registry: " + (error.Details ?? error.Message));
        }

        // Both checks run over the same registry read, so SSIS and Informatica are judged from one
        // consistent snapshot.
        var hasSsis = units.Any(SsisCurInventory.IsSsisPackage);
        var hasInformatica = units.Any(InformaticaCurInventory.IsInventoryUnit);

        // The registry may list both kinds of units; SSIS takes precedence.
        if (hasSsis)
        {
            if (hasInformatica)
            {
                _logger.LogWarning("The code unit registry lists both SSIS and Informatica units; generating the SSIS assessment only.");
            }
            // The SSIS service is given only the project root, not the units already read; the
            // Informatica service receives them.
            return _ssis.Generate(projectRoot, reviewMode);
        }

        if (hasInformatica)
        {
            return _informatica.Generate(projectRoot, units, reviewMode);
        }

        // The same ASM0014 code is used for a registry read failure and for a registry that holds
        // no ETL units.
        return Result<string>.Failure(
            "ASM0014",
            "The code unit registry lists no in-scope ETL units: no SSIS packages and no Informatica workflows or mappings.");
    }
}
