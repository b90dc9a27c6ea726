/*
 * Recognises a PySpark read chain of the form format("snowflake") … option("query", q) … load().
 * It rewrites the chain's tail into a single sql(q) call. ShouldTransform first applies the shared
 * reader check and then HasSpecialReadSequence, which checks the first call, the last call and the
 * options between them. Transform flushes pending issue comments for the enclosing statement. It
 * then finds the query option again and builds the new tail from the option's second argument.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.PythonSnow.Common.Visitors;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.SparkCommon.Contracts.Replacer;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.DataFrameReader
{
    using PyFuncCall = Snowflake.SnowConvert.Python.AST.PyFuncCall;

    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class PyPrimarySpecialReaderReplacer : PyReplacerBase<PyPrimary, PyPrimary>
    {
        private static readonly PyEmit Py = PyEmit.Instance;

        private const string QueryConstant = "query";

        public override int Priority => 35;

        public override bool ShouldTransform(PyPrimary node, IPySclReplacerContext ctx)
        {
            // The shared reader check runs first, so the symbol lookups below only happen on
            // reader chains.
            if (!ReaderWriterUtils.HaveRead(ctx, node))
            {
                return false;
            }
            return HasSpecialReadSequence(node, ctx);
        }

        public override bool Transform(PyPrimary node, IPySclReplacerContext ctx,
            PyPrimary originalNode, out PyPrimary result)
        {
            // Issue comments attached to the current statement are flushed before the chain is
            // rebuilt. This is done on originalNode, the tree the statement was found from.
            var currentStatement = ctx.GetCurrentStatement(originalNode);
            ctx.IssueManager.FlushIssueComments(currentStatement);
            var funcCallNodes = originalNode.Tail.OfType<PyTailFuncCall>().Select(t => t.FuncCall).ToArray();
            var specialOption = HasSpecialOption(originalNode, funcCallNodes, ctx);

            // Argument index 1 of option("query", q) is the query expression, which becomes the
            // only argument of sql.
            var resultArgExpr = PyArgsResolver.GetArgExpr(specialOption, 1);
            var newTail = Sequence.Create<PyTail>(Py
                .TailFuncCall(Py.FuncCall(
                    "sql",
                    arguments: Py.Arguments(Py.ArgsExprs([Py.ArgExprExpr(resultArgExpr)])))));

            // The whole tail of originalNode is replaced. What remains is the primary's atom
            // followed by one sql(...) call, with no format, option or load calls left.
            result = originalNode.Copy(tail: newTail);
            return true;
        }

        private bool HasSpecialReadSequence(PyPrimary node, IPySclReplacerContext ctx)
        {
            // Only function-call tail elements are considered. The first must be format(...) and
            // the last must resolve to DataFrameReader.load.
            var funcCallNodes = node.Tail.OfType<PyTailFuncCall>().Select(t => t.FuncCall).ToArray();
            var formatFuncCall = funcCallNodes.FirstOrDefault();
            var hasSpecialFormat = HasSpecialFormat(node, formatFuncCall, ctx);

            var readCallNode = funcCallNodes.LastOrDefault();
            var fqn = ctx.PySymbolResolver.GetSymbolWithParent(readCallNode, node);
            var callReadingFunction = "pyspark.sql.readwriter.DataFrameReader.load".Equals(fqn?.FullName);

            if (!hasSpecialFormat || !callReadingFunction)
            {
                return false;
            }

            // This runs only after the format and load checks pass, and it needs an
            // option("query", …) call between them.
            var hasSpecialOption = HasSpecialOption(node, funcCallNodes, ctx);
            return hasSpecialOption is not null;
        }


        private bool HasSpecialFormat(PyPrimary parent, PyFuncCall funcCall, IPySclReplacerContext ctx)
        {
            var symbol = ctx.PySymbolResolver.GetSymbolWithParent(funcCall, parent);

            if (!"pyspark.sql.readwriter.DataFrameReader.format".Equals(symbol?.FullName))
            {
                return false;
            }

            // Only a literal first argument equal to "snowflake" counts. A variable or any other
            // string makes the chain ineligible.
            var firstArgValue = PyArgsResolver.GetArgLiteralValue(funcCall, 0);
            return "snowflake".Equals(firstArgValue);
        }

        private PyFuncCall HasSpecialOption(PyPrimary parent,
            IList<PyFuncCall> funcCalls,
            IPySclReplacerContext ctx)
        {
            // The loop covers indices 1 to Count-2, skipping the format call at the start and the
            // load call at the end.
            var lastIndex = funcCalls.Count - 1;
            // Starts from the NullNodes.FuncCall placeholder, which is not null.
            var result = NullNodes.FuncCall;

            for (var i = 1; i < lastIndex; i++)
            {
                var symbol = ctx.PySymbolResolver.GetSymbolWithParent(funcCalls[i], parent);

                if ("pyspark.sql.readwriter.DataFrameReader.option".Equals(symbol?.FullName))
                {
                    var firstArgValue = PyArgsResolver.GetArgLiteralValue(funcCalls[i], 0);
                    // Each option call overwrites the result, so the last option call decides. For
                    // example, format, option("query", q), option("user", u), load gives null,
                    // while format, option("user", u), option("query", q), load gives the query
                    // option call.
                    result = QueryConstant.Equals(firstArgValue) ? funcCalls[i] : null;
                }
            }

            return result;
        }
    }
}
