/*
 * Loads a project parameters XML file and turns every named Parameter child of its Parameters root
 * into a ProjectParameter. Each parameter's Properties children are matched by name and copied
 * onto the model, and unknown names are ignored. There is no per-parameter error handling, so an
 * exception on any entry aborts the whole file and is wrapped in an InvalidOperationException
 * naming the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Miberia.Snow.SSISInventory.Models;

namespace Miberia.Snow.SSISInventory.Parsers;

public class ProjectParameterParser : BaseParser
{
    public List<ProjectParameter> Parse(string filePath)
    {
        if (string.IsNullOrEmpty(filePath))
        {
            var errorMessage = "File path cannot be null or empty";
            ErrorMessages.Add(errorMessage);
            throw new ArgumentException(errorMessage, nameof(filePath));
        }

        if (!File.Exists(filePath))
        {
            var errorMessage = $"Parameter file not found: {filePath}";
            ErrorMessages.Add(errorMessage);
            throw new FileNotFoundException(errorMessage, filePath);
        }

        var parameters = new List<ProjectParameter>();

        try
        {
            var doc = XDocument.Load(filePath);
            var root = doc.Root;
            // Only the root's local name is checked, so a Parameters root in any namespace passes,
            // while children are found only as Parameter elements in the ssis namespace.
            if (root == null || root.Name.LocalName != "Parameters")
            {
                var errorMessage = "Invalid parameters file format: missing Parameters root element";
                ErrorMessages.Add(errorMessage);
                throw new InvalidOperationException(errorMessage);
            }

            foreach (var paramElement in root.Elements(ssis + "Parameter"))
            {
                var parameter = ParseParameter(paramElement);
                if (parameter != null)
                    parameters.Add(parameter);
            }
        }
        catch (Exception ex) when (!(ex is ArgumentException || ex is FileNotFoundException || ex is InvalidOperationException))
        {
            // The argument, not-found and root-format exceptions above reach the caller unchanged;
            // anything else, such as malformed XML, is recorded and wrapped with the file path.
            var errorMessage = $"Error parsing parameter file {filePath}: {ex.Message}";
            ErrorMessages.Add(errorMessage);
            throw new InvalidOperationException(errorMessage, ex);
        }

        return parameters;
    }

    private ProjectParameter ParseParameter(XElement paramElement)
    {
        var name = paramElement.Attribute(ssis + "Name")?.Value;
        // A parameter with a missing or empty Name attribute is skipped without a message.
        if (string.IsNullOrEmpty(name))
            return null;

        var parameter = new ProjectParameter { Name = name };

        // Parse properties
        ParseParameterProperties(paramElement, parameter);

        return parameter;
    }

    private void ParseParameterProperties(XElement paramElement, ProjectParameter parameter)
    {
        var propertiesElement = paramElement.Element(ssis + "Properties");
        if (propertiesElement == null) return;

        // Properties are applied in document order, so when a name repeats the later value wins.
        foreach (var prop in propertiesElement.Elements(ssis + "Property"))
        {
            var propName = prop.Attribute(ssis + "Name")?.Value;
            var propValue = prop.Value;

            if (!string.IsNullOrEmpty(propName))
            {
                SetParameterProperty(parameter, propName, propValue);
            }
        }
    }

    private void SetParameterProperty(ProjectParameter parameter, string propertyName, string propertyValue)
    {
        switch (propertyName)
        {
            // Core SSIS Properties
            case "ID":
                parameter.ID = propertyValue;
                break;
            case "Description":
                parameter.Description = propertyValue;
                break;
            // Required and Sensitive are true only for the text 1; 0, True or empty all give
            // false.
            case "Required":
                parameter.Required = propertyValue == "1";
                break;
            case "Sensitive":
                parameter.Sensitive = propertyValue == "1";
                break;
            case "Value":
                // An empty Value leaves DefaultValue as it was, so it stays null or keeps an
                // earlier non-empty Value.
                if (!string.IsNullOrEmpty(propertyValue))
                    parameter.DefaultValue = propertyValue;
                break;
            case "DataType":
                parameter.DataTypeString = propertyValue;
                parameter.DataType = ParseSSISDataType(propertyValue);
                break;
        }
    }
}
