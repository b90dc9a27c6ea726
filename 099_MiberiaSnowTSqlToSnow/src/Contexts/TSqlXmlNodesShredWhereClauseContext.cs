/*
 * Holds one value: the tag filters for an XML nodes shred's WHERE clause.
 */
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow.Contexts;

public struct TSqlXmlNodesShredWhereClauseContext
{
    internal TSqlXmlNodesShredTagFilters TagFilters;
}
