/*
 * Pairs a system-column binding with the select body it belongs to.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow;

public struct TSqlSystemColumnContext
{
    internal SystemColumnSourceScope.SystemColumnBinding Binding;
    internal SqlSelectBody SelectBody;
}
