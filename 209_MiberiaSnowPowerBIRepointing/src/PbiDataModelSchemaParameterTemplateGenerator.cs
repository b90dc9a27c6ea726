/*
 * Produces the JSON blocks that declare the Snowflake connection settings as M parameter queries
 * in a DataModelSchema: database name, server link, warehouse name and role. The database block
 * comes from a template whose name, description and lineageTag depend on the parameter name. The
 * other three blocks are fixed literals, so each call returns identical text. Callers reach the
 * single shared instance through Instance.
 */
using System;

namespace Miberia.Snow.PowerBIRepointing;

public class PbiDataModelSchemaParameterTemplateGenerator : IPbiParameterTemplateGenerator
{
    private static readonly Lazy<PbiDataModelSchemaParameterTemplateGenerator> LazyInstance = new (() => new PbiDataModelSchemaParameterTemplateGenerator());

    public static PbiDataModelSchemaParameterTemplateGenerator Instance => LazyInstance.Value;

    /// <summary>
    /// Single-DB template accessor: generates the SF_DB_NAME parameter block.
    /// </summary>
    public string GenerateParameterForDataModelSchemaDBName() =>
        this.GenerateParameterForDataModelSchemaDBName("SF_DB_NAME", string.Empty);

    /// <summary>
    /// Generates the DataModelSchema.json parameter block for the Snowflake database name.
    /// In single-DB mode this overload is called with ("SF_DB_NAME", string.Empty); in
    /// multi-DB mode the caller invokes it once per distinct source database with a
    /// <c>SF_DB_&lt;X&gt;</c> parameter name and the originating source DB name (used only
    /// for the human-readable description).
    /// </summary>
    public string GenerateParameterForDataModelSchemaDBName(string parameterName, string sourceDbName)
    {
        // For "SF_DB_NAME" this yields the fixed description and DefaultDbNameLineageTag. For e.g.
        // "SF_DB_SALES" with source "Sales", the description becomes "Snowflake database
        // corresponding to source database 'Sales'." and the tag is a GUID generated from the
        // parameter name. The source name was already JSON-escaped by CleanSourceDbNameForDisplay,
        // so a quote or backslash in it keeps the description string valid JSON.
        var (description, lineageTag) = IPbiParameterTemplateGenerator.ResolveDbParameterMeta(parameterName, sourceDbName);

        // In this $$ raw string, single braces are literal JSON and double braces are
        // interpolation holes. The \" sequences stay as written, so they are JSON escapes of the
        // quotes around Text inside the M expression.
        return $$"""
                 {
                   "name": "{{parameterName}}",
                   "description": "{{description}}",
                   "kind": "m",
                   "expression": "null meta [IsParameterQuery=true, Type=\"Text\", IsParameterQueryRequired=true]",
                   "lineageTag": "{{lineageTag}}",
                   "annotations": [
                     {
                       "name": "PBI_NavigationStepName",
                       "value": "Navigation"
                     },
                     {
                       "name": "PBI_ResultType",
                       "value": "Text"
                     }
                   ]
                 }
                 """;
    }

    /// <summary>
    /// The description is spelled out here, not taken from ServerLinkParameterDescription, so the
    /// two texts must be kept equal by hand.
    /// </summary>
    public string GenerateParameterForDataModelSchemaServerLink() =>
        """
        {
          "name": "SF_SERVER_LINK",
          "description": "This parameter represents the server link to Snowflake",
          "kind": "m",
          "expression": "null meta [IsParameterQuery=true, Type=\"Text\", IsParameterQueryRequired=true]",
          "lineageTag": "e1085ffa-517e-479e-847e-a735fe49c28f",
          "annotations": [
            {
              "name": "PBI_NavigationStepName",
              "value": "Navigation"
            },
            {
              "name": "PBI_ResultType",
              "value": "Text"
            }
          ]
        }
        """;

    /// <summary>
    /// Same shape as the server-link block: a required text parameter with a fixed lineageTag.
    /// </summary>
    public string GenerateParameterForDataModelSchemaWarehouseName() =>
        """
        {
          "name": "SF_WAREHOUSE_NAME",
          "description": "This is the name of the warehouse in Snowflake",
          "kind": "m",
          "expression": "null meta [IsParameterQuery=true, Type=\"Text\", IsParameterQueryRequired=true]",
          "lineageTag": "9b52d30e-74a1-47a3-ae9c-0d004e885578",
          "annotations": [
            {
              "name": "PBI_NavigationStepName",
              "value": "Navigation"
            },
            {
              "name": "PBI_ResultType",
              "value": "Text"
            }
          ]
        }
        """;

    /// <summary>
    /// Unlike the other three blocks, this one sets IsParameterQueryRequired=false, so the role
    /// parameter is optional.
    /// </summary>
    public string GenerateParameterForDataModelSchemaRole() =>
        """
        {
          "name": "SF_ROLE",
          "description": "Optional Snowflake role to use for the connection. Leave empty to use the default role.",
          "kind": "m",
          "expression": "null meta [IsParameterQuery=true, Type=\"Text\", IsParameterQueryRequired=false]",
          "lineageTag": "33a7ccce-7ab5-49f3-8766-ef3dc7a10469",
          "annotations": [
            {
              "name": "PBI_NavigationStepName",
              "value": "Navigation"
            },
            {
              "name": "PBI_ResultType",
              "value": "Text"
            }
          ]
        }
        """;
}
