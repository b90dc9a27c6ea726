/*
 * Base for Python replacers that turn one compound node type into another through a replacer
 * context, giving every subclass the shared node builder through Py.
 */
using Snowflake.SnowConvert.PythonSnow.Common.Visitors;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow
{
    public abstract class PyMultiReplacerBase<TInput, TOutput> : MultiReplacerBase<TInput, TOutput, IPySclReplacerContext>
        where TInput : class, IPyCompound where TOutput : class, IPyCompound
    {
        protected readonly PyEmit Py = PyEmit.Instance;
    }
}
