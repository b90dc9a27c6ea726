using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Services.DagLinearization;

/// <summary>
/// Defines a search location for finding transformations by name.
/// </summary>
/// <remarks>
/// This record encapsulates both a description of the search location and a function that performs
/// the actual transformation lookup using case-insensitive name matching.
/// </remarks>
/// <param name="description"> A description for debugging/logging purposes.</param>
/// <param name="searchFunc"> A function that takes a transformation name and returns the matching pipeline element, or null if not found.</param>
/// <sample>
/// <code>
/// SearchLocation pipelineLevel = new(
///     "Pipeline level (siblings)",
///     name => annotatedTransformations.FirstOrDefault(t =>
///         InfPcExtensionUtils.GetName(t.Name).Equals(name, StringComparison.OrdinalIgnoreCase)));
/// </code>
/// </sample>
public readonly record struct SearchLocation(
    string description,
    Func<string, InfPcBasePipelineElement> searchFunc)
{
    /// <summary>
    /// Searches for a transformation with the specified name in this location.
    /// </summary>
    /// <param name="transformationName">The name of the transformation to find.</param>
    /// <returns>The found pipeline element or null if not found.</returns>
    public InfPcBasePipelineElement Search(string transformationName)
        => searchFunc(transformationName);
}
