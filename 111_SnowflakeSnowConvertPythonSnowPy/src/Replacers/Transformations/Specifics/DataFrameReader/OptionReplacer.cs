/*
 * Rewrites a DataFrameReader option call using the alias dictionary of the current read format.
 * Each public entry point only picks a dictionary, and TransformOption does the work. A key that
 * matches an entry keeps the call, with the key renamed. An unmatched key adds EWIs and replaces
 * the call with a null node. Calls that are not a two-argument key/value pair, or whose key is not
 * a literal, are left alone.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.DataFrameReader
{
    using PyFuncCall = Snowflake.SnowConvert.Python.AST.PyFuncCall;

    public static class OptionReplacer
    {
        public static PyFuncCall CsvTransform(PyFuncCall node, IPySclReplacerContext ctx)
        {
            return TransformOption(node, ctx, FuncCallHelper.CsvOptionAliasList);
        }

        public static PyFuncCall JsonTransform(PyFuncCall node, IPySclReplacerContext ctx)
        {
            return TransformOption(node, ctx, FuncCallHelper.JsonOptionAliasList);
        }

        public static PyFuncCall ParquetTransform(PyFuncCall node, IPySclReplacerContext ctx)
        {
            return TransformOption(node, ctx, FuncCallHelper.ParquetOptionAliasList);
        }

        public static PyFuncCall XmlTransform(PyFuncCall node, IPySclReplacerContext ctx)
        {
            return TransformOption(node, ctx, FuncCallHelper.XmlOptionAliasList);
        }

        public static PyFuncCall JdbcTransform(PyFuncCall node, IPySclReplacerContext ctx)
        {
            return TransformOption(node, ctx, FuncCallHelper.JdbcOptionAliasList);
        }

        private static PyFuncCall TransformOption(PyFuncCall node, IPySclReplacerContext ctx, IDictionary<string, (int position, string key)> dictionary)
        {
            // Only the two-argument form option(key, value) is handled; any other count returns
            // the node unchanged.
            if (!node.Arguments.HasValue || PyArgsResolver.Resolve(node).Length != 2)
            {
                return node;
            }

            // The key may be passed by position or as the keyword key; null means it is not a
            // literal and cannot be looked up.
            var optionKey = PyArgsResolver.GetArgLiteralValue(node, 0, "key");
            if (optionKey == null)
            {
                return node;
            }

            // Matching ignores case, so a key written as HEADER matches a dictionary entry named
            // header; only the first match's key value is used.
            var results = dictionary
                .Where(i => i.Key.Equals(optionKey, StringComparison.OrdinalIgnoreCase))
                .ToList();

            if (results.Any())
            {
                node = FuncCallHelper.ReplaceOptionKeyName(node, results.First().Value.key);
            }
            else
            {
                // When the call has backslashes, a BackslashRemoved EWI is added before the option
                // EWI and the backslashed null node variant is chosen.
                bool backslashesRemoved = node.BackSlashes.Any();
                if (backslashesRemoved)
                {
                    AddBackslashRemovedEwi(node, ctx);
                }
                AddOptionEwi(node, ctx);
                node = backslashesRemoved ? NullNodes.BackSlashedFuncCall : NullNodes.FuncCall;
            }

            return node;
        }

        private static void AddOptionEwi(PyFuncCall node, IPySclReplacerContext ctx)
        {
            var symbol = node.GetFuncCallSymbol(ctx);
            // Each resolved argument becomes a message segment: its literal value, or the call's
            // symbol full name when it is not a literal, which is null if there is no symbol.
            var arguments = PyArgsResolver.Resolve(node)
                .Where(x => x != null)
                .Select(x => PyLiteralResolver.Resolve(x.Expr, false) ?? symbol?.FullName)
                .ToArray();
            // JDBC reads get their own issue; every other format uses the generic argument issue.
            var issueDescription = ctx.ReadFormat switch
            {
                SparkCommon.Contracts.Replacer.ReaderWriterFormat.Jdbc => SmaIssues.Python.JdbcOptionNotSupported,
                _ => SmaIssues.Python.ArgumentNotSupported,
            };

            var issue = ctx.EwiCatalog.GetIssue(issueDescription);
            PyReplacerUtils.GenerateEwiMessage(node, ctx, issue, arguments);
        }

        private static void AddBackslashRemovedEwi(PyFuncCall node, IPySclReplacerContext ctx)
        {
            var issue = ctx.EwiCatalog.GetIssue(SmaIssues.Python.BackslashRemoved);
            PyReplacerUtils.GenerateEwiMessage(node, ctx, issue);
        }
    }
}
