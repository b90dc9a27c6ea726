using System;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Models;

namespace Snowflake.SnowConvert.Cli.Console.Writers.Json;

/// <summary>
/// Shared base for the test-generation JSON writers (validate / capture / etl-validate).
/// Each subclass differs only by <see cref="JobTitle"/> — the result shape, options shape,
/// and warnings handling are identical across the three commands.
/// </summary>
/// <typeparam name="TOptions">The command's options type.</typeparam>
/// <remarks>
/// Populates the envelope's <c>result</c> block with the shared
/// <see cref="TestGenerationJsonResult"/> shape and lifts every per-case warning into the
/// envelope's <c>warnings</c> array.
/// </remarks>
public abstract class JsonTestGenerationWriterBase<TOptions> : IResultWriter<TOptions, TestGenerationResult>
    where TOptions : class
{
    private readonly IJsonEnvelopeWriter _envelope;

    protected JsonTestGenerationWriterBase(IJsonEnvelopeWriter envelope)
    {
        _envelope = envelope;
    }

    public abstract string JobTitle { get; }

    public bool SupportsProgressBar => false;

    public void WriteOptions(TOptions options)
    {
        // No-op — input echo is intentionally omitted from the JSON envelope.
    }

    public void WriteResults(TestGenerationResult result)
    {
        // The result is set before the warnings are added. Warnings are stored whether or not this
        // result is kept, so they still appear if an earlier result took the slot.
        _envelope.SetResult(TestGenerationJsonResult.From(result));

        // Lift every per-case warning into the envelope's warnings array so consumers see them
        // alongside command-level diagnostics.
        foreach (var warning in result.Warnings)
        {
            _envelope.AddWarning(warning.Code, warning.Message);
        }
    }

    public string WriteProgressStatus(string currentAction)
    {
        // No progress bar in JSON mode.
        return string.Empty;
    }
}
