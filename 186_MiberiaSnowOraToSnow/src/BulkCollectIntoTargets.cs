using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Records every identifier used as a BULK COLLECT INTO target together with
/// its cursor and projection column, as well as generated backing types,
/// aggregate targets and bounded FETCH cursors.
/// </summary>
public class BulkCollectIntoTargets : IBulkCollectIntoTargets
{
    /// <summary>
    /// Every map and set compares case-insensitively, so "Cur" and "CUR" are the same key.
    /// </summary>
    private Dictionary<string, string> cursors;
    private Dictionary<string, string> columns;
    private HashSet<string> backingTypes;
    private HashSet<string> aggregateTargets;
    private HashSet<string> aggregateBackingTypes;
    private HashSet<string> boundedFetchCursors;
    private HashSet<string> repeatedBoundedFetchCursors;
    private Dictionary<string, string> collectionElementTypes;
    private HashSet<string> markerFreeObjectArrayTargets;

    public BulkCollectIntoTargets()
    {
        cursors = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        columns = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        backingTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        aggregateTargets = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        aggregateBackingTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        boundedFetchCursors = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        repeatedBoundedFetchCursors = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        collectionElementTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        markerFreeObjectArrayTargets = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Registers <paramref name="variableName"/> as mapped to the cursor
    /// <paramref name="cursorName"/> with projection column
    /// <paramref name="projectionColumn"/>. Returns false when the variable
    /// name is null/empty.
    /// </summary>
    public bool TryAdd(string variableName, string cursorName, string projectionColumn)
    {
        if (string.IsNullOrEmpty(variableName))
            return false;

        // Re-adding a variable overwrites its cursor and column; the last registration wins.
        cursors[variableName] = cursorName;
        columns[variableName] = projectionColumn;
        return true;
    }

    /// <summary>
    /// True when an identifier with this name was registered.
    /// </summary>
    public bool IsTarget(string variableName)
    {
        return !string.IsNullOrEmpty(variableName) && cursors.ContainsKey(variableName);
    }

    /// <summary>
    /// Returns the resolved cursor/column for a registered target. When the
    /// variable was not registered the function returns false and leaves the
    /// out parameters null.
    /// </summary>
    public bool TryGet(string variableName, out string cursorName, out string projectionColumn)
    {
        if (string.IsNullOrEmpty(variableName) || !cursors.TryGetValue(variableName, out var resolvedCursor))
        {
            cursorName = null!;
            projectionColumn = null!;
            return false;
        }

        cursorName = resolvedCursor;
        // columns is written together with cursors in TryAdd, so this lookup finds the column
        // whenever the cursor was found.
        columns.TryGetValue(variableName, out projectionColumn);
        return true;
    }

    /// <summary>
    /// Registers a generated backing type as a cursor row type.
    /// </summary>
    public void AddBackingType(string typeName)
    {
        if (!string.IsNullOrEmpty(typeName))
            backingTypes.Add(typeName);
    }

    /// <summary>
    /// True when typeName is a generated backing type for a supported cursor row.
    /// </summary>
    public bool IsBackingType(string typeName)
    {
        return !string.IsNullOrEmpty(typeName) && backingTypes.Contains(typeName);
    }

    /// <summary>
    /// Registers an Oracle in-memory BULK COLLECT aggregate target.
    /// </summary>
    public void AddAggregateTarget(string variableName, string backingTypeName, string elementTypeName)
    {
        if (!string.IsNullOrEmpty(variableName))
            aggregateTargets.Add(variableName);

        if (!string.IsNullOrEmpty(backingTypeName))
            aggregateBackingTypes.Add(backingTypeName);

        // Element types share the aggregate backing set, so IsAggregateBackingType accepts either
        // name.
        if (!string.IsNullOrEmpty(elementTypeName))
            aggregateBackingTypes.Add(elementTypeName);
    }

    /// <summary>
    /// Registers an aggregate target whose OBJECT_ARRAY payload is marker-free.
    /// </summary>
    public void AddMarkerFreeObjectArrayTarget(string variableName)
    {
        if (!string.IsNullOrEmpty(variableName))
            markerFreeObjectArrayTargets.Add(variableName);
    }

    /// <summary>
    /// True when variableName is an Oracle BULK COLLECT aggregate target.
    /// </summary>
    public bool IsAggregateTarget(string variableName)
    {
        return !string.IsNullOrEmpty(variableName) && aggregateTargets.Contains(variableName);
    }

    /// <summary>
    /// True when at least one Oracle BULK COLLECT aggregate target was registered.
    /// </summary>
    public bool HasAggregateTargets()
    {
        return aggregateTargets.Count > 0;
    }

    /// <summary>
    /// Registers a source cursor with a bounded aggregate FETCH.
    /// </summary>
    public void RegisterBoundedFetch(string cursorName)
    {
        // HashSet.Add returns false on a duplicate, so a second registration of the same cursor
        // marks it repeated; a third changes nothing.
        if (!string.IsNullOrEmpty(cursorName) && !boundedFetchCursors.Add(cursorName))
            repeatedBoundedFetchCursors.Add(cursorName);
    }

    /// <summary>
    /// True when the cursor has been registered by more than one bounded aggregate FETCH.
    /// </summary>
    public bool IsRepeatedBoundedFetch(string cursorName)
    {
        return !string.IsNullOrEmpty(cursorName) && repeatedBoundedFetchCursors.Contains(cursorName);
    }

    /// <summary>
    /// True when an OBJECT_ARRAY literal uses a supported generated aggregate backing type.
    /// </summary>
    public bool IsAggregateBackingType(string typeName)
    {
        return !string.IsNullOrEmpty(typeName) && aggregateBackingTypes.Contains(typeName);
    }

    /// <summary>
    /// Registers the Oracle TABLE OF element type behind a converted collection type.
    /// </summary>
    public void AddCollectionElementType(string collectionTypeName, string elementTypeName)
    {
        if (!string.IsNullOrEmpty(collectionTypeName) && !string.IsNullOrEmpty(elementTypeName))
            collectionElementTypes[collectionTypeName] = elementTypeName;
    }

    /// <summary>
    /// Resolves the Oracle TABLE OF element type behind a converted collection type.
    /// </summary>
    public bool TryGetCollectionElementType(string collectionTypeName, out string elementTypeName)
    {
        // Unlike the other lookups this one has no empty check, and a null name makes TryGetValue
        // throw.
        if (collectionElementTypes.TryGetValue(collectionTypeName, out var resolvedType))
        {
            elementTypeName = resolvedType;
            return true;
        }

        elementTypeName = string.Empty;
        return false;
    }

    /// <summary>
    /// True when an aggregate target must not receive Oracle null/end-of-data markers.
    /// </summary>
    public bool IsMarkerFreeObjectArrayTarget(string variableName)
    {
        return !string.IsNullOrEmpty(variableName) && markerFreeObjectArrayTargets.Contains(variableName);
    }

    [Export(typeof(ISerializerDelegate))]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected class BulkCollectIntoTargetsSerializer : SerializerDelegate<BulkCollectIntoTargets>
    {
        /// <summary>
        /// This key identifies the serializer for stored data and must stay fixed or saved
        /// instances will not load.
        /// </summary>
        public override long Key => 638_985_000_000_000_002L;

        protected override BulkCollectIntoTargets CreateObject(SerializerContext ctx)
        {
            return new BulkCollectIntoTargets();
        }

        /// <summary>
        /// Fields are read in the exact order Serialize writes them; reordering either side
        /// corrupts loaded data.
        /// </summary>
        protected override void Deserialize(BulkCollectIntoTargets node, SerializerContext ctx)
        {
            // The comparer of each loaded collection comes from deserialization, not from the
            // case-insensitive ones the constructor set up.
            node.cursors = (Dictionary<string, string>)ctx.Read()!;
            node.columns = (Dictionary<string, string>)ctx.Read()!;
            node.backingTypes = (HashSet<string>)ctx.Read()!;
            node.aggregateTargets = (HashSet<string>)ctx.Read()!;
            node.aggregateBackingTypes = (HashSet<string>)ctx.Read()!;
            node.boundedFetchCursors = (HashSet<string>)ctx.Read()!;
            node.repeatedBoundedFetchCursors = (HashSet<string>)ctx.Read()!;
            node.collectionElementTypes = (Dictionary<string, string>)ctx.Read()!;
            node.markerFreeObjectArrayTargets = (HashSet<string>)ctx.Read()!;
        }

        protected override void Serialize(BulkCollectIntoTargets node, SerializerContext ctx)
        {
            ctx.Write(node.cursors);
            ctx.Write(node.columns);
            ctx.Write(node.backingTypes);
            ctx.Write(node.aggregateTargets);
            ctx.Write(node.aggregateBackingTypes);
            ctx.Write(node.boundedFetchCursors);
            ctx.Write(node.repeatedBoundedFetchCursors);
            ctx.Write(node.collectionElementTypes);
            ctx.Write(node.markerFreeObjectArrayTargets);
        }
    }
}
