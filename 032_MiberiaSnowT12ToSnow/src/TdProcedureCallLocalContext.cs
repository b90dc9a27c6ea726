/*
 * Carries a procedure call's resolved symbol, parameters, known flag, called name and produced
 * statements; new() starts the list empty, but default leaves it null.
 */
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow;

public struct TdProcedureCallLocalContext()
{
    public IProcedureSymbol? ProcedureSymbol { get; set; } = null;
    public List<IParameterSymbol>? ParameterSymbols { get; set; } = null;
    public List<SqlStat> ResultSqlStatementList { get; set; } = [];
    public bool IsProcedureKnown { get; set; } = false;
    public SqlName? CalledProcedureName { get; set; } = null;
}
