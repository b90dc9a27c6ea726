using System.Globalization;
using System.Text;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories.DataFramesInventory;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.CsvManager
{
    /// <summary>
    /// Defines the contract for a csv manager.
    /// </summary>
    /// <typeparam name="TRow">The row type.</typeparam>
    public interface ICsvManager<TRow> : IDisposable where TRow : class
    {
        /// <summary>
        /// Gets the csv file path.
        /// </summary>
        public string FilePath { get; init; }

        /// <summary>
        /// Gets the encoding.
        /// </summary>
        public Encoding Encoding { get; init; }

        /// <summary>
        /// Gets the culture.
        /// </summary>
        public CultureInfo Culture { get; init; }
    }
}
