#nullable enable

namespace Snowflake.SnowConvert.EtlToDbt.Arrange;

/// <summary>
/// The final token-to-value map for an Informatica project, together with the warnings raised
/// for conflicting definitions.
/// </summary>
public sealed record InfPcParameterBinding(
    IReadOnlyDictionary<string, string> Values,
    IReadOnlyList<string> Warnings)
{
    /// <summary>
    /// Resolves every definition by section precedence: a definition whose section ranks higher wins
    /// over one whose section ranks lower. Ties are broken by the order the definitions were registered in,
    /// so the last definition within the same section wins over an earlier one.
    /// </summary>
    public static InfPcParameterBinding Resolve(IReadOnlyList<InfPcParameterDefinition> definitions)
    {
        ArgumentNullException.ThrowIfNull(definitions);

        // Names are compared case-insensitively, so definitions differing only in case compete for
        // the same token.
        var winners = new Dictionary<string, InfPcParameterDefinition>(StringComparer.OrdinalIgnoreCase);
        var discarded = new Dictionary<string, List<InfPcParameterDefinition>>(StringComparer.OrdinalIgnoreCase);

        foreach (var candidate in definitions)
        {
            if (!winners.TryGetValue(candidate.Name, out var current))
            {
                winners[candidate.Name] = candidate;
                continue;
            }

            // A strictly lower section loses to the current winner; an equal or higher one
            // replaces it, so within a section the last definition registered wins.
            if (candidate.Section < current.Section)
            {
                // The loser is recorded under the winner's name so all casings report as one
                // parameter.
                RememberConflict(discarded, current.Name, candidate, current.Value);
                continue;
            }

            RememberConflict(discarded, candidate.Name, current, candidate.Value);
            winners[candidate.Name] = candidate;
        }

        var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        var warnings = new List<string>();

        // Warnings follow the order in which each name was first defined, since dictionary order
        // is not otherwise guaranteed.
        foreach (var definition in winners.Values)
        {
            values[definition.Name] = definition.Value;

            // A name whose every competitor had the same value gets no warning.
            if (!discarded.TryGetValue(definition.Name, out var shadowed) || shadowed.Count == 0)
            {
                continue;
            }

            var alternatives = string.Join("; ", shadowed.Select(item => $"\"{item.Value}\" ({item.Source}:{item.Line})"));
            warnings.Add($"Parameter \"{definition.Name}\" resolved to \"{definition.Value}\" ({definition.Source}:{definition.Line}). Discarded {alternatives}.");
        }

        return new InfPcParameterBinding(values, warnings);
    }

    private static void RememberConflict(
        Dictionary<string, List<InfPcParameterDefinition>> discarded,
        string name,
        InfPcParameterDefinition candidate,
        string winningValue)
    {
        // Duplicates with the winner's value are not conflicts. A loser is compared only with the
        // value winning at that moment, so it may be kept even if a later winner has the same
        // value.
        if (string.Equals(candidate.Value, winningValue, StringComparison.Ordinal))
        {
            return;
        }

        if (!discarded.TryGetValue(name, out var items))
        {
            items = [];
            discarded[name] = items;
        }

        items.Add(candidate);
    }
}
