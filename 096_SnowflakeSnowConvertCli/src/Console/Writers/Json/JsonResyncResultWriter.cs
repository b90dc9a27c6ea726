using System.Linq;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry.Models;

namespace Snowflake.SnowConvert.Cli.Console.Writers.Json;

/// <summary>
/// Emit-on-complete envelope writer for <c>scai code resync</c>. Code-unit
/// identity (id + path + file type) is the only payload; other data on
/// <see cref="ResyncResult"/> is left out of the envelope.
/// </summary>
public sealed class JsonResyncResultWriter : ISimpleResultWriter<ResyncResult>
{
    private readonly IJsonEnvelopeWriter _envelope;

    public JsonResyncResultWriter(IJsonEnvelopeWriter envelope)
    {
        _envelope = envelope;
    }

    public void WriteResults(ResyncResult result)
    {
        // Only identity fields are copied, so any other data on the resync result stays out of the
        // envelope.
        var codeUnits = result.ResyncedCodeUnits
            .Select(unit => new
            {
                codeUnitId = unit.CodeUnitId,
                path = unit.Path,
                fileType = unit.FileType
            })
            .ToList();

        // The count is taken from the list just built, so it always matches the number of
        // codeUnits entries.
        var envelope = new
        {
            count = codeUnits.Count,
            codeUnits
        };

        _envelope.SetResult(envelope);
    }
}
