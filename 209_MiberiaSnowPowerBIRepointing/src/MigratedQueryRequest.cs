using System.Text.Json.Nodes;

namespace Miberia.Snow.PowerBIRepointing
{
    /// <summary>
    /// Request object containing all required data for migrated SQL query retrieval.
    /// </summary>
    /// <param name="OutputPath">Output directory path for migrated files.</param>
    /// <param name="ParsedDataModelSchema">Parsed Power BI data model schema information.</param>
    /// <param name="Table">JSON representation of the table being processed.</param>
    /// <param name="PbiRepointingContext">Context containing dynamic SQL parameter mappings.</param>
    public record MigratedQueryRequest(
        string OutputPath,
        PbitElementInfo ParsedDataModelSchema,
        JsonNode Table,
        PbiRepointingContext PbiRepointingContext
    );
}
