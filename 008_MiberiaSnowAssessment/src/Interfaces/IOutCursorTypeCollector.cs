namespace Miberia.Snow.Assessment.Interfaces;

/// <summary>
/// Collects the types used by OUT cursor parameters.
/// </summary>
public interface IOutCursorTypeCollector
{
    /// <summary>
    /// Registers a type name used by an OUT cursor parameter.
    /// </summary>
    void AddCursor(string type);

    /// <summary>
    /// Checks whether the type was previously registered as a cursor.
    /// </summary>
    bool IsCursor(string type);
}
