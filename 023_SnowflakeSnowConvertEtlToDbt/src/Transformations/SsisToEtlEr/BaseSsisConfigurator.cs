using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Variables;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr
{
    /// <summary>
    /// Base class for SSIS component configurators that provides common functionality
    /// for processing inputs, outputs, and properties.
    /// </summary>
    public class BaseSsisConfigurator
    {
        /// <summary>
        /// Type mapper instance for converting SSIS data types to Snowflake data types.
        /// </summary>
        protected ITypeMapper TypeMapper { get; set; } = new SsisToSnowflakeTypeMapper();

        /// <summary>
        /// Fills name, id and description. A missing Ref ID becomes "NoID", and a missing
        /// description becomes an empty string.
        /// </summary>
        protected void SetupDefaultProperties(DtsxComponent inputNode, Transformation transformation)
        {
            transformation.Name = inputNode.Name.Value.Value.AsString();
            transformation.Id = GetComponentRefIdString(inputNode, "NoID");
            transformation.Description = inputNode.Description.Value?.Value.AsString() ?? string.Empty;

            // The first output that is not flagged as an error output becomes the default output.
            // If there is none, or it has no name, DefaultOutputName is left unchanged.
            var defaultOutputName = inputNode.Outputs
                .FirstOrDefault(o => !IsErrorOutput(o))
                ?.Name;
            if (defaultOutputName is { HasValue: true })
            {
                transformation.DefaultOutputName = defaultOutputName.Value.Value.AsString();
            }
        }

        /// <summary>
        /// Common method to process inputs, outputs, and properties for all component types.
        /// </summary>
        /// <param name="component">The DtsxComponent to process.</param>
        /// <param name="transformation">The transformation to update.</param>
        protected void FillColumns(
            DtsxComponent component,
            Transformation transformation,
            SsisProjectionContext context,
            bool fillColumns = true,
            bool fillInputColumns = true,
            bool fillOutputColumns = true)
        {
            // Initialize collections
            transformation.InputColumns = new List<Column>();
            // All three lists are replaced on every call, so columns from an earlier call never
            // carry over.
            transformation.Columns = new List<Column>();
            transformation.OutputColumns = new List<Column>();

            // Process input columns
            if (fillInputColumns || fillColumns)
            {
                // The fill flags choose which lists receive columns: fillColumns feeds the
                // combined Columns list, and the other two feed their own lists.
                ProcessInputColumns(component, transformation, context, fillColumns, fillInputColumns);
            }

            // Process output columns and collect multi-table data
            if (fillOutputColumns || fillColumns)
            {
                ProcessOutputColumns(component, transformation, context, fillColumns, fillOutputColumns);
            }

            // Compute effective columns (walk-back) if any column collection is requested
            if (fillColumns || fillInputColumns || fillOutputColumns)
            {
                ProcessEffectiveColumns(component, transformation, context, fillColumns, fillInputColumns, fillOutputColumns);
            }

            // Detect and resolve column collisions (only if the column walk-back is not stopped)
            if (!context.ShouldStopColumnWalkback(component))
            {
                // Runs after the walk-back so that it sees every column collected above. When the
                // context stops the column walk-back for this component, input and output names
                // are left unchanged and duplicates are not removed.
                DetectAndResolveCollisions(component, transformation, context);
            }
        }

        /// <summary>
        /// Virtual method to process output columns and collect multi-table data.
        /// </summary>
        protected virtual void ProcessOutputColumns(
            DtsxComponent component,
            Transformation transformation,
            SsisProjectionContext context,
            bool fillColumns,
            bool fillOutputColumns)
        {
            // Collect all columns first, then detect duplicates
            var allOutputColumns = new List<(Column column, string? lineageId, string? outputRefId)>();

            foreach (var output in component.Outputs)
            {
                // Error outputs are excluded by name suffix here. SetupDefaultProperties uses the
                // IsErrorOut flag instead, so an error output with a different name can still
                // reach this loop. An output with no name is treated as a regular output.
                if (output.Name.Value?.Value.AsString()?.EndsWith("Error Output") ?? false) continue;
                if (output.OutputColumns is { HasValue: true } outputColumns)
                {
                    foreach (var outputColumn in outputColumns.Value.Columns)
                    {
                        var columnName = GetMatchingOutputMetadataColumnName(
                            output.ExternalMetadataColumns.Value,
                            outputColumn.ExternalMetadataColumnId.Value?.Value.AsString() ?? string.Empty);
                        // A missing or non-numeric precision or scale becomes 0. The type mapper
                        // receives both values by ref and may change them; only the precision it
                        // hands back is stored on the column.
                        var precision = int.TryParse(outputColumn.Precision.Value?.Value.AsString() ?? "0", out var prec) ? prec : 0;
                        var scale = int.TryParse(outputColumn.Scale.Value?.Value.AsString() ?? "0", out var sc) ? sc : 0;
                        var column = new Column
                        {
                            Name = EtlNameUtilities.SanitizeIdentifier(outputColumn.Name.Value.Value.AsString(), spacesToUnderscores: true),
                            DataType = TypeMapper.MapToSnowflakeType(outputColumn.DataType.Value.Value.AsString(), ref precision, ref scale),
                            Precision = precision,
                            TableColumnReference = EtlNameUtilities.SanitizeIdentifier(columnName, spacesToUnderscores: true)
                        };

                        var lineageId = outputColumn.LineageId.Value?.AsString();
                        // Every column is tagged with the component's Ref ID, not the Ref ID of
                        // the output it came from.
                        var outputRefId = component.RefId.Value?.Value.AsString();
                        allOutputColumns.Add((column, lineageId, outputRefId));
                    }
                }
            }

            // Immediately detect and register collisions before processing output columns
            context.DetectAndRegisterCollisions(allOutputColumns);

            // Process all output columns after ALL collision detection is complete
            foreach (var (column, lineageId, _) in allOutputColumns)
            {
                // Collision registration for the whole component has already happened above. Each
                // name can therefore be resolved against the full set of collisions rather than
                // against only the columns seen so far. A missing lineage id is resolved as an
                // empty string.
                var resolvedName = context.GetResolvedColumnName(column.Name, lineageId ?? string.Empty);
                column.Name = resolvedName;

                // Fall back to the resolved column name for the reference field
                if (string.IsNullOrEmpty(column.TableColumnReference))
                {
                    // Columns with no matching external metadata column fall back to their own
                    // resolved name, so the reference is never left empty.
                    column.TableColumnReference = column.Name;
                }

                if (fillOutputColumns) transformation.OutputColumns.Add(column);
                if (fillColumns) transformation.Columns.Add(column);
            }
        }
        
        /// <summary>
        /// Collects variable references found in an SSIS component into the transformation model.
        /// </summary>
        protected virtual void CollectVariableReferences(
            DtsxComponent component,
            Transformation transformation,
            SsisProjectionContext context,
            IEtlVariableReferenceExtractionService variableReferenceService)
        {
            var wrapper = new DtsxCompoundWrapper(component);
            transformation.VariableReferences = variableReferenceService.FindVariableReferences(
                wrapper, 
                context.AllDefinitions, 
                context.InputFileName);
        }
        /// <summary>
        /// Virtual method to process input columns. Can be overridden by specific configurators if needed.
        /// </summary>
        protected virtual void ProcessInputColumns(
            DtsxComponent component,
            Transformation transformation,
            SsisProjectionContext context,
            bool fillColumns,
            bool fillInputColumns)
        {
            foreach (var (input, detailColumn) in component.Inputs.SelectMany(input => input.InputColumns.Columns.Select(column => (input, column))))
            {
                // Metadata is looked up on the input that owns the column.
                var columnName = GetMatchingOutputMetadataColumnName(input.ExternalMetadataColumns,
                    detailColumn.ExternalMetadataColumnId.Value?.Value.AsString() ?? string.Empty);

            
                var precision = int.TryParse(detailColumn.CachedPrecision.Value?.Value.AsString() ?? "0", out var prec) ? prec : 0;
                var scale = int.TryParse(detailColumn.CachedScale.Value?.Value.AsString() ?? "0", out var sc) ? sc : 0;
                var column = new Column
                {
                    Name = EtlNameUtilities.SanitizeIdentifier(detailColumn.CachedName.Value.Value.AsString(), spacesToUnderscores: true),
                    DataType = TypeMapper.MapToSnowflakeType(detailColumn.CachedDataType.Value.Value.AsString(), ref precision, ref scale),
                    Precision = precision,
                    TableColumnReference = EtlNameUtilities.SanitizeIdentifier(columnName, spacesToUnderscores: true)
                };

                // With both flags set, the same Column instance goes into both lists. Renaming it
                // later changes it in both places.
                if (fillInputColumns) transformation.InputColumns.Add(column);
                if (fillColumns) transformation.Columns.Add(column);
            }
        }

        /// <summary>
        /// Processes effective columns for ETLer mode by walking back through pipeline paths.
        /// </summary>
        protected virtual void ProcessEffectiveColumns(
            DtsxComponent component,
            Transformation transformation,
            SsisProjectionContext context,
            bool fillColumns,
            bool fillInputColumns,
            bool fillOutputColumns)
        {
            // Walk-back columns are added on top of the columns collected from the component's own
            // inputs and outputs. This can produce repeated names, which
            // RemoveDuplicatesFromTransformation later collapses.
            var effectiveColumns = context.GetEffectiveOutputColumns(component.RefId.Value.Value.AsString(), false);
            foreach (var eColumn in effectiveColumns)
            {
                // A new Column is created for each collection it goes into, but the same instance
                // is shared among them. It carries no table column reference.
                var column = new Column
                {
                    Name = EtlNameUtilities.SanitizeIdentifier(eColumn.Name, spacesToUnderscores: true),
                    DataType = eColumn.DataType,
                    Precision = eColumn.Precision
                };

                if (fillColumns) transformation.Columns.Add(column);
                if (fillInputColumns) transformation.InputColumns.Add(column);
                if (fillOutputColumns) transformation.OutputColumns.Add(column);
            }
        }

        /// <summary>
        /// Detects and resolves column collisions by checking for overlaps between input and output columns.
        /// All columns are named with component prefixes and references preserve original upstream names.
        /// </summary>
        protected virtual void DetectAndResolveCollisions(
            DtsxComponent component,
            Transformation transformation,
            SsisProjectionContext context)
        {
            // Names are compared case-insensitively. For example, "Amount" as an input and
            // "AMOUNT" as an output count as a collision.
            var inputColumnNames = transformation.InputColumns.Select(c => c.Name).ToHashSet(StringComparer.OrdinalIgnoreCase);
            var outputColumnNames = transformation.OutputColumns.Select(c => c.Name).ToHashSet(StringComparer.OrdinalIgnoreCase);

            // Find overlapping column names (collision candidates)
            var potentialCollisions = inputColumnNames.Intersect(outputColumnNames, StringComparer.OrdinalIgnoreCase).ToList();

            // For each potential collision, verify it's a true collision by checking LineageID
            foreach (var conflictingColumnName in potentialCollisions)
            {
                // Find the original output column from the component to get LineageID
                foreach (var output in component.Outputs)
                {
                    // Unlike ProcessOutputColumns, this line reads the output name without a null
                    // check.
                    if (output.Name.Value.Value.AsString().EndsWith("Error Output")) continue;
                    if (output.OutputColumns is { HasValue: true } outputColumns)
                    {
                        foreach (var outputColumn in outputColumns.Value.Columns)
                        {
                            var columnName = EtlNameUtilities.SanitizeIdentifier(outputColumn.Name.Value.Value.AsString(), spacesToUnderscores: true);
                            var lineageId = outputColumn.LineageId.Value?.AsString();

                            // Check if this is the same column that was identified as a collision
                            if (string.Equals(columnName, conflictingColumnName, StringComparison.OrdinalIgnoreCase) &&
                                !string.IsNullOrEmpty(lineageId))
                            {
                                // Find the output column to rename
                                var outputColumnToRename = transformation.OutputColumns
                                    .FirstOrDefault(c => string.Equals(c.Name, conflictingColumnName, StringComparison.OrdinalIgnoreCase));

                                if (outputColumnToRename != null)
                                {
                                    // Resolve collision using context
                                    var resolvedName = ResolveCollisionName(component, transformation, context, columnName, lineageId);
                                    // The reference keeps the pre-rename name so the column still
                                    // points to its upstream source. This must be set before Name
                                    // is overwritten.
                                    outputColumnToRename.TableColumnReference = conflictingColumnName;
                                    // Rename the output column
                                    outputColumnToRename.Name = resolvedName;

                                    // Add collision issue for tracking
                                    AddCollisionIssue(transformation, columnName, resolvedName);
                                }
                            }
                        }
                    }
                }
            }

            // Deduplication is by exact, case-sensitive name, and the first occurrence in each
            // list wins. Entries differing only by case are all kept.
            RemoveDuplicatesFromTransformation(transformation);
        }

        /// <summary>
        /// Resolves collision by registering and getting resolved column name.
        /// </summary>
        protected virtual string ResolveCollisionName(
            DtsxComponent component,
            Transformation transformation,
            SsisProjectionContext context,
            string outputColumnName,
            string lineageId)
        {
            // Get raw component name for collision registration
            var rawComponentName = SsisNameUtilities.GetRawComponentNameFromRefId(GetComponentRefIdString(component));
            // Registration must come before resolution; otherwise GetResolvedColumnName cannot see
            // this collision and hands back the unrenamed name.
            context.RegisterCollisionCausingColumn(lineageId, rawComponentName, outputColumnName);

            // Get resolved name from context
            return context.GetResolvedColumnName(outputColumnName, lineageId);
        }

        protected static string GetComponentRefIdString(DtsxComponent component, string fallback = "Unknown")
            => component.RefId.Value?.Value.AsString() ?? fallback;

        /// <summary>
        /// Returns the Ref ID of a connected error output for the given component, or null if none is connected.
        /// Used by ETLer mode to detect components whose error output is consumed by a downstream subcomponent.
        /// </summary>
        protected static string GetConnectedErrorOutputRefId(DtsxComponent component, SsisProjectionContext context)
        {
            // The cast requires IsErrorOut to convert to bool. Only the first error output is
            // considered.
            var errorOutputRefId = component.Outputs.FirstOrDefault(o => (bool)o.IsErrorOut)?.RefId.Value.AsString();
            // Returns the ref id only if some path that starts at this component begins at that
            // error output. Otherwise the result is null.
            if (errorOutputRefId != null && context.GetPathsWithStartComponent(component.RefId.Value.AsString())
                .Any(path => path.StartId.Value?.Value.AsString() == errorOutputRefId))
            {
                return errorOutputRefId;
            }
            return null;
        }

        /// <summary>
        /// Virtual method to add collision issue. Can be overridden by specific implementations.
        /// </summary>
        protected virtual void AddCollisionIssue(Transformation transformation, string originalColumnName, string resolvedColumnName)
        {
            // Override in specific implementations if special handling is needed
        }
        /// <summary>
        /// Removes duplicate columns from all collections in the transformation by column name.
        /// </summary>
        /// <param name="transformation">The transformation to clean up.</param>
        protected virtual void RemoveDuplicatesFromTransformation(Transformation transformation)
        {
            // Remove duplicates from InputColumns
            var seenInputColumns = new HashSet<string>();
            var uniqueInputColumns = new List<Column>();
            foreach (var column in transformation.InputColumns)
            {
                // HashSet uses ordinal, case-sensitive comparison by default.
                if (seenInputColumns.Add(column.Name))
                {
                    uniqueInputColumns.Add(column);
                }
            }
            transformation.InputColumns = uniqueInputColumns;

            // Remove duplicates from OutputColumns
            var seenOutputColumns = new HashSet<string>();
            var uniqueOutputColumns = new List<Column>();
            foreach (var column in transformation.OutputColumns)
            {
                if (seenOutputColumns.Add(column.Name))
                {
                    uniqueOutputColumns.Add(column);
                }
            }
            transformation.OutputColumns = uniqueOutputColumns;

            // Remove duplicates from Columns
            var seenColumns = new HashSet<string>();
            var uniqueColumns = new List<Column>();
            foreach (var column in transformation.Columns)
            {
                if (seenColumns.Add(column.Name))
                {
                    uniqueColumns.Add(column);
                }
            }
            transformation.Columns = uniqueColumns;
        }

        /// <summary>
        /// Extracts the name of the external metadata column whose Ref ID matches the given one.
        /// </summary>
        protected string GetMatchingOutputMetadataColumnName(DtsxMetadataColumns? metadataColumns, string refId)
        {
            // Returns null when the metadata is absent or no Ref ID matches. SanitizeIdentifier
            // then receives that null.
            var metadataElement = metadataColumns?.Columns.FirstOrDefault(o =>
                o.RefId.Value.AsString() == refId);

            return metadataElement?.Name.Value?.Value.AsString();
        }

        /// <summary>
        /// Retrieves an external metadata column element for preserving precision/scale information.
        /// </summary>
        protected DtsxExternalMetadataColumn? GetExternalMetadataColumn(DtsxMetadataColumns? metadataColumns, string refId)
        {
            return metadataColumns?.Columns.FirstOrDefault(o => o.RefId.Value.AsString() == refId);
        }


        /// <summary>
        /// Counts as an error output only when IsErrorOut has a value equal to "true", ignoring
        /// case.
        /// </summary>
        private static bool IsErrorOutput(DtsxOutput output) =>
            output.IsErrorOut is { HasValue: true } && output.IsErrorOut.Value.AsString().Equals("true", StringComparison.InvariantCultureIgnoreCase);
    }
}
