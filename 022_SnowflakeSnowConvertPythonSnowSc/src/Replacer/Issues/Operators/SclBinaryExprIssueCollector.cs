/*
 * Exported under the "Spark->Snowpark" contract so SclBinaryIdentExpr nodes get the inherited
 * SclIssueReplacer behaviour.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Issues.Operators
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class SclBinaryExprIssueCollector : SclIssueReplacer<SclBinaryIdentExpr> { }
}
