using System;
using System.Linq;
using System.Text.Json;
using System.Collections.Generic;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;

public static class JsonParameterHelper
{
    private const string str = "str";

    private static readonly PyEmit Py = PyEmit.Instance;

    /// <summary>
    /// Creates a JSON representation of the argument we are using on the current function that represents a Spark ML transformer.
    /// </summary>
    /// <param name="node">The function call node</param>
    /// <param name="ctx">The SCL context to get the symbols</param>
    /// <returns>The JSON representation of the spark arguments: named, positional, and type</returns>
    public static string CreateJsonParametersInfo(PyFuncCall node, IPySclCollectorContext ctx)
    {
        // Any exception during resolution, including a failed cast of an argument expression,
        // yields an empty string, the same result as a call with no arguments, so callers cannot
        // tell the two apart.
        try
        {
            PyArgInfo[] pyArguments = PyArgsResolver.Resolve(node);

            if (!pyArguments.Any())
            {
                return string.Empty;
            }

            List<ArgumentInfo> arguments = new List<ArgumentInfo>();

            foreach (PyArgInfo pyArgument in pyArguments)
            {
                var resolvedLiteral = PyLiteralResolver.Resolve(pyArgument.Expr, true);
                // The cast assumes every argument expression is an IPyCompound.
                var resolvedType = ctx.PySymbolResolver.ResolveType((IPyCompound)pyArgument.Expr);
                // Positional arguments carry no name, so the resolved type's full name stands in;
                // if the type is also unresolved, the name is null.
                var paramName = string.IsNullOrEmpty(pyArgument.Name) ? resolvedType?.FullName : pyArgument.Name;

                var argument = new ArgumentInfo
                {
                    ParamName = paramName,
                    ParamType = resolvedType?.Name
                };

                // The regex check runs only for arguments whose type resolves to "str", compared
                // case-insensitively; other arguments keep IsRegex unset.
                if (resolvedType != null && resolvedType.Name.Equals(str, StringComparison.OrdinalIgnoreCase))
                {
                    // The flag is stored as the text of a bool, not as a JSON boolean.
                    var isRegex = StringUtils.IsRegularExpression(resolvedLiteral).ToString();
                    argument.IsRegex = isRegex;
                }

                arguments.Add(argument);
            }

            return JsonSerializer.Serialize(arguments);
        }
        catch (Exception)
        {
            return string.Empty;
        }
    }
}
