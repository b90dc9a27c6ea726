/*
 * Rewrites PySpark DataFrameReader.load calls for Snowpark. It uses ctx.ReadFormat, which the
 * DataFrameReader primary replacer sets before the chain's children are processed. When load has
 * exactly one argument and the format is known, the call is rebuilt under the lower-cased format
 * name. Its path argument is redirected to @MIGRATION_STAGE when that path resolves to a literal
 * string. Otherwise an EWI issue is attached unless the format is Snowflake.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.PythonSnow.Common.Visitors;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.Common.SymbolTable;
using System.IO;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Replacer;
using System.Linq;
using System;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;
using Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.DataFrameReader.load
{
    using PyFuncCall = Snowflake.SnowConvert.Python.AST.PyFuncCall;

    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class PyFuncCallReplacer : PyReplacerBase<PyFuncCall, PyFuncCall>
    {
        private const string ReaderLoadFullName = "pyspark.sql.readwriter.DataFrameReader.load";
        private const string MigrationStageName = "@MIGRATION_STAGE";
        private static readonly PyEmit Py = PyEmit.Instance;
        public override int Priority => 30;


        public override bool ShouldTransform(PyFuncCall node, IPySclReplacerContext ctx)
        {
            var currentSymbol = FuncCallHelper.GetFuncCallSymbol(node, ctx);
            return ReaderLoadFullName.Equals(currentSymbol?.FullName);
        }

        public override bool Transform(PyFuncCall node, IPySclReplacerContext ctx,
            PyFuncCall originalNode, out PyFuncCall result)
        {
            result = node;
            // If the call has no argument list, Value is null, the count comparison is false and
            // the EWI branch runs. Two or more arguments also fall through to that branch.
            if (node.Arguments.Value?.Args.Children(false).Count() == 1 && ctx.ReadFormat != ReaderWriterFormat.Unknown)
            {
                // For example, ReaderWriterFormat.Csv gives "csv", so load(p) becomes a call built
                // from "csv" and the rewritten arguments.
                var format = ctx.ReadFormat.ToString().ToLower();

                var arguments = UpdatePathArgument(node, ctx);

                result = node.Copy(format, arguments: arguments);
            }
            else
            {
                // The issue is reported on originalNode, the unmodified call.
                GenerateLoadEWIMessage(originalNode, ctx);
            }
            return true;
        }

        private void GenerateLoadEWIMessage(PyFuncCall loadNode, IPySclReplacerContext ctx)
        {
            var loadFuncCallSymbol = FuncCallHelper.GetFuncCallSymbol(loadNode, ctx);

            if (loadFuncCallSymbol is not null)
            {
                // The resolved full name is trimmed by NamesHelper and passed as the EWI message's
                // single parameter.
                var trimFullName = NamesHelper.TrimStartSpecialErrorPackage(loadFuncCallSymbol.FullName);
                var parameters = new[] { trimFullName };

                // Snowflake-format loads get no issue. Every other format, including Unknown, gets
                // the workaround issue.
                if (ctx.ReadFormat != ReaderWriterFormat.Snowflake)
                {
                    var issue = ctx.EwiCatalog.GetIssue(SmaIssues.Python.DataFrameReaderLoadHasWorkaround);
                    PyReplacerUtils.GenerateEwiMessage(loadNode, ctx, issue, parameters);
                }
            }
        }

        private PyArguments UpdatePathArgument(PyFuncCall funcNode, IPySclReplacerContext ctx)
        {
            // The path is found either as the first positional argument or as the keyword argument
            // "path", and its index is kept for the replacement below.
            var (arg, index) = PyArgsResolver.GetArgExprAndIndex(funcNode, 0, "path");

            if (arg is PyFExprIf fexprIf)
            {
                // Only an argument that resolves to a literal string is redirected. A non-literal
                // path expression is left unchanged.
                var argValue = PyLiteralResolver.Resolve(fexprIf, true);
                if (argValue is not null)
                {
                    arg = GetStagedExpression(argValue, ctx);
                }
            }

            // The argument at the found index is swapped in, and the call's full argument list is
            // returned.
            return ArgExprReplacer.ReplaceArgExpr(funcNode, index, arg).Arguments.Value;
        }

        private PyFExprIf GetStagedExpression(string exprName, IPySclReplacerContext ctx)
        {
            var stageName = GetStagedExpressionName(exprName, ctx);
            // The quoted stage path is emitted as a name expression, so it prints as the string
            // literal itself.
            var fExpr = Py.FExpr_Name(stageName);
            var fExprIf = Py.FExprIf(fExpr);
            return fExprIf;
        }

        private string GetStagedExpressionName(string exprName, IPySclReplacerContext ctx)
        {
            string resultExpr;            

            // Examples: "./data/a.csv" gives @MIGRATION_STAGE/data/a.csv. With an input path of
            // /home/in, "/home/in/x.csv" gives @MIGRATION_STAGE/x.csv. "data/a.csv" gives
            // @MIGRATION_STAGE/data/a.csv.
            if (exprName.StartsWith("./"))
            {
                // Slicing from index 1 drops only the dot and keeps the slash.
                resultExpr = $"{MigrationStageName}{exprName[1..]}";
            }
            else if (exprName.StartsWith(ctx.InputPath))
            {
                // Only the leading input path is swapped for the stage name.
                resultExpr = $"{MigrationStageName}{exprName[ctx.InputPath.Length..]}";
            }
            else
            {
                // The stage path always uses '/', and a rooted exprName keeps the stage prefix.
                resultExpr = $"{MigrationStageName}/{exprName.TrimStart('/')}";
            }

            // Wrapping the path in double quotes makes the generated code a Python string literal,
            // not a bare name.
            return $"\"{resultExpr}\"";
        }
    }
}
