using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories.DataFramesInventory;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.CsvManager;
/// <summary>
/// Defines the contract for a CSV manager writer
/// </summary>
/// <typeparam name="TRow">The row type.</typeparam>
public interface ICsvManagerWriter<TRow> : ICsvManager<TRow> where TRow : class
{
    /// <summary>
    /// Writes a row into the CSV
    /// </summary>
    /// <param name="row">The row to write.</param>
    public void WriteRow(TRow row);

    /// <summary>
    /// Writes the provided rows in the csv file.
    /// </summary>
    /// <param name="rows">The rows to write.</param>
    public void WriteRows(IEnumerable<TRow> rows);

    /// <summary>
    /// Flushes the buffer to the csv file.
    /// </summary>
    public void Flush();
}
