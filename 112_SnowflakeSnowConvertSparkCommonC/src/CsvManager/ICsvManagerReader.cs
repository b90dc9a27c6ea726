namespace Snowflake.SnowConvert.SparkCommon.Contracts.CsvManager;

/// <summary>
/// Defines the functionalities that a CSV manager reader should have.
/// </summary>
/// <typeparam name="TRow">The row type.</typeparam>
public interface ICsvManagerReader<TRow> : ICsvManager<TRow> where TRow : class, new()
{
    /// <summary>
    /// Reads the csv and returns the rows found.
    /// </summary>
    /// <returns>The csv rows.</returns>
    public IEnumerable<TRow> ReadRows();
}
