/*
 * Builds an SsisFuzzyLookupTransformation from an SSIS Fuzzy Lookup component. CreateAndConfigure
 * fills it in a fixed order: component-level settings, join columns and equality conditions,
 * per-output fuzzy metadata, reference-table columns, the incoming columns of the first upstream
 * entity, and typed output columns. The SsisProjectionContext is shared state. Output names are
 * registered with it for collision detection, and the resolved names are read back from it. The
 * final collision step depends on FuzzyOutputColumns and InputColumns already being filled, so it
 * has to run last.
 */
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr
{
    /// <summary>
    /// Exported through MEF (System.ComponentModel.Composition) under the configurator interface so
    /// a composition container can discover it. IsApplicable matches only components whose class ID
    /// is exactly "Microsoft.FuzzyLookup".
    /// </summary>
    [Export(typeof(ITransformationConfigurator<DtsxComponent, SsisProjectionContext>))]
    public class FuzzyLookupConfigurator : BaseSsisConfigurator, ITransformationConfigurator<DtsxComponent, SsisProjectionContext>
    {
        public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

        public bool IsApplicable(DtsxComponent pipelineElement, SsisProjectionContext context)
        {
            return pipelineElement.ComponentClassID.Value.AsString() == "Microsoft.FuzzyLookup";
        }

        /// <summary>
        /// The call order matters: later steps read lists that earlier steps fill, and each step
        /// writes into the same transformation instance.
        /// </summary>
        public Transformation CreateAndConfigure(DtsxComponent source, SsisProjectionContext context)
        {
            var transformation = new SsisFuzzyLookupTransformation();

            SetupDefaultProperties(source, transformation);
            ConfigureComponentProperties(source, transformation);
            ConfigureFuzzyJoinColumns(source, transformation);
            ConfigureFuzzyOutputColumns(source, transformation, context);
            ConfigureLookupColumns(source, transformation);
            // Output columns are not filled from upstream here because
            // ProcessFuzzyLookupOutputColumns builds them from the component's own outputs.
            // Incoming columns go only into Columns and InputColumns.
            ProcessEffectiveColumns(source, transformation, context,
                fillColumns: true,
                fillInputColumns: true,
                fillOutputColumns: false);
            ProcessFuzzyLookupOutputColumns(source, transformation, context);
            // Runs last because the override reads FuzzyOutputColumns and InputColumns built by
            // the steps above.
            DetectAndResolveCollisions(source, transformation, context);
            return transformation;
        }

        /// <summary>
        /// Reads four component-level properties by exact name. A missing property leaves the
        /// transformation's existing value untouched.
        /// </summary>
        private void ConfigureComponentProperties(DtsxComponent source, SsisFuzzyLookupTransformation transformation)
        {
            var minSimilarityProp = source.Properties.FirstOrDefault(p => p.Name.Value.AsString() == "MinSimilarity");
            if (minSimilarityProp != null)
            {
                // Invariant culture makes "0.8" parse the same on any machine. A value that fails
                // to parse, such as "0,8", yields 0, and that 0 is still assigned.
                double.TryParse(minSimilarityProp.TextContents.Value.AsString(), NumberStyles.Float, CultureInfo.InvariantCulture, out var similarity);
                transformation.MinSimilarity = similarity;
            }

            var maxMatchesProp = source.Properties.FirstOrDefault(p => p.Name.Value.AsString() == "MaxOutputMatchesPerInput");
            if (maxMatchesProp != null)
            {
                // A value that fails to parse yields 0, which is still assigned.
                int.TryParse(maxMatchesProp.TextContents.Value.AsString(), out var maxMatches);
                transformation.MaxOutputMatchesPerInput = maxMatches;
            }

            var referenceTableNameProp = source.Properties.FirstOrDefault(p => p.Name.Value.AsString() == "ReferenceTableName");
            if (referenceTableNameProp != null)
            {
                // A null text becomes empty before decoding, so Decode never receives null from
                // this line.
                var rawTableName = referenceTableNameProp.TextContents.Value.AsString() ?? string.Empty;
                transformation.ReferenceTableName = SsisEncodingUtils.Decode(rawTableName);
            }

            var delimitersProp = source.Properties.FirstOrDefault(p => p.Name.Value.AsString() == "Delimiters");
            if (delimitersProp != null)
            {
                // Delimiters are stored as raw text, with no sanitizing or decoding.
                transformation.Delimiters = delimitersProp.TextContents.Value.AsString();
            }
        }

        private void ConfigureFuzzyJoinColumns(DtsxComponent source, SsisFuzzyLookupTransformation transformation)
        {
            // Only the input named exactly "Fuzzy Lookup Input" is read. Without it, no join
            // columns are added and Conditions is left as it was.
            var mainInput = source.Inputs.FirstOrDefault(input => input.Name.Value.Value.AsString() == "Fuzzy Lookup Input");

            if (mainInput == null)
            {
                return;
            }

            var conditions = new List<Condition>();

            foreach (var inputColumn in mainInput.InputColumns.Columns)
            {
                var joinToColumn = inputColumn.Properties
                    .FirstOrDefault(p => p.Name.Value.AsString() == "JoinToReferenceColumn")?.TextContents.Value.AsString() ?? string.Empty;
                var joinToColumnSanitized = EtlNameUtilities.SanitizeIdentifier(joinToColumn, true);

                // Columns with no reference join are skipped. Both an empty result and a quoted
                // empty identifier from the sanitizer count as no join.
                if (string.IsNullOrEmpty(joinToColumnSanitized) || joinToColumnSanitized == "\"\"")
                {
                    continue;
                }

                var joinTypeValue = inputColumn.Properties
                    .FirstOrDefault(p => p.Name.Value.AsString() == "JoinType")?.TextContents.Value.AsString() ?? "2";
                int.TryParse(joinTypeValue, out var joinType);

                var minSimilarityValue = inputColumn.Properties
                    .FirstOrDefault(p => p.Name.Value.AsString() == "MinSimilarity")?.TextContents.Value.AsString() ?? "0";
                // This is the per-column threshold, separate from the component-level
                // MinSimilarity. It defaults to 0 when absent or unparsable.
                double.TryParse(minSimilarityValue, NumberStyles.Float, CultureInfo.InvariantCulture, out var minSimilarity);

                var inputColumnName = EtlNameUtilities.SanitizeIdentifier(inputColumn.CachedName.Value.Value.AsString(), true);

                var fuzzyJoinColumn = new FuzzyJoinColumn
                {
                    InputColumnName = inputColumnName,
                    ReferenceColumnName = joinToColumnSanitized,
                    JoinType = (FuzzyJoinType)joinType,
                    MinSimilarity = minSimilarity
                };

                transformation.FuzzyJoinColumns.Add(fuzzyJoinColumn);

                // Each kept column adds one FuzzyJoinColumn and one condition, so the two lists
                // stay in step. The reference column goes on the left and the input column on the
                // right.
                conditions.Add(new Condition
                {
                    Left = joinToColumnSanitized,
                    Operator = "=",
                    Right = inputColumnName
                });
            }

            // Replaces Conditions entirely. If no column joins, it becomes an empty list.
            transformation.Conditions = conditions;
        }

        /// <summary>
        /// Records fuzzy metadata per output column for the collision step. It reads the same
        /// outputs that ProcessFuzzyLookupOutputColumns later turns into typed columns.
        /// </summary>
        private void ConfigureFuzzyOutputColumns(DtsxComponent source, SsisFuzzyLookupTransformation transformation,
            SsisProjectionContext context)
        {
            foreach (var output in source.Outputs)
            {
                var outputName = output.Name.Value?.Value.AsString();

                // Outputs whose names end in "Error Output" are skipped. Outputs with a null name
                // are kept.
                if (outputName?.EndsWith("Error Output") ?? false)
                {
                    continue;
                }

                if (output.OutputColumns.HasValue)
                {
                    foreach (var outputColumn in output.OutputColumns.Value.Columns)
                    {
                        var columnName = outputColumn.Name.Value.Value.AsString();
                        var cleanName = EtlNameUtilities.SanitizeIdentifier(columnName, true);

                        var columnTypeValue = outputColumn.Properties.Value?.Properties
                            .FirstOrDefault(p => p.Name.Value.AsString() == "ColumnType")?.TextContents.Value.AsString() ?? "0";
                        int.TryParse(columnTypeValue, out var columnTypeInt);
                        var columnType = (FuzzyColumnType)columnTypeInt;

                        var copyFromReferenceColumn = outputColumn.Properties.Value?.Properties
                            .FirstOrDefault(p => p.Name.Value.AsString() == "CopyFromReferenceColumn")?.TextContents.Value.AsString();
                        string? sourceInputColumnName = null;

                        var sourceInputColumnLineageIdProp = outputColumn.Properties.Value?.Properties
                            .FirstOrDefault(p => p.Name.Value.AsString() == "SourceInputColumnLineageID");

                        if (sourceInputColumnLineageIdProp != null)
                        {
                            var lineageIdText = sourceInputColumnLineageIdProp.TextContents.Value.AsString();
                            // Empty text and "0" both mean the column has no source input column.
                            if (!string.IsNullOrEmpty(lineageIdText) && lineageIdText != "0")
                            {
                                // The name is taken from the last bracket pair. For example,
                                // "Source.Outputs[Out].Columns[City]" gives "City", while text
                                // without brackets leaves the name null. The name is kept
                                // unsanitized here and sanitized later, when the pass-through set
                                // is built.
                                int startBracket = lineageIdText.LastIndexOf('[');
                                int endBracket = lineageIdText.LastIndexOf(']');

                                if (startBracket >= 0 && endBracket > startBracket)
                                {
                                    sourceInputColumnName = lineageIdText.Substring(startBracket + 1, endBracket - startBracket - 1);
                                }
                            }
                        }

                        var fuzzyOutputColumn = new FuzzyOutputColumn
                        {
                            Name = cleanName,
                            ColumnType = columnType,
                            CopyFromReferenceColumn = string.IsNullOrEmpty(copyFromReferenceColumn) ? null : EtlNameUtilities.SanitizeIdentifier(copyFromReferenceColumn, true),
                            SourceInputColumnName = sourceInputColumnName
                        };

                        transformation.FuzzyOutputColumns.Add(fuzzyOutputColumn);
                    }
                }
            }
        }

        private void ProcessFuzzyLookupOutputColumns(
            DtsxComponent component,
            SsisFuzzyLookupTransformation transformation,
            SsisProjectionContext context)
        {
            // Columns are gathered first because the context detects collisions over the whole
            // batch at once, before any name is resolved.
            var rawOutputColumns = new List<(Column column, string lineageId, string? componentRefId)>();

            foreach (var output in component.Outputs)
            {
                if (output.Name.Value?.Value.AsString()?.EndsWith("Error Output") ?? false)
                {
                    continue;
                }

                if (output.OutputColumns.HasValue)
                {
                    foreach (var outputColumn in output.OutputColumns.Value.Columns)
                    {
                        // Precision and scale default to 0. They are passed by ref so
                        // MapToSnowflakeType can adjust them. The adjusted precision is stored on
                        // the column, but scale is not.
                        int.TryParse(outputColumn.Precision.Value?.Value.AsString() ?? "0", out var precision);
                        int.TryParse(outputColumn.Scale.Value?.Value.AsString() ?? "0", out var scale);
                        var outputColumnName = EtlNameUtilities.SanitizeIdentifier(
                            outputColumn.Name.Value.Value.AsString(), true);

                        var lineageId = outputColumn.LineageId.Value.AsString();
                        var componentRefId = component.RefId.Value?.Value.AsString();

                        var copyFromReferenceColumn = outputColumn.Properties.Value?.Properties
                            .FirstOrDefault(p => p.Name.Value.AsString() == "CopyFromReferenceColumn")?.TextContents.Value.AsString();

                        var column = new Column
                        {
                            Name = outputColumnName,
                            DataType = TypeMapper.MapToSnowflakeType(
                                outputColumn.DataType.Value.Value.AsString(),
                                ref precision,
                                ref scale),
                            Precision = precision,
                            TableColumnReference = !string.IsNullOrEmpty(copyFromReferenceColumn)
                                ? EtlNameUtilities.SanitizeIdentifier(copyFromReferenceColumn, true)
                                : outputColumnName
                        };

                        rawOutputColumns.Add((column, lineageId, componentRefId));
                    }
                }
            }

            // Every output column must be registered before any name is resolved in the loop
            // below.
            context.DetectAndRegisterCollisions(rawOutputColumns);

            foreach (var (column, lineageId, _) in rawOutputColumns)
            {
                // The resolved name is looked up by lineage ID, and a null ID is looked up as an
                // empty string.
                var resolvedName = context.GetResolvedColumnName(column.Name, lineageId ?? string.Empty);
                column.Name = resolvedName;

                // This is a fallback so the reference is never left empty. It picks up the
                // resolved name rather than the original one.
                if (string.IsNullOrEmpty(column.TableColumnReference))
                {
                    column.TableColumnReference = column.Name;
                }

                // The same Column instance goes into both lists, so a later rename shows up in
                // both.
                transformation.OutputColumns.Add(column);
                transformation.Columns.Add(column);
            }
        }

        protected override void DetectAndResolveCollisions(DtsxComponent component, Transformation transformation, SsisProjectionContext context)
        {
            // The cast only succeeds for a transformation built by this configurator. Any other
            // type throws InvalidCastException.
            var fuzzyTransformation = (SsisFuzzyLookupTransformation)transformation;

            // Copy-through columns (ColumnType==0 with SourceInputColumnName) are
            // excluded from the collision Source side.
            var passthroughSourceNames = fuzzyTransformation.FuzzyOutputColumns
                .Where(oc => oc.ColumnType == FuzzyColumnType.PassThrough && oc.SourceInputColumnName != null)
                .Select(oc => EtlNameUtilities.SanitizeIdentifier(oc.SourceInputColumnName!, true))
                .ToHashSet(StringComparer.OrdinalIgnoreCase);

            // The full list is saved so it can be put back after the base call. While the base
            // call runs, it sees InputColumns without the inputs that feed pass-through outputs.
            // Names are matched ignoring case, so an input "city" is hidden when a pass-through
            // output's source is "City".
            var savedInputs = transformation.InputColumns.ToList();
            transformation.InputColumns = savedInputs
                .Where(c => !passthroughSourceNames.Contains(c.Name))
                .ToList();

            base.DetectAndResolveCollisions(component, transformation, context);

            // Restores the complete input list so later consumers see every incoming column.
            transformation.InputColumns = savedInputs;
        }

        /// <summary>
        /// Builds columns from the effective outputs of the upstream component. The flags choose
        /// which of the three lists receive them.
        /// </summary>
        protected override void ProcessEffectiveColumns(DtsxComponent component, Transformation transformation, SsisProjectionContext context, bool fillColumns, bool fillInputColumns, bool fillOutputColumns)
        {
            var incomingComponents = context.GetIncomingEntities(component);
            // With no incoming entity, nothing is added to any list.
            if (!incomingComponents.Any())
                return;

            var sources = incomingComponents;
            // Only the first incoming entity is used, so further incoming entities add no columns
            // here.
            var refId = sources[0].RefId.Value.AsString();

            var incomingColumns = context.GetEffectiveOutputColumns(refId, true);

            foreach (var pipelineColumn in incomingColumns)
            {
                // A single Column instance is shared by every list the flags select. The upstream
                // column's scale is not carried over.
                var column = new Column
                {
                    Name = EtlNameUtilities.SanitizeIdentifier(pipelineColumn.Name, true),
                    DataType = pipelineColumn.DataType,
                    Precision = pipelineColumn.Precision
                };

                if (fillColumns) transformation.Columns.Add(column);
                if (fillInputColumns) transformation.InputColumns.Add(column);
                if (fillOutputColumns) transformation.OutputColumns.Add(column);
            }
        }

		/// <summary>
		/// Reads reference-table columns from the ReferenceMetadataXml property's parsed metadata.
		/// If the property or its metadata is missing, LookupColumns is left unchanged.
		/// </summary>
		private void ConfigureLookupColumns(DtsxComponent source, SsisFuzzyLookupTransformation transformation)
		{
			var referenceMetadataXmlProp = source.Properties
				.FirstOrDefault(p => p.Name.Value.AsString() == "ReferenceMetadataXml");

			if (referenceMetadataXmlProp == null || !referenceMetadataXmlProp.ReferenceMetadata.HasValue) 
				return;

			var lookupColumns = new List<Column>();
			
			foreach (var referenceColumn in referenceMetadataXmlProp.ReferenceMetadata.Value.Columns)
			{
				var columnName = referenceColumn.Name.AsString() ?? string.Empty;
				var lookupColumn = new Column
				{
					Name = EtlNameUtilities.SanitizeIdentifier(columnName, true),
					DataType = referenceColumn.DataType.HasValue ? referenceColumn.DataType.Value.AsString() ?? string.Empty : string.Empty,
					Precision = referenceColumn.Precision.HasValue && int.TryParse(referenceColumn.Precision.Value.AsString(), out var prec) ? prec : 0
				};
				lookupColumns.Add(lookupColumn);
			}

			// Replaces LookupColumns with a new list instead of appending to the existing one.
			transformation.LookupColumns = lookupColumns;
		}
    }
}
