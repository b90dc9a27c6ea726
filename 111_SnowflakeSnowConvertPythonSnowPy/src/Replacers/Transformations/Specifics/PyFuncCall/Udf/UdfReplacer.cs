/*
 * Rewrites PySpark udf calls so that the return type is passed as the keyword return_type. In
 * decorator form, the arguments become just return_type=T. In function form, returnType and
 * useArrow are removed, the first remaining argument is kept, and return_type=T is appended.
 * Whenever no return type is found, the arguments are not a positional list, or nothing remains,
 * the call is left unchanged and a UdfNotSupported warning is raised through AddEwiMessage.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.Python.SymbolTable;
using System;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.PyFuncCall.Udf;

using PyFuncCall = Snowflake.SnowConvert.Python.AST.PyFuncCall;

public static class UdfReplacer
{
    private const string SparkUdfFullname = "pyspark.sql.functions.udf";

    private static readonly PyEmit Py = PyEmit.Instance;

    /// <summary>
    /// Resolves the symbol in the context of the nearest enclosing PyPrimary, which may be null.
    /// </summary>
    public static bool ShouldTransform(PyFuncCall node, IPySclReplacerContext ctx)
    {
        var parent = ctx.Parents.OfType<PyPrimary>().FirstOrDefault();
        IPySymbol symbol = ctx.PySymbolResolver.GetSymbolWithParent(node, parent);
        return SparkUdfFullname.Equals(symbol?.FullName);

    }

    public static PyFuncCall Transform(PyFuncCall node, IPySclReplacerContext ctx, PyFuncCall originalNode)
    {
        var transformedNode = node;

        var hasDecoratorParent = ctx.Parents.OfType<PyDecorator>().Any();
        // Sets where returnType is expected positionally. In a decorator it comes first, at index
        // 0. In a direct call the wrapped function comes first, so it is at index 1. For example,
        // udf(f, IntegerType()) finds IntegerType() at index 1.
        var isFunction = hasDecoratorParent ? 0 : 1;

        (var argType, var argTypeIndex) =
                    PyArgsResolver.GetArgExprAndIndex(node, isFunction, nameArg: "returnType");

        // Without a return type there is nothing to move into return_type.
        if (argType is null)
        {
            AddEwiMessage(transformedNode, ctx, hasDecoratorParent);
            return transformedNode;
        }
        if (hasDecoratorParent)
        {
            /*
                @udf(returnType=IntegerType())
                def add_one(x):
                    return x + 1
            */
            var decoratorArguments = Py.Arguments(Py.ArgsKwargs(WrapReturnTypeArg(argType)));
            // Any other decorator arguments are discarded. Only return_type is kept.
            transformedNode = node.Copy(arguments: decoratorArguments);

            return transformedNode;
        }

        (_, var argArrowIndex) = PyArgsResolver.GetArgExprAndIndex(node, 2, nameArg: "useArrow");

        /* Remove the returnType and useArrow arguments; the return type is
            passed again as the return_type keyword argument.
        */
        if (node.Arguments.Value.Args is not PyArgsExprs argsExprs)
        {
            AddEwiMessage(transformedNode, ctx, hasDecoratorParent);
            return transformedNode;
        }
        // Pairs each argument with its position so that the returnType and useArrow slots can be
        // excluded. For example, udf(f, IntegerType(), True) removes indices 1 and 2 and leaves f.
        var argExprs = argsExprs.ArgExprs
            .Select((argExpr, ind) => (argExpr, ind))
            .Where(x => x.ind != argTypeIndex && x.ind != argArrowIndex);

        // Only the first remaining argument, the function, is kept; any others besides returnType
        // and useArrow are dropped. If nothing remains, the call is kept with a warning.
        if (!argExprs.Any())
        {
            AddEwiMessage(transformedNode, ctx, hasDecoratorParent);
            return transformedNode;
        }
        // Builds f followed by a comma and the keyword argument, giving udf(f,
        // return_type=IntegerType()).
        var arguments = Py.Arguments(Py.ArgsExprs(Sequence.Create<PyArgExpr, PyComma>(new List<PyArgExpr> { argExprs.First().argExpr }),
                 Py.CommaKwargs(WrapReturnTypeArg(argType))));
        transformedNode = node.Copy(arguments: arguments);
        return transformedNode;
    }

    private static PyKwargs WrapReturnTypeArg(PyExpr node)
    {
        // Wraps the expression as a single keyword argument named return_type inside a
        // keyword-argument sequence.
        return Py.KwargsStar(Py.KwargsStarSeq(Py.KwargOrStarKwarg(Py.Kwarg(Py.Name("return_type"), node))));
    }

    /// <summary>
    /// Fills the warning with three values: the call's full name, whether it is a decorator or a
    /// function, and which part is at fault.
    /// </summary>
    private static void AddEwiMessage(PyFuncCall node, IPySclReplacerContext ctx, bool decorator)
    {
        var type = decorator ? "decorator" : "function";
        // A call that has an argument list is blamed on its return type parameter. A call with no
        // argument list is blamed on its parameters in general.
        var returnType = node.Arguments.HasValue ? "the return type parameter" : "parameters";
        var functionName = FuncCallHelper.GetFuncCallSymbol(node, ctx);
        var messageParameters = new[] { functionName.FullName, type, returnType };
        var issue = ctx.EwiCatalog.GetIssue(SmaIssues.Python.UdfNotSupported);
        PyReplacerUtils.GenerateEwiMessage(node, ctx, issue, messageParameters);
    }
}
