using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Names a kind of parameter by a pattern on its normalized name. Control
/// inputs (batch/process ids, buffers, paging anchors, drivers) are recognized
/// this way; only business-scalar inputs become binding targets.
/// </summary>
/// <remarks>Per-name kind carriers are extras MEF-discovered from the testbed assembly.</remarks>
public interface IParameterKindRule
{
    /// <summary>Lower order is evaluated first; the first matching carrier wins.</summary>
    int Order { get; }

    /// <summary>The authored kind abstraction, for example <c>control_input</c>.</summary>
    string ParamKind { get; }

    /// <summary>Normalized names matching this pattern are of this kind.</summary>
    Regex NamePattern { get; }
}

/// <summary>
/// Selects the parameters that bindings may target.
/// </summary>
internal static class TestbedParameterCandidates
{
    /// <summary>
    /// Business-scalar parameters without a declared direction, first occurrence
    /// per name, in declaration order.
    /// </summary>
    /// <param name="parameters">Declared parameters, or null.</param>
    public static IReadOnlyList<TestbedParameter> BusinessScalarInputs(IReadOnlyList<TestbedParameter>? parameters)
    {
        // Empty, not null, on null input; the caller treats both alike as no candidates.
        List<TestbedParameter> result = [];
        if (parameters == null) { return result; }

        HashSet<string> seen = new(StringComparer.OrdinalIgnoreCase);
        foreach (TestbedParameter parameter in parameters)
        {
            // The kind string must match exactly in case; any parameter with a declared direction
            // is left out, even one classified business-scalar.
            if (string.Equals(parameter.ParamKind, "business_scalar", StringComparison.Ordinal)
                && parameter.Direction == null
                && seen.Add(parameter.Name))
            {
                result.Add(parameter);
            }
        }

        return result;
    }
}

/// <summary>
/// Classifies parameters: table-valued types are table-valued; inputs without a
/// declared direction whose names match a carrier take that carrier's kind; any
/// other parameter is business-scalar.
/// </summary>
[Export]
public sealed class TestbedParameterClassifier
{
    private readonly IReadOnlyList<IParameterKindRule> rules;

    /// <summary>
    /// Creates the classifier from the MEF-composed rule carriers.
    /// </summary>
    /// <param name="rules">Discovered carriers, applied in order.</param>
    [ImportingConstructor]
    public TestbedParameterClassifier(
        [ImportMany] IEnumerable<IParameterKindRule> rules)
    {
        // Type name and kind break ties between equal Order values, so the first match does not
        // depend on MEF discovery order.
        this.rules = rules
            .OrderBy(rule => rule.Order)
            .ThenBy(rule => rule.GetType().Name, StringComparer.Ordinal)
            .ThenBy(rule => rule.ParamKind, StringComparer.Ordinal)
            .ToList();
    }

    /// <summary>
    /// Classify one parameter.
    /// </summary>
    /// <param name="normalizedName">Name without sigil or quotes, uppercased.</param>
    /// <param name="isTableValued">Whether the declared type is table-valued.</param>
    /// <param name="direction">Declared mode, or null.</param>
    public string Classify(string normalizedName, bool isTableValued, string? direction)
    {
        if (isTableValued) { return "table_valued"; }
        // Carriers are consulted only for parameters without a direction; directed ones are always
        // business-scalar unless table-valued.
        if (direction == null)
        {
            foreach (IParameterKindRule rule in this.rules)
            {
                // First match wins, so an earlier carrier with a broad pattern hides every later
                // one.
                if (rule.NamePattern.IsMatch(normalizedName)) { return rule.ParamKind; }
            }
        }

        return "business_scalar";
    }
}
