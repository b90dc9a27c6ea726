/*
 * Runs for each shell-variable-bearing node visited during pre-conversion assessment of a script
 * item. It extracts the node's variable sites and drops null and credential sites. Each remaining
 * site is refined against the current parent chain and passed to the binding collector. DbObject
 * sites also go to the parameterized-reference collector.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.Sql.Parser;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow.PreConversionAssessment;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class ScriptBindingExtractor : BaseSearchAstDelegate<ITdShellVariableBearingNode, PreConversionAssessmentContext>
{
    private readonly IScriptBindingCollector bindings;
    private readonly IParameterizedReferenceCollector references;
    private readonly IQualifiedNameSegmentRefiner refiner;

    [ImportingConstructor]
    public ScriptBindingExtractor(
        IScriptBindingCollector bindings,
        IParameterizedReferenceCollector references,
        IQualifiedNameSegmentRefiner refiner)
    {
        this.bindings = bindings;
        this.references = references;
        this.refiner = refiner;
    }

    protected sealed override void Visit(ITdShellVariableBearingNode node, PreConversionAssessmentContext ctx)
    {
        // Nodes visited while no script item is current are ignored.
        ScriptItem? script = ctx.CurrentScriptItem;

        if (script is null)
        {
            return;
        }

        // ExtractBindings is read into a list once before the sites are processed.
        IReadOnlyList<ShellVariableSite> sites = node.ExtractBindings().ToList();

        foreach (ShellVariableSite site in sites)
        {
            if (site is null || site.Position == ShellVariableSitePosition.Credential)
            {
                continue;
            }

            // Refinement comes before both collectors because ParameterizedReferenceCollector
            // drops DbObject sites that lack qualified text. Refinement also supplies the segment
            // index and count that the DbObject classification depends on.
            ShellVariableSite refined = refiner.Refine(site, ctx.GetParents());

            bindings.Accept(script, refined);

            // The test uses the refined site; refinement keeps the DbObject position, so the same
            // sites that were collected as bindings also reach here.
            if (refined.Position == ShellVariableSitePosition.DbObject)
            {
                references.Accept(script.FilePath, refined);
            }
        }
    }
}
