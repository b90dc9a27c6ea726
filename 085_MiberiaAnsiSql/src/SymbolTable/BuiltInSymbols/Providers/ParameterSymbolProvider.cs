/*
 * Adds a "PARAMETER" item to the scope loader as a parameter, typed from the item's "TYPE" value
 * through the loader, with its mode read from "PARAMETERMODE".
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.SymbolTable.BuiltInSymbols.Providers;

[Export(typeof(ISymbolProvider))]
public class ParameterSymbolProvider : ISymbolProvider
{
    private const string ParameterType = "TYPE";
    private const string ParameterMode = "PARAMETERMODE";

    public string Type => "PARAMETER";

    public void CreateSymbol(IData data, SymbolLoader factory)
    {
        var symbolType = factory.CreateSqlSymbolType(ParameterType, data);
        var parameterModeString = data.GetValue(ParameterMode);
        ParameterModeKind parameterMode = ParameterModeKind.DefaultMode;
        // Matching ignores case; a missing or unmatched mode keeps DefaultMode, while a numeric
        // string also parses, even to a value the enum does not define.
        if (System.Enum.TryParse<ParameterModeKind>(parameterModeString, ignoreCase: true, out var parsedParameterMode))
        {
            parameterMode = parsedParameterMode;
        }
        factory.ScopeLoader.AddParameter(
            data.GetSymbolName(),
            symbolType,
            parameterMode,
            null
        );
    }
}
