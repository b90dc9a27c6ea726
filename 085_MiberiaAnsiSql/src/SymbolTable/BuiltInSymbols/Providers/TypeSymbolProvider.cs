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

namespace Miberia.AnsiSql.SymbolTable.BuiltInSymbols.Providers
{
  /// <summary>
  /// Symbol provider for user-defined user types.
  /// <para>Created automatically during built-in symbol table loading with BUILTIN option.
  /// Symbols are stored as JSON files embedded as resources under the BuiltInSymbols folder.</para>
  /// </summary>
  /// <example>
  /// Input
  /// <code>
  /// USE DATABASE SOURCE_DB;
  /// USE SCHEMA SRC_SCHEMA;
  ///
  /// CREATE TYPE MY_TYPE AS (
  ///   FIELD1 VARCHAR(250),
  ///   FIELD2 INT);
  /// </code>
  /// Output example (JSON format as built-in symbol)
  /// <code>
  /// {
  ///    "Type": "TYPE",
  ///    "Name": "MY_TYPE",
  ///    "Schema": "SRC_SCHEMA",
  ///    "InternalRef": null,
  ///    "SymbolDatabase": "SOURCE_DB",
  ///    "RequireExplicitSchema": true
  /// }
  /// </code>
  /// </example>
  [Export(typeof(ISymbolProvider))]
  public class TypeSymbolProvider : ScopeSymbolProvider
  {
    /// <summary>
    /// Key read for the type when loading built-in symbols.
    /// </summary>
    const string TypeNameField = "NAME";

    /// <summary>
    /// Must match the "Type" value of the stored entry for the loader to route it here.
    /// </summary>
    public override string Type
    {
      get { return "TYPE"; }
    }

    /// <summary>
    /// Built-in entries read their type from NAME; a NAME that is not a type name, and entries of
    /// other loaders, make a Custom type named after the symbol. The database argument is always an
    /// empty string.
    /// </summary>
    protected override IScopeSymbol CreateSymbol(IData data, ISymbolKey key, SymbolLoader factory)
    {
      var sqlType = (factory.IsBuiltIn ? factory.CreateSqlSymbolType(TypeNameField, data) : null) ?? new SqlSymbolType(Miberia.AnsiSql.AST.SqlType.UserDefined, data.GetSymbolName(), null);
      return new SqlTopLevelCustomTypeSymbol(key, data.GetSymbolName(), data.GetSymbolSchema(), sqlType, factory.IsBuiltIn, "");
    }
  }
}
