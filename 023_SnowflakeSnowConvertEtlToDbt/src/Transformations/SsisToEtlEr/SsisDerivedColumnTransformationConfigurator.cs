using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;

/// <summary>
/// Exported through MEF as a pipeline-element configurator; IsApplicable limits it to components
/// whose class ID is Microsoft.DerivedColumn.
/// </summary>
[Export(typeof(ITransformationConfigurator<DtsxComponent, SsisProjectionContext>))]
public class SsisDerivedColumnTransformationConfigurator : BaseSsisConfigurator, ITransformationConfigurator<DtsxComponent, SsisProjectionContext>
{
    /// <summary>
    /// Service to extract variable references from expressions
    /// </summary>
    private readonly IEtlVariableReferenceExtractionService variableReferenceService;

    [ImportingConstructor]
    public SsisDerivedColumnTransformationConfigurator([Import("SsisToDbt")] IEtlVariableReferenceExtractionService variableReferenceService)
    {
        this.variableReferenceService = variableReferenceService;
    }
    /// <summary>
    ///  Converts a DerivedColumn DTSX component into an ExpressionTransformation.
    ///
    ///  Derived columns represent expressions that calculate new column values or
    ///  transform existing columns. This method processes the derived column transformation
    ///  by extracting expressions, mapping columns, and handling variable references.
    ///
    ///  The method performs:
    ///  - Variable reference extraction from the component's expressions
    ///  - Input and output column mapping, using FriendlyExpression values as column expressions
    ///  - Per-column error disposition rules
    ///  - Capture of the connected error output
    ///
    ///  Derived column operations:
    ///  1. Column Creation: output columns carry a FriendlyExpression and create new computed columns
    ///  2. Column Replacement: input columns with a non-empty FriendlyExpression transform existing columns
    ///
    ///  Context Management:
    ///  - Registers output columns with lineage IDs for downstream connectors
    ///  - Maps SSIS data types of input columns to Snowflake equivalents
    /// </summary>
    public Transformation CreateAndConfigure(DtsxComponent derivedColumn, SsisProjectionContext context)
    {
        var expressionTransformation = new ExpressionTransformation();
        // Default properties are set before anything else so the later steps work on an
        // initialised transformation.
        SetupDefaultProperties(derivedColumn, expressionTransformation);

        // Extract variable references and store them in the transformation options
        // Let the common logic in FillColumns handle the actual column mapping
        CollectVariableReferences(derivedColumn, expressionTransformation, context, variableReferenceService);

        // Process columns using separated input and output column handling
        FillColumns(derivedColumn, expressionTransformation, context, true, true, true);

        // Build per-column disposition rules.
        expressionTransformation.RedirectColumns = DerivedColumnDispositionRules.BuildRedirects(derivedColumn);

        // Capture the connected error-output connector so bad rows can be
        // remapped into the dedicated downstream error-row path.
        expressionTransformation.ErrorOutputRefId = GetConnectedErrorOutputRefId(derivedColumn, context);

        return expressionTransformation;
    }

