/*
 * Exports a scope replacer for SclTmplDef nodes under Spark->Snowpark and LiteralSql. A scope
 * named by GetName opens before the node's children and closes after them, unchanged from the
 * base.
 */
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Scopes;

[Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
[Export("LiteralSql", typeof(IExtensibleAstDelegate))]
public class SclTmplDefReplacer : SclReplacerScope<SclTmplDef>
{
}
