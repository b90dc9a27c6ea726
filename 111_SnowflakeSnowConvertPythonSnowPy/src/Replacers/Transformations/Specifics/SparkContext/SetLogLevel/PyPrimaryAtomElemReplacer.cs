/*
 * Rewrites a setLogLevel call into logging.basicConfig(stream=sys.stdout, level=...).
 * ShouldTransform matches the call by the symbol of the last function-call tail, and only then
 * adds "logging" and "sys" to the imports. Transform resolves the first argument. A recognized
 * literal is mapped to a logging level name. An unrecognized literal is kept as an attribute name
 * with an issue message. A non-literal expression is passed through as the level, also with an
 * issue message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.Assessment;
using Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.SparkContext.SetLogLevel;

[PyProviderExport(PythonSnowConst.Spark_Snowpark_Provider)]
public class PyPrimaryAtomElemReplacer : PyReplacerBase<PyPrimaryAtomElem, PyPrimaryAtomElem>
{
    private const string SetLogLevelFullName = "pyspark.context.SparkContext.setLogLevel";

    /// <summary>
    /// The conversions from the pyspark log levels to the snowpark log levels.
    /// </summary>
    /// <remarks>
    /// References:
    /// https://docs.python.org/3/library/logging.html#levels
    /// https://spark.apache.org/docs/latest/api/java/org/apache/log4j/Level.html#field.detail
    /// https://docs.snowflake.com/en/developer-guide/logging-tracing/logging-snowpark-python#logged-messages-and-log-levels
    /// </remarks>
    // Initialized using the valid values from the pyspark documentation.
    private readonly IDictionary<string, string> pySparkToSnowparkLogLevels = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase)
    {
        { "ALL", "NOTSET" },
        { "DEBUG", "DEBUG" },
        { "ERROR", "ERROR" },
        { "FATAL", "CRITICAL" },
        { "INFO", "INFO" },
        { "OFF", "WARNING" },
        { "TRACE", "NOTSET" },
        { "WARN", "WARNING" }
    };

    /// <inheritdoc />
    public override int Priority => 31;

    /// <inheritdoc />
    public override bool ShouldTransform(PyPrimaryAtomElem node, IPySclReplacerContext ctx)
    {
        // The last call in the chain is taken, so in spark.sparkContext.setLogLevel("INFO") it is
        // the setLogLevel(...) tail.
        var tail = node.Tail.OfType<PyTailFuncCall>().LastOrDefault();
        if (tail == null)
        {
            return false;
        }

        var symbol = ctx.GetSymbolWithParent(tail, node);
        if (!string.Equals(symbol?.FullName, SetLogLevelFullName))
        {
            return false;
        }
        // The imports are registered only after the match is confirmed. A rejected node therefore
        // adds nothing.
        ctx.PackageNamesToImport.UnionWith(
        [
            new(new List<PackageImportStructureNameAlias> { new("logging", null) }, null),
            new(new List<PackageImportStructureNameAlias> { new("sys", null) }, null)
        ]);
        return true;
    }

    /// <inheritdoc />
    public override bool Transform(
        PyPrimaryAtomElem node,
        IPySclReplacerContext ctx,
        PyPrimaryAtomElem originalNode,
        out PyPrimaryAtomElem result)
    {
        // Last() cannot fail here because ShouldTransform already required a function-call tail.
        var tail = node.Tail.OfType<PyTailFuncCall>().Last();
        var argument = PyArgsResolver.GetArgExpr(tail.FuncCall, 0);

        var valueStr = PyLiteralResolver.Resolve(argument, true);
        PyKwargOrStarKwarg secondArgument;
        // A null result means the argument did not resolve to a literal. The expression itself
        // becomes the level value.
        if (valueStr == null)
        {
            secondArgument = CreateSecondArgument(argument);
            result = CreatePrimaryAtomElem(node, secondArgument);

            // build ewi because argument is not literal
            var issue = ctx.EwiCatalog.GetIssue(SmaIssues.Python.SetLogLevelArgIsNotLiteral);
            PyReplacerUtils.GenerateEwiMessage(result, ctx, issue, argument.PrintNode());
        }
        else if (!pySparkToSnowparkLogLevels.ContainsKey(valueStr))
        {
            secondArgument = CreateSecondArgument(valueStr);
            result = CreatePrimaryAtomElem(node, secondArgument);

            // build ewi because argument is not a valid pyspark log level
            var issue = ctx.EwiCatalog.GetIssue(SmaIssues.Python.SetLogLevelArgIsNotValid);
            PyReplacerUtils.GenerateEwiMessage(result, ctx, issue, valueStr);
        }
        else
        {
            // For example, "fatal" looks up CRITICAL, giving level=logging.CRITICAL.
            var secondValue = pySparkToSnowparkLogLevels[valueStr];
            secondArgument = CreateSecondArgument(secondValue);
            result = CreatePrimaryAtomElem(node, secondArgument);
        }
        return true;
    }

    private PyPrimaryAtomElem CreatePrimaryAtomElem(
        PyPrimaryAtomElem node,
        PyKwargOrStarKwarg secondArgument)
    {
        var firstArgument = CreateFirstArgument();

        var tailFuncCallTail = CreateTailFuncCall(firstArgument, secondArgument);

        // The receiver and every original tail are discarded. For example, sc.setLogLevel("INFO")
        // becomes logging.basicConfig(stream=sys.stdout, level=logging.INFO).
        return node.Copy(
            atomElem: co.AtomName("logging"),
            tail: Sequence.Create<PyTail>(tailFuncCallTail));
    }

    private PyKwargOrStarKwarg CreateFirstArgument()
    {
        return co.KwargOrStarKwarg(
            co.Kwarg("stream", co.FExprIf(co.PrimaryAtomElem(
                co.AtomName("sys"),
                tail: Sequence.Create<PyTail>(co.TailDotName(co.DotName("stdout"))))))
            );
    }

    private PyKwargOrStarKwarg CreateSecondArgument(string name)
    {
        return co.KwargOrStarKwarg(
            co.Kwarg("level", co.FExprIf(co.PrimaryAtomElem(
                co.AtomName("logging"),
                tail: Sequence.Create<PyTail>(co.TailDotName(co.DotName(name)))))));
    }

    /// <summary>
    /// Used for non-literal arguments, this overload keeps the original expression verbatim as the
    /// level value.
    /// </summary>
    private PyKwargOrStarKwarg CreateSecondArgument(PyExpr expr)
    {
        return co.KwargOrStarKwarg(co.Kwarg("level", expr));
    }


    /// <summary>
    /// The first argument opens the keyword sequence and the second follows after a comma, so
    /// stream always precedes level.
    /// </summary>
    private PyTailFuncCall CreateTailFuncCall(PyKwargOrStarKwarg firstArgument, PyKwargOrStarKwarg secondArgument)
    {
        return co.TailFuncCall(
            co.FuncCall(
                "basicConfig",
                arguments: co.Arguments(co.ArgsKwargs(
                    co.KwargsStar(
                        co.KwargsStarSeq(
                            firstArgument,
                            Sequence.Create<PyCommaKwargOrStar>(co.CommaKwargOrStar(secondArgument)))))))
        );
    }
}