    protected override void ProcessOutputColumns(
        DtsxComponent component,
        Transformation transformation,
        SsisProjectionContext context,
        bool fillColumns,
        bool fillOutputColumns)
    {
        // Output columns are gathered in component-metadata order first, because collision
        // detection has to see every candidate before any final name is assigned.
        var comp = component;
        var ctx = context;
        var trans = transformation;
        // Collect candidate output columns preserving order from component metadata.
        var candidates = new List<(Column col, string? lineageId, string? sourceId)>();

        foreach (var output in comp.Outputs)
        {
            // Only outputs whose IsErrorOut is exactly the string "true" are skipped; a missing
            // flag or any other text counts as a normal output.
            var isError = output.IsErrorOut;
            
            // If the output is not an error output, process its columns
            if (isError.Value?.Value.AsString() != "true")
            {
                var outputCols = output.OutputColumns;

                // Check the columns (OutputColumns) of the output
                if (outputCols.HasValue)
                {
                    outputCols = output.OutputColumns;
                    foreach (var outCol in outputCols.Value.Columns)
                    {
                        // Parse data type properties
                        int precision;
                        
                        var colPrecision = outCol.Precision;
                        // A missing or non-numeric precision leaves precision at 0, since TryParse
                        // writes 0 when it fails.
                        int.TryParse(colPrecision.Value?.Value.AsString() ?? "0", out precision);

                        // Column Name
                        var colName = outCol.Name;
                        // The raw SSIS name is sanitised before collision checks, so names that
                        // differ only in characters the sanitiser changes may end up colliding.
                        var strippedName = EtlNameUtilities.SanitizeIdentifier(colName.Value?.Value.AsString(), true);
                        
                        var colDType = outCol.DataType;
                        // Output column types are taken as written, or VARCHAR when absent, and
                        // are not passed through TypeMapper the way input column types are.
                        string dataType = colDType.Value?.Value.AsString() ?? "VARCHAR";

                        // Check FriendlyExpression for expression
                        var properties = outCol.Properties;
                        // SingleOrDefault throws when a column carries more than one
                        // FriendlyExpression property; a column without one gets an empty
                        // expression.
                        string expression = properties.Value?.Properties
                            .SingleOrDefault(prop => prop.Name.Value.AsString() == "FriendlyExpression")?.TextContents.Value.AsString() ?? string.Empty;

                        // Get LineageId
                        var colLineageId = outCol.LineageId;
                        // The lineage ID is the key for name resolution; a column without one is
                        // resolved under the empty string.
                        string? lineageIdValue = colLineageId.Value?.AsString();
                        
                        // Get RefId
                        var refId = component.RefId;
                        string? sourceId = refId.Value?.Value.AsString();

                        var resultCol = new ColumnExpression
                        {
                            Name = strippedName!,
                            DataType = dataType,
                            Precision = precision,
                            Expression = expression,
                            TableColumnReference = strippedName!,
                        };

                        candidates.Add((resultCol, lineageIdValue, sourceId));
                    }
                }
            }
        }

        // Centralized collision detection and unique name generation
        ctx.DetectAndRegisterCollisions(candidates);

        // Apply resolutions to candidates and add to transformation and context
        foreach (var (col, lineageId, _) in candidates)
        {
            // The lookup must run after DetectAndRegisterCollisions, otherwise a colliding column
            // would keep its raw name.
            var resolvedName = ctx.GetResolvedColumnName(col.Name, lineageId ?? string.Empty);
            var originalName = col.Name;
            
            col.Name = resolvedName;
            // TableColumnReference holds the pre-resolution name, so a renamed column still points
            // at the original column, for example Amount resolved to DerivedColumn_Amount.
            col.TableColumnReference = originalName;

            // Add to both lists based on flags
            if (fillOutputColumns)
                trans.OutputColumns.Add(col);
            if (fillColumns)
                trans.Columns.Add(col);
        }
    }

    /// <summary>
    /// An input column with a non-empty FriendlyExpression replaces an existing column: it is
    /// emitted as an output ColumnExpression and never as a pass-through input.
    /// </summary>
    protected override void ProcessInputColumns(
        DtsxComponent component,
        Transformation transformation,
        SsisProjectionContext context,
        bool fillColumns,
        bool fillInputColumns)
    {
        var comp = component;
        var ctx = context;
        var trans = transformation;

        // Get effective output columns (accounts for renames) to match the actual columns being selected
        var outputColumns = ctx.GetEffectiveOutputColumns(component.RefId.Value.Value.AsString(), false).ToList();

        // Process input columns - simple pass-through for non-expression columns
        foreach (var inCol in comp.Inputs.SelectMany(input => input.InputColumns.Columns))
        {
            // Parse data type properties from cached attributes
            int precision, scale;
            var cachedPrecision = inCol.CachedPrecision;
            // Precision and scale default to 0 when missing or unparsable; TypeMapper may then
            // adjust both through the ref arguments.
            int.TryParse(cachedPrecision.Value?.Value.AsString() ?? "0", out precision);
            
            var cachedScale = inCol.CachedScale;
            int.TryParse(cachedScale.Value?.Value.AsString() ?? "0", out scale);

            // Get column name from CachedName
            var cachedName = inCol.CachedName;
            // A column without a cached name is named after the sanitised "Unknown".
            var baseName = EtlNameUtilities.SanitizeIdentifier(cachedName.Value?.Value.AsString() ?? "Unknown", true);

            // Get LineageId
            var lineageId = inCol.LineageId;
            string? lineageIdValue = lineageId.Value?.AsString();

            // Determine the appropriate transformation column type based on SSIS data type
            var cachedDataType = inCol.CachedDataType;
            var transformationDataType = TypeMapper.MapToSnowflakeType(cachedDataType.Value?.Value.AsString() ?? "VARCHAR", ref precision, ref scale);

            // Generate the column name using the context.
            var resolvedName = ctx.GetResolvedColumnName(baseName, lineageIdValue ?? string.Empty);
            
            // Get the FriendlyExpression of the column, if any.
            var expression = inCol.Properties.SingleOrDefault(prop => prop.Name.Value.AsString() == "FriendlyExpression")
                ?.TextContents.Value.AsString() ?? string.Empty;
            bool hasExpression = !string.IsNullOrEmpty(expression);

            // Match output column by resolved name
            var outputColumn = outputColumns.FirstOrDefault(oc => oc.Name.Equals(resolvedName, StringComparison.OrdinalIgnoreCase));
            var outputAlias = outputColumn?.Name ?? resolvedName;

            var outCol = new Column
            {
                Name = outputAlias,
                DataType = transformationDataType,
                Precision = precision
            };

            // Expression columns are left out of InputColumns and Columns, so each appears only
            // once, as an output expression.
            if (fillInputColumns && !hasExpression)
                trans.InputColumns.Add(outCol);

            // Input columns with an expression are emitted as expression output columns.
            if (hasExpression)
            {
                outCol = new ColumnExpression
                {
                    Name = outputAlias,
                    DataType = transformationDataType,
                    Precision = precision,
                    Expression = expression!,
                    TableColumnReference = outputAlias!,
                };

                // Expression columns are added to OutputColumns even when the fill flags are
                // false.
                trans.OutputColumns.Add(outCol);
            }

            if (fillColumns && !hasExpression)
                trans.Columns.Add(outCol);
        }
    }

