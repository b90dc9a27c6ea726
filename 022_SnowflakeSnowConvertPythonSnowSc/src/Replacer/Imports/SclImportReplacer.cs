/*
 * Base for the import-expression replacers. GetMatchingMapping resolves the import name to a
 * symbol and looks for a rule whose source full name prefixes that symbol's full name. Failing
 * that, it matches the raw name exactly or as a dotted prefix. A flagged import gets a new
 * Mapping(name, true) instead. Transform turns a mapping with HasIssue into a null result and
 * hands every other case to the subclass's GetImportExpr.
 */
using System.Linq;
using Snowflake.SparkCommon.MappingLoader.Model;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Issues;
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Mappings;

using SmaContext = Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Imports;

public abstract class SclImportReplacer<T> : SclMappingReplacer<T, SclImportExpr> where T : SclImportExpr
{
    public override int Priority => 1;

    protected override bool Transform(IMapping[] matchingMappings, T node, SmaContext.IPySclReplacerContext ctx, out SclImportExpr result)
    {
        var matchingMapping = matchingMappings.FirstOrDefault();
        // Returning true with a null result still counts as a transformation, so a flagged import
        // is replaced by nothing.
        result = matchingMapping.HasIssue ? null : GetImportExpr(matchingMappings, node, ctx);
        return true;
    }

    protected override IMapping GetMatchingMapping(T node, SmaContext.IPySclReplacerContext ctx)
    {
        var name = GetImportName(node);
        var symbol = ctx.SclSymbolResolver.GetSymbol(name);

        // Only the first mapping of each rule is compared. A symbol full name a.b.C.d matches a
        // rule with source a.b.C, and an unresolved symbol matches nothing because of the ??
        // false.
        var ancestorsRuleMapping = RuleMappings.FirstOrDefault(x => symbol?.FullName.StartsWith(x.Value.First()?.SourceFullName) ?? false).Value;
        // The trailing dot keeps a.b.Cx from matching source a.b.C, while a.b.C.d still matches.
        var descendansRuleMapping = ancestorsRuleMapping ?? RuleMappings.FirstOrDefault(x => name == x.Value.First().SourceFullName || name.StartsWith(x.Value.First().SourceFullName + ".")).Value;
        // The resolved symbol decides the issue check when there is one. Otherwise only the
        // written name is checked.
        var shouldBeRemoved = symbol == null ? name.IsIssueApplicableByName(ctx) : symbol.IsIssueApplicableBySymbol(ctx);
        var mapping = ancestorsRuleMapping?.First() ?? descendansRuleMapping?.First();

        return shouldBeRemoved ? new Mapping(name, true) : mapping;
    }

    /// <summary>
    /// Subclasses whose nodes carry their path in StableId override this.
    /// </summary>
    protected virtual string GetImportName(T node) => node.GetName();

    protected abstract SclImportExpr GetImportExpr(IMapping[] mappings, T node, SmaContext.IPySclReplacerContext ctx);
}
