/*
 * Builds, per script, an ordered list of shell-variable names with a kind for each, and publishes
 * it onto ScriptItem.Bindings. Accept skips credential sites and strips the variable wrapper. It
 * then derives the kind from the site position and merges the result into the BindingState kept
 * for the script's ObjectId. Bindings is reassigned only when a name is new or its kind rose, and
 * Clear drops all per-script state.
 */
using Miberia.Snow.Assessment;
using Miberia.T12Data.Sql.Ast;
using Snowflake.SnowConvert.CodeUnitRegistry;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.T12ToSnow.PreConversionAssessment;

[Export(typeof(IScriptBindingCollector))]
public sealed class ScriptBindingCollector : IScriptBindingCollector, IAssessmentComponent
{
    /// <summary>
    /// Keyed by ScriptItem.ObjectId, so script items that share an ObjectId share one binding list.
    /// </summary>
    private readonly ConcurrentDictionary<string, BindingState> stateByObjectId = new();

    public void Accept(ScriptItem script, ShellVariableSite site)
    {
        if (script is null || site is null)
        {
            return;
        }

        if (site.Position == ShellVariableSitePosition.Credential)
        {
            return;
        }

        // "${ENV}" becomes "ENV", while "${}" strips to an empty name, which the next check drops.
        string bareName = StripBashWrapper(site.Name);

        if (string.IsNullOrEmpty(bareName))
        {
            return;
        }

        ScriptBindingsKind kind = ClassifyByPosition(site);
        BindingState state = stateByObjectId.GetOrAdd(
            script.ObjectId,
            static (_) => new BindingState());

        // When nothing changed, Bindings keeps its previous snapshot, so the list is not rebuilt
        // for repeat sightings.
        if (!state.AddOrUpgrade(bareName, kind))
        {
            return;
        }

        script.Bindings = state.Snapshot();
    }

    public void Clear()
    {
        stateByObjectId.Clear();
    }

    private static ScriptBindingsKind ClassifyByPosition(ShellVariableSite site)
    {
        // A right-hand side gives String and an IF condition gives Boolean. A DbObject site is
        // classified by its layout, so a site at index 0 of a three-part name is Database.
        return site.Position switch
        {
            ShellVariableSitePosition.RightHandSide  => ScriptBindingsKind.String,
            ShellVariableSitePosition.IfCondition    => ScriptBindingsKind.Boolean,
            ShellVariableSitePosition.DbObject       => TdQualifiedNameLayout.Classify(
                site.SegmentCount, site.SegmentIndex),
            ShellVariableSitePosition.Credential     => throw new InvalidOperationException(
                "Credential sites must be filtered before reaching ClassifyByPosition; the extractor and Accept() guard this."),
            _ => throw new InvalidOperationException($"Unhandled ShellVariableSitePosition: {site.Position}"),
        };
    }

    private static string StripBashWrapper(string text) => BashVariable.StripWrapper(text);

    private sealed class BindingState
    {
        private readonly Dictionary<string, ScriptBindingsKind> seen
            = new(StringComparer.Ordinal);

        private readonly List<string> order = new();

        /// <summary>
        /// A first sighting stores the kind and appends the name to order. A later sighting
        /// replaces the kind only when it compares greater as an enum value, and the name keeps its
        /// first-seen position.
        /// </summary>
        public bool AddOrUpgrade(string name, ScriptBindingsKind kind)
        {
            if (!seen.TryGetValue(name, out ScriptBindingsKind existing))
            {
                seen[name] = kind;
                order.Add(name);
                return true;
            }

            if (kind > existing)
            {
                seen[name] = kind;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns a new list in first-seen order, so later changes to this state do not alter a
        /// list already assigned to a script.
        /// </summary>
        public IReadOnlyList<ScriptBindings> Snapshot()
        {
            return order
                .Select(name => new ScriptBindings { Name = name, Kind = seen[name] })
                .ToList();
        }
    }
}
