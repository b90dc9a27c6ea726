using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable.BuiltInSymbols.Providers;

/// <summary>
/// Symbol provider for user defined synonyms.
/// <para>Created automatically during built-in symbol table loading with BUILTIN option.
/// Symbols are stored as JSON files embedded as resources under the BuiltInSymbols folder.</para>
/// </summary>
/// <example>
/// Input
/// <code>
/// USE DATABASE SOURCE_DB;
/// USE SCHEMA SRC_SCHEMA;
///
/// CREATE SYNONYM MY_SYNONYM FOR ALL_DB.SRC_SCHEMA.SRC_TABLE;
/// </code>
/// Output example (JSON format as built-in symbol)
/// <code>
/// {
///    "Type": "SYNONYM",
///    "Name": "MY_SYNONYM",
///    "Schema": "SRC_SCHEMA",
///    "InternalRef": "ALL_DB.SRC_SCHEMA.SRC_TABLE",
///    "SymbolDatabase": "SOURCE_DB",
///    "RequireExplicitSchema": true
/// }
/// </code>
/// </example>
[Export(typeof(ISymbolProvider))]
public class SynonymSymbolProvider : ScopeSymbolProvider
{
  /// <summary>
  /// Must match the "Type" value of the stored entry for the loader to route it here.
  /// </summary>
  public override string Type
  {
    get { return "SYNONYM"; }
  }

  /// <summary>
  /// The synonym target is given as an empty string, and RequireExplicitSchema from the data is not
  /// passed, so neither value from the stored entry reaches the symbol.
  /// </summary>
  protected override IScopeSymbol CreateSymbol(IData data, ISymbolKey key, SymbolLoader factory)
  {
    return new SqlSynonymSymbol(key, data.GetSymbolName(), string.Empty, data.GetSymbolSchema(), factory.IsBuiltIn, data.GetSymbolDatabase());
  }
}
