/*
 * Loads one package file as XML and fills a Package model from its root element by running a fixed
 * series of child parsers over it. Parse checks the path, takes the id, description and refId from
 * root attributes and the name from the file name. ParsePackageElements then calls each child
 * parser in turn and copies its messages into this parser's ErrorMessages, so one list reports
 * every problem found in the file. The child parsers are built once and reused on every call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Miberia.Snow.SSISInventory.Models;

namespace Miberia.Snow.SSISInventory.Parsers;

public class PackageParser : BaseExecutableParser
{
    private readonly VariableParser _variableParser;
    private readonly ParameterParser _parameterParser;
    private readonly PackageConnectionParser _connectionParser;
    private readonly DataFlowComponentParser _dataFlowComponentParser;
    private readonly PrecedenceConstraintParser _precedenceConstraintParser;
    private readonly EventHandlerParser _eventHandlerParser;

    public PackageParser()
    {
        _variableParser = new VariableParser();
        _parameterParser = new ParameterParser();
        _connectionParser = new PackageConnectionParser();
        _dataFlowComponentParser = new DataFlowComponentParser();
        _precedenceConstraintParser = new PrecedenceConstraintParser();
        _eventHandlerParser = new EventHandlerParser();
    }

    public Package Parse(string filePath)
    {
        // Cleared first so the list holds only this file's messages; each failure below is
        // recorded before its exception is thrown, so the text stays available after the caller
        // catches.
        ErrorMessages.Clear();

        if (string.IsNullOrEmpty(filePath))
        {
            var errorMessage = "File path cannot be null or empty";
            ErrorMessages.Add(errorMessage);
            throw new ArgumentNullException(nameof(filePath), errorMessage);
        }

        if (!File.Exists(filePath))
        {
            var errorMessage = $"DTSX file not found: {filePath}";
            ErrorMessages.Add(errorMessage);
            throw new FileNotFoundException(errorMessage, filePath);
        }

        try
        {
            var document = XDocument.Load(filePath);
            var executableElement = document.Root;

            if (executableElement == null)
            {
                var errorMessage = "Invalid DTSX file format: Root element is missing";
                ErrorMessages.Add(errorMessage);
                throw new InvalidOperationException(errorMessage);
            }

            var packageId = GetAttributeValue(executableElement, "DTSID", dts);
            var packageDescription = GetAttributeValue(executableElement, "Description", dts);
            var packageRefID = GetAttributeValue(executableElement, "refId", dts);
            // The name comes from the file name, not an attribute: pkgs/LoadSales.dtsx gives
            // LoadSales.
            var packageName = Path.GetFileNameWithoutExtension(filePath);

            var package = new Package
            {
                FilePath = filePath,
                Name = packageName,
                PackageId = packageId,
                Description = packageDescription,
                RefID = packageRefID,
                Document = document
            };

            ParsePackageElements(executableElement, package, packageId, packageName);
            return package;
        }
        catch (Exception ex) when (!(ex is ArgumentNullException || ex is FileNotFoundException || ex is InvalidOperationException))
        {
            // The filter lets the three exception types thrown above pass through without being
            // wrapped or recorded again, so an InvalidOperationException raised inside
            // ParsePackageElements also reaches the caller as is, without the file name; anything
            // else, such as malformed XML, is wrapped here.
            var errorMessage = $"Error parsing DTSX file {filePath}: {ex.Message}";
            ErrorMessages.Add(errorMessage);
            throw new InvalidOperationException(errorMessage, ex);
        }
    }

    private void ParsePackageElements(XElement executableElement, Package package, string packageId, string packageName)
    {
        // The reused child parsers keep their message lists between calls, so they are emptied
        // first; otherwise an earlier package's messages would be copied into this one's list
        // again.
        _variableParser.ErrorMessages?.Clear();
        _parameterParser.ErrorMessages?.Clear();
        _connectionParser.ErrorMessages?.Clear();
        _eventHandlerParser.ErrorMessages?.Clear();
        _precedenceConstraintParser.ErrorMessages?.Clear();
        _dataFlowComponentParser.ErrorMessages?.Clear();
        _taskParser.ErrorMessages?.Clear();

        package.Variables = _variableParser.Parse(executableElement);
        if (_variableParser?.ErrorMessages?.Any() == true)
            ErrorMessages.AddRange(_variableParser.ErrorMessages);

        package.Parameters = _parameterParser.Parse(executableElement);
        if (_parameterParser?.ErrorMessages?.Any() == true)
            ErrorMessages.AddRange(_parameterParser.ErrorMessages);

        package.Connections = _connectionParser.Parse(executableElement);
        if (_connectionParser?.ErrorMessages?.Any() == true)
            ErrorMessages.AddRange(_connectionParser.ErrorMessages);

        package.EventHandlers = _eventHandlerParser.Parse(executableElement, package);
        if (_eventHandlerParser?.ErrorMessages?.Any() == true)
            ErrorMessages.AddRange(_eventHandlerParser.ErrorMessages);

        ParseExecutables(executableElement, package, packageId, packageName);

        // Constraints are matched against package.Tasks, so this must run after ParseExecutables;
        // any task not in that list by now leaves its constraints unresolved and reported as
        // messages.
        var constraints = _precedenceConstraintParser.Parse(executableElement, package.Tasks);
        package.PrecedenceConstraints.AddRange(constraints);
        if (_precedenceConstraintParser?.ErrorMessages?.Any() == true)
            ErrorMessages.AddRange(_precedenceConstraintParser.ErrorMessages);

        // This parser is not called directly in this method; whatever messages it gathered during
        // the steps above are copied here.
        if (_dataFlowComponentParser.ErrorMessages?.Any() == true)
            ErrorMessages.AddRange(_dataFlowComponentParser.ErrorMessages);
    }
}
