/*
 * Exported under the "Spark->Snowpark" contract so SclTailCallFunction nodes get the inherited
 * SclIssueReplacer behaviour.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Issues.Functions
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class SclTailCallFunctionIssueCollector : SclIssueReplacer<SclTailCallFunction> { }
}
