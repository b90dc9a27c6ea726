using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Issues
{
    /// <summary>
    /// Replacer that collects issues within an SclBinaryIdentExpr.
    /// </summary>
    [Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
    public class SclBinaryExprIssueCollector : SclIssueReplacer<SclBinaryIdentExpr>
    {
    }
}
