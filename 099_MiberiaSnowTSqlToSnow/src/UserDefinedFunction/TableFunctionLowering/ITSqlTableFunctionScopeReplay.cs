using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.TableFunctionLowering;

/// <summary>The contract of <see cref="TSqlTableFunctionScopeReplay"/>, as its callers use it.</summary>
public interface ITSqlTableFunctionScopeReplay
{
    int Enter(Compound source);
    void Exit(int depth);
}
