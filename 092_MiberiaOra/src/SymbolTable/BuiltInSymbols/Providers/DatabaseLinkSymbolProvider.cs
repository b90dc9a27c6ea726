/*
 * Creates a database link scope symbol from a DBLINK data record, exported to MEF under the
 * "Oracle" contract.
 */
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols.Providers;
using Miberia.Common.SymbolTable.Interfaces;
using System.ComponentModel.Composition;

namespace Miberia.Ora.SymbolTable.BuiltInSymbols.Providers
{
  [Export("Oracle", typeof(ISymbolProvider))]
  public class DatabaseLinkSymbolProvider : ScopeSymbolProvider
  {
    public override string Type { get { return "DBLINK"; } }

    protected override IScopeSymbol CreateSymbol(IData data,
                                              ISymbolKey key,
                                              SymbolLoader factory)
    {
      // Only the link name comes from the record. The other three strings are passed as empty
      // values.
      return new OraDbLinkSymbol(data.GetSymbolName(), string.Empty, "", "", factory.IsBuiltIn);
    }
  }
}
