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
/// Symbol provider for user-defined views.
/// <para>Created automatically during built-in symbol table loading with BUILTIN option.
/// Symbols are stored as JSON files embedded as resources under the BuiltInSymbols folder.</para>
/// </summary>
/// <example>
/// Input:
/// <code>
/// USE DATABASE SOURCE_DB;
/// USE SCHEMA SRC_SCHEMA;
///
/// CREATE VIEW EMP_VIEW AS(SELECT EMPLOYEE_ID, FIRST_NAME || ' ' || LAST_NAME AS FULL_NAME);
/// </code>
/// Output example (JSON format as built-in symbol)
/// <code>
/// {
///    "Type": "VIEW",
///    "Name": "EMP_VIEW",
///    "Schema": "SRC_SCHEMA",
///    "InternalRef": "WITH",
///    "SymbolDatabase": "SOURCE_DB",
///    "RequireExplicitSchema": true
/// }
/// </code>
/// </example>
[Export(typeof(ISymbolProvider))]
public class ViewSymbolProvider : ScopeSymbolProvider
{
  public override string Type
  {
    get { return "VIEW"; }
  }


  protected override IScopeSymbol CreateSymbol(IData data, ISymbolKey key, SymbolLoader factory)
  {
    return new ViewSymbol(key, data.GetSymbolName(), data.GetSymbolSchema(), string.Empty, factory.IsBuiltIn, data.GetRequireExplicitSchema(), data.GetSymbolDatabase());
  }
}
