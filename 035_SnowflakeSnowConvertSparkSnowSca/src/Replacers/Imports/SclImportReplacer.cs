using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Snowflake.SparkCommon.MappingLoader.Model;
using Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Issues;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Imports
{
    public abstract class SclImportReplacer<T> : SclMappingReplacer<T, SclImportExpr> where T : SclImportExpr
    {
        /// <summary>
        /// Replacer priority that will be applied when multiple replacers exists for the same node
        /// </summary>
        public override int Priority => 1;

        /// <summary>
        /// Transform the matching mapping into the new SclImportExpr.
        /// If the Mapping has an issue it will not transform itself into a new Node.
        /// </summary>
        protected override bool Transform(IMapping[] matchingMappings, T node, PySclReplacerContext ctx, out SclImportExpr result)
        {
            var matchingMapping = matchingMappings.FirstOrDefault();
            // A null result is returned when the mapping has an issue, and true still signals that
            // the node was handled.
            result = matchingMapping.HasIssue ? null : GetImportExpr(matchingMappings, node, ctx);
            return true;
        }

        /// <summary>
        /// Try to get a match using the import full name and the RuleMappings
        /// First We find a symbol using SclSymbolResolver.GetSymbol using the full node Name(with any separation),
        /// if a symbol is found it will verify if one of the mappings match with the symbol FullName, otherwise it will verify if 
        /// any of the mappings match the node FullName.
        /// </summary>
        protected override IMapping GetMatchingMapping(T node, PySclReplacerContext ctx)
        {
            var name = GetImportName(node);
            var symbol = ctx.SclSymbolResolver.GetSymbol(name, true);
            // When the import resolves to a symbol, a mapping whose source name prefixes the
            // symbol's full name is preferred. The first prefix hit wins, so overlapping source
            // names depend on dictionary order.
            var mappingMatchingSymbolFullName = RuleMappings.FirstOrDefault(x => symbol?.FullName.StartsWith(x.Value.First()?.SourceFullName) ?? false).Value;
            // The node name is only tried as a fallback when the symbol gives no match or is
            // unresolved.
            var mappingMatchingNodeFullName = mappingMatchingSymbolFullName is null ? RuleMappings.FirstOrDefault(x => name == x.Value.First().SourceFullName || name.StartsWith(x.Value.First().SourceFullName + ".")).Value : null;

            // An applicable issue overrides any match, so the import is reported rather than
            // rewritten.
            var containsIssue = SclIssueReplacerUtils.IsIssueApplicableByName(name, ctx);

            var matchingMapping = mappingMatchingSymbolFullName?.First() ?? mappingMatchingNodeFullName?.First();
            if (!containsIssue) return matchingMapping;

            // This issue mapping carries only the import name, and Transform turns it into a null
            // result instead of a new node.
            var newMapping = new Mapping(name, hasIssue: true);
            return newMapping;
        }

        protected virtual string GetImportName(T node)
        {
            return node.GetName();
        }

        /// <summary>
        /// Only called for mappings without an issue.
        /// </summary>
        protected abstract SclImportExpr GetImportExpr(IMapping[] mappings, T node, PySclReplacerContext ctx);
    }
}
