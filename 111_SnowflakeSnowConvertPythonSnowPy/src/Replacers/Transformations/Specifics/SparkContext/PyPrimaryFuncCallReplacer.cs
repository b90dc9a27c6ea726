/*
 * Replaces constructor calls of SparkContext, SQLContext and HiveContext, matched by exact symbol
 * full name. A SparkContext call becomes a generated session builder, and the connection
 * properties file is copied into the output. An SQLContext or HiveContext call is replaced by the
 * bare variable passed as its sparkContext argument, and issue messages are then gathered from the
 * node's symbols. The parameter name, position and argument helpers each resolve the call's symbol
 * again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.PythonSnow.Assessment;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.SparkContext;

[PyProviderExport(PythonSnowConst.Spark_Snowpark_Provider)]
public class PyPrimaryFuncCallReplacer : PyReplacerBase<PyPrimaryFuncCall, PyPrimaryAtomElem>
{
    private const string SparkContextFullName = "pyspark.context.SparkContext";
    private const string SqlContextFullName = "pyspark.sql.context.SQLContext";
    private const string HiveContextFullName = "pyspark.sql.context.HiveContext";

    private const string SparkContextParamName = "conf";
    /// <summary>
    /// The argument resolver receives both this position and the keyword name, so the value is
    /// found whether it is passed positionally or as a keyword.
    /// </summary>
    private const int SparkContextParamPosition = 7;

    private const string SqlAndHiveContextParamName = "sparkContext";
    private const int SqlAndHiveContextParamPosition = 0;

#pragma warning disable SA1001, RS1029
    private readonly HashSet<string> ewiContexts = new()
#pragma warning restore SA1001, RS1029
    {
        SparkContextFullName,
        SqlContextFullName,
        HiveContextFullName,
    };

    /// <inheritdoc />
    public override int Priority => 30;

    /// <inheritdoc />
    public override bool ShouldTransform(PyPrimaryFuncCall node, IPySclReplacerContext ctx)
    {
        var symbol = ctx.PySymbolResolver.GetSymbol(node);
        // An unresolved symbol yields a null name, and the set does not contain null, so the call
        // is not transformed.
        return ewiContexts.Contains(symbol?.FullName);
    }

    /// <inheritdoc />
    public override bool Transform(
        PyPrimaryFuncCall node,
        IPySclReplacerContext ctx,
        PyPrimaryFuncCall originalNode,
        out PyPrimaryAtomElem result)
    {
        var symbol = ctx.PySymbolResolver.GetSymbol(node);

        if (symbol?.FullName == SparkContextFullName)
        {
            result = PyReplacerUtils.GenerateSessionBuilder();
            PyReplacerUtils.CopyConnectionPropertiesFile(ctx);
        }
        else
        {
            // This branch is reached only for SQLContext or HiveContext. Both map to the
            // "sparkContext" parameter at position 0.
            var parameterName = GetParameterName(node, ctx);
            var parameterPosition = GetParameterPosition(node, ctx);
            // For example, SQLContext(sc) yields "sc". The call is then replaced by that name
            // alone.
            var argumentName = GetArgumentName(node, parameterName, parameterPosition);

            result = PyReplacerUtils.CreatePrimaryAtomElem(argumentName);
            GetEwiMessagesFromNodeSymbols(result, ctx);
        }

        return true;
    }

    private string GetParameterName(PyPrimaryFuncCall primaryFuncCall, IPySclReplacerContext ctx)
    {
        var symbol = ctx.PySymbolResolver.GetSymbol(primaryFuncCall);

        // FullName is read without a null check. This relies on ShouldTransform having resolved a
        // symbol whose name is in ewiContexts.
        return symbol.FullName switch
        {
            SparkContextFullName => SparkContextParamName,
            SqlContextFullName or HiveContextFullName => SqlAndHiveContextParamName,
            _ => string.Empty
        };
    }

    private int GetParameterPosition(PyPrimaryFuncCall primaryFuncCall, IPySclReplacerContext ctx)
    {
        var symbol = ctx.PySymbolResolver.GetSymbol(primaryFuncCall);

        return symbol.FullName switch
        {
            SparkContextFullName => SparkContextParamPosition,
            SqlContextFullName or HiveContextFullName => SqlAndHiveContextParamPosition,
            _ => 0
        };
    }

    private string GetArgumentName(PyPrimaryFuncCall primaryFuncCall, string paramName, int position)
    {
        var argValue = string.Empty;

        if (primaryFuncCall.FuncCall.Arguments.HasValue)
        {
            // An argument yields a value only when it is a plain name expression. For example,
            // HiveContext(get_sc()) or a call with no arguments leaves the result as the empty
            // string.
            if (PyArgsResolver.GetArgExpr(primaryFuncCall.FuncCall, position, paramName) is PyFExprIf fExprIf
                && fExprIf.FExpr is PyPrimaryAtomElem primaryAtomElem
                && primaryAtomElem.AtomElem is PyAtomName atomName)
            {
                argValue = atomName.Name.GetName();
            }
        }

        return argValue;
    }
}
