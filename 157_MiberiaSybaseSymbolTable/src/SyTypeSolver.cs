/*
 * Eagerly created singleton solver built from the dialect's analyzer and a new TSqlMappings, not
 * SyMappings.
 */
using Miberia.Transact.SymbolTable;

namespace Miberia.Sybase.SymbolTable;

public class SyTypeSolver : TSqlTypeSolver
{
    private static SyTypeSolver instance = new SyTypeSolver();

    private SyTypeSolver() : base(SyTypeAnalyzer.Instance, new TSqlMappings())
    { }

    public static SyTypeSolver Instance => instance;
}
