/*
 * Groups the engine operations: processor activation and reset keyed by an execution mode,
 * building execution parameters, path validation, supported extensions, the combined
 * validate-and-run call, and progress observation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Miberia.Common.Controller.Interfaces;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Contracts.Controller;
using Miberia.Common.Controller.Model;
using Miberia.Common.Utils.Progress;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace Snowflake.SnowConvert.Jobs.Services.ConversionEngine;

/// <summary>
/// Drives the isolation controller: activates the dialect's code processor, validates and runs it, and turns its results into results of the job.
/// </summary>
public interface IConversionEngineService
{
    /// <summary>
    /// mode defaults to Conversion here and in CreateExecutionParameters and ResetCodeProcessor, so
    /// callers pass it only for another mode.
    /// </summary>
    Result ActivateCodeProcessor(SourceDialect dialect, ExecutionMode mode = ExecutionMode.Conversion);

    /// <summary>
    /// reportsPath and logsPath are optional and default to null.
    /// </summary>
    ProductExecutionParameters CreateExecutionParameters(string inputPath, string outputPath, Dictionary<string, string> additionalParameters, ExecutionMode mode = ExecutionMode.Conversion, string? reportsPath = null, string? logsPath = null);

    Result<IEnumerable<string>> GetSupportedExtensions();

    Result ValidateSubmitPathsForConversion(string inputPath, string? outputPath, string[] allowedPathsWithEmptySqlSourceFiles);

    Result ResetCodeProcessor(ExecutionMode mode = ExecutionMode.Conversion);

    Task<Result<ControllerExecutionResult>> ValidateAndExecuteAsync(ProductExecutionParameters parameters);

    /// <summary>
    /// Returns an IDisposable tied to the progress sink it is given.
    /// </summary>
    System.IDisposable ObserveProgress(System.IProgress<EngineProgressUpdate> progress);
}
