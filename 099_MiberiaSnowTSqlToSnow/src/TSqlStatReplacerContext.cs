/*
 * A value-type holder carrying one ITSqlStatHandler in its settable HandlerFound property.
 */
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow;

public struct TSqlStatReplacerContext
{
    public ITSqlStatHandler HandlerFound { get; set; }
}
