/*
 * Flags calls that resolve to Spark's DataFrameReader.option with an EWI when the option cannot be
 * carried over for the context's read format; the call itself is returned unchanged.
 * ShouldTransform checks the resolved symbol name and asks GetOptionEwiCode for an issue code.
 * Transform asks again using the original node, builds the message values with
 * GetEwiArgumentMessage and attaches the issue through PyReplacerUtils. Symbols are resolved
 * relative to the nearest enclosing PyPrimary in ctx.Parents, that is, within the expression chain
 * that holds the call.
 */
using IssueResources = Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.Python.AST;
using static Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources.SmaIssues;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;
using Snowflake.SnowConvert.SparkCommon.Contracts.Replacer;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Ewi;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.DataFrameReader;

using PyFuncCall = Snowflake.SnowConvert.Python.AST.PyFuncCall;

[Export("Hive->Snow", typeof(IExtensibleAstDelegate))]
[Export("SparkSql->Snow", typeof(IExtensibleAstDelegate))]
public class PyFuncCallEwiReplacer : EwiReplacerBase<PyFuncCall>
{
    const string SparkDataFrameOptionFullName = "pyspark.sql.readwriter.DataFrameReader.option";

    /// <summary>
    /// Each entry holds the option's full name followed by the argument's literal text, or "key"
    /// when the argument has no literal.
    /// </summary>
    const string EwiLiteralArgumentMessage = "{0} argument {1}";

    public override int Priority => 30;

    public override bool ShouldTransform(PyFuncCall node, IPySclReplacerContext ctx)
    {
        var symbol = GetSymbol(node, ctx);
        var isCorrectFullName = SparkDataFrameOptionFullName.Equals(symbol?.FullName);
        // Both conditions must hold, so an option that the format supports yields a null code and
        // never reaches Transform.
        return isCorrectFullName && GetOptionEwiCode(node, ctx.ReadFormat) is not null;
    }

    public override bool Transform(PyFuncCall node, IPySclReplacerContext ctx, PyFuncCall originalNode, out PyFuncCall result)
    {
        var optionEwiCode = GetOptionEwiCode(originalNode, ctx.ReadFormat);
        var ewiArgumentMessage = GetEwiArgumentMessage(node, ctx, originalNode, optionEwiCode);
        PyReplacerUtils.GenerateEwiMessage(originalNode, ctx, ctx.EwiCatalog.GetIssue(optionEwiCode), ewiArgumentMessage);
        result = node;
        return true;
    }

    protected override IPySymbol GetSymbol<T>(T node, IPySclReplacerContext ctx)
    {
        var parent = ctx.Parents.OfType<PyPrimary>().FirstOrDefault();
        return ctx.PySymbolResolver.GetSymbolWithParent(node as PyFuncCall, parent);
    }

    /// <summary>
    /// Returns the first issue code that applies, or null if none does. A positional argument with
    /// no literal value yields ParametersInReaderNotSupported before the option name is even read.
    /// Otherwise the first argument's literal, with its quotes stripped, is checked against the
    /// format's supported options. An unknown option gives ArgumentNotSupported. A known option
    /// whose mapped value is null gives NotSupported.
    /// </summary>
    private string GetOptionEwiCode(PyFuncCall node, ReaderWriterFormat format)
    {
        PyArgInfo[] args = PyArgsResolver.Resolve(node);

        if (args.Any(x => x.Name == null && PyLiteralResolver.Resolve(x.Expr, true) == null))
        {
            return IssueResources.SmaIssues.Python.ParametersInReaderNotSupported;
        }
        var element = PyLiteralResolver.Resolve(args[0].Expr, true);
        // Stripping the double quotes turns a literal such as "\"header\"" into header, so it can
        // match the option key; an unresolved literal becomes the empty string.
        string option = element != null ? element.Replace("\"", String.Empty) : String.Empty;

        if (!ReaderParameterOptionSupportedResources.SupportedDataFrameReaderOption(format, option))
        {
            return IssueResources.SmaIssues.Python.ArgumentNotSupported;
        }
        if (ReaderParameterOptionSupportedResources.GetDataFrameReaderOption(format, option)[option] == null)
        {
            return IssueResources.SmaIssues.Python.NotSupported;
        }
        return null;
    }

    private string[] GetEwiArgumentMessage(PyFuncCall node, IPySclReplacerContext ctx, PyFuncCall originalNode, string ewi)
    {
        var symbol = GetSymbol(originalNode, ctx);
        // The parameters issue gets one "full name argument value" entry per argument; every other
        // code gets one entry per argument, with the full name prefixed to the first entry only.
        if (ewi.Equals(IssueResources.SmaIssues.Python.ParametersInReaderNotSupported))
        {
            var x = PyArgsResolver.Resolve(node)
                .Where(x => x is not null)
                .Select(x => string.Format(EwiLiteralArgumentMessage, symbol?.FullName, PyLiteralResolver.Resolve(x.Expr) ?? "key")
                    .Trim())
                .ToArray();
            return x;
        }

        var arguments = PyArgsResolver.Resolve(node)
            .Where(x => x is not null)
            .Select(x => PyLiteralResolver.Resolve(x.Expr) ?? symbol?.FullName)
            .ToArray();
        // Example: literal arguments a and b give [fullName + " a", "b"]. An argument with no
        // literal falls back to the full name itself.
        arguments[0] = symbol?.FullName + " " + arguments[0];
        return arguments;
    }
}
