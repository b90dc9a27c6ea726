/*
 * Holds the identity, naming, position and parent object of one column. Equality and hashing
 * depend only on ID.
 */
using Zenletia.Common.AST;

namespace Miberia.Snow.Common;

public class ColumnInformation
{
    public string ID { get; set; }

    public string Name { get; set; }

    public string Alias { get; set; }

    public int Index { get; set; }

    public string ParentObjectID { get; set; }
    public TopLevelEnum ParentObjectType { get; set; }

    /// <summary>
    /// Two columns with the same ID are equal even if their name, alias or index differ, so
    /// hash-based collections keep only one of them. A null ID hashes to 0.
    /// </summary>
    public override bool Equals(object obj)
    {
        return obj is ColumnInformation column
            && ID.Equals(column.ID);
    }

    public override int GetHashCode()
    {
        return ID?.GetHashCode() ?? 0;
    }
}
