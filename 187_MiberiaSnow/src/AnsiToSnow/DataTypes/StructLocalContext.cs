/*
 * Mutable per-struct state: a warning flag, an argument count and the current argument index.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.AnsiToSnow.DataTypes;

public struct StructLocalContext
{
    public bool ShouldAddWarning;
    public int StructArgumentsCount;
    public int ArgumentIndex;
}
