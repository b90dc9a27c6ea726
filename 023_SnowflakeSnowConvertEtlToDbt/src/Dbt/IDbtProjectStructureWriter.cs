/*
 * Declares how a dbt project's scaffolding is initialized at an output path. It can start from
 * variables, project contents, and an optional binding, user and validation error.
 */
using Snowflake.SnowConvert.EtlToDbt.OutputSerialization.Models;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Bindings;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Writes the structure-like of a DBT project
/// Includes the creation of DBT artifacts such as the `dbt_project.yml` ie.
/// </summary>
public interface IDbtProjectStructureWriter
{
    /// <summary>
    /// Default body: delegates with no variables and an empty EtlDbtProjectContents, so a caller
    /// needs only the output path.
    /// </summary>
    bool InitializeProjectStructure(string outputPath) => InitializeProjectStructure(outputPath, [],
        new EtlDbtProjectContents());
    
    bool InitializeProjectStructure(string outputPath, IEnumerable<EtlVariableDefinition> variables,
        EtlDbtProjectContents contents,
        DbtBindingResolution binding = null,
        string user = null, DbtOutputBindingsValidationError validationError = null);
    
    /// <summary>
    /// Adds package references and a base path used to resolve them; binding, user and
    /// validationError still default to null.
    /// </summary>
    bool InitializeProjectStructure(string outputPath, IEnumerable<EtlVariableDefinition> variables,
        ISet<string> packageReferences, string etlBasePath,  EtlDbtProjectContents contents,
        DbtBindingResolution binding = null,
        string user = null, DbtOutputBindingsValidationError validationError = null);
}
