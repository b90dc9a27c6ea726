/*
 * Forms a signature string for a Scala function definition from its name and its parameter types,
 * each resolved to a full name where possible.
 */
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;

namespace Snowflake.SnowConvert.PythonSnow.Common.Utils;

public static class SymbolUtils
{
    public static string GetFunctionFullyQualifiedName(ISclFunDefDcl node, ISclSymbolResolver symbolResolver)
    {
        var name = node.GetName();
        var paramsString = GetJoinedParams(node.GetParamTypes(), symbolResolver);

        return $"{name}({paramsString})";
    }

    /// <summary>
    /// Parameters with no resolved symbol keep their written type name. For example, parameters
    /// ["Int", "Foo"], with only Foo resolving to "a.b.Foo", give "Int,a.b.Foo", joined with no
    /// spaces.
    /// </summary>
    private static string GetJoinedParams(string[] parameterTypeNames, ISclSymbolResolver symbolResolver)
    {
        var resultParams = new List<string>();

        foreach (var paramTypeName in parameterTypeNames)
        {
            var paramSymbol = symbolResolver.GetSymbol(paramTypeName, true);
            resultParams.Add(paramSymbol?.FullName ?? paramTypeName);
        }

        return string.Join(",", resultParams);
    }
}
