/*
 * Rewrites a Scala type reference whose resolved symbol is org.apache.spark.sql.Dataset into a
 * Snowpark DataFrame type reference. ShouldTransform resolves the node's name through the symbol
 * resolver. Transform then builds a plain stable-id type from identifiers alone, so the type
 * arguments of the original node are not carried into the result.
 */
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Specifics.Dataset
{
    [Export("Spark->Snowpark", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class SclDatasetReplacer : SclReplacer<SclSimpleTypeTypeArgs, SclSimpleTypeStableId>
    {
        private const string SourceDatasetFullName = "org.apache.spark.sql.Dataset";
        private const string TargetDataFrameFullName = "com.snowflake.snowpark.DataFrame";
        private const string Dataframe = "DataFrame";
        private const char Dot = '.';

        public override int Priority => 1;

        protected override bool ShouldTransform(SclSimpleTypeTypeArgs node, IPySclReplacerContext context)
        {
            var symbolName = node.GetName();
            var symbol = context.SclSymbolResolver.GetSymbol(symbolName, true);
            // Only a name equal to the Dataset full name qualifies.
            return symbol != null && symbol.FullName == SourceDatasetFullName;
        }

        protected override bool Transform(
            SclSimpleTypeTypeArgs node,
            IPySclReplacerContext context,
            SclSimpleTypeTypeArgs originalNode,
            out SclSimpleTypeStableId result)
        {
            // A written name equal to the full Dataset path becomes the full Snowpark path, split
            // at each dot into com, snowflake, snowpark and DataFrame. Any other spelling, such as
            // a bare Dataset, becomes the single identifier DataFrame.
            var identifiersSequence = SclReplacerUtils.CreatePathSequence(node.SympleType.GetName().Equals(SourceDatasetFullName)
                ? TargetDataFrameFullName.Split(Dot)
                : new[] { Dataframe });
            var stableId = SclEmit.Instance.StableId(identifiersSequence);
            result = SclEmit.Instance.SimpleTypeStableId(stableId);
            return true;
        }
    }
}
