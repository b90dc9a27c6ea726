// Written for this build from its subclasses (the SSIS and PowerCenter variable reference extractors); the
// first commit does not hold this class. Only the members they override or call are here.
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.EtlToDbt.Variables;

/// <summary>
/// An <see cref="IEtlVariableReferenceExtractor"/> for one component type, with the scope-aware lookup of a
/// referenced variable among the definitions in reach.
/// </summary>
public abstract class BaseEtlVariableReferenceExtractor<TComponent> : IEtlVariableReferenceExtractor
    where TComponent : class
{
    private readonly IEtlVariableReferenceSyntax syntax;

    protected BaseEtlVariableReferenceExtractor(ILogger logger, IEtlVariableReferenceSyntax syntax)
    {
        Logger = logger;
        this.syntax = syntax;
    }

    protected ILogger Logger { get; }

    protected IEtlVariableReferenceSyntax VariableReferenceSyntax => syntax;

    public abstract bool IsApplicable(TComponent component);

    public abstract IEnumerable<EtlVariableReference> FindVariableReferences(
        TComponent component, IReadOnlyList<EtlVariableDefinition> availableVariables, string containerName);

    bool IEtlVariableReferenceExtractor.IsApplicable(IEtlComponent etlComponent)
        => etlComponent is TComponent component && IsApplicable(component);

    IEnumerable<EtlVariableReference> IEtlVariableReferenceExtractor.FindVariableReferences(
        IEtlComponent etlComponent, IReadOnlyList<EtlVariableDefinition> availableVariables, string containerName)
        => etlComponent is TComponent component
            ? FindVariableReferences(component, availableVariables, containerName)
            : Enumerable.Empty<EtlVariableReference>();

    /// <summary>
    /// The definition a reference ("User::X", "$Package::P" ...) names as seen from <paramref name="scopeHierarchy"/>
    /// (outermost first): of the same-named definitions of its category, the one declared in the innermost
    /// enclosing scope. Never null: an unknown name gives a new definition of that name, with a warning.
    /// </summary>
    protected EtlVariableDefinition SafeResolveVariableReference(
        string variableReference,
        IReadOnlyList<EtlVariableDefinition> availableVariables,
        List<string> scopeHierarchy,
        string componentName,
        string contextDescription)
    {
        var (category, name) = syntax.Parse(variableReference);
        var candidates = availableVariables
            .Where(v => v is not EtlSyntheticVariableDefinition
                && string.Equals(v.Name, name, StringComparison.OrdinalIgnoreCase)
                && (string.IsNullOrEmpty(category) || string.Equals(v.Namespace, category, StringComparison.OrdinalIgnoreCase)))
            .ToList();
        var inScope = candidates
            .Where(v => IsPrefix(v.ScopeHierarchy.ToList(), scopeHierarchy))
            .OrderByDescending(v => v.ScopeHierarchy.Count())
            .FirstOrDefault();
        var resolved = inScope ?? candidates.FirstOrDefault();
        if (resolved != null)
            return resolved;

        Logger?.LogWarning("Variable {Variable} used by {Component} ({Context}) has no definition in reach",
            variableReference, componentName, contextDescription);
        return new EtlVariableDefinition { Name = name, Namespace = category ?? string.Empty };
    }

    private static bool IsPrefix(IReadOnlyList<string> prefix, IReadOnlyList<string> path)
        => prefix.Count <= path.Count
            && prefix.Select((segment, i) => string.Equals(segment, path[i], StringComparison.OrdinalIgnoreCase)).All(same => same);
}
