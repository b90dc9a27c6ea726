// Added: converters (211's PostgreSQL replacers among them) build argument lists by listing the arguments,
// Sql.ArgumentList(a, b, c), a form of the emitter the first commit does not hold; it builds the same node as
// ArgumentList(Sequence).
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
public partial class SqlEmit
{
    /// <summary>An argument list holding <paramref name="arguments"/> in order, comma separated.</summary>
    public SqlArgumentList ArgumentList(params SqlArgumentBase[] arguments)
        => ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(arguments), default(Comments));
}
}
