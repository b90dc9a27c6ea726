namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Maps a Redshift S3 location to the name of a Snowflake EXTERNAL VOLUME.</summary>
public interface IExternalVolumeMapper
{
    /// <summary>Resolve the Snowflake volume name for an S3 location, or return <c>null</c> if no
    /// volume is mapped.</summary>
    string? ResolveVolume(string s3Location);

    /// <summary>The path layout this mapper assumes.</summary>
    string GetPathLayout();
}
