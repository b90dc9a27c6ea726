/*
 * Applies the shared EWI filter and message recording to type hint nodes without changing them.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Ewi.Types
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class PyTypeHintEwiReplacer : EwiReplacerBase<PyTypeHint>
    {
    }
}
