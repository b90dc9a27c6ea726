/*
 * Pg type analyzer as a singleton; the private constructor allows only Instance.
 */
using Miberia.Pg.SymbolTable;

namespace Miberia.RS.SymbolTable;

public class RSTypeAnalyzer : PgTypeAnalyzer
{
    private RSTypeAnalyzer() { }
    private static RSTypeAnalyzer instance = new();
    public static RSTypeAnalyzer Instance => instance;
}
