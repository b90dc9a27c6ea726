/*
 * ANSI type solver exposed as one shared instance; the private constructor blocks any other
 * instances.
 */
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.SnowFlake.SymbolTable;

public class SfTypeSolver : AnsiTypeSolver
{
    static SfTypeSolver instance;
    private SfTypeSolver() { }
    public static SfTypeSolver Instance => instance ?? (instance = new SfTypeSolver());
}
