using Snowflake.SnowConvert.Cli.Console.Writers.Json;
using Snowflake.SnowConvert.Assessment.Services.Waves;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.Waves;

/// <summary>
/// Puts a waves payload into the JSON envelope: the serialized payload as the
/// result in <c>--json</c> mode, and plain JSON on stdout otherwise.
/// </summary>
internal static class WavesJsonOutput
{
    /// <summary>
    /// Stores <paramref name="payload"/> as the envelope's result when the
    /// envelope writer is active, and writes it as plain JSON otherwise.
    /// </summary>
    public static void WriteOrSet<T>(IJsonEnvelopeWriter envelope, T payload)
    {
        // With --json the payload becomes the envelope result, and otherwise it is printed to
        // stdout as plain JSON. The callers that check IsActive themselves only use the first
        // branch.
        if (envelope.IsActive)
        {
            envelope.SetResult(WavesJson.ToElement(payload));
            return;
        }

        System.Console.Out.WriteLine(WavesJson.Serialize(payload));
    }
}
