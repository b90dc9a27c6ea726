/*
 * Turns each progress update into one JSON envelope that pairs the subclass's message code with
 * the metadata. Property names are camel-cased, and the standard-output base class writes the
 * result as a line.
 */
using Snowflake.DataMigrator.Core.Infrastructure.IO;

namespace Snowflake.DataMigrator.Core.Infrastructure.Progress;

public abstract class JsonStandardOutputProgressReporter<TProgressMetadata>
    (IStandardInputOutputService standardInputOutputService)
    : StandardOutputProgressReporter<TProgressMetadata>(standardInputOutputService)
{
    protected override string SerializeProgressMetadata(TProgressMetadata progressMetadata)
    {
        // New options are built on every call. A property named Foo serializes as "foo".
        return System.Text.Json.JsonSerializer.Serialize(
            new Dtos.DataMigratorJsonMessage<TProgressMetadata>(MessageCode, progressMetadata),
            new System.Text.Json.JsonSerializerOptions
            {
                PropertyNamingPolicy = System.Text.Json.JsonNamingPolicy.CamelCase
            });
    }
}
