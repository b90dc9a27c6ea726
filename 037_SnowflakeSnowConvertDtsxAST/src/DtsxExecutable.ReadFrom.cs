/*
 * Builds an executable node of the DTSX syntax tree from one XML element by reading its
 * DTS-namespaced attributes and child elements. Each attribute is wrapped as a string literal
 * through DtsxEmit.Instance.LiteralString, so its text is kept as is and never parsed into a
 * number or flag. A missing optional attribute becomes null, and a few attributes fall back to
 * defaults instead. Child collections are built by calling the ReadFrom factory of each child node
 * type. The embedded SQL parser is passed only to the readers that take it: properties, nested
 * executables and event handlers. Nested executables call back into readers of the same kind, so
 * one call on the root element reads the whole tree under it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Zenletia.Common.AST;
using SnowFlake.Common.Script.Ast;
using Snowflake.SnowConvert.Dtsx.Tools;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    public partial class DtsxExecutable : DtsxCompound
    {
        /// <summary>
        /// Needs a non-null element that carries dts:ExecutableType, and throws otherwise; the
        /// parser is passed down without any null check.
        /// </summary>
        public static DtsxExecutable ReadFrom(XElement element, IScriptParser embeddedSqlParser)
        {
            // The discard assignment only serves to throw ArgumentNullException before any
            // attribute is read.
            _ = element ?? throw new ArgumentNullException(nameof(element));

            //Required attribute 'ExecutableType'
            var executableType = element.Attribute(Utils.Dts + "ExecutableType")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value))
            ?? throw new ArgumentException("Required attribute 'ExecutableType' is missing", nameof(element));

            // Attributes with default values
            var refId = element.Attribute(Utils.Dts + "refId")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value))
            ?? DtsxEmit.Instance.LiteralString("Package");

            // When ExecValueType is absent, the default is a literal whose text is two
            // double-quote characters, not an empty string.
            var executableValueType = element.Attribute(Utils.Dts + "ExecValueType")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value))
            ?? DtsxEmit.Instance.LiteralString("\"\"");

            // Attributes without default values
            var id = element.Attribute(Utils.Dts + "DTSID")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value))
            ?? DtsxEmit.Instance.LiteralString(Guid.NewGuid().ToString() ?? "");

            // Like refId, a missing CreationName gets a fixed default. A missing DTSID instead
            // gets a new GUID on each call, so reading the same element twice gives two different
            // ids.
            var creationName = element.Attribute(Utils.Dts + "CreationName")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value))
            ?? DtsxEmit.Instance.LiteralString("Microsoft.Package");

            // This and every attribute down to LastModifiedProductVersion stays null when absent
            // and is stored as raw text with no check, so MaxErrorCount="1" becomes the string
            // literal 1, not a number.
            var disableEventHandlers = element.Attribute(Utils.Dts + "DisableEventHandlers")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var forceExecValue = element.Attribute(Utils.Dts + "ForceExecValue")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var execValue = element.Attribute(Utils.Dts + "ExecValue")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var forceExecutionResult = element.Attribute(Utils.Dts + "ForceExecutionResult")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var disabled = element.Attribute(Utils.Dts + "Disabled")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var failPackageOnFailure = element.Attribute(Utils.Dts + "FailPackageOnFailure")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var failParentOnFailure = element.Attribute(Utils.Dts + "FailParentOnFailure")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var maxErrorCount = element.Attribute(Utils.Dts + "MaxErrorCount")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var iSOLevel = element.Attribute(Utils.Dts + "ISOLevel")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var localeID = element.Attribute(Utils.Dts + "LocaleID")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var transactionOption = element.Attribute(Utils.Dts + "TransactionOption")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var delayValidation = element.Attribute(Utils.Dts + "DelayValidation")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var description = element.Attribute(Utils.Dts + "Description")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var objectName = element.Attribute(Utils.Dts + "ObjectName")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var versionComments = element.Attribute(Utils.Dts + "VersionComments")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var creatorName = element.Attribute(Utils.Dts + "CreatorName")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var creatorComputerName = element.Attribute(Utils.Dts + "CreatorComputerName")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var creationDate = element.Attribute(Utils.Dts + "CreationDate")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var packageType = element.Attribute(Utils.Dts + "PackageType")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var protectionLevel = element.Attribute(Utils.Dts + "ProtectionLevel")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var maxConcurrentExecutables = element.Attribute(Utils.Dts + "MaxConcurrentExecutables")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var packagePriorityClass = element.Attribute(Utils.Dts + "PackagePriorityClass")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var versionMajor = element.Attribute(Utils.Dts + "VersionMajor")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var versionMinor = element.Attribute(Utils.Dts + "VersionMinor")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var versionBuild = element.Attribute(Utils.Dts + "VersionBuild")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var versionGUID = element.Attribute(Utils.Dts + "VersionGUID")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var enableConfig = element.Attribute(Utils.Dts + "EnableConfig")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var checkpointFileName = element.Attribute(Utils.Dts + "CheckpointFileName")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var saveCheckpoints = element.Attribute(Utils.Dts + "SaveCheckpoints")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var checkpointUsage = element.Attribute(Utils.Dts + "CheckpointUsage")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var suppressConfigurationWarnings = element.Attribute(Utils.Dts + "SuppressConfigurationWarnings")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var lastModifiedProductVersion = element.Attribute(Utils.Dts + "LastModifiedProductVersion")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));

            // Simple properties
            var properties = element.Elements("Property").Select(e => DtsxProperty.ReadFrom(e, embeddedSqlParser, true)).ToArray();

            // With no ConnectionManagers container, the null-conditional chain yields null and []
            // supplies an empty array. A container that has no ConnectionManager children also
            // gives an empty array, so callers never see null here.
            var connectionManagers = element.Element(Utils.Dts + "ConnectionManagers")
            ?.Elements(Utils.Dts + "ConnectionManager")
            .Select(connectionManagerElement => DtsxExecutableConnectionManager.ReadFrom(connectionManagerElement))
            .ToArray() ?? [];

            // Takes every child element of every dts:Variables container, whatever the child's
            // name. Connection managers, by contrast, are filtered by element name. Elements() on
            // the sequence also merges the children of several Variables containers into one list.
            var variables = new List<DtsxVariable>();
            foreach (var child in element.Elements(Utils.Dts + "Variables").Elements())
            {
                // Each variable is read without the SQL parser.
                variables.Add(DtsxVariable.ReadFrom(child));
            }

            // LoggingOptions is looked up by a name with no namespace, as are Property and
            // DesignTimeProperties. So only elements in the empty namespace match, unlike the
            // Dts-qualified lookups around them.
            var loggingOptions = element.Element("LoggingOptions")?.Let(e => DtsxLoggingOptions.ReadFrom(e));
            // PropertyExpression elements are read as direct children of the executable, with no
            // wrapping container.
            var propertyExpressions = element.Elements(Utils.Dts + "PropertyExpression").Select(e => DtsxPropertyExpression.ReadFrom(e)).ToArray();
            
            // Picks nested executables in three steps: first a dts:Executables container, then
            // direct children named Utils.Dts + NodeName wrapped into an Executables node, and
            // otherwise null. The existence test uses the qualified name, but the selection
            // compares only LocalName. So once one qualified match exists, children with the same
            // local name in any namespace are read too.
            var executables = (element.Element(Utils.Dts + "Executables")?.Let(e => DtsxExecutables.ReadFrom(e, embeddedSqlParser))
            ?? (element.Elements(Utils.Dts + NodeName).Any() ? DtsxEmit.Instance.Executables(element.Elements().Where(e => e.Name.LocalName == NodeName).Select(e => DtsxControlFlowExecutable.ReadFrom(e, embeddedSqlParser)).ToArray()) : null));

            // Missing container gives an empty array; each constraint is read on its own, without
            // the SQL parser.
            var precedenceConstraints = element.Element(Utils.Dts + "PrecedenceConstraints")?.Elements(Utils.Dts + "PrecedenceConstraint").Select<XElement, DtsxPrecedenceConstraint>(e => DtsxPrecedenceConstraint.ReadFrom(e)).ToArray() ?? [];
            
            // Event handlers get the parser because their bodies can hold executables with
            // embedded SQL, which makes this reading recursive as well.
            var eventHandlers = element.Element(Utils.Dts + "EventHandlers")?.Elements(Utils.Dts + "EventHandler").Select(e => DtsxEventHandler.ReadFrom(e, embeddedSqlParser)).ToArray() ?? [];

            // Package parameters and, on the next line, package variables each default to an empty
            // array when their container is missing.
            var packageParameters = element.Element(Utils.Dts + "PackageParameters")?.Elements(Utils.Dts + "PackageParameter").Select(e => DtsxPackageParameter.ReadFrom(e)).ToArray() ?? [];
            var packageVariables = element.Element(Utils.Dts + "PackageVariables")?.Elements(Utils.Dts + "PackageVariable").Select(e => DtsxPackageVariable.ReadFrom(e)).ToArray() ?? [];
            // XElement.Value joins the text of all descendants, so any markup inside
            // DesignTimeProperties is flattened into one literal. It stays null when the element
            // is absent. The factory call below takes all these values by position, so reordering
            // its arguments changes which field receives which value.
            var designTimeProperties = element.Element("DesignTimeProperties")?.Let<XElement, DtsxLiteral>(e => DtsxEmit.Instance.LiteralString(e.Value));
            return DtsxEmit.Instance.Executable(
                refId, executableType, executableValueType, id, creationName,
                disableEventHandlers, forceExecValue, execValue, forceExecutionResult, disabled, failPackageOnFailure, failParentOnFailure, maxErrorCount, iSOLevel, localeID, transactionOption, delayValidation, description, objectName, versionComments, creatorName, creatorComputerName, creationDate, packageType, protectionLevel, maxConcurrentExecutables, packagePriorityClass, versionMajor, versionMinor, versionBuild, versionGUID, enableConfig, checkpointFileName, saveCheckpoints, checkpointUsage, suppressConfigurationWarnings, lastModifiedProductVersion, (Sequence<DtsxProperty>)properties, (Sequence<DtsxExecutableConnectionManager>)connectionManagers,
                (Sequence<DtsxVariable>)variables.ToArray(),
                loggingOptions,
                (Sequence<DtsxPropertyExpression>)propertyExpressions,
                executables,
                (Sequence<DtsxPrecedenceConstraint>)precedenceConstraints,
                (Sequence<DtsxEventHandler>)eventHandlers,
                (Sequence<DtsxPackageParameter>)packageParameters,
                (Sequence<DtsxPackageVariable>)packageVariables,
                designTimeProperties);
        }
    }
}
