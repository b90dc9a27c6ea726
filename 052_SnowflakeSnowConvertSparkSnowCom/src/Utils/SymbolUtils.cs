using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;

namespace Snowflake.SnowConvert.SparkSnow.Common.Utils;
using ISclFunDefDcl = Snowflake.SnowConvert.Scala.AST.ISclFunDefDcl;

public static class SymbolUtils
{
    /// <summary>
    /// Returns the fully qualified name of a function
    /// </summary>
    /// <param name="node">The function</param>
    public static string GetFunctionFullyQualifiedName(ISclFunDefDcl node, ISclSymbolResolver symbolResolver)
    {
        // The signature looks like name(T1,T2), for example foo(scala.Int,String) when only the
        // first type resolves.
        var functionName = node.GetName();
        var joinedParams = GetJoinedParams(node.GetParamTypes(), symbolResolver);
        return functionName + "(" + joinedParams +")";
    }

    /// <summary>
    /// Gets a joined string of the passed parameters, using their fully qualified names if available
    /// </summary>
    private static string GetJoinedParams(string[] parameterTypeNames, ISclSymbolResolver symbolResolver)
    {
        var fullyQualifiedParams = new List<string>();
        foreach (var typeName in parameterTypeNames)
        {
            // Types the resolver cannot find keep their name as written, so the result can mix
            // qualified and short names.
            var typeSymbol = symbolResolver.GetSymbol(typeName, true);
            fullyQualifiedParams.Add(typeSymbol?.FullName ?? typeName);
        }

        // The separator has no space, and a function without parameters yields "name()".
        return string.Join(",", fullyQualifiedParams);
    }
}
