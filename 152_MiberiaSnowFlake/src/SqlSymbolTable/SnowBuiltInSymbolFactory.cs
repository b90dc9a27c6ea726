/*
 * Built-in symbol factory exported through MEF. It collects the providers under the "Snowflake"
 * contract as its non-ANSI providers, and AllowRecomposition lets that set be refreshed. It
 * resolves type strings through the generic overload with SfType.
 */
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Miberia.SnowFlake.Sql.Enums;
using System.Collections.Generic;
using System.ComponentModel.Composition;
namespace Miberia.SnowFlake.SqlSymbolTable;
[Export]
public class SnowBuiltInSymbolFactory : SqlBuiltInSymbolFactory
{
    [ImportMany("Snowflake", AllowRecomposition = true)]
    override protected IEnumerable<ISymbolProvider> NonAnsiProviders { get; set; }  
    public override AnsiSql.SymbolTable.SqlSymbolType CreateSqlSymbolType(string stringType, IData symbolData)
    {
        return CreateSqlSymbolType<SfType>(stringType, symbolData);
    }
}
