/*
 * Adapts PySpark split calls by wrapping their second argument in lit. Calls that cannot be
 * adapted are left unchanged and get a SplitNotSupported warning instead. ShouldTransform resolves
 * the symbol in the context of the nearest enclosing PyPrimary. Transform first screens the
 * literal arguments with IsSplitWithNotSupportedParam and then rewrites only the calls that pass.
 */
using Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.Python.SymbolTable;
using System.Linq;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.PyFuncCall.Split;

using PyFuncCall = Snowflake.SnowConvert.Python.AST.PyFuncCall;

public static class SplitReplacer
{
    private const string SparkSplitFullname = "pyspark.sql.functions.split";

    public static bool ShouldTransform(PyFuncCall node, IPySclReplacerContext ctx)
    {
        // The nearest PyPrimary ancestor, or null when there is none. It is passed on to the
        // resolver together with the node.
        var parent = ctx.Parents.OfType<PyPrimary>().FirstOrDefault();
        IPySymbol symbol = ctx.PySymbolResolver.GetSymbolWithParent(node, parent);
        return SparkSplitFullname.Equals(symbol?.FullName);
    }
    
    public static PyFuncCall Transform(PyFuncCall node, IPySclReplacerContext ctx, PyFuncCall originalNode)
    {
        PyFuncCall transformedNode = node;

        // On an unsupported call the warning is attached to node, and node is returned with no
        // rewrite.
        if(IsSplitWithNotSupportedParam(node))
        {
            var issue = ctx.EwiCatalog.GetIssue(SmaIssues.Python.SplitNotSupported);
            FuncCallHelper.AddEwiMessage(node, ctx, issue);
            return transformedNode;
        }

        transformedNode = node.Copy(arguments: FuncCallHelper.WrapSecondParameterWithAFunction(node, "lit"));
        

        return transformedNode;
    }

    /// <summary>
    /// Returns true, meaning not supported, for any three-argument call, when the second entry is
    /// missing or null, or when the second literal is judged a regular expression. For example,
    /// split(c) has one entry, so it is unsupported.
    /// </summary>
    private static bool IsSplitWithNotSupportedParam(PyFuncCall node)
    {
        var argList = PyArgsResolver.GetArgsLiteral(node);
        if (argList.Length == 3)
        {
            return true;
        }

        // Taking the second entry only when the list has one keeps a one-argument call from
        // reading past the end of the list.
        var secondParamliteralValue = argList.Length >= 2 ? argList[1] : null;

        if (secondParamliteralValue == null)
        {
            return true;
        }

        return StringUtils.IsRegularExpression(secondParamliteralValue);
    }
}
