namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Index of anchor tables.
/// </summary>
public interface ITestbedAnchorTableIndex
{
    /// <summary>
    /// Reports whether the table is treated as an anchor.
    /// </summary>
    bool IsAnchor(string table);
}
