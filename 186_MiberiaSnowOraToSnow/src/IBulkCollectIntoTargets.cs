/*
 * Declares a string-keyed registry whose methods come in record and query pairs. Variable names
 * map to a cursor name and a projection column, and separate entries track backing types,
 * aggregate targets, bounded fetches per cursor, collection element types and marker-free object
 * array targets. The Try methods report through their bool result whether an entry was added or
 * found.
 */
namespace Miberia.Snow.OraToSnow;

public interface IBulkCollectIntoTargets
{
	bool TryAdd(string variableName, string cursorName, string projectionColumn);

	bool IsTarget(string variableName);

	bool TryGet(string variableName, out string cursorName, out string projectionColumn);

	void AddBackingType(string typeName);

	bool IsBackingType(string typeName);

	void AddAggregateTarget(string variableName, string backingTypeName, string elementTypeName);

	bool IsAggregateTarget(string variableName);

	bool HasAggregateTargets();

	void RegisterBoundedFetch(string cursorName);

	bool IsRepeatedBoundedFetch(string cursorName);

	bool IsAggregateBackingType(string typeName);

	void AddCollectionElementType(string collectionTypeName, string elementTypeName);

	bool TryGetCollectionElementType(string collectionTypeName, out string elementTypeName);

	void AddMarkerFreeObjectArrayTarget(string variableName);

	bool IsMarkerFreeObjectArrayTarget(string variableName);
}
