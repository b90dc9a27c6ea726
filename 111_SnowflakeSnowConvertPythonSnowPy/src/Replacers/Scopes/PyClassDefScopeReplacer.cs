using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Python.AST;
using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Scopes
{
    /// <summary>
    /// Transform class definition scopes
    /// </summary>
    [Export("LiteralSql", typeof(IExtensibleAstDelegate))]
    public class PyClassDefScopeReplacer : PyReplacerScopeBase<PyClassDef, PyClassDef>
    {
    }
}
