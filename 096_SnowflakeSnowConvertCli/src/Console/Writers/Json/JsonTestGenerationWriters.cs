using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Models;

namespace Snowflake.SnowConvert.Cli.Console.Writers.Json;

/// <summary>
/// Stdout-JSON result writer for <c>scai test validate</c>.
/// </summary>
public sealed class JsonTestValidateWriter : JsonTestGenerationWriterBase<TestValidateOptions>
{
    /// <summary>
    /// Only the job title differs from the other test writers; the result and warnings handling
    /// live in the base class.
    /// </summary>
    public JsonTestValidateWriter(IJsonEnvelopeWriter envelope) : base(envelope) { }
    public override string JobTitle => "Test Validate";
}

/// <summary>
/// Stdout-JSON result writer for <c>scai test capture</c>. Envelope shape mirrors
/// <see cref="JsonTestValidateWriter"/>.
/// </summary>
public sealed class JsonTestCaptureWriter : JsonTestGenerationWriterBase<TestCaptureOptions>
{
    /// <summary>
    /// Only the job title differs; the envelope shape comes from the shared base.
    /// </summary>
    public JsonTestCaptureWriter(IJsonEnvelopeWriter envelope) : base(envelope) { }
    public override string JobTitle => "Test Capture";
}

/// <summary>
/// Stdout-JSON result writer for <c>scai test etl-validate</c>. Envelope shape mirrors
/// <see cref="JsonTestValidateWriter"/>.
/// </summary>
public sealed class JsonTestEtlValidateWriter : JsonTestGenerationWriterBase<TestEtlValidateOptions>
{
    /// <summary>
    /// Only the job title differs; the envelope shape comes from the shared base.
    /// </summary>
    public JsonTestEtlValidateWriter(IJsonEnvelopeWriter envelope) : base(envelope) { }
    public override string JobTitle => "Test ETL Validate";
}
