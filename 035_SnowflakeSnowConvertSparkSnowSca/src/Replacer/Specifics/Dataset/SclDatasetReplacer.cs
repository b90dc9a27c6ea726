/*
 * Rewrites a Scala type with type arguments that resolves to Spark's Dataset into a plain Snowpark
 * DataFrame type with no type arguments. ShouldTransform checks the resolved symbol, and Transform
 * then picks the target path from how the name is spelled in the source.
 */
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer.Specifics.Dataset;

/// <summary>
/// Scala replacer for a SclSimpleExprBase with a org.apache.spark.sql.Dataset[T]
/// </summary>
[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class SclDatasetReplacer : SclReplacer<SclSimpleTypeTypeArgs, SclSimpleTypeStableId>
{
   private const string SourceDatasetFullName = "org.apache.spark.sql.Dataset";
   private const string TargetDataFrameFullName = "com.snowflake.snowpark.DataFrame";
   private const string Dataframe = "DataFrame";
   private const char Dot = '.';

   public override int Priority => 1;

   protected override bool ShouldTransform(SclSimpleTypeTypeArgs node, PySclReplacerContext context)
   {
       string identifier = node.GetName();

       ISclSymbol symbol = context.SclSymbolResolver.GetSymbol(identifier);

       // Only a name equal to the Dataset full name qualifies.
       return symbol is not null && symbol.FullName == SourceDatasetFullName;
   }

   protected override bool Transform(SclSimpleTypeTypeArgs node, PySclReplacerContext context, SclSimpleTypeTypeArgs originalNode, out SclSimpleTypeStableId result)
   {
       // A fully qualified source name yields a qualified target: "org.apache.spark.sql.Dataset"
       // becomes the path com, snowflake, snowpark, DataFrame after splitting on dots. Any other
       // spelling that resolves to Dataset becomes the single segment DataFrame.
       var path = SclReplacerUtils.CreatePathSequence(
            node.SympleType.GetName().Equals(SourceDatasetFullName) ? TargetDataFrameFullName.Split(Dot) : new []{Dataframe});

       var stableId = Scl.StableId(path);

       result = Scl.SimpleTypeStableId(stableId);

       return true;
   }
}
