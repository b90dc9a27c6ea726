/*
 * Preprocessing context for Ansi that pairs the shared Ansi type solver with the single
 * AnsiBindingManager instance.
 */
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;

namespace Miberia.Snow.AnsiToSnow;

public class AnsiToSnowPreProcessContext : PreProcessContext
{
    public override AnsiTypeSolver TypeSolver { get; set; } = AnsiTypeSolver.Instance;
    public AnsiToSnowPreProcessContext()
        : base(null, AnsiBindingManager.Instance)
    {}
}