    protected override string ResolveCollisionName(
        DtsxComponent component,
        Transformation transformation,
        SsisProjectionContext context,
        string outputColumnName,
        string lineageId)
    {
        // Names already in all three lists count as taken, so the generated collision name cannot
        // clash with any column this transformation emits.
        var existingNames = transformation.InputColumns
            .Concat(transformation.OutputColumns)
            .Concat(transformation.Columns)
            .Select(column => column.Name)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);

        // Pick the first free [Component]_[Column] candidate; append _2, _3, ... while the name is already used.
        var collisionColumnName = BuildUniqueCollisionName(component, outputColumnName, existingNames);

        // Register the collision-causing column, deriving the rawComponentName from the
        // RefId prefix.
        string rawComponentName = SsisNameUtilities.GetRawComponentNameFromRefId(BaseSsisConfigurator.GetComponentRefIdString(component, "Unknown"));
        // The registration lets downstream components resolve this lineage ID to the new name.
        context.RegisterCollisionCausingColumn(lineageId, rawComponentName, outputColumnName, collisionColumnName);

        return collisionColumnName;
    }

    /// <summary>Adds the column-name collision issue for the derived column.</summary>
    protected override void AddCollisionIssue(Transformation transformation, string originalColumnName, string resolvedColumnName)
    {
        // The issue can only be recorded on an ExpressionTransformation; for any other
        // transformation type nothing is recorded.
        if (transformation is not ExpressionTransformation expressionTransformation)
        {
            return;
        }

        // Assigning a new collection that contains the old items appends to IssuesToAdd without
        // losing the issues already there.
        expressionTransformation.IssuesToAdd = [
            .. expressionTransformation.IssuesToAdd,
            (
                IssueName: IssueName.SSISOutputColumnRenamedForCollision,
                Context: new object[] { originalColumnName.Trim('"'), resolvedColumnName }
            )
        ];
    }

    /// <summary>
    /// Picks the first free <c>[Component]_[Column]</c> name (with an optional <c>_N</c>
    /// suffix) and sanitises it.
    /// </summary>
    private static string BuildUniqueCollisionName(DtsxComponent? component, string columnName, IReadOnlySet<string> usedNames)
    {
        // Extract component name from RefId: "Derived Column 2.Outputs[Derived Column Output]..." -> "Derived Column 2"
        string fullRefId = BaseSsisConfigurator.GetComponentRefIdString(component, "Unknown");
        string fullComponentName = SsisNameUtilities.GetComponentNameFromRefId(fullRefId);
        // Despite the variable name, this sanitises the column name, not the component name.
        string sanitizedComponentName = SsisNameUtilities.SanitizeName(columnName);

        string baseName = $"{fullComponentName}_{sanitizedComponentName}";
        string candidate = baseName;
        // Numbering starts at 2, so the candidates are base, base_2, base_3 and so on.
        int suffix = 2;
        while (usedNames.Contains(EtlNameUtilities.SanitizeIdentifier(candidate, true)!))
        {
            candidate = $"{baseName}_{suffix}";
            suffix++;
        }
        // The uniqueness check compares the sanitised form, so the returned name matches what
        // was checked against the used names.
        return EtlNameUtilities.SanitizeIdentifier(candidate, true)!;
    }

    public bool IsApplicable(DtsxComponent pipelineElement, SsisProjectionContext context)
    {
        return pipelineElement.ComponentClassID.Value.AsString() == "Microsoft.DerivedColumn";
    }

    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;
}
