/*
 * Applies the shared EWI filter to atom names, recording messages for names whose pyspark or
 * pandas symbol has an issue or EWI code.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Ewi.Variables;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Ewi.Variables
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class PyAtomNameEwiReplacer : EwiReplacerBase<PyAtomName>
    {
    }
}
