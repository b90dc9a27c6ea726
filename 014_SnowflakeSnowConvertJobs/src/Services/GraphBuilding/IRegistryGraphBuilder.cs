/*
 * Fluent builder for a dependency graph of code units: pick a source with either FromRegistry
 * overload, chain exclusion filters that each return the builder, then call Build to get the
 * graph.
 */
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Jobs.Services.GraphBuilding;

public interface IRegistryGraphBuilder<TNode> where TNode : CodeUnit
{
    IRegistryGraphBuilder<TNode> FromRegistry(string projectPath);

    IRegistryGraphBuilder<TNode> FromRegistry(IReadOnlyList<CodeUnit> codeUnits);

    IRegistryGraphBuilder<TNode> ExcludeObjectTypes(params string[] objectTypes);

    IRegistryGraphBuilder<TNode> ExcludeMissing();

    IRegistryGraphBuilder<TNode> ExcludeOutOfScope();

    IRegistryGraphBuilder<TNode> ExcludeNonTopLevelCodeUnits();

    DependencyCodeUnitsGraph<TNode> Build();
}
