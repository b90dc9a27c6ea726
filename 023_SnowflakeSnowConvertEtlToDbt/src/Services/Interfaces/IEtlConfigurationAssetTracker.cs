namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

/// <summary>
/// Service to track which configuration file assets have been populated (deduplication).
/// Ensures assets are only created once across the conversion.
/// </summary>
public interface IEtlConfigurationAssetTracker
{
    /// <summary>
    /// Registers an asset as populated.
    /// </summary>
    void RegisterAsset(string assetName);

    /// <summary>
    /// Checks if an asset has been registered.
    /// </summary>
    bool IsAssetRegistered(string assetName);
}
