using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Wraps an <see cref="OraCursorLoopFirstRowsLift"/> with the
    /// <see cref="OraPlCursorDefinition"/> the lift was matched against and its query.
    /// </summary>
    public sealed record OraCursorLoopFirstRowsShape(
        OraPlCursorDefinition Cursor,
        SqlSelect CursorQuery,
        OraCursorLoopFirstRowsLift Lift);
}
