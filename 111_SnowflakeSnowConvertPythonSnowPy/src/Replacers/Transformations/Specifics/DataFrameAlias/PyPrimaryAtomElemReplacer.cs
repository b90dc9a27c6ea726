using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.PythonSnow.Common.Visitors;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.DataFrameAlias
{
    /// <summary>
    /// Removes DataFrame.alias calls from a primary chain and records each alias against the
    /// variable it was called on, so column references by alias can later be resolved to that
    /// variable.
    /// </summary>
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class PyPrimaryAtomElemReplacer : PyReplacerBase<PyPrimaryAtomElem, PyPrimaryAtomElem>
    {
        private const string DataFrameAlias = "pyspark.sql.dataframe.DataFrame.alias";

        public override int Priority => 30;

        /// <summary>
        /// Also fills ctx.AliasInfo as a side effect, so it must run before col(...) references are
        /// rewritten; a later alias with the same name overwrites the earlier entry.
        /// </summary>
        public override bool ShouldTransform(PyPrimaryAtomElem node, IPySclReplacerContext ctx)
        {
            // Only the first tail call resolving to DataFrame.alias is inspected; further alias
            // calls in the chain are removed by Transform but not recorded.
            var aliasCall = node.Tail
                .OfType<PyTailFuncCall>()
                .FirstOrDefault(t => ctx.GetSymbolWithParent(t, node)?.FullName == DataFrameAlias);

            if (aliasCall is not null)
            {
                var variableName = ctx.GetSymbol(node.AtomElem)?.Name;
                var aliasValue = PyArgsResolver.GetArgLiteralValue(aliasCall.FuncCall, 0);
                // Nothing is recorded when the alias argument is not a literal or the receiver has
                // no resolved symbol, yet the node is still transformed.
                if (aliasValue is not null && variableName is not null)
                {
                    ctx.AliasInfo[aliasValue] = variableName; // key = alias, value = df_variable
                }
            }

            return aliasCall is not null;
        }

        public override bool Transform(PyPrimaryAtomElem node, IPySclReplacerContext ctx, PyPrimaryAtomElem originalNode, out PyPrimaryAtomElem result)
        {
            // This cutting sentence removes alias() calls from a multi-level DataFrame
            // transformations or internally unused alias methods on the left side expressions.
            // i.e.
            /*
                Python expressions similar to:
                    df = df_alias.alias("df_alias") OR
                    df = df_alias.alias("df_alias").alias("random_alias") OR
                    df = df_alias.select().alias("random_alias") OR
                    df = df_alias.filter(True).alias("random_alias") OR
                    df = df_alias.join(df2, "id").alias("random_alias") OR
                    df = df_alias.groupBy("id").alias("random_alias")
            */
            // Will be transformed to:
                /*
                    df = df_alias
                    df = df_alias
                    df = df_alias.select()
                    df = df_alias.filter(True)
                    df = df_alias.join(df2, "id")
                    df = df_alias.groupBy("id")
                */
            var tails = node.Tail.Where(t => t.GetName() != "alias")
                                 .ToArray();

            result = node.Copy(tail: Sequence.Create(tails));
            return true;
        }
    }
}
