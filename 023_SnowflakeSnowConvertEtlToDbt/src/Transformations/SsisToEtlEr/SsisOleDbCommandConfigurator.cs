/*
 * Builds an OleDbCommandTransformation from an SSIS OLE DB Command component. IsApplicable accepts
 * the component only when the SQL analyzer classifies its SqlCommand property as a known command
 * type. CreateAndConfigure copies the analysis result onto the model, resolves the database name
 * through the injected resolver, and then adds one column per input column. The same SQL text is
 * analyzed twice, once in IsApplicable and again in ConfigureSqlCommand.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;

/// <summary>
/// Configurator for SSIS OLE DB Command transformation.
/// Builds the OleDbCommandTransformation model used for UPDATE, DELETE, and INSERT operations.
/// </summary>
[Export(typeof(ITransformationConfigurator<DtsxComponent, SsisProjectionContext>))]
public class SsisOleDbCommandConfigurator : BaseSsisConfigurator,
    ITransformationConfigurator<DtsxComponent, SsisProjectionContext>
{
    /// <summary>
    /// Text handed to int.TryParse when precision or scale is absent, so both default to 0.
    /// </summary>
    private const string DefaultNumericValue = "0";

    /// <summary>
    /// Built in the constructor around the injected SQL processor, and shared by IsApplicable and
    /// ConfigureSqlCommand.
    /// </summary>
    private readonly OleDbCommandSqlAnalyzer sqlAnalyzer;
    private readonly ISsisConnectionDatabaseResolver connectionDatabaseResolver;

    /// <summary>
    /// MEF calls this constructor and supplies both dependencies from its exports.
    /// </summary>
    [ImportingConstructor]
    public SsisOleDbCommandConfigurator(IEtlSqlProcessor sqlProcessor, ISsisConnectionDatabaseResolver connectionDatabaseResolver)
    {
        sqlAnalyzer = new OleDbCommandSqlAnalyzer(sqlProcessor);
        this.connectionDatabaseResolver = connectionDatabaseResolver;
    }

    /// <inheritdoc />
    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

    /// <inheritdoc />
    public bool IsApplicable(DtsxComponent pipelineElement, SsisProjectionContext context)
    {
        if (pipelineElement.ComponentClassID.Value.AsString() != "Microsoft.OLEDBCommand")
        {
            return false;
        }

        var sqlCommandText = GetSqlCommandText(pipelineElement);
        var analysisResult = sqlAnalyzer.Analyze(sqlCommandText);

        // Unknown means the analyzer could not classify the SQL, so the component is rejected.
        return analysisResult.CommandType != Models.Enums.OleDbCommandType.Unknown;
    }

    /// <inheritdoc />
    public Transformation CreateAndConfigure(DtsxComponent source, SsisProjectionContext context)
    {
        var transformation = new OleDbCommandTransformation();
        SetupDefaultProperties(source, transformation);
        ConfigureSqlCommand(source, transformation);
        transformation.DatabaseName = connectionDatabaseResolver.Resolve(source, context);
        ConfigureInputColumnsMapping(source, transformation, context);

        return transformation;
    }

    /// <summary>
    /// Returns null when the component has no SqlCommand property.
    /// </summary>
    private static string GetSqlCommandText(DtsxComponent component)
    {
        return component.Properties.FirstOrDefault(p => p.Name.Value.AsString() == "SqlCommand")?.TextContents.Value
            .AsString();
    }

    /// <summary>
    /// Configures the SQL command details including query, command type, table names, and column mappings.
    /// Uses the SQL analyzer to extract WHERE and SET columns.
    /// </summary>
    private void ConfigureSqlCommand(DtsxComponent component, OleDbCommandTransformation transformation)
    {
        var sqlCommandText = GetSqlCommandText(component);

        transformation.SqlQuery = sqlCommandText;

        var analysisResult = sqlAnalyzer.Analyze(sqlCommandText);

        transformation.CommandType = analysisResult.CommandType;
        transformation.TableName = analysisResult.TableName;
        transformation.SchemaName = analysisResult.SchemaName;
        // WHERE columns become the unique key columns that identify target rows, and SET columns
        // become the columns to update; expression-based SET columns are kept apart from plain
        // ones.
        transformation.UniqueKeyColumns = analysisResult.WhereColumns;
        transformation.UpdateColumns = analysisResult.SetColumns;
        transformation.UpdateExpressionColumns = analysisResult.ExpressionSetColumns;
        transformation.ProcedureName = analysisResult.ProcedureName;
        // Set UseTableNameAsFileName to true whenever a table name is known
        // This ensures the model file uses the table name as the file name
        if (!string.IsNullOrEmpty(transformation.TableName))
        {
            transformation.UseTableNameAsFileName = true;
        }
    }

    /// <summary>
    /// Configures the input column mappings for the OLE DB Command transformation.
    /// Handles unmapped columns by falling back to their original names.
    /// </summary>
    private void ConfigureInputColumnsMapping(DtsxComponent component, OleDbCommandTransformation transformation,
        SsisProjectionContext context)
    {
        foreach (var input in component.Inputs)
        {
            // Inputs without columns add nothing to the model.
            if (input.InputColumns.Columns.IsEmpty) continue;
            foreach (var column in input.InputColumns.Columns)
            {
                var externalMetadataColumns = input.ExternalMetadataColumns;
                var referencedOutputColumnName = GetMatchingOutputMetadataColumnName(externalMetadataColumns,
                    column.ExternalMetadataColumnId.Value?.Value.AsString() ?? string.Empty);
                int.TryParse(column.CachedPrecision.Value?.Value.AsString() ?? DefaultNumericValue, out var precision);
                int.TryParse(column.CachedScale.Value?.Value.AsString() ?? DefaultNumericValue, out var scale);

                var columnName = EtlNameUtilities.SanitizeIdentifier(column.CachedName.Value.Value.AsString());
                var lineageId = column.LineageId.Value?.AsString();
                // A missing lineage id is passed as an empty string to the context's name
                // resolution.
                var resolvedColumnName = context.GetResolvedColumnName(columnName, lineageId ?? string.Empty);

                // If no mapping exists, use the original column name as fallback
                referencedOutputColumnName ??= columnName;

                // After the fallback, the reference is either the external metadata column name or
                // the input's own sanitized name.
                var sanitizedTableColumnReference = EtlNameUtilities.SanitizeIdentifier(referencedOutputColumnName);

                // Here Name holds the target-side metadata name and TableColumnReference holds the
                // resolved upstream name. For example, input "CustId" matched to external column
                // "CustomerId" gets Name "CustomerId" and a reference resolved from "CustId".
                var columnModel = new Column
                {
                    Name = sanitizedTableColumnReference,
                    DataType = TypeMapper.MapToSnowflakeType(column.CachedDataType.Value.Value.AsString(),
                        ref precision, ref scale),
                    Precision = precision,
                    TableColumnReference = resolvedColumnName
                };
                // The same Column instance goes into both lists, and this component gets no output
                // columns.
                transformation.InputColumns.Add(columnModel);
                transformation.Columns.Add(columnModel);
            }
        }
    }
}
