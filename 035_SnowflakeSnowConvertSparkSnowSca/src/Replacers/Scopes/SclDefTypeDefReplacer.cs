using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Scopes;

/// <summary>
/// Replacer for type definitions that create a new scope.
/// </summary>
[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class SclDefTypeDefReplacer : SclReplacerScope<SclDefTypeDef>
{
}
