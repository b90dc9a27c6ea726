/*
 * Turns the pipeline XML of an SSIS data flow task into DataFlowComponent models for the
 * inventory. Parse walks ObjectData, pipeline and components, and ParseComponent fills each model
 * from its attributes, its properties, its first connection, its input columns and its non-error
 * output columns. Once all components exist, later passes work across the whole list: paths link
 * each component to its neighbours, input columns are tied to the component that produced them,
 * Data Conversion outputs get CAST expressions, Derived Column expressions are converted to SQL,
 * and task-level property expressions overwrite component properties. These passes need every
 * component to be parsed first, so their order inside Parse matters.
 */
using Miberia.Snow.SSISInventory.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Miberia.Snow.SSISInventory.Models.Enums;

namespace Miberia.Snow.SSISInventory.Parsers
{
    /// <summary>
    /// Parser for data flow components
    /// </summary>
    public class DataFlowComponentParser : BaseParser
    {
        /// <summary>
        /// Parses data flow components from a data flow task XML
        /// </summary>
        /// <param name="dataFlowElement">The DataFlowTask XML element</param>
        /// <param name="package">The parent package</param>
        /// <param name="dataFlowTask">The data flow task being processed</param>
        /// <param name="parentContainer">Name of the parent container</param>
        /// <returns>List of parsed data flow components</returns>
        public List<DataFlowComponent> Parse(XElement dataFlowElement, Package package, Models.Task dataFlowTask, string parentContainer)
        {
            // Missing arguments are recorded in ErrorMessages and then thrown. Problems found
            // later are only recorded, and Parse still returns whatever components were built.
            if (dataFlowElement == null)
            {
                string errorMessage = "Data flow element cannot be null";
                ErrorMessages.Add(errorMessage);
                throw new ArgumentNullException(nameof(dataFlowElement), errorMessage);
            }

            if (package == null)
            {
                string errorMessage = "Package cannot be null";
                ErrorMessages.Add(errorMessage);
                throw new ArgumentNullException(nameof(package), errorMessage);
            }

            if (dataFlowTask == null)
            {
                string errorMessage = "Data flow task cannot be null";
                ErrorMessages.Add(errorMessage);
                throw new ArgumentNullException(nameof(dataFlowTask), errorMessage);
            }

            var components = new List<DataFlowComponent>();
            
            try
            {
                // The actual data flow definition is inside ObjectData
                var objectData = dataFlowElement.Element(dts + "ObjectData");
                // ObjectData, pipeline and components are each optional. If any level is absent,
                // the task is treated as having no components and every post-processing pass is
                // skipped.
                if (objectData == null)
                {
                    // No object data found, return empty list
                    return components;
                }

                var pipelineElement = objectData.Element("pipeline");
                if (pipelineElement == null)
                {
                    // No pipeline element found, return empty list
                    return components;
                }

                var componentsElement = pipelineElement.Element("components");
                if (componentsElement == null)
                {
                    // No components element found, return empty list
                    return components;
                }

                // Process each component
                foreach (var component in componentsElement.Elements("component"))
                {
                    // A failure inside one component is recorded under that component's name and
                    // the loop moves on, so one malformed component does not drop the rest of the
                    // pipeline.
                    try
                    {
                        var parsedComponent = ParseComponent(component, package, parentContainer);
                        if (parsedComponent != null)
                        {
                            components.Add(parsedComponent);
                        }
                    }
                    catch (Exception ex)
                    {
                        string componentName = GetAttributeValue(component, "name");
                        string errorMessage = $"Error parsing component {componentName}: {ex.Message}";
                        ErrorMessages.Add(errorMessage);
                    }
                }
                // Process the data flow paths (precedence)
                ProcessDataFlowPaths(pipelineElement, components);
                
                // Extract explicit column mappings
                ExtractExplicitColumnMappings(components, dataFlowTask);
                
                // Generate expressions for Data Conversion transformations
                GenerateDataConvertExpressions(components);
                
                // Format expressions for Derived Column transformations
                FormatDerivedColumnExpressions(components);
                // This runs last so that values from property expressions replace properties set
                // earlier, such as SqlCommand read from the component XML. It also adds the
                // variables found in those expressions to the task.
                ProcessPropertyExpressions(dataFlowElement, components, dataFlowTask);

            }
            catch (Exception ex)
            {
                // An exception from any pass above ends the remaining passes here. For example,
                // ToDictionary throws when two components share a RefID or a Name. The components
                // parsed so far are still returned.
                string errorMessage = $"Error parsing data flow task {dataFlowTask?.Name}: {ex.Message}";
                ErrorMessages.Add(errorMessage);
            }
            return components;
        }

