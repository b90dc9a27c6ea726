/*
 * Tracks the lineage of one output column: its index, alias, and the columns and objects it
 * references. The alias can be set only once, and references are cleared as they are resolved.
 */
namespace Miberia.Snow.Common;

public class ColumnLineageInfo
{
    public void SetAliasIfUnset(string newAlias)
    {
        // The first non-empty alias wins. Later calls leave it unchanged.
        if (!string.IsNullOrEmpty(Alias))
            return;

        Alias = newAlias;
    }

    public int ColumnIndex { get; set; }

    public List<string> ReferencedColumnsList { get; set; } = new List<string>();

    public List<string> ReferencedObjectsList { get; set; } = new List<string>();

    public string Alias { get; set; } = string.Empty;

    /// <summary>
    /// Clears the referenced columns and the alias but keeps ColumnIndex and ReferencedObjectsList.
    /// </summary>
    public void Reset()
    {
        ReferencedColumnsList = new List<string>();
        Alias = string.Empty;
    }

    public void ClearFoundReferences(IEnumerable<string> foundColumns)
    {
        // Except also removes duplicates: ["a","b","a","c"] minus ["b"] gives ["a","c"].
        ReferencedColumnsList = ReferencedColumnsList.Except(foundColumns).ToList();
    }
}
