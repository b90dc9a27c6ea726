/*
 * Symbol factory that uses the dialect's key factory singleton but keeps
 * TSqlTypeAnalyzer.Instance, while SySymbolKeyFactory uses SyTypeAnalyzer.Instance.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.SymbolTable.BuiltInSymbols;
using System.ComponentModel.Composition;

namespace Miberia.Sybase.SymbolTable;

public class SySymbolFactory : TSqlSymbolFactory
{
    public override SqlSymbolKeyFactory KeyFactory { get; } = SySymbolKeyFactory.Instance;
    protected override SqlTypeAnalyzer TypeAnalyzer { get; } = TSqlTypeAnalyzer.Instance;
}
