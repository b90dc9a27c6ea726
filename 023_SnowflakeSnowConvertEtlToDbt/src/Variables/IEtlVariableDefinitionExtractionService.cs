using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Variables;

/// <summary>
/// Extracts ETL variable definitions from a source document.
/// </summary>
public interface IEtlVariableDefinitionExtractionService
{
    /// <summary>
    /// Extracts every variable or parameter definition from the provided AST.
    /// </summary>
    /// <param name="sourceAst">The parsed source document.</param>
    /// <param name="fileName">The source file identifier that produced the AST (used for issue reports).</param>
    /// <returns>The extracted definitions.</returns>
    IReadOnlyList<EtlVariableDefinition> ExtractAllDefinitions(IAst sourceAst, string fileName);
}
