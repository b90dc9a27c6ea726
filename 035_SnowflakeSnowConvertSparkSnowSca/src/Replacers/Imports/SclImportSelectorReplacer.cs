/*
 * Rewrites one selector inside a braced import such as import a.b.{c, d}. The selector's full name
 * is built from the enclosing import's stable id plus a dot plus the selector's own name. It is
 * matched first through the resolved symbol's full name. If that fails, it falls back to a direct
 * RuleMappings key, and the fallback is accepted only when that mapping's conversion status is
 * Transformation. When an issue applies to the name, a hasIssue mapping replaces any match.
 * Transform then emits a null placeholder selector instead of a renamed one.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Issues;
using Snowflake.SparkCommon.MappingLoader.Model;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Imports
{
    [PartNotDiscoverable]
    [Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
    public class SclImportSelectorReplacer : SclMappingReplacer<SclImportSelector, SclImportSelector>
    {
        /// <summary>
        /// Replacer priority that will be applied when multiple replacers exists for the same node
        /// </summary>
        public override int Priority => 1;

        protected override bool Transform(IMapping[] matchingMappings, SclImportSelector node,
            PySclReplacerContext ctx, out SclImportSelector result)
        {
            var matchingMapping = matchingMappings.FirstOrDefault();
            // A renamed selector keeps only the target's simple name, because a selector holds a
            // single identifier.
            result = !matchingMapping.HasIssue
                ? Scl.ImportSelectorId((SclIdent)matchingMapping.TargetSimpleName)
                : SclNullNodeUtils.ImportSelectorIdNullNode;
            return true;
        }

        protected override IMapping GetMatchingMapping(SclImportSelector node, PySclReplacerContext ctx)
        {
            var parent = GetParent(ctx);
            // If no enclosing selector import exists, parent is null and concatenation yields a
            // name that starts with a dot, for example .c.
            var name = parent?.StableId.GetName() + "." + node.GetName();
            var matchingMapping = GetMapping(name, ctx);

            // The issue check overrides any mapping found above, so a flagged name always yields a
            // hasIssue mapping.
            var RequiresIssue = SclIssueReplacerUtils.IsIssueApplicableByName(name, ctx);
            if (!RequiresIssue) return matchingMapping;

            var nameMapping = new Mapping(name, hasIssue: true);
            return nameMapping;
        }

        private IMapping GetMapping(string fullName, IPySclReplacerContext ctx)
        {
            var scalaSymbol = ctx.SclSymbolResolver.GetSymbol(fullName, true);
            var matchingMapping = RuleMappings.GetMappingValue(scalaSymbol?.FullName);

            if (matchingMapping is null)
            {
                var ruleMappingBySourceFullName = GetRuleMappingBySourceFullName(fullName);
                // A direct-key mapping is used only when its status is Transformation; otherwise
                // the lookup yields null.
                return ruleMappingBySourceFullName is not null && IsTransformation(ruleMappingBySourceFullName, ctx)
                    ? ruleMappingBySourceFullName
                    : null;
            }

            return matchingMapping;
        }

        private IMapping GetRuleMappingBySourceFullName(string fullName)
        {
            // A missing key and an empty list both yield null; otherwise the first mapping is
            // used.
            return RuleMappings.TryGetValue(fullName,
                out IList<IMapping> mapping)
                ? mapping is {Count: > 0}
                    ? mapping.First()
                    : null
                : null;
        }

        private bool IsTransformation(IMapping mapping, IPySclReplacerContext ctx)
        {
            return ctx.ConversionStatusData.GetConversionStatusItem(mapping?.SourceFullName).Status ==
                   MappingStatusKind.Transformation;
        }

        private SclImportExprImportSelector GetParent(IPySclReplacerContext ctx)
        {
            // The first selector-import ancestor in the Parents sequence supplies the stable id.
            return ctx.Parents.OfType<SclImportExprImportSelector>().FirstOrDefault();
        }
    }
}
