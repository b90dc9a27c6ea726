using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

/// <summary>
/// Service for loading and resolving SSIS project-level parameters.
/// Reads parameter declarations from .dtproj files (plain and .database) and resolves
/// $Project::ParamName expressions to concrete values from DTSConfig files.
/// </summary>
public interface ISsisProjectParameterService
{
    /// <summary>
    /// Loads project parameters from a .dtproj or .database project file and their associated DTSConfig files.
    /// </summary>
    /// <param name="inputPath">Root input directory being converted</param>
    void LoadProjectParameters(string inputPath);

    /// <summary>
    /// Attempts to resolve a $Project::ParamName expression using loaded parameters.
    /// </summary>
    /// <param name="expression">The expression containing $Project:: references</param>
    /// <param name="projectPath">The path of the project containing the expression</param>
    /// <param name="value">The resolved value, or null if unresolvable</param>
    /// <returns>True if fully resolved, false if partial or unresolved</returns>
    bool TryResolveParameterExpression(string expression, string? projectPath, out string? value);

    /// <summary>
    /// Returns all project parameters visible from the given project path.
    /// Excludes Password and Encrypt_Sensitive elements.
    /// </summary>
    IEnumerable<EtlVariableDefinition> ParametersForProjectPath(string projectPath);

    /// <summary>
    /// Gets the value of a project parameter by name for the given project path.
    /// Returns null if the parameter is not found or cannot be resolved.
    /// </summary>
    string? GetParameterValue(string parameterName, string projectPath);
}
