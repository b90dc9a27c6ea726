/*
 * Handles broadcast written as a bare call, where the call is the head of the primary rather than
 * one of its tails. The first argument, if it is a primary, replaces the whole expression, and the
 * call's trailing tails follow the argument's own, so broadcast(a.b).c becomes a.b.c.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.Common.Visitors;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.Broadcast
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class PyPrimaryFuncCallReplacer : PyReplacerBase<PyPrimaryFuncCall, PyPrimary>
    {

        private const string Broadcast = "pyspark.sql.functions.broadcast";

        public override int Priority => 70;

        /// <summary>
        /// The symbol is resolved for the head call itself, not for any tail.
        /// </summary>
        public override bool ShouldTransform(PyPrimaryFuncCall node, IPySclReplacerContext ctx)
            => ctx.PySymbolResolver.GetSymbol(node.FuncCall)?.FullName == Broadcast;

        public override bool Transform(PyPrimaryFuncCall node, IPySclReplacerContext ctx, PyPrimaryFuncCall originalNode, out PyPrimary result)
        {
            var funcCall = node.FuncCall;
            var tails = node.Tail;

            var broadcastExpr = PyArgsResolver.GetArgExpr(funcCall, 0) as PyFExprIf;
            if (broadcastExpr is PyFExprIf fExpr && fExpr.FExpr is PyPrimary fPrimary)
            {
                List<PyTail> primaryWithTailToAdd = fPrimary.Tail.Concat(tails).ToList();
                result = fPrimary.Copy(tail: Sequence.Create(primaryWithTailToAdd));
                return true;
            }

            // Any other argument shape keeps the node and reports no rewrite.
            result = node;
            return false;
        }
    }
}
