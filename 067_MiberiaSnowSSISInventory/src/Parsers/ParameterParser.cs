/*
 * Collects the parameters declared under the PackageParameters element of a package root into a
 * list of Parameter models. Parse never throws: a null element, a failure on one parameter, or a
 * failure of the whole loop each adds a message to ErrorMessages, and the parameters gathered so
 * far are still returned.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Miberia.Snow.SSISInventory.Models;

namespace Miberia.Snow.SSISInventory.Parsers;

public class ParameterParser : BaseParser
{
    public List<Parameter> Parse(XElement executableElement)
    {
        if (executableElement == null)
        {
            var errorMessage = "Executable element cannot be null";
            ErrorMessages.Add(errorMessage);
            return new List<Parameter>();
        }

        var parameters = new List<Parameter>();

        try
        {
            var paramsElement = executableElement.Element(dts + "PackageParameters");
            // No PackageParameters element gives an empty list and no message.
            if (paramsElement == null) return parameters;

            foreach (var param in paramsElement.Elements(dts + "PackageParameter"))
            {
                try
                {
                    var parameter = ParseParameter(param);
                    if (parameter != null)
                        parameters.Add(parameter);
                }
                catch (Exception ex)
                {
                    // Failures are caught per parameter, so one bad entry skips only itself and
                    // its ObjectName goes into the message.
                    var paramName = GetAttributeValue(param, "ObjectName", dts);
                    var errorMessage = $"Error parsing parameter {paramName}: {ex.Message}";
                    ErrorMessages.Add(errorMessage);
                    // Continue processing other parameters
                }
            }
        }
        catch (Exception ex)
        {
            var errorMessage = $"Error parsing parameters: {ex.Message}";
            ErrorMessages.Add(errorMessage);
        }

        return parameters;
    }

    private Parameter ParseParameter(XElement paramElement)
    {
        if (paramElement == null) return null;

        var dataTypeString = GetAttributeValue(paramElement, "DataType", dts);
        var dataType = ParseDtsxDataType(dataTypeString);

        // Sensitive is true only for the exact text True; lowercase true, any other text or a
        // missing attribute gives false.
        var parameter = new Parameter
        {
            Name = GetAttributeValue(paramElement, "ObjectName", dts),
            DataTypeString = dataTypeString,
            DataType = dataType,
            Sensitive = GetAttributeValue(paramElement, "Sensitive", dts) == "True",
            DefaultValue = ExtractParameterDefaultValue(paramElement)
        };

        return parameter;
    }

    private string ExtractParameterDefaultValue(XElement paramElement)
    {
        // Try to get the default value
        var propertyElement = paramElement.Element(dts + "Property");
        if (propertyElement != null)
        {
            // When the first Property has no text, its nested Property is read instead; null comes
            // back when no Property exists or the nested one is absent.
            if (string.IsNullOrEmpty(propertyElement.Value))
            {
                propertyElement = propertyElement.Element(dts + "Property");
            }
            return propertyElement?.Value;
        }
        return null;
    }
}
