/*
 * Records the configuration asset names registered so far, so callers can test whether an asset
 * was already recorded.
 */
using System.ComponentModel.Composition;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Services
{
    [Export(typeof(IEtlConfigurationAssetTracker))]
    public class EtlConfigurationAssetTracker : IEtlConfigurationAssetTracker
    {
        /// <summary>
        /// Compared ordinally and case-insensitively, so "Stage.csv" and "stage.csv" count as one
        /// asset; adding a name again changes nothing.
        /// </summary>
        private readonly HashSet<string> registeredAssets = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public void RegisterAsset(string assetName)
        {
            registeredAssets.Add(assetName);
        }

        public bool IsAssetRegistered(string assetName)
        {
            return registeredAssets.Contains(assetName);
        }
    }
}
