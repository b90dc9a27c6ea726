/*
 * Base for replacers that can yield several Scala compound nodes from one input and run with the
 * shared Scala/Python replacer context. It adds only a shared Scl emitter; all matching and
 * replacing comes from the base class it extends.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.PythonSnow.Common.Visitors;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer;

public abstract class SclMultiReplacerBase<TInput, TOutput> : MultiReplacerBase<TInput, TOutput, IPySclReplacerContext>
    where TInput : class, ISclCompound
    where TOutput : class, ISclCompound
{
    protected readonly SclEmit Scl = SclEmit.Instance;
}
