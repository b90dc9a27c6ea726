using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using System.Collections.Immutable;

namespace Miberia.AnsiSql.SymbolTable.BuiltInSymbols.Providers;

/// <summary>
/// Symbol provider for user-defined tables without columns.
/// <para>Created automatically during built-in symbol table loading with BUILTIN option.
/// Symbols are stored as JSON files embedded as resources under the BuiltInSymbols folder.</para>
/// </summary>
/// <example>
/// Input
/// <code>
/// USE DATABASE SOURCE_DB;
/// USE SCHEMA SRC_SCHEMA;
///
/// CREATE TABLE MY_TABLE ();
/// </code>
/// Output example (JSON format as built-in symbol)
/// <code>
/// {
///    "Type": "TABLE",
///    "Name": "MY_TABLE",
///    "Schema": "SRC_SCHEMA",
///    "InternalRef": null,
///    "SymbolDatabase": "SOURCE_DB",
///    "RequireExplicitSchema": true
/// }
/// </code>
/// </example>
[Export(typeof(ISymbolProvider))]
public class TableSymbolProvider : ScopeSymbolProvider
{
  /// <summary>
  /// Must match the "Type" value of the stored entry for the loader to route it here.
  /// </summary>
  public override string Type
  {
    get { return "TABLE"; }
  }

  /// <summary>
  /// Built with an empty column list, so loaded tables never carry columns; the two false flags are
  /// fixed for every loaded table, while RequireExplicitSchema comes from the data.
  /// </summary>
  protected override IScopeSymbol CreateSymbol(IData data, ISymbolKey key, SymbolLoader factory)
  {
    return new SqlTableSymbol(key, data.GetSymbolName(), data.GetSymbolSchema(), ImmutableList.Create<string>(), factory.IsBuiltIn, data.GetSymbolDatabase(), false, false, data.GetRequireExplicitSchema());
  }
}
