/*
 * Declares three generic checks over function definitions; only the table-valued test also takes a
 * symbol resolver and a list of created types.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.OraToSnow.Utilities
{
    public interface IOracleFunctionInfoCollector
    {
        bool IsTableValueFunction<T>(T node, IAnsiSymbolResolver symbolResolver, List<SqlCreateType> types)
            where T : ISqlFunctionDefinition;
        bool IsMultiStatUdf<T>(T node)
            where T : ISqlFunctionDefinition;
        bool IsMultiStatUdtf<T>(T node)
            where T : ISqlFunctionDefinition;
    }
}
