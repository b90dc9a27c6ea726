using System.Text.Json.Serialization;

namespace Snowflake.DataMigrator.Core.Infrastructure.Dtos;

/// <summary>
/// Class for creating a JSON message in a specific format.
/// </summary>
/// <typeparam name="TMessageMetadata">Metadata type.</typeparam>
public class DataMigratorJsonMessage<TMessageMetadata>
{
    /// <summary>
    /// Fixed channel name, serialized with every message regardless of code or metadata type.
    /// </summary>
    public string ChannelName { get; } = "DataMigratorMessage";

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="code">Code of the message.</param>
    /// <param name="metadata">Metadata of the message.</param>
    [JsonConstructor]
    public DataMigratorJsonMessage(string code, TMessageMetadata metadata)
    {
        // Not validated; a null code or metadata is stored and serialized as given.
        Code = code;
        Metadata = metadata;
    }

    public string Code { get; }

    public TMessageMetadata Metadata { get; }
}
