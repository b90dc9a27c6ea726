/*
 * Replaces a fully qualified Spark SQL path, one whose name starts with the org.apache.spark.sql
 * prefix, with the mapped target's full path. ShouldTransform applies the gates in order: the
 * prefix check, the exclusion of import and simple-type parents, and the support status of the
 * enclosing expression; only then does it defer to the base check. Support is judged from the
 * first SclSimpleExpr among the context parents, not from the path itself. Transform splits the
 * target full name on dots and rebuilds it as a path sequence.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;
using System.Linq;
using Snowflake.SnowConvert.Scala.SymbolTable;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Functions
{
    [PartNotDiscoverable]
    [Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
    public class SclPathReplacer : SclMappingReplacer<SclPath, SclPath>
    {
        /// <summary>
        /// The prefix is matched with StartsWith against the path's name.
        /// </summary>
        private const string SparkReference = "org.apache.spark.sql";

        public override int Priority => 2;

        protected override bool ShouldTransform(SclPath node, PySclReplacerContext context)
        {
            var nodeName = node.GetName();
            if (!IsFullName(nodeName)) return false;
            var parent = context.Parent;
            // Paths inside import expressions and simple type references are never rewritten here.
            if (parent is SclImportExpr or SclSimpleType) return false;
            if (!IsFunctionSupported(context)) return false;
            return base.ShouldTransform(node, context);
        }

        protected override bool Transform(IMapping[] matchingMappings, SclPath node, PySclReplacerContext ctx, out SclPath result)
        {
            var matchingMapping = matchingMappings.FirstOrDefault();
            // For example, a target full name a.b.c is split into three segments, a, b and c, and
            // a path sequence is built from them.
            var path = SclReplacerUtils.CreatePathSequence(matchingMapping.TargetFullName.Split('.'));
            result = node.Copy(path);
            return true;
        }

        private bool IsFullName(string name)
        {
            return !string.IsNullOrEmpty(name) && name.StartsWith(SparkReference);
        }

        private bool IsFunctionSupported(IPySclReplacerContext context)
        {
            // Only the first SclSimpleExpr in the Parents sequence is checked; if there is none,
            // the path counts as unsupported.
            var sourceElement = context.Parents.OfType<SclSimpleExpr>().FirstOrDefault();
            
            if (sourceElement is null) {
                return false;
            }
            var symbol = context.SclSymbolResolver.GetSymbol(sourceElement);
            if (symbol is null) {
                return false;
            }
            var fullName = SparkFullNameUtils.CleanFullName(symbol.FullName);
            var conversionStatusItem = context.ConversionStatusData.GetConversionStatusItem(fullName);
            // If the cleaned name only yields the Scala default status item, the raw symbol full
            // name is tried next, so entries keyed either way are found.
            if (conversionStatusItem.Equals(context.ConversionStatusData.ScalaDefaultValue()))
            {
                conversionStatusItem = context.ConversionStatusData.GetConversionStatusItem(symbol.FullName);
            }
            return conversionStatusItem.Supported;
        }
    }
}
