/*
 * Handles CUSTOM_TYPE records. The record's TYPE value picks either a record type or a nested
 * table type. That type is added as an embedded custom type symbol to the factory's current scope,
 * and the scope is then closed. Unlike the ScopeSymbolProvider-based providers, this class does
 * its own adding to the scope loader and closing of the scope.
 */
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols.Providers;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Ora.SymbolTable.BuiltInSymbols.Providers
{
  [Export("Oracle", typeof(ISymbolProvider))]
  public class PackageCustomTypeSymbolProvider : ISymbolProvider
  {
    private const string CustomTypeType = "TYPE";

    public string Type { get { return "CUSTOM_TYPE"; } }

    public void CreateSymbol(IData data, SymbolLoader factory)
    {
      var customType = data.GetValue(CustomTypeType);
      var dataTypeName = data.GetSymbolName();

      // The test is an exact, case-sensitive match on "RECORD": any other value, such as "record",
      // gives a nested table with a null third argument. A record type starts with an empty field
      // list.
      var sqlType = !customType.Equals("RECORD") ? new OraPlNestedTableCustomTypeSymbol(factory.KeyFactory.CreateKey(dataTypeName), dataTypeName, null)
                                        : (Miberia.AnsiSql.SymbolTable.Interfaces.ISqlSymbolType)new OraRecordCustomTypeSymbol(dataTypeName,
                                                                                                                              ImmutableList<string>.Empty,
                                                                                                                              factory.IsBuiltIn);


      // The symbol is added before CloseScope, so it lands in the scope that is still open. The
      // factory's SerializeScopes setting is passed on to the close.
      factory.ScopeLoader.AddSymbol(new SqlEmbeddedCustomTypeSymbol(factory.KeyFactory.CreateKey(dataTypeName), dataTypeName, sqlType, factory.IsBuiltIn));
      factory.ScopeLoader.CloseScope(factory.SerializeScopes);
    }
  }
}
