namespace Snowflake.SnowConvert.EtlToDbt.Openflow;

/// <summary>
/// Openflow storage backend.
/// </summary>
internal enum OpenflowStorageBackend
{
    /// <summary>
    /// Cloud object stores an Openflow flow can read from.
    /// </summary>
    S3,
    AzureBlobStorage,
    GoogleCloudStorage
}
