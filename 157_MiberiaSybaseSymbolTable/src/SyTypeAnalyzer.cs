/*
 * Eagerly created singleton T-SQL type analyzer; the private constructor prevents any other
 * instance.
 */
using Miberia.Transact.SymbolTable;

namespace Miberia.Sybase.SymbolTable;

public class SyTypeAnalyzer : TSqlTypeAnalyzer
{
    private static SyTypeAnalyzer instance = new SyTypeAnalyzer();

    private SyTypeAnalyzer() { }

    public static SyTypeAnalyzer Instance => instance;
}