        /// <summary>
        /// Parses a single data flow component
        /// </summary>
        private DataFlowComponent ParseComponent(XElement component, Package package, string parentContainer)
        {
            // componentClassID becomes ComponentType. Later passes compare it with
            // Microsoft.DataConvert and Microsoft.DerivedColumn to pick the components they
            // transform.
            string name = GetAttributeValue(component, "name");
            string refId = GetAttributeValue(component, "refId");
            string componentType = GetAttributeValue(component, "componentClassID");
            string dfid = GetAttributeValue(component, "DTSID");
            
            // Only the two name lists are created here. The column parsers append to
            // ExternalInputColumns, InputColumnDetails and the other detail collections without
            // creating them, so they rely on the model's own initial values.
            var dataFlowComponent = new DataFlowComponent
            {
                Name = name,
                RefID = refId,
                ComponentType = componentType,
                ParentContainerName = parentContainer,
                DataFlowId = dfid,
                InputColumns = new List<string>(),
                OutputColumns = new List<string>()
            };

            // Parse component properties
            ParseComponentProperties(component, dataFlowComponent);
            
            // Parse component connections
            ParseComponentConnections(component, package, dataFlowComponent);
            
            // Parse input columns
            ParseInputColumns(component, dataFlowComponent);
            
            // Parse output columns
            ParseOutputColumns(component, componentType, dataFlowComponent);
            
            // A model is returned whenever no exception occurs, even if the component has no
            // attributes or child elements.
            return dataFlowComponent;
        }

