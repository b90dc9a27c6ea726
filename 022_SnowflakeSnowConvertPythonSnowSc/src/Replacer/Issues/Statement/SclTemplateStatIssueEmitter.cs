/*
 * Applies the base emitter's comment attachment to SclTemplateStat nodes under the
 * "Spark->Snowpark" contract.
 */
using Snowflake.SnowConvert.Scala.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Issues.Statement
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class SclTemplateStatIssueEmitter : SclBaseIssueEmitter<SclTemplateStat> { }
}
