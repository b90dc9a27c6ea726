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

namespace Miberia.AnsiSql.SymbolTable.BuiltInSymbols.Providers;

/// <summary>
/// Symbol provider for user-defined structured types.
/// <para>Created automatically during built-in symbol table loading with BUILTIN option.
/// Symbols are stored as JSON files embedded as resources under the BuiltInSymbols folder.</para>
/// </summary>
/// <example>
/// Input:
/// <code>
/// USE DATABASE SOURCE_DB;
/// USE SCHEMA SRC_SCHEMA;
///
/// CREATE TYPE MY_STRUCT AS (
///   FIELD1 VARCHAR(250),
///   FIELD2 INT);
/// </code>
/// Output example (JSON format as built-in symbol)
/// <code>
/// {
///    "Type": "STRUCT",
///    "Name": "MY_STRUCT",
///    "Schema": "SRC_SCHEMA",
///    "InternalRef": null,
///    "SymbolDatabase": "SOURCE_DB",
///    "RequireExplicitSchema": true
///    "InnerSymbols": [
///        {
///            "Type": "SQL_SYMBOL_TYPE",
///            "Name": "FIELD1",
///            "SymbolDataType": "VARCHAR",
///            "ExactNumericPrecision": 250,
///            "SymbolDatabase": "SOURCE_DB",
///            "RequireExplicitSchema": true,
///            "InternalRef": null
///        },
///        {
///            "Type": "SQL_SYMBOL_TYPE",
///            "Name": "FIELD2",
///            "SymbolDataType": "INTEGER",
///            "SymbolDatabase": "SOURCE_DB",
///            "RequireExplicitSchema": true,
///            "InternalRef": null
///        }
///    ]
/// }
/// </code>
/// </example>
[Export(typeof(ISymbolProvider))]
public class StructSymbolProvider : ScopeSymbolProvider
{
  /// <summary>
  /// Key under which a struct entry keeps its type; the field entries are not read by this
  /// provider.
  /// </summary>
  const string StructType = "TYPE";

  /// <summary>
  /// Must match the "Type" value of the stored entry, "STRUCT", which differs from the "TYPE" used
  /// by plain user types.
  /// </summary>
  public override string Type
  {
    get { return "STRUCT"; }
  }

  [SuppressMessage("Major Code Smell", "S1854:Unused assignments should be removed",
    Justification = "SonarQube does not count out instantiation as read")]
  protected override IScopeSymbol CreateSymbol(IData data, ISymbolKey key, SymbolLoader factory)
  {
    // The symbol holds only the name and the type read from data; fields listed under InnerSymbols
    // are not passed in.
    return new StructSymbol(key, data.GetSymbolName(), factory.CreateSqlSymbolType(StructType, data));
  }
}
