/*
 * Shared SQL type analyzer, created on first access to Instance through the private constructor.
 */
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.SnowFlake.SymbolTable;

public class SfTypeAnalyzer : SqlTypeAnalyzer
{
    static SfTypeAnalyzer instance;

    SfTypeAnalyzer()
    {
    }

    public static SfTypeAnalyzer Instance => instance ?? (instance = new SfTypeAnalyzer()); 
}
