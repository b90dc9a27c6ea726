/*
 * Exported as a usages inventory delegate, this adds nothing of its own and takes the scope open
 * and close steps for Python function definitions.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Collectors.Scopes;

[Export("UsagesInventory", typeof(IExtensibleAstDelegate))]
public class PyFunDefCollector : PyCollectorScopeBase<PyFuncDef>
{

}
