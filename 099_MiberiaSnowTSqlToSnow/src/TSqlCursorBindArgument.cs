using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// One BIND variable accumulated during the cursor walk.
    /// </summary>
    /// <param name="Name">Placeholder-style name, e.g. <c>:D_ID</c>.</param>
    /// <param name="Placeholder">AST expression emitted in the call-site ARGS list.</param>
    public sealed record TSqlCursorBindArgument(string Name, SqlExpr Placeholder);
}
