namespace Miberia.Snow.Assessment.Testbed
{
    /// <summary>
    /// One edge of the corpus-wide temp-column rename path: a table column provably
    /// copied into a temp column, either by a chained temp-to-temp insert-select or
    /// directly by a materializing statement whose temp column is matched by name.
    /// </summary>
    public sealed record TempColumnOriginRecord(
        string TempTable,
        string TempColumn,
        string BaseTable,
        string BaseColumn);
}
