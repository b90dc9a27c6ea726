/*
 * Strips a broadcast wrapper that appears as a tail call in a Python chain. The call's first
 * argument, when it is itself a primary expression, becomes the new expression, and the tails that
 * followed the call are appended to it.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.Common.Visitors;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.Broadcast
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class PyPrimaryAtomElemReplacer : PyReplacerBase<PyPrimaryAtomElem, PyPrimary>
    {
        private const string Broadcast = "broadcast";
        private const string BroadcastFullName = "pyspark.sql.functions.broadcast";

        public override int Priority => 70;

        /// <summary>
        /// Matching uses the resolved full symbol name, so a broadcast that resolves to another
        /// function is not touched.
        /// </summary>
        public override bool ShouldTransform(PyPrimaryAtomElem node, IPySclReplacerContext ctx)
            => node.Tail.OfType<PyTailFuncCall>()
                      .Any(t => ctx.GetSymbolWithParent(t, node)?.FullName == BroadcastFullName);

        public override bool Transform(PyPrimaryAtomElem node, IPySclReplacerContext ctx, PyPrimaryAtomElem originalNode, out PyPrimary result)
        {
            // Here the call is located by its short name, and the first tail named broadcast is
            // taken.
            var broadcastCall = node.Tail.OfType<PyTailFuncCall>()
                                .First(tail => tail.GetName().Equals(Broadcast));

            var index = node.Tail.IndexOf(broadcastCall);

            // Only tails after the call are carried over; the atom and any tails before the call
            // are dropped with the old node.
            var tailsToAdd = node.Tail.Skip(index + 1);

            var broadcastExpr = PyArgsResolver.GetArgExpr(broadcastCall.FuncCall, 0) as PyFExprIf;

            if (broadcastExpr?.FExpr is PyPrimary fExpr)
            {
                var primaryWithTailToAdd = fExpr.Tail.Concat(tailsToAdd).ToList();
                result = fExpr.Copy(tail: Sequence.Create(primaryWithTailToAdd));
                return true;
            }

            // For any other argument shape, the node is returned as is and false reports no
            // rewrite.
            result = node;
            return false;
        }
    }
}
