/*
 * Singleton type analyzer for BigQuery that turns RANGE data types into range symbol types and
 * passes every other data type to the base analyzer.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.BQ.Sql.Ast;

namespace Miberia.BQ.SymbolTable;

public class BQTypeAnalyzer : SqlTypeAnalyzer
{
    private BQTypeAnalyzer()
    {
    }

    public static BQTypeAnalyzer Instance => instance;

    private static BQTypeAnalyzer instance = new BQTypeAnalyzer();

    protected override SqlSymbolType CreateType(SqlDataType node)
    {
        if (node is BQRangeType range)
            return CreateRangeTypeSymbol(range);
        return base.CreateType(node);
    }

    private BQRangeSymbolType CreateRangeTypeSymbol(BQRangeType range)
    {
        // The element type goes back through this override, so RANGE<DATE> wraps the DATE symbol
        // type, and a nested range would be handled the same way.
        return new BQRangeSymbolType(CreateType(range.DataType));
    }
}
