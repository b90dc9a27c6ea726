/*
 * Rewrites fully qualified paths that begin with the Spark SQL package prefix into the mapping's
 * target full name. ShouldTransform applies guards in order: the name must have the prefix, and
 * the parent must not be an import expression or a simple type. The first enclosing simple
 * expression must also resolve to a symbol that the conversion status data marks as supported.
 * Only then does the base mapping check run. Transform splits the target name on dots and builds a
 * new path sequence from the parts.
 */
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Mappings;
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using Snowflake.SnowConvert.Scala.SymbolTable;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Functions
{
    [Export("Spark->Snowpark", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [PartNotDiscoverable]
    public class SclPathReplacer : SclMappingReplacer<SclPath, SclPath>
    {
        /// <summary>
        /// The prefix test is a plain StartsWith, so any name beginning with these characters
        /// passes.
        /// </summary>
        private const string SparkReference = "org.apache.spark.sql";

        public override int Priority => 2;

        protected override bool ShouldTransform(SclPath node, IPySclReplacerContext context)
        {
            string name = node.GetName();

            if (!IsFullName(name))
            {
                return false;
            }

            // Paths inside imports and type references are left alone, so only expression uses are
            // rewritten.
            if (context.ReplaceContext.Parent is SclImportExpr or SclSimpleType)
            {
                return false;
            }

            if (!IsFunctionSupported(context))
            {
                return false;
            }

            return base.ShouldTransform(node, context);
        }

        protected override bool Transform(IMapping[] matchingMappings, SclPath node, IPySclReplacerContext ctx, out SclPath result)
        {
            var mapping = matchingMappings.FirstOrDefault();
            // For example, a target name `a.b.c` becomes the path segments `a`, `b` and `c`.
            var newPath = SclReplacerUtils.CreatePathSequence(mapping.TargetFullName.Split('.'));

            result = node.Copy(newPath);

            return true;
        }

        private bool IsFullName(string name)
        {
            return !string.IsNullOrEmpty(name) && name.StartsWith(SparkReference);
        }

        private bool IsFunctionSupported(IPySclReplacerContext context)
        {
            // The support decision is based on the first simple expression in the parent chain,
            // not on the path itself.
            var parent = context.Parents.OfType<SclSimpleExpr>().FirstOrDefault();

            if (parent == null)
            {
                return false;
            }

            var symbol = context.SclSymbolResolver.GetSymbol(parent);
            if (symbol == null)
            {
                return false;
            }

            var cleanedSymbolName = SparkFullNameUtils.CleanFullName(symbol.FullName);
            var conversionItem = context.ConversionStatusData.GetConversionStatusItem(cleanedSymbolName);

            // The Scala default item serves as the not-found marker, so the raw, uncleaned full
            // name gets a second lookup.
            if (conversionItem.Equals(context.ConversionStatusData.ScalaDefaultValue()))
            {
                conversionItem = context.ConversionStatusData.GetConversionStatusItem(symbol.FullName);
            }

            return conversionItem.Supported;
        }
    }
}
