using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Shrinker;

/// <summary>
/// Reference rewriter for MacroCallForDbt. For each inbound source whose
/// transformation name matches (case-insensitively) a value of the
/// formatted-to-original map, the binding is replaced by one that uses the
/// matching key as its source transformation name. A new artifact is returned
/// only when at least one binding changed.
/// </summary>
internal sealed class MacroCallReferenceRewriter : IReferenceRewriter
{
    /// <inheritdoc/>
    public bool CanRewrite(ITranslationResult artifact) => artifact is MacroCallForDbt;

    /// <inheritdoc/>
    public ITranslationResult Rewrite(ITranslationResult artifact, IReadOnlyDictionary<string, string> formattedToOriginal)
    {
        if (artifact is not MacroCallForDbt macroCall)
            throw new ArgumentException("Expected MacroCallForDbt", nameof(artifact));

        if (macroCall.InboundSources == null || macroCall.InboundSources.Count == 0)
            return macroCall;

        var updated = false;
        var rewrittenSources = new Dictionary<string, MacroInputBinding>();

        foreach (var (argKey, binding) in macroCall.InboundSources)
        {
            // This maps an original name back to its formatted key, the direction the body
            // generator later reverses. If several keys share the same original name, the first
            // one enumerated wins.
            var originalMatch = formattedToOriginal.FirstOrDefault(kvp => kvp.Value.Equals(binding.SourceTransformationName, System.StringComparison.OrdinalIgnoreCase));
            // A miss yields the default pair, with a null key and value, so this compares the
            // whole pair against that default.
            if (!originalMatch.Equals(default(KeyValuePair<string, string>)))
            {
                updated = true;
                // Only the name changes. The column mappings and carry lists are the same
                // instances as in the old binding.
                var rewrittenBinding = new MacroInputBinding
                {
                    SourceTransformationName = originalMatch.Key,
                    SourceModelReference = binding.SourceModelReference,
                    ColumnMappings = binding.ColumnMappings,
                    CarryColumns = binding.CarryColumns
                };
                rewrittenSources[argKey] = rewrittenBinding;
            }
            else
            {
                // Unmatched bindings are kept as they are, so every argument key survives in the
                // new map.
                rewrittenSources[argKey] = binding;
            }
        }

        // The same instance comes back when nothing matched, so callers can detect "no change" by
        // reference.
        if (!updated) return macroCall;

        return new MacroCallForDbt(
            macroCall.QualifiedMacroName,
            macroCall.TransformationName,
            macroCall.Transformation,
            macroCall.Metadata,
            macroCall.SourceElementOutput,
            macroCall.OverrideName,
            rewrittenSources);
    }
}
