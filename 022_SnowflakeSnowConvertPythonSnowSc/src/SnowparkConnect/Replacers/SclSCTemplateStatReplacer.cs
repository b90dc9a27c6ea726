/*
 * Exported under the SnowparkConnect contract, it reuses SclBaseIssueEmitter's handling of
 * template statements and adds nothing of its own.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Issues.Statement;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.SnowparkConnect.Replacers;

[Export("SnowparkConnect", typeof(IExtensibleAstDelegate))]
public class SclSCTemplateStatReplacer : SclBaseIssueEmitter<SclTemplateStat> { }
