using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Python.AST;
using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Scopes
{
    /// <summary>
    /// Transform function definition scopes
    /// </summary>
    [Export("LiteralSql", typeof(IExtensibleAstDelegate))]
    public class PyFunDefScopeReplacer : PyReplacerScopeBase<PyFuncDef, PyFuncDef>
    {
    }
}
