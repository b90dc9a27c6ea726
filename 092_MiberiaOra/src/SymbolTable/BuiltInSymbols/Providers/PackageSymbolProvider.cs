/*
 * Builds an Oracle package scope symbol from a PACKAGE data record. The symbol uses the record's
 * name and schema, the key supplied by the base provider, and the factory's built-in flag.
 */
using System;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols.Providers;
using Miberia.Common.SymbolTable.Interfaces;
using System.ComponentModel.Composition;

namespace Miberia.Ora.SymbolTable.BuiltInSymbols.Providers
{
  [Export("Oracle", typeof(ISymbolProvider))]
  public class PackageSymbolProvider : ScopeSymbolProvider
  {
    public override string Type { get { return "PACKAGE"; } }

    protected override IScopeSymbol CreateSymbol(IData data,
                                                ISymbolKey key,
                                                SymbolLoader factory)
    {
      var name = data.GetSymbolName();
      var schema = data.GetSymbolSchema();

      return new OraPackageSymbol(key, name, schema, factory.IsBuiltIn);
    }
  }
}
