using Snowflake.SnowConvert.Jobs.Orchestrators.TestGen.Models;

namespace Snowflake.SnowConvert.Cli.Console.Writers.Json;

/// <summary>
/// Stdout-JSON result writer for <c>scai test seed</c>. Populates the envelope's
/// <c>result</c> block from the seed job result.
/// </summary>
public sealed class JsonTestSeedWriter : IResultWriter<TestSeedJobOptions, TestSeedJobResult>
{
    private readonly IJsonEnvelopeWriter _envelope;

    public JsonTestSeedWriter(IJsonEnvelopeWriter envelope)
    {
        _envelope = envelope;
    }

    public string JobTitle => "Test Seed";

    public bool SupportsProgressBar => false;

    public void WriteOptions(TestSeedJobOptions options)
    {
        // No-op — input echo intentionally omitted from the JSON envelope.
    }

    public void WriteResults(TestSeedJobResult result)
    {
        // The result is converted to TestSeedJsonResult, and that type decides which fields are
        // serialized.
        _envelope.SetResult(TestSeedJsonResult.From(result));
    }

    public string WriteProgressStatus(string currentAction)
    {
        // There is no progress bar in JSON mode, so the status text is empty.
        return string.Empty;
    }
}
