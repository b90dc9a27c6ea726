/*
 * Reads the AccessMode property of an SSIS source or destination component and fills the
 * transformation's access mode, plus either a SQL query or a table and schema name. Destination
 * and source entry points each switch on the raw mode string. Both use shared helpers that look up
 * component properties by case-insensitive name, split a qualified name and strip identifier
 * delimiters.
 */
using System;
using System.Linq;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;

public static class SsisAccessModeHandler
{
    public static void SetupDestinationComponentTableAccess(DtsxComponent component,
        ITransformationWithTableAccess transformation)
    {
        var accessModeProperty =
            component.Properties.FirstOrDefault(p =>
                string.Equals(p.Name.Value.AsString(), "AccessMode", StringComparison.OrdinalIgnoreCase));
        transformation.AccessMode = accessModeProperty?.TextContents.Value.AsString();

        // The mode is kept as the raw property text. Any value not listed below leaves the query,
        // table and schema untouched.
        switch (transformation.AccessMode)
        {
            case "2":
                var sqlCommandProp =
                    component.Properties.FirstOrDefault(p =>
                        string.Equals(p.Name.Value.AsString(), "SqlCommand", StringComparison.OrdinalIgnoreCase));
                transformation.SqlQuery = sqlCommandProp?.TextContents.Value.AsString();
                break;
            // For mode 3, only the OpenRowset property is tried. If it is absent, the table and
            // schema stay unset.
            case "3":
                TrySetSchemaAndTableFromProperty(component, transformation,
                    "OpenRowset");
                break;
            // Single throws if OpenRowsetVariable is missing or appears more than once. The
            // variable text itself becomes the table name, and the schema is not set.
            case "1":
                var openRowSetVar = component.Properties.Single(p =>
                        string.Equals(p.Name.Value.AsString(), "OpenRowsetVariable",
                            StringComparison.OrdinalIgnoreCase))
                    .TextContents.Value.AsString()!;
                transformation.TableName = openRowSetVar;
                break;
            // If OpenRowset is missing, the empty string is split instead. SetSchemaAndTable then
            // receives whatever parts that produces.
            case "0":
                var tableSpec = component.Properties
                                    .FirstOrDefault(p =>
                                        string.Equals(p.Name.Value.AsString(), "OpenRowset",
                                            StringComparison.OrdinalIgnoreCase))?.TextContents.Value.AsString() ??
                                string.Empty;
                var parts = SsisNameUtilities.SplitQualifiedName(tableSpec);
                SetSchemaAndTable(transformation, parts);
                break;
            // When there is no AccessMode property, TableName is tried first and then
            // TableOrViewName.
            case null:
                TrySetSchemaAndTableFromProperty(component, transformation,
                    "TableName",
                    "TableOrViewName");
                break;
        }
    }

    public static void SetupSourceComponentTableAccess(
        DtsxComponent component,
        SsisSourceTransformation transformation)
    {
        var accesModeProp = component.Properties.FirstOrDefault(p =>
                string.Equals(p.Name.Value.AsString(), "AccessMode", StringComparison.OrdinalIgnoreCase))
            ?.TextContents.Value.AsString();

        // For the Oracle source, access mode 1 is handled as a SQL command
        if (component.ComponentClassID.Value.AsString() == "Microsoft.SSISOracleSrc" &&
            accesModeProp == "1")
        {
            accesModeProp = "2";
        }

        transformation.AccessMode = accesModeProp;

        // Only modes 2 and 0 are handled for sources. Oracle's mode 1 has already been remapped to
        // 2 by this point.
        switch (transformation.AccessMode)
        {
            case "2":
                var sqlCommandProp =
                    component.Properties.FirstOrDefault(p =>
                        string.Equals(p.Name.Value.AsString(), "SqlCommand", StringComparison.OrdinalIgnoreCase));
                transformation.SqlQuery = sqlCommandProp?.TextContents.Value.AsString();
                break;
            case "0":
                TrySetSchemaAndTableFromProperty(component, transformation, "OpenRowset", "TableOrViewName",
                    "TableName");
                break;
        }
    }

    /// <summary>
    /// The first candidate property that exists wins, even if its text is empty. The method returns
    /// false only when none of the candidates are present.
    /// </summary>
    private static bool TrySetSchemaAndTableFromProperty(
        DtsxComponent component,
        ITransformationWithTableAccess transformation,
        params string[] candidatePropertyNames)
    {
        foreach (var propName in candidatePropertyNames)
        {
            var prop = component.Properties.FirstOrDefault(p =>
                string.Equals(p.Name.Value.AsString(), propName, StringComparison.OrdinalIgnoreCase));
            if (prop != null)
            {
                var parts = SsisNameUtilities.SplitQualifiedName(prop.TextContents.Value.AsString() ?? string.Empty);
                SetSchemaAndTable(transformation, parts);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// parts must have at least one element. For example, ["db","dbo","Orders"] gives table Orders
    /// and schema dbo, and the database part is ignored. A single part sets the schema to null.
    /// </summary>
    private static void SetSchemaAndTable(ITransformationWithTableAccess transformation, string[] parts)
    {
        transformation.TableName = SsisNameUtilities.CleanIdentifierDelimiters(parts[^1]);
        transformation.SchemaName =
            parts.Length > 1 ? SsisNameUtilities.CleanIdentifierDelimiters(parts[^2]) : null;
    }
}