        /// <summary>
        /// Parses the properties of a data flow component
        /// </summary>
        private void ParseComponentProperties(XElement component, DataFlowComponent dataFlowComponent)
        {
            // A component without a properties element keeps all six SQL-related fields at their
            // defaults.
            var propertiesElement = component.Element("properties");
            if (propertiesElement == null)
            {
                return;
            }

            foreach (var property in propertiesElement.Elements("property"))
            {
                // Only these six property names are copied, each as raw element text. Other
                // properties are ignored, and if a name repeats, the last occurrence wins.
                switch (GetAttributeValue(property, "name"))
                {
                    case "SqlCommand":
                        dataFlowComponent.SqlCommand = property.Value;
                        break;
                        
                    case "SqlCommandParam":
                        dataFlowComponent.SqlCommandParam = property.Value;
                        break;
                    case "SqlCommandVariable":
                        dataFlowComponent.SqlCommandVariable = property.Value;
                        break;
                    case "OpenRowset":
                        dataFlowComponent.OpenRowset = property.Value;
                        break;
                    case "OpenRowsetVariable":
                        dataFlowComponent.OpenRowsetVariable = property.Value;
                        break;
                        
                    case "AccessMode":
                        dataFlowComponent.AccessMode = property.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// Parses the connections used by a data flow component
        /// </summary>
        private void ParseComponentConnections(XElement component, Package package, DataFlowComponent dataFlowComponent)
        {
            var connectionsElement = component.Element("connections");
            if (connectionsElement == null)
            {
                return;
            }

            // Only the first connection element is used; further connections on the same component
            // are not recorded.
            var connection = connectionsElement.Elements("connection").FirstOrDefault();
            if (connection != null)
            {
                string connectionManagerID = GetAttributeValue(connection, "connectionManagerID");
                // connectionManagerID is matched against the RefID of the package's parsed
                // connections and replaced with that connection's ConnectionId, which
                // PackageConnectionParser takes from DTSID. With no match, the raw
                // connectionManagerID is stored, so package connections must be parsed before data
                // flows for this mapping to happen.
                string connectionId = package.Connections.FirstOrDefault(c => c.RefID == connectionManagerID)?.ConnectionId;      
                dataFlowComponent.ConnectionId = connectionId ?? connectionManagerID;
            }
        }

        /// <summary>
        /// Parses the input columns of a data flow component
        /// </summary>
        private void ParseInputColumns(XElement component, DataFlowComponent dataFlowComponent)
        {
            var inputsElement = component.Element("inputs");
            if (inputsElement == null)
            {
                return;
            }

            // Check for regular input columns
            foreach (var input in inputsElement.Elements("input"))
            {
                // A component may have several inputs. Columns from all of them are appended to
                // the same lists, so a name can appear more than once.
                var inputColumnsElement = input.Element("inputColumns");
                if (inputColumnsElement != null)
                {
                    foreach (var column in inputColumnsElement.Elements("inputColumn"))
                    {
                        ParseInputColumn(column, dataFlowComponent);
                    }
                }
                
                // Check for external metadata columns
                var externalMetadataElement = input.Element("externalMetadataColumns");
                if (externalMetadataElement != null)
                {
                    foreach (var column in externalMetadataElement.Elements("externalMetadataColumn"))
                    {
                        string name = GetAttributeValue(column, "name");
                        string lineageId = GetAttributeValue(column, "refId");
                        
                        // External metadata columns are keyed by their refId, and a column is
                        // skipped when either its name or its refId is empty.
                        if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(lineageId))
                        {
                            dataFlowComponent.ExternalInputColumns.Add(lineageId, name);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Parses a single input column
        /// </summary>
        private void ParseInputColumn(XElement column, DataFlowComponent dataFlowComponent)
        {
            // cachedName is the name under which the column is stored. An input column without it
            // is skipped entirely, so its lineage and type details are not kept either.
            string columnName = GetAttributeValue(column, "cachedName");
            if (string.IsNullOrEmpty(columnName))
            {
                return;
            }
            
            // Ensure column name is properly escaped if it has spaces
            if (columnName.Contains(" "))
            {
                // A name such as First Name becomes [First Name], and this bracketed form goes
                // into both InputColumns and the detail record. Names without spaces stay bare.
                columnName = "[" + columnName + "]";
            }
            
            dataFlowComponent.InputColumns.Add(columnName);
            
            // Store detailed information
            string lineageId = GetAttributeValue(column, "lineageId");
            string refId = GetAttributeValue(column, "refId");
            string dataType = GetAttributeValue(column, "cachedDataType");
            string length = GetAttributeValue(column, "cachedLength");
            string precision = GetAttributeValue(column, "cachedPrecision");
            string scale = GetAttributeValue(column, "cachedScale");
            string externalMetadataColumnId = GetAttributeValue(column, "externalMetadataColumnId");
            
            // Length, precision and scale fall back to 0 when the attribute is missing or is not a
            // whole number.
            dataFlowComponent.InputColumnDetails.Add(new DataFlowColumnDetail
            {
                Name = columnName,
                LineageId = lineageId,
                RefId = refId,
                DataType = dataType,
                Length = int.TryParse(length, out int len) ? len : 0,
                Precision = int.TryParse(precision, out int prec) ? prec : 0,
                Scale = int.TryParse(scale, out int sc) ? sc : 0,
                ExternalMetadataColumnId = externalMetadataColumnId
            });
        }

        /// <summary>
        /// Parses the output columns of a data flow component
        /// </summary>
        private void ParseOutputColumns(XElement component, string componentType, DataFlowComponent dataFlowComponent)
        {
            var outputsElement = component.Element("outputs");
            if (outputsElement == null)
            {
                return;
            }

            // Check all outputs except error outputs
            foreach (var output in outputsElement.Elements("output"))
            {
                // An output is read only when its isErrorOut attribute is empty. Any non-empty
                // value there excludes that output's columns and external metadata.
                if (string.IsNullOrEmpty(GetAttributeValue(output, "isErrorOut")))
                {
                    var outputColumnsElement = output.Element("outputColumns");
                    if (outputColumnsElement != null)
                    {
                        foreach (var column in outputColumnsElement.Elements("outputColumn"))
                        {
                            ParseOutputColumn(column, componentType, dataFlowComponent);
                        }
                    }
                    
                    // Check for external metadata columns
                    var externalMetadataElement = output.Element("externalMetadataColumns");
                    if (externalMetadataElement != null)
                    {
                        foreach (var column in externalMetadataElement.Elements("externalMetadataColumn"))
                        {
                            string name = GetAttributeValue(column, "name");
                            string lineageId = GetAttributeValue(column, "refId");
                            
                            if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(lineageId))
                            {
                                // Outputs follow the same rule as inputs: entries are keyed by
                                // refId, and those with an empty name or refId are left out.
                                dataFlowComponent.ExternalOutputColumns.Add(lineageId, name);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Parses a single output column
        /// </summary>
        private void ParseOutputColumn(XElement column, string componentType, DataFlowComponent dataFlowComponent)
        {
            // Output columns are identified by name, whereas inputs use cachedName. An unnamed
            // output column is skipped along with all its details.
            string columnName = GetAttributeValue(column, "name");
            if (string.IsNullOrEmpty(columnName))
            {
                return;
            }
            
            // Ensure column name is properly escaped if it has spaces
            if (columnName.Contains(" "))
            {
                // The bracketed name is also what GenerateDataConvertExpressions finds by lineage.
                // A source column named Order Date therefore appears as CAST([Order Date] AS ...).
                columnName = "[" + columnName + "]";
            }
            
            dataFlowComponent.OutputColumns.Add(columnName);
            
            // Extract expression from properties
            string expression = null;
            string sourceInputColumnLineageId = null;

            // Store detailed information
            string lineageId = GetAttributeValue(column, "lineageId");
            string refId = GetAttributeValue(column, "refId");
            // Unlike inputs, type and size come from dataType, length, precision and scale,
            // without the cached prefix.
            string dataType = GetAttributeValue(column, "dataType");
            string length = GetAttributeValue(column, "length");
            string precision = GetAttributeValue(column, "precision");
            string scale = GetAttributeValue(column, "scale");
            string externalMetadataColumnId = GetAttributeValue(column, "externalMetadataColumnId");

            var propertiesElement = column.Element("properties");
            if (propertiesElement != null)
            {
                // Only Derived Column outputs get a FriendlyExpression, which
                // FormatDerivedColumnExpressions later converts. Only Data Conversion outputs get
                // the SourceInputColumnLineageID that GenerateDataConvertExpressions resolves. For
                // every other component type, both stay null.
                switch (componentType)
                {
                    case "Microsoft.DerivedColumn":
                        expression = propertiesElement.Elements("property")
                            .FirstOrDefault(p => GetAttributeValue(p, "name") == "FriendlyExpression")
                            ?.Value;
                        break;
                    case "Microsoft.DataConvert":
                        sourceInputColumnLineageId = propertiesElement.Elements("property")
                            .FirstOrDefault(p => GetAttributeValue(p, "name") == "SourceInputColumnLineageID")
                            ?.Value;
                        break;
                }
            }

            dataFlowComponent.OutputColumnDetails.Add(new DataFlowColumnDetail
            {
                Name = columnName,
                LineageId = lineageId,
                RefId = refId,
                DataType = dataType,
                Length = int.TryParse(length, out int len) ? len : 0,
                Precision = int.TryParse(precision, out int prec) ? prec : 0,
                Scale = int.TryParse(scale, out int sc) ? sc : 0,
                ExternalMetadataColumnId = externalMetadataColumnId,
                TransformationExpression = expression,
                SourceInputColumnLineageId = sourceInputColumnLineageId,
            });
        }

        /// <summary>
        /// Processes the data flow paths (precedence) in the pipeline
        /// </summary>
        private void ProcessDataFlowPaths(XElement pipelineElement, List<DataFlowComponent> components)
        {
            // A pipeline without a paths element leaves every component's precedence fields unset.
            var pathsElement = pipelineElement.Element("paths");
            if (pathsElement == null)
            {
                return;
            }

            ExtractComponentsPrecedence(pathsElement, components);
        }

        /// <summary>
        /// Extracts component precedence information from paths
        /// </summary>
        private void ExtractComponentsPrecedence(XElement pathsElement, List<DataFlowComponent> components)
        {
            if (pathsElement == null)
            {
                return;
            }

            // Create a dictionary of components by ID for faster lookup
            var componentsById = components.ToDictionary(c => c.RefID, c => c);

            // Process each path
            foreach (var path in pathsElement.Elements("path"))
            {
                // A path end names a component's output or input, so the text before the first
                // .Outputs[ or .Inputs[ is the component's RefID. For example, Package\Data
                // Flow\Source.Outputs[Output] gives Package\Data Flow\Source.
                string startId = GetAttributeValue(path, "startId").Split(".Outputs[")[0];
                string endId = GetAttributeValue(path, "endId").Split(".Inputs[")[0];

                // Set precedence if both components exist
                if (componentsById.TryGetValue(startId, out var startComponent) && 
                    componentsById.TryGetValue(endId, out var endComponent))
                {
                    // Each component holds one successor and one predecessor. When several paths
                    // leave or enter the same component, only the last one processed is kept, and
                    // paths whose ends match no parsed component are ignored.
                    startComponent.PrecedenceOutputComponent = endComponent.RefID;
                    endComponent.PrecedenceInputComponent = startComponent.RefID;
                }
            }
        }

        /// <summary>
        /// Links each input column to the component whose output it reads. The text before
        /// .Outputs[ in the column's LineageId is looked up among the component RefIDs. A column
        /// with no LineageId or no matching component keeps InputComponent unset.
        /// </summary>
        private void ExtractExplicitColumnMappings(List<DataFlowComponent> components, Models.Task dataflowTask)
        {
            // Create a dictionary of components by lineage ID for faster lookup
            var componentsByLineageId = components.ToDictionary(c => c.RefID, c => c);
            
            // Process each component with input columns
            foreach (var component in components)
            {
                foreach (var inputCol in component.InputColumnDetails)
                {
                    if (!string.IsNullOrEmpty(inputCol.LineageId))
                    {
                        // Extract source component ID from lineage ID
                        // Pattern is usually [component ID].Outputs[column name]
                        string sourceComponentId = inputCol.LineageId.Split(".Outputs[")[0];
                        
                        if (componentsByLineageId.TryGetValue(sourceComponentId, out var sourceComponent))
                        {
                            inputCol.InputComponent = sourceComponent;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds CAST expressions for Data Conversion outputs in two steps. First it maps every
        /// output column's LineageId to its possibly bracketed name across all components, and a
        /// repeated LineageId keeps the last name seen. Then it resolves each conversion output's
        /// SourceInputColumnLineageId through that map.
        /// </summary>
        private void GenerateDataConvertExpressions(List<DataFlowComponent> components)
        {
            // Get all data conversion components
            var dataConvertComponents = components.Where(c => c.ComponentType == "Microsoft.DataConvert");
            
            // Create lookup for efficiency
            var outputColumnLookup = new Dictionary<string, string>();
            
            // Build lookup of all output columns across components
            foreach (var component in components)
            {
                foreach (var output in component.OutputColumnDetails)
                {
                    if (!string.IsNullOrEmpty(output.LineageId))
                    {
                        outputColumnLookup[output.LineageId] = output.Name;
                    }
                }
            }
            
            // Process each data conversion component
            foreach (var component in dataConvertComponents)
            {
                foreach (var output in component.OutputColumnDetails)
                {
                    // Get the source column name from its lineage ID
                    if (!string.IsNullOrEmpty(output.SourceInputColumnLineageId))
                    {
                        string sourceLineageId = output.SourceInputColumnLineageId;
                        
                        // Remove the #{...} wrapper if present
                        if (sourceLineageId.StartsWith("#{") && sourceLineageId.EndsWith("}"))
                        {
                            // For #{abc}, whose length is 6, Substring(2, 3) drops the leading #{
                            // and the trailing } to give abc before the map lookup. An output gets
                            // no expression when its source is not found or its own dataType is
                            // empty.
                            sourceLineageId = sourceLineageId.Substring(2, sourceLineageId.Length - 3);
                        }
                        
                        // Look up the original column name
                        if (outputColumnLookup.TryGetValue(sourceLineageId, out string sourceColumnName) && 
                            !string.IsNullOrEmpty(output.DataType))
                        {
                            // Create the transformation expression
                            CreateCastExpression(output, sourceColumnName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets TransformationExpression to CAST(source AS type), using the output column's own
        /// dataType. That type is parsed case-insensitively into AttributeDataType and mapped
        /// through ToSqlServerType. If the parse fails, nothing is set and the expression stays
        /// null, as ParseOutputColumn leaves it for Data Conversion outputs.
        /// </summary>
        private void CreateCastExpression(DataFlowColumnDetail outputDataFlowColumn, string sourceColumnName)
        {
            // Any exception while building the expression falls back to a CAST to the raw dataType
            // text.
            try
            {
                // Parse the source type
                if (Enum.TryParse<AttributeDataType>(outputDataFlowColumn.DataType, true, out var sourceType))
                {
                    // Get target SQL type
                    string targetSqlType = sourceType.ToSqlServerType();
                    
                    // Format precision and length for types that need it
                    string precisionStr = string.Empty;
                    
                    // Numeric and Decimal get (precision, scale) when either value is above 0, so
                    // precision 18 and scale 2 give (18, 2). Str, WStr and Bytes get (length) when
                    // the length is above 0, so 50 gives (50). A size of 0, including one that
                    // could not be parsed, adds no suffix, and other types never get one.
                    if (sourceType == AttributeDataType.Numeric || sourceType == AttributeDataType.Decimal)
                    {
                        if (outputDataFlowColumn.Precision > 0 || outputDataFlowColumn.Scale > 0)
                        {
                            precisionStr = $"({outputDataFlowColumn.Precision}, {outputDataFlowColumn.Scale})";
                        }
                    }
                    else if (sourceType == AttributeDataType.Str || 
                            sourceType == AttributeDataType.WStr || 
                            sourceType == AttributeDataType.Bytes)
                    {
                        if (outputDataFlowColumn.Length > 0)
                        {
                            precisionStr = $"({outputDataFlowColumn.Length})";
                        }
                    }
                    
                    // Build the cast expression
                    outputDataFlowColumn.TransformationExpression = $"CAST({sourceColumnName} AS {targetSqlType}{precisionStr})";
                }
            }
            catch (Exception)
            {
                // Fallback if parsing fails
                outputDataFlowColumn.TransformationExpression = $"CAST({sourceColumnName} AS {outputDataFlowColumn.DataType})";
            }
        }

        /// <summary>
        /// Rewrites each Derived Column output's FriendlyExpression in two steps:
        /// SanitizePropertyExpression runs first and the variables it reports are discarded, then
        /// SSISExpressionConverter.ConvertToSql converts the result. Outputs with an empty
        /// expression are left alone.
        /// </summary>
        private void FormatDerivedColumnExpressions(List<DataFlowComponent> components)
        {
            // Process derived column expressions
            var derivedColumnComponents = components.Where(c => c.ComponentType == "Microsoft.DerivedColumn");
            
            foreach (var component in derivedColumnComponents)
            {
                foreach (var output in component.OutputColumnDetails)
                {
                    if (!string.IsNullOrEmpty(output.TransformationExpression))
                    {
                        // Convert C# syntax to SQL
                        output.TransformationExpression = SanitizePropertyExpression(output.TransformationExpression, out var variables) ;
                        output.TransformationExpression = SSISExpressionConverter.ConvertToSql(output.TransformationExpression, true);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the task's dts:PropertyExpression elements to components. A target of [OLE DB
        /// Source].[SqlCommand] yields component OLE DB Source and property SqlCommand. On the
        /// component with that Name, the public writable property of that name is then set by
        /// reflection to the sanitized expression.
        /// </summary>
        private void ProcessPropertyExpressions(
            XElement dataFlowElement,
            List<DataFlowComponent> components,
            Models.Task dataFlowTask)
        {
            // Components are looked up by Name, so two components with the same name make
            // ToDictionary throw, and this whole pass ends in the catch in Parse.
            var componentsByName = components.ToDictionary(c => c.Name, c => c);
            
            // Look for PropertyExpression elements
            foreach (var propExpr in dataFlowElement.Elements(dts + "PropertyExpression"))
            {
                // Get the target (which should be in the "Name" attribute with dts namespace)
                string target = GetAttributeValue(propExpr, "Name", dts);
                // A target without a dot cannot name a property and is skipped.
                if (string.IsNullOrEmpty(target) || !target.Contains("."))
                {
                    continue;
                }
                
                // Get the expression text
                string expression = propExpr.Value;
                if (string.IsNullOrEmpty(expression))
                {
                    continue;
                }

                // Sanitize the expression to deal with quotes...
                // Ordering issues, global variable processing happens after, so this won't always be perfect
                // However, it shouldn't ever be incorrect.
                expression = SanitizePropertyExpression(expression, out var sanitizedVariables);
                // Variables are added to the task before the target is split. An expression whose
                // target is later rejected, or whose component is not found, still contributes its
                // variables.
                dataFlowTask.Variables.AddRange(sanitizedVariables);

                // Parse the target to find the component and property
                string[] parts = target.Split('.');
                // A dot inside a component or property name gives more than two parts, and the
                // target is skipped. For example, [Src.A].[SqlCommand] splits into three parts.
                if (parts.Length != 2)
                {
                    continue;
                }
                
                // Outer brackets are trimmed so the component part can match the unbracketed name
                // attribute stored on each model.
                string componentName = parts[0].Trim('[', ']');
                string propertyName = parts[1].Trim('[', ']');
                
                // Find the component
                if (componentsByName.TryGetValue(componentName, out var component))
                {
                    // Apply the property expression by setting the property value directly on DataFlowComponent
                    var propertyInfo = typeof(DataFlowComponent).GetProperty(propertyName);
                    // GetProperty matches the exact, case-sensitive public property name. Unknown
                    // or read-only names are skipped without an error message.
                    if (propertyInfo != null && propertyInfo.CanWrite)
                    {
                        // The stored value is the expression followed by a -- Generated by a
                        // Property Expression marker.
                        propertyInfo.SetValue(component, expression + " -- Generated by a Property Expression");
                    }
                }
            }
        }
    }
}
