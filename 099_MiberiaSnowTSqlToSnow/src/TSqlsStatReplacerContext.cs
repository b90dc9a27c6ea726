/*
 * A value-type holder carrying one ITSqlsStatHandler in its settable HandlerFound property.
 */
namespace Miberia.Snow.TSqlToSnow;

public struct TSqlsStatReplacerContext
{
	public ITSqlsStatHandler HandlerFound { get; set; }
}
