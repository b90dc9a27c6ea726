/*
 * Adds option(key, value) calls to a PySpark DataFrameReader chain that ShouldTransform accepts.
 * BeforeChildren records the chain's read format in ctx.ReadFormat and starts an empty
 * ctx.OptionsToAdd dictionary. Transform inserts one option call per dictionary entry just after
 * the first tail element, and only for formats in validFormats. ExitNode resets both context
 * values, so the state lasts only while this primary is being processed.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Snowflake.Common.SymbolTable;
using Snowflake.SnowConvert.PythonSnow.Common.Visitors;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Replacer;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.DataFrameReader
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class PyPrimaryReplacer : PyReplacerBase<PyPrimary, PyPrimary>
    {
        private static readonly PyEmit Py = PyEmit.Instance;

        /// <summary>
        /// Formats for which collected options are written back into the chain.
        /// ReaderWriterFormat.Unknown is not in the set, so an unsupported or unrecognised format
        /// never gets options added.
        /// </summary>
        private readonly HashSet<ReaderWriterFormat> validFormats = new()
        {
            ReaderWriterFormat.Csv,
            ReaderWriterFormat.Parquet,
            ReaderWriterFormat.Snowflake,
            ReaderWriterFormat.Text,
            ReaderWriterFormat.Raw_orc
        };

        public override int Priority => 30;

        public override bool ShouldTransform(PyPrimary node, IPySclReplacerContext ctx)
            => ReaderWriterUtils.HaveRead(ctx, node);

        protected override void BeforeChildren(PyPrimary node, IPySclReplacerContext ctx)
        {
            try
            {
                var format = ReaderWriterUtils.GetFormatInformation(node);
                // An unsupported format is stored as Unknown instead of its real value. The load
                // replacer and Transform both treat Unknown as "do nothing".
                ctx.ReadFormat = format.IsFormatSupported ? format.Format : ReaderWriterFormat.Unknown;
                // A fresh dictionary per reader primary, so options from an earlier chain are not
                // carried into this one.
                ctx.OptionsToAdd = new Dictionary<string, PyArgInfo>();
            }
            catch (Exception exception)
            {
                // If reading the format throws, the failure goes to PerformCatchLogic and
                // ReadFormat and OptionsToAdd keep their previous values.
                ctx.PerformCatchLogic(nameof(BeforeChildren), node, IsScope, exception);
            }
        }

        protected override void ExitNode(PyPrimary node, IPySclReplacerContext ctx)
        {
            // Resetting on exit stops a later, unrelated primary from seeing this chain's format
            // or options.
            ctx.ReadFormat = ReaderWriterFormat.Unknown;
            ctx.OptionsToAdd = new Dictionary<string, PyArgInfo>();
        }

        public override bool Transform(PyPrimary node, IPySclReplacerContext ctx,
            PyPrimary originalNode, out PyPrimary result)
        {
            // All three must hold: a format from validFormats, at least one option entry, and a
            // tail to insert after. JoinTails reads Tail.First, which needs a non-empty tail.
            if (validFormats.Contains(ctx.ReadFormat) && ctx.OptionsToAdd.Any() && node.Tail.Any())
            {
                var options = GetOptionsToAdd(ctx);
                if (options.Any())
                {
                    var newTail = JoinTails(node, options);
                    node = node.Copy(tail: Sequence.Create(newTail));
                }
            }

            result = node;
            return true;
        }

        private static IList<PyTail> JoinTails(PyPrimary node, IList<PyTail> tails)
        {
            // Options go right after the first tail element. For example, tail [A, B, C] with
            // options [O1, O2] becomes [A, O1, O2, B, C].
            var newTail = new List<PyTail> { node.Tail.First };
            newTail.AddRange(tails);
            newTail.AddRange(node.Tail.Skip(1));
            return newTail;
        }

        private List<PyTail> GetOptionsToAdd(IPySclReplacerContext ctx)
        {
            var options = new List<PyTail>();
            foreach (var option in ctx.OptionsToAdd)
            {
                // Each entry becomes a tail call option("key", value). The key is emitted as a
                // string literal and the value is the stored argument expression. Calls appear in
                // dictionary enumeration order.
                var funcCall = Py.TailFuncCall(Py.FuncCall(Py.Name("option"),
                    arguments: Py.Arguments(Py.ArgsExprs([Py.ArgExprExpr(Py.FExprIf(Py.PrimaryAtomElem(Py.AtomStrings(option.Key)))), Py.ArgExprExpr(option.Value.Expr)]))));
                options.Add(funcCall);
            }
            return options;
        }
    }
}
