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
/// Symbol provider for user-defined triggers.
/// <para>Created automatically during built-in symbol table loading with BUILTIN option.
/// Symbols are stored as JSON files embedded as resources under the BuiltInSymbols folder.</para>
/// </summary>
/// <example>
/// Input
/// <code>
/// USE DATABASE SOURCE_DB;
/// USE SCHEMA SRC_SCHEMA;
///
/// CREATE OR REPLACE TRIGGER TRG_VALIDATE_ROW
/// BEFORE INSERT ON EMP_DETAILS_VIEW
/// FOR EACH ROW
/// BEGIN
///   :NEW.EMPLOYEE_ID := :NEW.EMPLOYEE_ID + 10;
///   :NEW.SALARY := :NEW.SALARY + 1000;
/// END;
/// </code>
/// Output example (JSON format as built-in symbol)
/// <code>
/// {
///    "Type": "TRIGGER",
///    "Name": "TRG_VALIDATE_ROW",
///    "Schema": "SRC_SCHEMA",
///    "InternalRef": null,
///    "SymbolDatabase": "SOURCE_DB",
///    "RequireExplicitSchema": true
/// }
/// </code>
/// </example>
[Export(typeof(ISymbolProvider))]
public class TriggerSymbolProvider : ScopeSymbolProvider
{
  /// <summary>
  /// Must match the "Type" value of the stored entry for the loader to route it here.
  /// </summary>
  public override string Type
  {
    get { return "TRIGGER"; }
  }

  /// <summary>
  /// Only name, schema and database are kept; the built-in flag and RequireExplicitSchema from the
  /// data are not passed.
  /// </summary>
  protected override IScopeSymbol CreateSymbol(IData data, ISymbolKey key, SymbolLoader factory)
  {
    return new TriggerSymbol(key, data.GetSymbolName(), data.GetSymbolSchema(), data.GetSymbolDatabase());
  }
}
