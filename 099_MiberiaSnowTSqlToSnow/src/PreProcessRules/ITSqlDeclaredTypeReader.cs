using System.ComponentModel.Composition;
using System.Threading;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>The contract of <see cref="TSqlDeclaredTypeReader"/>, as its callers use it.</summary>
public interface ITSqlDeclaredTypeReader
{
    SqlSymbolType? Read(string typeName);
    SqlSymbolType? Read(SqlDataType dataType);
}
