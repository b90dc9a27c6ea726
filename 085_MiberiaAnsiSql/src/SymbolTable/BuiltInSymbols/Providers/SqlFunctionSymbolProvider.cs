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
/// Symbol provider for user-defined scalar functions.
/// <para>Created automatically during built-in symbol table loading with BUILTIN option.
/// Symbols are stored as JSON files embedded as resources under the BuiltInSymbols folder.</para>
/// </summary>
/// <example>
/// Input:
/// <code>
/// USE DATABASE SOURCE_DB;
/// USE SCHEMA SRC_SCHEMA;
///
/// CREATE FUNCTION MASK_VALUE(VALUE_TO_MASK VARCHAR(250))
/// RETURNS VARCHAR(250)
/// AS
/// $$
/// value with masked characters
/// $$;
/// </code>
/// Output example (JSON format as built-in symbol)
/// <code>
/// {
///    "Type": "FUNCTION",
///    "Name": "MASK_VALUE",
///    "Schema": "SRC_SCHEMA",
///    "InternalRef": null,
///    "SymbolDatabase": "SOURCE_DB",
///    "RequireExplicitSchema": true
///    "InnerSymbols": [
///        {
///            "Type": "SQL_SYMBOL_TYPE",
///            "Name": "VALUE_TO_MASK",
///            "SymbolDataType": "VARCHAR",
///            "ExactNumericPrecision": 250,
///            "SymbolDatabase": "SOURCE_DB",
///            "RequireExplicitSchema": true,
///            "InternalRef": null
///        },
///        {
///            "Type": "TYPE_INFO",
///            "SymbolDataType": "VARCHAR",
///            "ExactNumericPrecision": 250,
///            "SymbolDatabase": "SOURCE_DB",
///            "RequireExplicitSchema": true
///        }
///    ]
/// }
/// </code>
/// </example>
[Export(typeof(ISymbolProvider))]
public class SqlFunctionSymbolProvider : ScopeSymbolProvider
{
  /// <summary>
  /// Key under which the stored function entry keeps its return type; CreateSymbol passes it to
  /// CreateSqlSymbolType for scalar functions only.
  /// </summary>
  private const string ExpectedReturnType = "RETURNTYPE";

  /// <summary>
  /// Read case-insensitively, so only the text "TRUE" in any casing marks the function
  /// deterministic; a missing or other value means not deterministic.
  /// </summary>
  private const string IsDeterministic = "ISDETERMINISTIC";

  /// <summary>
  /// Flag for functions that return a table. These symbols are created as
  /// BuiltInTableValuedFunction instead of a ScalarFunction.
  /// </summary>
  private const string IsTableValued = "ISTABLEVALUED";

  public override string Type
  {
    get { return "FUNCTION"; }
  }


  /// <summary>
  /// Only user-provided symbol files get a key built from the parameter list; every other loader
  /// falls back to the base key, so overloads are told apart only for user-provided functions.
  /// </summary>
  public override ISymbolKey CreateSymbolKey(IData data, SymbolLoader factory)
  {
    if (factory is not UserProvidedSymbolLoader)
    {
      return base.CreateSymbolKey(data, factory);
    }

    // The two lists grow in step, so the name at index i always belongs to the type at index i.
    var parameterNames = new List<string>();
    var argumentTypes = new List<SqlType>();
    foreach (var functionParameter in data.GetInnerSymbolData())
    {
      // Inner entries also hold TYPE_INFO and other non-parameter entries; only PARAMETER entries
      // count toward the signature, and their stored order is the argument order.
      if (functionParameter.GetSymbolType() != "PARAMETER")
      {
        continue;
      }

      parameterNames.Add(functionParameter.GetSymbolName());
      // The parameter type is read from the entry's TYPE value; taking .Value means a parameter
      // whose type yields null will throw here.
      var parameterType = factory.CreateSqlSymbolType("TYPE", functionParameter);
      argumentTypes.Add(parameterType.Value);
    }

    // An entry with no PARAMETER children still gets a key, with empty argument and name lists.
    return factory.KeyFactory.CreateKey(data.GetSymbolName(), argumentTypes, parameterNames, [], false);
  }


  [SuppressMessage("Major Code Smell", "S1854:Unused assignments should be removed",
    Justification = "SonarQube does not count out instantiation as read")]
  protected override IScopeSymbol CreateSymbol(IData data, ISymbolKey key, SymbolLoader factory)
  {
    // All values are read up front so both branches below build their symbol from the same data.
    var symbolName = data.GetSymbolName();
    var schemaName = data.GetSymbolSchema();
    var databaseName = data.GetSymbolDatabase();
    var isBuiltIn = factory.IsBuiltIn;
    var requireExplicitSchema = data.GetRequireExplicitSchema();
    var isDeterministic = string.Equals(
      data.GetValue(IsDeterministic),
      "TRUE",
      StringComparison.OrdinalIgnoreCase);

    // Table-valued functions take no return type, so ExpectedReturnType is only read on the scalar
    // path.
    if (string.Equals(data.GetValue(IsTableValued), "TRUE", StringComparison.OrdinalIgnoreCase))
    {
      return new BuiltInTableValuedFunction(key, symbolName, schemaName, isBuiltIn, databaseName, requireExplicitSchema, isDeterministic);
    }

    var returnType = factory.CreateSqlSymbolType(ExpectedReturnType, data);
    return new ScalarFunction(key, symbolName, schemaName, returnType, isBuiltIn, databaseName, requireExplicitSchema, isDeterministic);
  }
}
