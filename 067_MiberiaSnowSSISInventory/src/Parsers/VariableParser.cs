/*
 * Reads the variables declared under an executable's Variables element into Variable models,
 * giving each one the executable's DTSID as its parent container. Errors are added to
 * ErrorMessages instead of being thrown: a variable that fails is skipped and logged, and a
 * failure outside the loop keeps whatever was already collected. A variable's default value is its
 * VariableValue text, unless EvaluateAsExpression is "True" and an Expression is present. In that
 * case ProcessExpression splits the expression on plus signs, strips surrounding quotes from each
 * part and joins the parts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Miberia.Snow.SSISInventory.Models;

namespace Miberia.Snow.SSISInventory.Parsers;

/// <summary>
/// Parser for SSIS variable elements.
/// </summary>
public class VariableParser : BaseParser
{
    /// <summary>
    /// Parses variables from an executable element.
    /// </summary>
    /// <param name="executableElement">The XElement containing variables</param>
    /// <returns>List of parsed variables</returns>
    public List<Variable> Parse(XElement executableElement)
    {
        // A null element is logged and produces an empty list, so callers get a list rather than
        // null.
        if (executableElement == null)
        {
            var message = "Executable element cannot be null";
            ErrorMessages.Add(message);
            return new List<Variable>();
        }

        var variables = new List<Variable>();

        try
        {
            // An executable with no Variables child returns the empty list and logs no error.
            var variablesElement = executableElement.Element(dts + "Variables");
            if (variablesElement == null)
                return variables;

            // The DTSID is read once from the executable, so every variable in this batch gets the
            // same ParentContainer.
            string dtsId = GetAttributeValue(executableElement, "DTSID", dts);

            foreach (var varElement in variablesElement.Elements(dts + "Variable"))
            {
                // Each variable has its own try, so one bad entry does not stop the rest from
                // being parsed.
                try
                {
                    var variable = ParseVariable(varElement, dtsId);
                    if (variable != null)
                        variables.Add(variable);
                }
                catch (Exception ex)
                {
                    string varName = GetAttributeValue(varElement, "ObjectName", dts);
                    var error = $"Error parsing variable {varName}: {ex.Message}";
                    ErrorMessages.Add(error);
                }
            }
        }
        catch (Exception ex)
        {
            var message = $"Error parsing variables: {ex.Message}";
            ErrorMessages.Add(message);
        }

        return variables;
    }

    /// <summary>
    /// Parses a single variable.
    /// </summary>
    private Variable ParseVariable(XElement varElement, string parentContainer)
    {
        if (varElement == null)
            return null;

        // Get properties
        var valueElement = varElement.Element(dts + "VariableValue");
        // Without a VariableValue child the type string is empty, and that empty string is still
        // passed to ParseDtsxDataType.
        string dataTypeString = valueElement != null ?
            GetAttributeValue(valueElement, "DataType", dts) : string.Empty;

        // Create and populate Variable object
        return new Variable
        {
            Name = GetAttributeValue(varElement, "ObjectName", dts),
            Namespace = GetAttributeValue(varElement, "Namespace", dts),
            DataTypeString = dataTypeString,
            DataType = ParseDtsxDataType(dataTypeString),
            ParentContainer = parentContainer,
            IsReadOnly = GetAttributeValue(varElement, "ReadOnly", dts) == "True",
            DefaultValue = ProcessVariableValue(varElement, valueElement)
        };
    }

    /// <summary>
    /// Processes the value of a variable, handling expressions if needed.
    /// </summary>
    private string ProcessVariableValue(XElement varElement, XElement valueElement)
    {
        // The comparison is exact and case-sensitive, so only the literal "True" turns on
        // expression evaluation.
        bool evaluateAsExpression = GetAttributeValue(varElement, "EvaluateAsExpression", dts) == "True";

        if (!evaluateAsExpression)
            return valueElement?.Value;

        string expression = GetAttributeValue(varElement, "Expression", dts);
        // An empty expression falls back to the stored value, which is null when there is no
        // VariableValue element.
        if (string.IsNullOrEmpty(expression))
            return valueElement?.Value;
        return ProcessExpression(expression);
    }

    /// <summary>
    /// Processes a variable expression, splitting and processing parts.
    /// </summary>
    public string ProcessExpression(string expression)
    {
        // Split and sanitize each part of the concatenated expression
        return string.Concat(
            BaseParser.SplitOnUnquotedPlus(expression)
            .Select(part =>
            {
                // For example, a part written as "abc" with surrounding spaces is trimmed, then
                // loses its quotes and becomes abc.
                part = part.Trim();
                // Handle quoted strings
                if (part.Length >= 2 && part.StartsWith("\"") && part.EndsWith("\""))
                {
                    // Quotes are removed only when the part is at least two characters long and
                    // has a quote at both ends, so a lone quote stays as it is.
                    part = part.Substring(1, part.Length - 2);
                }
                // Replace escaped quotes
                part = part.Replace("\\\"", "\"");
                // The parts are joined with no separator, so unquoted references end up directly
                // next to the literal text.
                return part;
            })
        );
    }
}
