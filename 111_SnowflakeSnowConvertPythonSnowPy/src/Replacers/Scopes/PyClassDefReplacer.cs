using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Python.AST;
using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Scopes
{
    /// <summary>
    /// Transform class definitions
    /// </summary>
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    [Export("SnowparkConnect", typeof(IExtensibleAstDelegate))]
    public class PyClassDefReplacer : PyReplacerScopeBase<PyClassDef, PyClassDef>
    {
    }
}
