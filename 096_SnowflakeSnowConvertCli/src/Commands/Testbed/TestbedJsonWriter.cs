using System.Text.Json;
using System.Text.Json.Serialization;
using Snowflake.SnowConvert.Cli.Console.Writers.Json;

namespace Snowflake.SnowConvert.Cli.Commands.Testbed;

/// <summary>
/// Serializes the testbed command results: the envelope when composed with <c>--json</c>, plain
/// otherwise.
/// </summary>
internal static class TestbedJsonWriter
{
    /// <summary>
    /// Null members are left out of the output, so consumers must treat an absent field as null.
    /// </summary>
    private static readonly JsonSerializerOptions Options = new()
    {
        WriteIndented = true,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
    };

    public static string Serialize<T>(T value) => JsonSerializer.Serialize(value, Options);

    /// <summary>Hands the result to the envelope when composed with <c>--json</c>, writes it otherwise.</summary>
    public static void WriteOrSet<T>(IJsonEnvelopeWriter envelope, T payload)
    {
        // With --json the payload goes into the envelope and nothing is printed, so stdout carries
        // a single JSON document.
        if (envelope.IsActive)
        {
            envelope.SetResult(payload);
        }
        else
        {
            // Plain mode prints indented JSON with nulls omitted, the same options the artifact
            // views use.
            System.Console.Out.WriteLine(Serialize(payload));
        }
    }
}
