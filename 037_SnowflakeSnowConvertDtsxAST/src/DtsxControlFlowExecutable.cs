/*
 * Represents one package executable as an immutable AST node and moves it between XML, the AST and
 * a binary serialized form. ReadFrom parses a Dts-namespaced XElement into attribute literals and
 * child sequences and hands them to DtsxEmit, while WriteTo writes the node back out as an
 * Executable element. GetSlot, the Serializer, Copy and Replace all walk the same 37 members in
 * one fixed order, so that order has to stay identical across them. Changes go through the nested
 * Builder, whose BuildImpl either copies its origin node or emits a fresh one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.Dtsx.Tools;
using SnowFlake.Common.Script.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using static Snowflake.SnowConvert.Dtsx.Tools.Extensions;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    public class DtsxControlFlowExecutable : DtsxCompound, IEtlOrchestratorTask, IEtlNamedComponent
    {
        /// <summary>
        /// The nine child collections, each read from nested XML elements. ReadFrom passes an empty
        /// array, never null, when the XML has no matching elements. The internal constructors
        /// reject a null for any of them through MemberValidation.
        /// </summary>
        public readonly Sequence<DtsxForEachEnumerator> ForEachEnumerator;
        public readonly Sequence<DtsxVariable> Variables;
        public readonly Sequence<DtsxLoggingOptions> LoggingOptions;
        public readonly Sequence<DtsxPropertyExpression> PropertyExpressions;
        public readonly Sequence<DtsxExecutables> Executables;
        public readonly Sequence<DtsxPrecedenceConstraint> PrecedenceConstraints;
        public readonly Sequence<DtsxForEachVariableMapping> ForEachVariableMappings;
        public readonly Sequence<DtsxEventHandler> EventHandlers;
        public readonly Sequence<DtsxBaseExecutableObjectData> ObjectData;
        /// <summary>
        /// Required literal taken from the ExecutableType attribute. ReadFrom throws when that
        /// attribute is missing, GetPlatformTaskType reports its text, and the Builder setter
        /// refuses null for it.
        /// </summary>
        public readonly DtsxLiteral ExecutableType;
        /// <summary>
        /// Required literal taken from the refId attribute, or built by CreateCompatibilityRefId
        /// when the attribute is absent. GetName returns its text, and WriteTo always writes it.
        /// </summary>
        public readonly DtsxLiteral RefId;
        /// <summary>
        /// This and the following members are optional attributes. ReadFrom passes null for an
        /// attribute that is missing, and WriteTo writes an attribute only when IfSome finds a
        /// value in its Option, so absent attributes are not invented on output.
        /// </summary>
        public readonly Option<DtsxLiteral> ThreadHint;
        public readonly Option<DtsxLiteral> DisableEventHandlers;
        public readonly Option<DtsxLiteral> ForceExecValue;
        public readonly Option<DtsxLiteral> ExecValue;
        public readonly Option<DtsxLiteral> ForceExecutionResult;
        public readonly Option<DtsxLiteral> Disabled;
        public readonly Option<DtsxLiteral> FailPackageOnFailure;
        public readonly Option<DtsxLiteral> FailParentOnFailure;
        public readonly Option<DtsxLiteral> MaxErrorCount;
        public readonly Option<DtsxLiteral> ISOLevel;
        public readonly Option<DtsxLiteral> LocaleID;
        public readonly Option<DtsxLiteral> TransactionOption;
        public readonly Option<DtsxLiteral> DelayValidation;
        public readonly Option<DtsxLiteral> ExecValueType;
        public readonly Option<DtsxLiteral> Description;
        public readonly Option<DtsxLiteral> DTSID;
        public readonly Option<DtsxLiteral> CreationName;
        public readonly Option<DtsxLiteral> ObjectName;
        public readonly Option<DtsxLiteral> ExecutionLocation;
        public readonly Option<DtsxLiteral> ExecutionAddress;
        public readonly Option<DtsxLiteral> TaskContact;
        public readonly Option<DtsxLiteral> InitExpression;
        public readonly Option<DtsxLiteral> EvalExpression;
        public readonly Option<DtsxLiteral> AssignExpression;
        public readonly Option<DtsxLiteral> MaxConcurrent;
        public readonly Option<DtsxLiteral> LockName;

        public const string NodeName = "ControlFlowExecutable";
        /// <summary>
        /// Created on the first read of the Factory property and reused for every later read.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key; nothing else in this type reads it.
        /// </summary>
        private const long uniqueKey = 639276723910234093L;

        /// <summary>
        /// Builds a node from one executable element. Attributes are read first, then the child
        /// elements in a fixed order, and everything goes to
        /// DtsxEmit.Instance.ControlFlowExecutable. The embeddedSqlParser is not used here directly
        /// but is forwarded to the child readers that accept it: Executables, EventHandlers and the
        /// pipeline object data. A missing ExecutableType attribute aborts with
        /// InvalidOperationException, while a missing refId is replaced by a derived value.
        /// </summary>
        public static DtsxControlFlowExecutable ReadFrom(XElement element, IScriptParser embeddedSqlParser)
        {
            // Fails fast with the parameter name, before the first Attribute call would
            // dereference the null element.
            if (element == null)
                throw new ArgumentNullException(nameof(element));

            // Only an attribute named ExecutableType in the Utils.Dts namespace matches, because
            // an XName carries its namespace; an unqualified attribute with the same local name is
            // not found and leads to the exception. The ?. makes Let run only when the attribute
            // exists, so a missing attribute yields null and the throw expression fires.
            var executableType = element.Attribute(Utils.Dts + "ExecutableType")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)) ?? throw new InvalidOperationException("Required attribute 'ExecutableType' not found");
            // When no Dts refId attribute exists, CreateCompatibilityRefId derives one from a
            // nested ObjectName property, so a missing refId does not stop parsing the way a
            // missing ExecutableType does.
            var refId = element.Attribute(Utils.Dts + "refId")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)) ?? CreateCompatibilityRefId(element);
            // This and each following optional attribute use one pattern: a literal is built from
            // the raw attribute text when the attribute is present, and the variable is null when
            // it is absent. That null is handed to DtsxEmit unchanged.
            var threadHint = element.Attribute(Utils.Dts + "ThreadHint")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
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
            var execValueType = element.Attribute(Utils.Dts + "ExecValueType")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var description = element.Attribute(Utils.Dts + "Description")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var dTSID = element.Attribute(Utils.Dts + "DTSID")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var creationName = element.Attribute(Utils.Dts + "CreationName")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var objectName = element.Attribute(Utils.Dts + "ObjectName")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var executionLocation = element.Attribute(Utils.Dts + "ExecutionLocation")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var executionAddress = element.Attribute(Utils.Dts + "ExecutionAddress")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var taskContact = element.Attribute(Utils.Dts + "TaskContact")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var initExpression = element.Attribute(Utils.Dts + "InitExpression")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var evalExpression = element.Attribute(Utils.Dts + "EvalExpression")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var assignExpression = element.Attribute(Utils.Dts + "AssignExpression")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var maxConcurrent = element.Attribute(Utils.Dts + "MaxConcurrent")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var lockName = element.Attribute(Utils.Dts + "LockName")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            // Each Dts ForEachEnumerator child becomes one entry in document order; with no such
            // child the array is empty.
            var forEachEnumerator = element.Elements(Utils.Dts + "ForEachEnumerator")?.Select(e => DtsxForEachEnumerator.ReadFrom(e)).ToArray() ?? [];
            // Variables are gathered from every child of every Variables wrapper, whatever the
            // child's name. For example a wrapper holding two Variable elements yields two
            // entries, and two wrappers are simply concatenated in document order.
            var variables = new List<DtsxVariable>();
            foreach (var varChild in element.Elements(Utils.Dts + "Variables").Elements())
            {
                // DtsxVariable.ReadFrom receives each child element as is, so any child of the
                // wrapper, not only Variable elements, is passed to it.
                variables.Add(DtsxVariable.ReadFrom(varChild));
            }
            // LoggingOptions and PropertyExpression elements are direct children of the
            // executable; each becomes one node in document order, and neither reader receives the
            // SQL parser.
            var loggingOptions = element.Elements(Utils.Dts + "LoggingOptions")?.Select(e => DtsxLoggingOptions.ReadFrom(e)).ToArray() ?? [];
            var propertyExpressions = element.Elements(Utils.Dts + "PropertyExpression")?.Select(e => DtsxPropertyExpression.ReadFrom(e)).ToArray() ?? [];
            // Each Executables wrapper element itself, not its children, goes to
            // DtsxExecutables.ReadFrom together with the parser, so the parsing of nested
            // executables happens inside that reader; two wrappers give two entries.
            var executables = element.Elements(Utils.Dts + "Executables")?.Select(e => DtsxExecutables.ReadFrom(e, embeddedSqlParser)).ToArray() ?? [];
            // Precedence constraints and variable mappings take only children with the exact
            // expected Dts name inside their wrappers, flattened across all wrappers; other
            // children of those wrappers are skipped, unlike in the Variables loop above.
            var precedenceConstraints = element.Elements(Utils.Dts + "PrecedenceConstraints").Elements(Utils.Dts + "PrecedenceConstraint")?.Select(e => DtsxPrecedenceConstraint.ReadFrom(e)).ToArray() ?? [];
            var forEachVariableMappings = element.Elements(Utils.Dts + "ForEachVariableMappings").Elements(Utils.Dts + "ForEachVariableMapping")?.Select(e => DtsxForEachVariableMapping.ReadFrom(e)).ToArray() ?? [];
            // Element returns only the first EventHandlers wrapper, so handlers inside a second
            // wrapper are not read. With no wrapper the ?. yields null and the ?? supplies an
            // empty array.
            var eventHandlers = element.Element(Utils.Dts + "EventHandlers")?.Elements(Utils.Dts + "EventHandler").Select(e => DtsxEventHandler.ReadFrom(e, embeddedSqlParser)).ToArray() ?? [];
            // Object data is collected into this list by ReadObjectData, which appends one node
            // per recognised child; the list becomes an array only after every child of every
            // ObjectData wrapper has been visited.
            var objectData = new List<DtsxBaseExecutableObjectData>();
            foreach (var objectDataChild in element.Elements(Utils.Dts + "ObjectData").Elements())
            {
                // The shared list is passed on each call so entries accumulate in document order
                // across all wrappers.
                ReadObjectData(objectDataChild, objectData, embeddedSqlParser);
            }
            // This emit method takes executableType and refId first and the nine sequences after
            // them, while the constructors and CreateControlFlowExecutable put the sequences
            // first, so arguments here must follow this method's own order. The optional literals
            // are passed as plain, possibly null, values.
            return DtsxEmit.Instance.ControlFlowExecutable(executableType, refId, forEachEnumerator, variables.ToArray(), loggingOptions, propertyExpressions, executables, precedenceConstraints, forEachVariableMappings, eventHandlers, objectData.ToArray(), threadHint, disableEventHandlers, forceExecValue, execValue, forceExecutionResult, disabled, failPackageOnFailure, failParentOnFailure, maxErrorCount, iSOLevel, localeID, transactionOption, delayValidation, execValueType, description, dTSID, creationName, objectName, executionLocation, executionAddress, taskContact, initExpression, evalExpression, assignExpression, maxConcurrent, lockName);
        }

        /// <summary>
        /// Maps one ObjectData child to a task-specific node by comparing Name.LocalName, so the
        /// child's namespace is ignored and the string comparison is ordinal and case-sensitive.
        /// Only the pipeline reader is given the SQL parser. A child whose name matches none of the
        /// eight cases appends nothing, so the list can end up shorter than the number of children:
        /// SqlTaskData followed by an unrecognised element adds exactly one entry.
        /// </summary>
        private static void ReadObjectData(XElement objectDataChild, List<DtsxBaseExecutableObjectData> objectDataElements, IScriptParser embeddedSqlParser)
        {
            // The names tested are all distinct, so at most one branch runs for any child.
            if (objectDataChild.Name.LocalName == "pipeline")
                objectDataElements.Add(DtsxPipeline.ReadFrom(objectDataChild, embeddedSqlParser));
            else if (objectDataChild.Name.LocalName == "SqlTaskData")
                objectDataElements.Add(DtsxSqlTaskData.ReadFrom(objectDataChild));
            else if (objectDataChild.Name.LocalName == "ScriptProject")
                objectDataElements.Add(DtsxScriptProject.ReadFrom(objectDataChild));
            else if (objectDataChild.Name.LocalName == "ExecutePackageTask")
                objectDataElements.Add(DtsxExecutePackageTaskObjectData.ReadFrom(objectDataChild));
            else if (objectDataChild.Name.LocalName == "ExpressionTask")
                objectDataElements.Add(DtsxExpressionTaskObjectData.ReadFrom(objectDataChild));
            else if (objectDataChild.Name.LocalName == "SendMailTaskData")
                objectDataElements.Add(DtsxSendMailTaskObjectData.ReadFrom(objectDataChild));
            else if (objectDataChild.Name.LocalName == "BulkInsertTaskData")
                objectDataElements.Add(DtsxBulkInsertTaskObjectData.ReadFrom(objectDataChild));
            else if (objectDataChild.Name.LocalName == "FileSystemData")
                objectDataElements.Add(DtsxFileSystemTaskObjectData.ReadFrom(objectDataChild));
        }

        /// <summary>
        /// Supplies a refId when the element lacks one. It looks among direct Dts Property children
        /// for the first whose Dts Name attribute equals ObjectName exactly and takes that
        /// element's text. Example: a Property named ObjectName with text Load Orders gives
        /// Package\Load Orders; with no such property the name falls back to Executable, giving
        /// Package\Executable.
        /// </summary>
        private static DtsxLiteral CreateCompatibilityRefId(XElement element)
        {
            // The == true comparison treats a Property without a Name attribute as a non-match
            // instead of failing, since ?. turns the missing attribute into null; FirstOrDefault
            // then returns null when nothing matches, and ?. with ?? turn that into the fallback
            // name.
            var objectName = element.Elements(Utils.Dts + "Property")
                .FirstOrDefault(e => e.Attribute(Utils.Dts + "Name")?.Value.Equals("ObjectName") == true)
                ?.Value ?? "Executable";

            // The escaped backslash in the C# literal is one character, so the result is Package,
            // a single backslash, then the chosen name.
            return DtsxEmit.Instance.LiteralString("Package\\" + objectName);
        }

        /// <summary>
        /// Writes the node as an Executable element: the two required attributes always, each
        /// optional attribute only when set, then the child collections in a fixed order, ending
        /// with WriteEndElement. The element and attribute names are written without a namespace
        /// argument. Each child writes its own XML through its WriteTo, so this method decides only
        /// the order of children and the two wrappers it opens itself.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException(nameof(writer));

            // Start element
            writer.WriteStartElement("Executable");

            // Write attributes
            writer.WriteAttributeString("ExecutableType", ExecutableType.Value.AsString());
            // refId is written unconditionally, so a value derived by CreateCompatibilityRefId
            // during ReadFrom appears on output as if it had been a real attribute.
            writer.WriteAttributeString("refId", RefId.Value.AsString());
            // IfSome calls the lambda only when the Option holds a literal. Attributes come out in
            // field order, not in the order they had in the input XML.
            ThreadHint.IfSome(attr => writer.WriteAttributeString("ThreadHint", attr.Value.AsString()));
            DisableEventHandlers.IfSome(attr => writer.WriteAttributeString("DisableEventHandlers", attr.Value.AsString()));
            ForceExecValue.IfSome(attr => writer.WriteAttributeString("ForceExecValue", attr.Value.AsString()));
            ExecValue.IfSome(attr => writer.WriteAttributeString("ExecValue", attr.Value.AsString()));
            ForceExecutionResult.IfSome(attr => writer.WriteAttributeString("ForceExecutionResult", attr.Value.AsString()));
            Disabled.IfSome(attr => writer.WriteAttributeString("Disabled", attr.Value.AsString()));
            FailPackageOnFailure.IfSome(attr => writer.WriteAttributeString("FailPackageOnFailure", attr.Value.AsString()));
            FailParentOnFailure.IfSome(attr => writer.WriteAttributeString("FailParentOnFailure", attr.Value.AsString()));
            MaxErrorCount.IfSome(attr => writer.WriteAttributeString("MaxErrorCount", attr.Value.AsString()));
            ISOLevel.IfSome(attr => writer.WriteAttributeString("ISOLevel", attr.Value.AsString()));
            LocaleID.IfSome(attr => writer.WriteAttributeString("LocaleID", attr.Value.AsString()));
            TransactionOption.IfSome(attr => writer.WriteAttributeString("TransactionOption", attr.Value.AsString()));
            DelayValidation.IfSome(attr => writer.WriteAttributeString("DelayValidation", attr.Value.AsString()));
            ExecValueType.IfSome(attr => writer.WriteAttributeString("ExecValueType", attr.Value.AsString()));
            Description.IfSome(attr => writer.WriteAttributeString("Description", attr.Value.AsString()));
            DTSID.IfSome(attr => writer.WriteAttributeString("DTSID", attr.Value.AsString()));
            CreationName.IfSome(attr => writer.WriteAttributeString("CreationName", attr.Value.AsString()));
            ObjectName.IfSome(attr => writer.WriteAttributeString("ObjectName", attr.Value.AsString()));
            ExecutionLocation.IfSome(attr => writer.WriteAttributeString("ExecutionLocation", attr.Value.AsString()));
            ExecutionAddress.IfSome(attr => writer.WriteAttributeString("ExecutionAddress", attr.Value.AsString()));
            TaskContact.IfSome(attr => writer.WriteAttributeString("TaskContact", attr.Value.AsString()));
            InitExpression.IfSome(attr => writer.WriteAttributeString("InitExpression", attr.Value.AsString()));
            EvalExpression.IfSome(attr => writer.WriteAttributeString("EvalExpression", attr.Value.AsString()));
            AssignExpression.IfSome(attr => writer.WriteAttributeString("AssignExpression", attr.Value.AsString()));
            MaxConcurrent.IfSome(attr => writer.WriteAttributeString("MaxConcurrent", attr.Value.AsString()));
            LockName.IfSome(attr => writer.WriteAttributeString("LockName", attr.Value.AsString()));
            // Write child elements

            // ForEachLoop properties
            foreach (var child in ForEachEnumerator)
            {
                // Children of each collection are written straight into the Executable element;
                // every child's WriteTo chooses its own tag.
                child.WriteTo(writer);
            }

            // Variables
            foreach (var child in Variables)
            {
                child.WriteTo(writer);
            }

            // Logging options
            foreach (var child in LoggingOptions)
            {
                // Logging options and property expressions follow the enumerators and variables,
                // the same order ReadFrom reads them in.
                child.WriteTo(writer);
            }

            // Property expressions
            foreach (var child in PropertyExpressions)
            {
                child.WriteTo(writer);
            }

            // ControlFlowExecutable
            foreach (var child in Executables)
            {
                // Nested executables are written after property expressions and before precedence
                // constraints, matching the read order.
                child.WriteTo(writer);
            }

            // PrecedenceConstraints
            foreach (var child in PrecedenceConstraints)
            {
                child.WriteTo(writer);
            }

            //ForEachLoop properties
            if (ForEachVariableMappings.Count > 0)
            {
                // The ForEachVariableMappings wrapper is opened only when at least one mapping
                // exists, so an executable without mappings gets no empty wrapper.
                writer.WriteStartElement("ForEachVariableMappings");
                foreach (var child in ForEachVariableMappings)
                {
                    // Each mapping writes itself inside the wrapper opened above, which is closed
                    // right after the loop.
                    child.WriteTo(writer);
                }
                writer.WriteEndElement();
            }

            // Unlike the mappings wrapper, the EventHandlers wrapper is written on every call, so
            // it appears as an empty element when the node has no handlers.
            writer.WriteStartElement("EventHandlers");
            foreach (var child in EventHandlers)
            {
                child.WriteTo(writer);
            }
            writer.WriteEndElement();

            // ObjectData
            foreach (var child in ObjectData)
            {
                // Object data nodes are written last, after the event handlers wrapper has been
                // closed.
                child.WriteTo(writer);
            }

            // Closes the Executable element; every wrapper opened above has already been closed by
            // its own WriteEndElement.
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reports the task type for IEtlOrchestratorTask as the text of the ExecutableType
        /// literal, falling back to string.Empty when that literal's Value is null.
        /// </summary>
        public string GetPlatformTaskType()
        {
            return ExecutableType.Value?.AsString() ?? string.Empty;
        }

        /// <summary>
        /// Gives the component name for IEtlNamedComponent from the refId text rather than from
        /// ObjectName; for a refId built by CreateCompatibilityRefId this is a path such as
        /// Package\Executable.
        /// </summary>
        public string GetName()
        {
            return RefId.Value?.AsString() ?? string.Empty;
        }

        /// <summary>
        /// Validating constructor. A constructor initializer cannot contain statements, so
        /// MemberValidation runs inside the argument list: it either returns true or throws, so
        /// forEachEnumerator is passed on unchanged and the null branch of the conditional is never
        /// taken. The trailing 0 selects the assigning constructor with the extra int parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxControlFlowExecutable(Sequence<DtsxForEachEnumerator> forEachEnumerator, Sequence<DtsxVariable> variables, Sequence<DtsxLoggingOptions> loggingOptions, Sequence<DtsxPropertyExpression> propertyExpressions, Sequence<DtsxExecutables> executables, Sequence<DtsxPrecedenceConstraint> precedenceConstraints, Sequence<DtsxForEachVariableMapping> forEachVariableMappings, Sequence<DtsxEventHandler> eventHandlers, Sequence<DtsxBaseExecutableObjectData> objectData, DtsxLiteral executableType, DtsxLiteral refId, Option<DtsxLiteral> threadHint, Option<DtsxLiteral> disableEventHandlers, Option<DtsxLiteral> forceExecValue, Option<DtsxLiteral> execValue, Option<DtsxLiteral> forceExecutionResult, Option<DtsxLiteral> disabled, Option<DtsxLiteral> failPackageOnFailure, Option<DtsxLiteral> failParentOnFailure, Option<DtsxLiteral> maxErrorCount, Option<DtsxLiteral> iSOLevel, Option<DtsxLiteral> localeID, Option<DtsxLiteral> transactionOption, Option<DtsxLiteral> delayValidation, Option<DtsxLiteral> execValueType, Option<DtsxLiteral> description, Option<DtsxLiteral> dTSID, Option<DtsxLiteral> creationName, Option<DtsxLiteral> objectName, Option<DtsxLiteral> executionLocation, Option<DtsxLiteral> executionAddress, Option<DtsxLiteral> taskContact, Option<DtsxLiteral> initExpression, Option<DtsxLiteral> evalExpression, Option<DtsxLiteral> assignExpression, Option<DtsxLiteral> maxConcurrent, Option<DtsxLiteral> lockName)
            : this(MemberValidation(forEachEnumerator, variables, loggingOptions, propertyExpressions, executables, precedenceConstraints, forEachVariableMappings, eventHandlers, objectData, executableType, refId) ? forEachEnumerator : null, variables, loggingOptions, propertyExpressions, executables, precedenceConstraints, forEachVariableMappings, eventHandlers, objectData, executableType, refId, threadHint, disableEventHandlers, forceExecValue, execValue, forceExecutionResult, disabled, failPackageOnFailure, failParentOnFailure, maxErrorCount, iSOLevel, localeID, transactionOption, delayValidation, execValueType, description, dTSID, creationName, objectName, executionLocation, executionAddress, taskContact, initExpression, evalExpression, assignExpression, maxConcurrent, lockName, 0)
        {
        }

        /// <summary>
        /// Checks the nine sequences and the two required literals in declaration order and throws
        /// ArgumentNullException for the first null one found. The Option members are not checked.
        /// It returns true only so that it can sit inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<DtsxForEachEnumerator> forEachEnumerator, Sequence<DtsxVariable> variables, Sequence<DtsxLoggingOptions> loggingOptions, Sequence<DtsxPropertyExpression> propertyExpressions, Sequence<DtsxExecutables> executables, Sequence<DtsxPrecedenceConstraint> precedenceConstraints, Sequence<DtsxForEachVariableMapping> forEachVariableMappings, Sequence<DtsxEventHandler> eventHandlers, Sequence<DtsxBaseExecutableObjectData> objectData, DtsxLiteral executableType, DtsxLiteral refId)
        {
            // The chain of conditionals stops at the first null, so only one member is reported
            // even when several are missing: with both variables and refId null, the exception
            // names Variables.
            string missingMember = forEachEnumerator is null ? "ForEachEnumerator"
                : variables is null ? "Variables"
                : loggingOptions is null ? "LoggingOptions"
                : propertyExpressions is null ? "PropertyExpressions"
                : executables is null ? "Executables"
                : precedenceConstraints is null ? "PrecedenceConstraints"
                : forEachVariableMappings is null ? "ForEachVariableMappings"
                : eventHandlers is null ? "EventHandlers"
                : objectData is null ? "ObjectData"
                : executableType is null ? "ExecutableType"
                : refId is null ? "RefId"
                : null;
            // The member name goes into the exception's ParamName, which is how the missing member
            // can be read back from the exception.
            if (missingMember != null)
                throw new ArgumentNullException(missingMember, "DtsxControlFlowExecutable must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigning constructor without null checks. The trailing int only gives it a signature
        /// distinct from the internal constructor with the same 37 leading parameters; callers pass
        /// 0 and the body does not read it. The deserializer calls this overload directly, so
        /// MemberValidation does not run for deserialized nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxControlFlowExecutable(Sequence<DtsxForEachEnumerator> forEachEnumerator, Sequence<DtsxVariable> variables, Sequence<DtsxLoggingOptions> loggingOptions, Sequence<DtsxPropertyExpression> propertyExpressions, Sequence<DtsxExecutables> executables, Sequence<DtsxPrecedenceConstraint> precedenceConstraints, Sequence<DtsxForEachVariableMapping> forEachVariableMappings, Sequence<DtsxEventHandler> eventHandlers, Sequence<DtsxBaseExecutableObjectData> objectData, DtsxLiteral executableType, DtsxLiteral refId, Option<DtsxLiteral> threadHint, Option<DtsxLiteral> disableEventHandlers, Option<DtsxLiteral> forceExecValue, Option<DtsxLiteral> execValue, Option<DtsxLiteral> forceExecutionResult, Option<DtsxLiteral> disabled, Option<DtsxLiteral> failPackageOnFailure, Option<DtsxLiteral> failParentOnFailure, Option<DtsxLiteral> maxErrorCount, Option<DtsxLiteral> iSOLevel, Option<DtsxLiteral> localeID, Option<DtsxLiteral> transactionOption, Option<DtsxLiteral> delayValidation, Option<DtsxLiteral> execValueType, Option<DtsxLiteral> description, Option<DtsxLiteral> dTSID, Option<DtsxLiteral> creationName, Option<DtsxLiteral> objectName, Option<DtsxLiteral> executionLocation, Option<DtsxLiteral> executionAddress, Option<DtsxLiteral> taskContact, Option<DtsxLiteral> initExpression, Option<DtsxLiteral> evalExpression, Option<DtsxLiteral> assignExpression, Option<DtsxLiteral> maxConcurrent, Option<DtsxLiteral> lockName, int filler)
            : base(0)
        {
            // The assignments fill all 37 members in parameter order after base(0) has run.
            ForEachEnumerator = forEachEnumerator;
            Variables = variables;
            LoggingOptions = loggingOptions;
            PropertyExpressions = propertyExpressions;
            Executables = executables;
            PrecedenceConstraints = precedenceConstraints;
            ForEachVariableMappings = forEachVariableMappings;
            EventHandlers = eventHandlers;
            ObjectData = objectData;
            ExecutableType = executableType;
            RefId = refId;
            ThreadHint = threadHint;
            DisableEventHandlers = disableEventHandlers;
            ForceExecValue = forceExecValue;
            ExecValue = execValue;
            ForceExecutionResult = forceExecutionResult;
            Disabled = disabled;
            FailPackageOnFailure = failPackageOnFailure;
            FailParentOnFailure = failParentOnFailure;
            MaxErrorCount = maxErrorCount;
            ISOLevel = iSOLevel;
            LocaleID = localeID;
            TransactionOption = transactionOption;
            DelayValidation = delayValidation;
            ExecValueType = execValueType;
            Description = description;
            DTSID = dTSID;
            CreationName = creationName;
            ObjectName = objectName;
            ExecutionLocation = executionLocation;
            ExecutionAddress = executionAddress;
            TaskContact = taskContact;
            InitExpression = initExpression;
            EvalExpression = evalExpression;
            AssignExpression = assignExpression;
            MaxConcurrent = maxConcurrent;
            LockName = lockName;
        }

        /// <summary>
        /// Same validating pattern as the first internal constructor, but it carries a source
        /// LocationInfo by reference on to the located assigning constructor below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxControlFlowExecutable(Sequence<DtsxForEachEnumerator> forEachEnumerator, Sequence<DtsxVariable> variables, Sequence<DtsxLoggingOptions> loggingOptions, Sequence<DtsxPropertyExpression> propertyExpressions, Sequence<DtsxExecutables> executables, Sequence<DtsxPrecedenceConstraint> precedenceConstraints, Sequence<DtsxForEachVariableMapping> forEachVariableMappings, Sequence<DtsxEventHandler> eventHandlers, Sequence<DtsxBaseExecutableObjectData> objectData, DtsxLiteral executableType, DtsxLiteral refId, Option<DtsxLiteral> threadHint, Option<DtsxLiteral> disableEventHandlers, Option<DtsxLiteral> forceExecValue, Option<DtsxLiteral> execValue, Option<DtsxLiteral> forceExecutionResult, Option<DtsxLiteral> disabled, Option<DtsxLiteral> failPackageOnFailure, Option<DtsxLiteral> failParentOnFailure, Option<DtsxLiteral> maxErrorCount, Option<DtsxLiteral> iSOLevel, Option<DtsxLiteral> localeID, Option<DtsxLiteral> transactionOption, Option<DtsxLiteral> delayValidation, Option<DtsxLiteral> execValueType, Option<DtsxLiteral> description, Option<DtsxLiteral> dTSID, Option<DtsxLiteral> creationName, Option<DtsxLiteral> objectName, Option<DtsxLiteral> executionLocation, Option<DtsxLiteral> executionAddress, Option<DtsxLiteral> taskContact, Option<DtsxLiteral> initExpression, Option<DtsxLiteral> evalExpression, Option<DtsxLiteral> assignExpression, Option<DtsxLiteral> maxConcurrent, Option<DtsxLiteral> lockName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(forEachEnumerator, variables, loggingOptions, propertyExpressions, executables, precedenceConstraints, forEachVariableMappings, eventHandlers, objectData, executableType, refId) ? forEachEnumerator : null, variables, loggingOptions, propertyExpressions, executables, precedenceConstraints, forEachVariableMappings, eventHandlers, objectData, executableType, refId, threadHint, disableEventHandlers, forceExecValue, execValue, forceExecutionResult, disabled, failPackageOnFailure, failParentOnFailure, maxErrorCount, iSOLevel, localeID, transactionOption, delayValidation, execValueType, description, dTSID, creationName, objectName, executionLocation, executionAddress, taskContact, initExpression, evalExpression, assignExpression, maxConcurrent, lockName)
        {
        }

        /// <summary>
        /// Assigning constructor for the located case. It passes false as the base's isError flag,
        /// the same flag the located error-node constructor sets to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxControlFlowExecutable(ref LocationInfo locationInfo, Sequence<DtsxForEachEnumerator> forEachEnumerator, Sequence<DtsxVariable> variables, Sequence<DtsxLoggingOptions> loggingOptions, Sequence<DtsxPropertyExpression> propertyExpressions, Sequence<DtsxExecutables> executables, Sequence<DtsxPrecedenceConstraint> precedenceConstraints, Sequence<DtsxForEachVariableMapping> forEachVariableMappings, Sequence<DtsxEventHandler> eventHandlers, Sequence<DtsxBaseExecutableObjectData> objectData, DtsxLiteral executableType, DtsxLiteral refId, Option<DtsxLiteral> threadHint, Option<DtsxLiteral> disableEventHandlers, Option<DtsxLiteral> forceExecValue, Option<DtsxLiteral> execValue, Option<DtsxLiteral> forceExecutionResult, Option<DtsxLiteral> disabled, Option<DtsxLiteral> failPackageOnFailure, Option<DtsxLiteral> failParentOnFailure, Option<DtsxLiteral> maxErrorCount, Option<DtsxLiteral> iSOLevel, Option<DtsxLiteral> localeID, Option<DtsxLiteral> transactionOption, Option<DtsxLiteral> delayValidation, Option<DtsxLiteral> execValueType, Option<DtsxLiteral> description, Option<DtsxLiteral> dTSID, Option<DtsxLiteral> creationName, Option<DtsxLiteral> objectName, Option<DtsxLiteral> executionLocation, Option<DtsxLiteral> executionAddress, Option<DtsxLiteral> taskContact, Option<DtsxLiteral> initExpression, Option<DtsxLiteral> evalExpression, Option<DtsxLiteral> assignExpression, Option<DtsxLiteral> maxConcurrent, Option<DtsxLiteral> lockName)
            : base(ref locationInfo, false)
        {
            ForEachEnumerator = forEachEnumerator;
            Variables = variables;
            LoggingOptions = loggingOptions;
            PropertyExpressions = propertyExpressions;
            Executables = executables;
            PrecedenceConstraints = precedenceConstraints;
            ForEachVariableMappings = forEachVariableMappings;
            EventHandlers = eventHandlers;
            ObjectData = objectData;
            ExecutableType = executableType;
            RefId = refId;
            ThreadHint = threadHint;
            DisableEventHandlers = disableEventHandlers;
            ForceExecValue = forceExecValue;
            ExecValue = execValue;
            ForceExecutionResult = forceExecutionResult;
            Disabled = disabled;
            FailPackageOnFailure = failPackageOnFailure;
            FailParentOnFailure = failParentOnFailure;
            MaxErrorCount = maxErrorCount;
            ISOLevel = iSOLevel;
            LocaleID = localeID;
            TransactionOption = transactionOption;
            DelayValidation = delayValidation;
            ExecValueType = execValueType;
            Description = description;
            DTSID = dTSID;
            CreationName = creationName;
            ObjectName = objectName;
            ExecutionLocation = executionLocation;
            ExecutionAddress = executionAddress;
            TaskContact = taskContact;
            InitExpression = initExpression;
            EvalExpression = evalExpression;
            AssignExpression = assignExpression;
            MaxConcurrent = maxConcurrent;
            LockName = lockName;
        }

        /// <summary>
        /// Lets a derived type pick the isError flag itself; no members are assigned, so every
        /// member field keeps its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxControlFlowExecutable(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error-node constructor that NodeFactory uses for a run of plain text; like every error
        /// constructor it assigns no member, leaving the sequences and required literals null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxControlFlowExecutable(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor that NodeFactory uses for a location; it always passes true as
        /// isError and assigns no member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxControlFlowExecutable(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps a single PlainAtom through the base; the members are left unassigned here as well.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxControlFlowExecutable(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Type code for this node kind; the Builder's TypeId returns the same DtsxConstants value,
        /// and the two have to agree.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => DtsxConstants.ControlFlowExecutable;

        /// <summary>
        /// Exposes member number index to the AST traversal. Indexes 0 to 8 are the sequences, 9
        /// and 10 the required literals, and 11 to 36 the optional attributes, in the order of the
        /// constructor parameters and of the Serializer. Sequences and Options fill the slot
        /// themselves, while the two required literals are passed to slot.Fill.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return ForEachEnumerator.Fill(ref slot);
                case 1: return Variables.Fill(ref slot);
                case 2: return LoggingOptions.Fill(ref slot);
                case 3: return PropertyExpressions.Fill(ref slot);
                case 4: return Executables.Fill(ref slot);
                case 5: return PrecedenceConstraints.Fill(ref slot);
                case 6: return ForEachVariableMappings.Fill(ref slot);
                case 7: return EventHandlers.Fill(ref slot);
                case 8: return ObjectData.Fill(ref slot);
                case 9: return slot.Fill(ExecutableType);
                case 10: return slot.Fill(RefId);
                case 11: return ThreadHint.Fill(ref slot);
                case 12: return DisableEventHandlers.Fill(ref slot);
                case 13: return ForceExecValue.Fill(ref slot);
                case 14: return ExecValue.Fill(ref slot);
                case 15: return ForceExecutionResult.Fill(ref slot);
                case 16: return Disabled.Fill(ref slot);
                case 17: return FailPackageOnFailure.Fill(ref slot);
                case 18: return FailParentOnFailure.Fill(ref slot);
                case 19: return MaxErrorCount.Fill(ref slot);
                case 20: return ISOLevel.Fill(ref slot);
                case 21: return LocaleID.Fill(ref slot);
                case 22: return TransactionOption.Fill(ref slot);
                case 23: return DelayValidation.Fill(ref slot);
                case 24: return ExecValueType.Fill(ref slot);
                case 25: return Description.Fill(ref slot);
                case 26: return DTSID.Fill(ref slot);
                case 27: return CreationName.Fill(ref slot);
                case 28: return ObjectName.Fill(ref slot);
                case 29: return ExecutionLocation.Fill(ref slot);
                case 30: return ExecutionAddress.Fill(ref slot);
                case 31: return TaskContact.Fill(ref slot);
                case 32: return InitExpression.Fill(ref slot);
                case 33: return EvalExpression.Fill(ref slot);
                case 34: return AssignExpression.Fill(ref slot);
                case 35: return MaxConcurrent.Fill(ref slot);
                case 36: return LockName.Fill(ref slot);
                // Any index outside 0 to 36 lands here, which matches SlotCount of 37.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Has to equal the number of cases in GetSlot; adding a member means updating both,
        /// together with the constructors, the Serializer, Copy, Replace and the Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 37;

        /// <summary>
        /// The ??= stores the NodeFactory in the static field on the first read, so later reads
        /// return that same instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<DtsxControlFlowExecutable, Builder> Factory => factory ??= new NodeFactory();

        /// <summary>
        /// Returns a new node that takes every argument that is not null and keeps the current
        /// member otherwise, so Copy() with no arguments duplicates all members. Example:
        /// Copy(refId: r) keeps the other 36 members and replaces only RefId. A null argument
        /// therefore cannot clear a member. The new node is built through DtsxEmit and then
        /// registered with TrackCopy using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxControlFlowExecutable Copy(Sequence<DtsxForEachEnumerator> forEachEnumerator = null, Sequence<DtsxVariable> variables = null, Sequence<DtsxLoggingOptions> loggingOptions = null, Sequence<DtsxPropertyExpression> propertyExpressions = null, Sequence<DtsxExecutables> executables = null, Sequence<DtsxPrecedenceConstraint> precedenceConstraints = null, Sequence<DtsxForEachVariableMapping> forEachVariableMappings = null, Sequence<DtsxEventHandler> eventHandlers = null, Sequence<DtsxBaseExecutableObjectData> objectData = null, DtsxLiteral executableType = null, DtsxLiteral refId = null, Option<DtsxLiteral>? threadHint = null, Option<DtsxLiteral>? disableEventHandlers = null, Option<DtsxLiteral>? forceExecValue = null, Option<DtsxLiteral>? execValue = null, Option<DtsxLiteral>? forceExecutionResult = null, Option<DtsxLiteral>? disabled = null, Option<DtsxLiteral>? failPackageOnFailure = null, Option<DtsxLiteral>? failParentOnFailure = null, Option<DtsxLiteral>? maxErrorCount = null, Option<DtsxLiteral>? iSOLevel = null, Option<DtsxLiteral>? localeID = null, Option<DtsxLiteral>? transactionOption = null, Option<DtsxLiteral>? delayValidation = null, Option<DtsxLiteral>? execValueType = null, Option<DtsxLiteral>? description = null, Option<DtsxLiteral>? dTSID = null, Option<DtsxLiteral>? creationName = null, Option<DtsxLiteral>? objectName = null, Option<DtsxLiteral>? executionLocation = null, Option<DtsxLiteral>? executionAddress = null, Option<DtsxLiteral>? taskContact = null, Option<DtsxLiteral>? initExpression = null, Option<DtsxLiteral>? evalExpression = null, Option<DtsxLiteral>? assignExpression = null, Option<DtsxLiteral>? maxConcurrent = null, Option<DtsxLiteral>? lockName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // CreateControlFlowExecutable takes the sequences before executableType and refId, the
            // reverse of ControlFlowExecutable used by ReadFrom and BuildImpl, so the arguments
            // here follow the constructor order.
            var copy = DtsxEmit.Instance.CreateControlFlowExecutable(
                forEachEnumerator ?? ForEachEnumerator,
                variables ?? Variables,
                loggingOptions ?? LoggingOptions,
                propertyExpressions ?? PropertyExpressions,
                executables ?? Executables,
                precedenceConstraints ?? PrecedenceConstraints,
                forEachVariableMappings ?? ForEachVariableMappings,
                eventHandlers ?? EventHandlers,
                objectData ?? ObjectData,
                executableType ?? ExecutableType,
                refId ?? RefId,
                threadHint ?? ThreadHint,
                disableEventHandlers ?? DisableEventHandlers,
                forceExecValue ?? ForceExecValue,
                execValue ?? ExecValue,
                forceExecutionResult ?? ForceExecutionResult,
                disabled ?? Disabled,
                failPackageOnFailure ?? FailPackageOnFailure,
                failParentOnFailure ?? FailParentOnFailure,
                maxErrorCount ?? MaxErrorCount,
                iSOLevel ?? ISOLevel,
                localeID ?? LocaleID,
                transactionOption ?? TransactionOption,
                delayValidation ?? DelayValidation,
                execValueType ?? ExecValueType,
                description ?? Description,
                dTSID ?? DTSID,
                creationName ?? CreationName,
                objectName ?? ObjectName,
                executionLocation ?? ExecutionLocation,
                executionAddress ?? ExecutionAddress,
                taskContact ?? TaskContact,
                initExpression ?? InitExpression,
                evalExpression ?? EvalExpression,
                assignExpression ?? AssignExpression,
                maxConcurrent ?? MaxConcurrent,
                lockName ?? LockName);
            // TrackCopy receives the finished node and the token source, which is null when the
            // caller passed none.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node from whatever ctx.Apply returns for each member, visited in slot
        /// order, so a replacement the context supplies for any sequence, required literal or
        /// optional literal ends up in the new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return DtsxEmit.Instance.CreateControlFlowExecutable(
                ctx.Apply<DtsxForEachEnumerator>(ForEachEnumerator),
                ctx.Apply<DtsxVariable>(Variables),
                ctx.Apply<DtsxLoggingOptions>(LoggingOptions),
                ctx.Apply<DtsxPropertyExpression>(PropertyExpressions),
                ctx.Apply<DtsxExecutables>(Executables),
                ctx.Apply<DtsxPrecedenceConstraint>(PrecedenceConstraints),
                ctx.Apply<DtsxForEachVariableMapping>(ForEachVariableMappings),
                ctx.Apply<DtsxEventHandler>(EventHandlers),
                ctx.Apply<DtsxBaseExecutableObjectData>(ObjectData),
                ctx.Apply<DtsxLiteral>(ExecutableType),
                ctx.Apply<DtsxLiteral>(RefId),
                ctx.Apply<DtsxLiteral>(ThreadHint),
                ctx.Apply<DtsxLiteral>(DisableEventHandlers),
                ctx.Apply<DtsxLiteral>(ForceExecValue),
                ctx.Apply<DtsxLiteral>(ExecValue),
                ctx.Apply<DtsxLiteral>(ForceExecutionResult),
                ctx.Apply<DtsxLiteral>(Disabled),
                ctx.Apply<DtsxLiteral>(FailPackageOnFailure),
                ctx.Apply<DtsxLiteral>(FailParentOnFailure),
                ctx.Apply<DtsxLiteral>(MaxErrorCount),
                ctx.Apply<DtsxLiteral>(ISOLevel),
                ctx.Apply<DtsxLiteral>(LocaleID),
                ctx.Apply<DtsxLiteral>(TransactionOption),
                ctx.Apply<DtsxLiteral>(DelayValidation),
                ctx.Apply<DtsxLiteral>(ExecValueType),
                ctx.Apply<DtsxLiteral>(Description),
                ctx.Apply<DtsxLiteral>(DTSID),
                ctx.Apply<DtsxLiteral>(CreationName),
                ctx.Apply<DtsxLiteral>(ObjectName),
                ctx.Apply<DtsxLiteral>(ExecutionLocation),
                ctx.Apply<DtsxLiteral>(ExecutionAddress),
                ctx.Apply<DtsxLiteral>(TaskContact),
                ctx.Apply<DtsxLiteral>(InitExpression),
                ctx.Apply<DtsxLiteral>(EvalExpression),
                ctx.Apply<DtsxLiteral>(AssignExpression),
                ctx.Apply<DtsxLiteral>(MaxConcurrent),
                ctx.Apply<DtsxLiteral>(LockName));
        }

        /// <summary>
        /// Supplies the generic factory with this type's error nodes and builders; in this type it
        /// is reached only through the static Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DtsxControlFlowExecutable, Builder>
        {
            /// <summary>
            /// Both CreateErrorNode overloads go through the error constructors, so the nodes they
            /// return have no members assigned.
            /// </summary>
            protected override DtsxControlFlowExecutable CreateErrorNode(ref LocationInfo location)
            {
                return new DtsxControlFlowExecutable(ref location);
            }

            protected override DtsxControlFlowExecutable CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DtsxControlFlowExecutable(text);
            }

            /// <summary>
            /// Wraps an existing node in a Builder, which starts from that node's members and later
            /// builds a changed copy through Origin.Copy.
            /// </summary>
            public override Builder CreateBuilder(DtsxControlFlowExecutable node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Binary serializer for this node, exported through MEF as an ISerializerDelegate so that
        /// composition can discover it; it writes and reads the members as one ordered stream.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<DtsxControlFlowExecutable>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the members in exactly the order CreateObject reads them back: nine
            /// sequences, the two required literals through ctx.Write, then the 26 Options.
            /// CreateObject reads by position alone, so swapping two lines in either method shifts
            /// values into the wrong members.
            /// </summary>
            protected override void WriteChildren(DtsxControlFlowExecutable node, SerializerContext ctx)
            {
                SequenceExt.Serialize(node.ForEachEnumerator, ctx);
                SequenceExt.Serialize(node.Variables, ctx);
                SequenceExt.Serialize(node.LoggingOptions, ctx);
                SequenceExt.Serialize(node.PropertyExpressions, ctx);
                SequenceExt.Serialize(node.Executables, ctx);
                SequenceExt.Serialize(node.PrecedenceConstraints, ctx);
                SequenceExt.Serialize(node.ForEachVariableMappings, ctx);
                SequenceExt.Serialize(node.EventHandlers, ctx);
                SequenceExt.Serialize(node.ObjectData, ctx);
                // The required literals are written as plain nodes and read back with a cast to
                // DtsxLiteral, while the optional ones use Option serialization on both sides.
                ctx.Write(node.ExecutableType);
                ctx.Write(node.RefId);
                node.ThreadHint.Serialize(ctx);
                node.DisableEventHandlers.Serialize(ctx);
                node.ForceExecValue.Serialize(ctx);
                node.ExecValue.Serialize(ctx);
                node.ForceExecutionResult.Serialize(ctx);
                node.Disabled.Serialize(ctx);
                node.FailPackageOnFailure.Serialize(ctx);
                node.FailParentOnFailure.Serialize(ctx);
                node.MaxErrorCount.Serialize(ctx);
                node.ISOLevel.Serialize(ctx);
                node.LocaleID.Serialize(ctx);
                node.TransactionOption.Serialize(ctx);
                node.DelayValidation.Serialize(ctx);
                node.ExecValueType.Serialize(ctx);
                node.Description.Serialize(ctx);
                node.DTSID.Serialize(ctx);
                node.CreationName.Serialize(ctx);
                node.ObjectName.Serialize(ctx);
                node.ExecutionLocation.Serialize(ctx);
                node.ExecutionAddress.Serialize(ctx);
                node.TaskContact.Serialize(ctx);
                node.InitExpression.Serialize(ctx);
                node.EvalExpression.Serialize(ctx);
                node.AssignExpression.Serialize(ctx);
                node.MaxConcurrent.Serialize(ctx);
                node.LockName.Serialize(ctx);
            }

            /// <summary>
            /// Reads the members back in write order and calls the assigning constructor with the
            /// trailing 0, so the internal validating constructors and MemberValidation are not
            /// involved in deserialization.
            /// </summary>
            protected override DtsxControlFlowExecutable CreateObject(SerializerContext ctx)
            {
                // The 26 Option reads must stay aligned one-to-one with the 26 Option writes in
                // WriteChildren, from ThreadHint through LockName.
                return new DtsxControlFlowExecutable(
                    Sequence<DtsxForEachEnumerator>.Read(ctx),
                    Sequence<DtsxVariable>.Read(ctx),
                    Sequence<DtsxLoggingOptions>.Read(ctx),
                    Sequence<DtsxPropertyExpression>.Read(ctx),
                    Sequence<DtsxExecutables>.Read(ctx),
                    Sequence<DtsxPrecedenceConstraint>.Read(ctx),
                    Sequence<DtsxForEachVariableMapping>.Read(ctx),
                    Sequence<DtsxEventHandler>.Read(ctx),
                    Sequence<DtsxBaseExecutableObjectData>.Read(ctx),
                    (DtsxLiteral)ctx.Read(),
                    (DtsxLiteral)ctx.Read(),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    0);
            }
        }

        /// <summary>
        /// Mutable builder for the node. Each sequence is held as a Sequence plus a SequenceBuilder
        /// created on demand, and each literal as a BaseBuilder.Member that can carry a plain value
        /// or a nested builder. BuildImpl prefers a builder's Build output over the stored value
        /// for every member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DtsxControlFlowExecutable>
        {
            /// <summary>
            /// Each sequence has a paired builder field; the builder stays null until its property
            /// is read and is dropped when the plain sequence is set.
            /// </summary>
            private Sequence<DtsxForEachEnumerator> forEachEnumerator;
            private SequenceBuilder<DtsxForEachEnumerator> forEachEnumeratorBuilder;
            private Sequence<DtsxVariable> variables;
            private SequenceBuilder<DtsxVariable> variablesBuilder;
            private Sequence<DtsxLoggingOptions> loggingOptions;
            private SequenceBuilder<DtsxLoggingOptions> loggingOptionsBuilder;
            private Sequence<DtsxPropertyExpression> propertyExpressions;
            private SequenceBuilder<DtsxPropertyExpression> propertyExpressionsBuilder;
            private Sequence<DtsxExecutables> executables;
            private SequenceBuilder<DtsxExecutables> executablesBuilder;
            private Sequence<DtsxPrecedenceConstraint> precedenceConstraints;
            private SequenceBuilder<DtsxPrecedenceConstraint> precedenceConstraintsBuilder;
            private Sequence<DtsxForEachVariableMapping> forEachVariableMappings;
            private SequenceBuilder<DtsxForEachVariableMapping> forEachVariableMappingsBuilder;
            private Sequence<DtsxEventHandler> eventHandlers;
            private SequenceBuilder<DtsxEventHandler> eventHandlersBuilder;
            private Sequence<DtsxBaseExecutableObjectData> objectData;
            private SequenceBuilder<DtsxBaseExecutableObjectData> objectDataBuilder;
            /// <summary>
            /// Member fields for the literals; they are handed out by reference to GetBuilder and
            /// CreateMemberProxy so those helpers can work on this builder's own field rather than
            /// a copy.
            /// </summary>
            private BaseBuilder.Member<DtsxLiteral> executableType;
            private BaseBuilder.Member<DtsxLiteral> refId;
            private BaseBuilder.Member<DtsxLiteral> threadHint;
            private BaseBuilder.Member<DtsxLiteral> disableEventHandlers;
            private BaseBuilder.Member<DtsxLiteral> forceExecValue;
            private BaseBuilder.Member<DtsxLiteral> execValue;
            private BaseBuilder.Member<DtsxLiteral> forceExecutionResult;
            private BaseBuilder.Member<DtsxLiteral> disabled;
            private BaseBuilder.Member<DtsxLiteral> failPackageOnFailure;
            private BaseBuilder.Member<DtsxLiteral> failParentOnFailure;
            private BaseBuilder.Member<DtsxLiteral> maxErrorCount;
            private BaseBuilder.Member<DtsxLiteral> iSOLevel;
            private BaseBuilder.Member<DtsxLiteral> localeID;
            private BaseBuilder.Member<DtsxLiteral> transactionOption;
            private BaseBuilder.Member<DtsxLiteral> delayValidation;
            private BaseBuilder.Member<DtsxLiteral> execValueType;
            private BaseBuilder.Member<DtsxLiteral> description;
            private BaseBuilder.Member<DtsxLiteral> dTSID;
            private BaseBuilder.Member<DtsxLiteral> creationName;
            private BaseBuilder.Member<DtsxLiteral> objectName;
            private BaseBuilder.Member<DtsxLiteral> executionLocation;
            private BaseBuilder.Member<DtsxLiteral> executionAddress;
            private BaseBuilder.Member<DtsxLiteral> taskContact;
            private BaseBuilder.Member<DtsxLiteral> initExpression;
            private BaseBuilder.Member<DtsxLiteral> evalExpression;
            private BaseBuilder.Member<DtsxLiteral> assignExpression;
            private BaseBuilder.Member<DtsxLiteral> maxConcurrent;
            private BaseBuilder.Member<DtsxLiteral> lockName;

            /// <summary>
            /// With an origin, starts from its members: sequences and required literals are copied
            /// as they are, and each optional attribute only when it holds a value, leaving the
            /// member empty otherwise. Fields are set directly rather than through the properties,
            /// so these assignments do not call SetModified.
            /// </summary>
            public Builder(DtsxControlFlowExecutable origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    forEachEnumerator = origin.ForEachEnumerator;
                    variables = origin.Variables;
                    loggingOptions = origin.LoggingOptions;
                    propertyExpressions = origin.PropertyExpressions;
                    executables = origin.Executables;
                    precedenceConstraints = origin.PrecedenceConstraints;
                    forEachVariableMappings = origin.ForEachVariableMappings;
                    eventHandlers = origin.EventHandlers;
                    objectData = origin.ObjectData;
                    // The required literals are stored without the null check that the
                    // ExecutableType and RefId setters apply.
                    executableType.Value = origin.ExecutableType;
                    refId.Value = origin.RefId;
                    // HasValue guards each optional read, so an attribute missing on the origin
                    // leaves the member untouched instead of storing a value.
                    if (origin.ThreadHint.HasValue)
                        threadHint.Value = origin.ThreadHint.Value;
                    if (origin.DisableEventHandlers.HasValue)
                        disableEventHandlers.Value = origin.DisableEventHandlers.Value;
                    if (origin.ForceExecValue.HasValue)
                        forceExecValue.Value = origin.ForceExecValue.Value;
                    if (origin.ExecValue.HasValue)
                        execValue.Value = origin.ExecValue.Value;
                    if (origin.ForceExecutionResult.HasValue)
                        forceExecutionResult.Value = origin.ForceExecutionResult.Value;
                    if (origin.Disabled.HasValue)
                        disabled.Value = origin.Disabled.Value;
                    if (origin.FailPackageOnFailure.HasValue)
                        failPackageOnFailure.Value = origin.FailPackageOnFailure.Value;
                    if (origin.FailParentOnFailure.HasValue)
                        failParentOnFailure.Value = origin.FailParentOnFailure.Value;
                    if (origin.MaxErrorCount.HasValue)
                        maxErrorCount.Value = origin.MaxErrorCount.Value;
                    if (origin.ISOLevel.HasValue)
                        iSOLevel.Value = origin.ISOLevel.Value;
                    if (origin.LocaleID.HasValue)
                        localeID.Value = origin.LocaleID.Value;
                    if (origin.TransactionOption.HasValue)
                        transactionOption.Value = origin.TransactionOption.Value;
                    if (origin.DelayValidation.HasValue)
                        delayValidation.Value = origin.DelayValidation.Value;
                    if (origin.ExecValueType.HasValue)
                        execValueType.Value = origin.ExecValueType.Value;
                    if (origin.Description.HasValue)
                        description.Value = origin.Description.Value;
                    if (origin.DTSID.HasValue)
                        dTSID.Value = origin.DTSID.Value;
                    if (origin.CreationName.HasValue)
                        creationName.Value = origin.CreationName.Value;
                    if (origin.ObjectName.HasValue)
                        objectName.Value = origin.ObjectName.Value;
                    if (origin.ExecutionLocation.HasValue)
                        executionLocation.Value = origin.ExecutionLocation.Value;
                    if (origin.ExecutionAddress.HasValue)
                        executionAddress.Value = origin.ExecutionAddress.Value;
                    if (origin.TaskContact.HasValue)
                        taskContact.Value = origin.TaskContact.Value;
                    if (origin.InitExpression.HasValue)
                        initExpression.Value = origin.InitExpression.Value;
                    if (origin.EvalExpression.HasValue)
                        evalExpression.Value = origin.EvalExpression.Value;
                    if (origin.AssignExpression.HasValue)
                        assignExpression.Value = origin.AssignExpression.Value;
                    if (origin.MaxConcurrent.HasValue)
                        maxConcurrent.Value = origin.MaxConcurrent.Value;
                    if (origin.LockName.HasValue)
                        lockName.Value = origin.LockName.Value;
                }
            }

            /// <summary>
            /// Has to match AstType on the node.
            /// </summary>
            public override int TypeId => DtsxConstants.ControlFlowExecutable;

            /// <summary>
            /// Created on first read from the current sequence; once it exists, BuildImpl uses its
            /// Build result instead of the plain field.
            /// </summary>
            public SequenceBuilder<DtsxForEachEnumerator> ForEachEnumeratorBuilder => forEachEnumeratorBuilder ??= CreateSequenceBuilder(forEachEnumerator);

            /// <summary>
            /// Setting the sequence replaces it, marks the builder modified and drops any sequence
            /// builder, so edits made earlier through ForEachEnumeratorBuilder are lost; read the
            /// builder property again after setting to start from the new sequence. The other eight
            /// sequence properties follow the same pattern.
            /// </summary>
            public Sequence<DtsxForEachEnumerator> ForEachEnumerator
            {
                get => forEachEnumerator;
                set
                {
                    forEachEnumerator = value;
                    SetModified();
                    forEachEnumeratorBuilder = null;
                }
            }

            /// <summary>
            /// Same lazy creation as ForEachEnumeratorBuilder, based on whatever sequence is stored
            /// when it is first read.
            /// </summary>
            public SequenceBuilder<DtsxVariable> VariablesBuilder => variablesBuilder ??= CreateSequenceBuilder(variables);

            public Sequence<DtsxVariable> Variables
            {
                get => variables;
                set
                {
                    variables = value;
                    SetModified();
                    variablesBuilder = null;
                }
            }

            public SequenceBuilder<DtsxLoggingOptions> LoggingOptionsBuilder => loggingOptionsBuilder ??= CreateSequenceBuilder(loggingOptions);

            public Sequence<DtsxLoggingOptions> LoggingOptions
            {
                get => loggingOptions;
                set
                {
                    loggingOptions = value;
                    SetModified();
                    loggingOptionsBuilder = null;
                }
            }

            public SequenceBuilder<DtsxPropertyExpression> PropertyExpressionsBuilder => propertyExpressionsBuilder ??= CreateSequenceBuilder(propertyExpressions);

            public Sequence<DtsxPropertyExpression> PropertyExpressions
            {
                get => propertyExpressions;
                set
                {
                    propertyExpressions = value;
                    SetModified();
                    propertyExpressionsBuilder = null;
                }
            }

            /// <summary>
            /// For nested executables the same rule applies: set Executables before reading
            /// ExecutablesBuilder, never after, or the builder's pending changes are discarded.
            /// </summary>
            public SequenceBuilder<DtsxExecutables> ExecutablesBuilder => executablesBuilder ??= CreateSequenceBuilder(executables);

            public Sequence<DtsxExecutables> Executables
            {
                get => executables;
                set
                {
                    executables = value;
                    SetModified();
                    executablesBuilder = null;
                }
            }

            public SequenceBuilder<DtsxPrecedenceConstraint> PrecedenceConstraintsBuilder => precedenceConstraintsBuilder ??= CreateSequenceBuilder(precedenceConstraints);

            public Sequence<DtsxPrecedenceConstraint> PrecedenceConstraints
            {
                get => precedenceConstraints;
                set
                {
                    precedenceConstraints = value;
                    SetModified();
                    precedenceConstraintsBuilder = null;
                }
            }

            public SequenceBuilder<DtsxForEachVariableMapping> ForEachVariableMappingsBuilder => forEachVariableMappingsBuilder ??= CreateSequenceBuilder(forEachVariableMappings);

            public Sequence<DtsxForEachVariableMapping> ForEachVariableMappings
            {
                get => forEachVariableMappings;
                set
                {
                    forEachVariableMappings = value;
                    SetModified();
                    forEachVariableMappingsBuilder = null;
                }
            }

            public SequenceBuilder<DtsxEventHandler> EventHandlersBuilder => eventHandlersBuilder ??= CreateSequenceBuilder(eventHandlers);

            public Sequence<DtsxEventHandler> EventHandlers
            {
                get => eventHandlers;
                set
                {
                    eventHandlers = value;
                    SetModified();
                    eventHandlersBuilder = null;
                }
            }

            /// <summary>
            /// ObjectData is the last sequence that BuildImpl resolves, with the same builder-first
            /// rule.
            /// </summary>
            public SequenceBuilder<DtsxBaseExecutableObjectData> ObjectDataBuilder => objectDataBuilder ??= CreateSequenceBuilder(objectData);

            public Sequence<DtsxBaseExecutableObjectData> ObjectData
            {
                get => objectData;
                set
                {
                    objectData = value;
                    SetModified();
                    objectDataBuilder = null;
                }
            }

            /// <summary>
            /// Required member: the setter throws ArgumentNullException for null, unlike the
            /// setters of the optional literals, which pass null on to SetValue.
            /// </summary>
            public DtsxLiteral ExecutableType
            {
                get => executableType.Value;
                set => executableType.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ExecutableType value can't be null."), this);
            }

            /// <summary>
            /// Returns a builder for ExecutableType made through the given factory; the member
            /// field is passed by reference so the helper can read and update it in place.
            /// </summary>
            public TBuilder GetExecutableTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref executableType);
            }

            public void SetExecutableTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                executableType.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            /// <summary>
            /// The lambda returns the field by ref, so the proxy reads and writes the member stored
            /// in this builder rather than a snapshot of it.
            /// </summary>
            public MemberProxy<DtsxLiteral> GetExecutableTypeSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.executableType);
            }

            /// <summary>
            /// Same required-member rule as ExecutableType: the setter rejects null before SetValue
            /// runs.
            /// </summary>
            public DtsxLiteral RefId
            {
                get => refId.Value;
                set => refId.SetValue(value ?? throw new ArgumentNullException(nameof(value), "RefId value can't be null."), this);
            }

            public TBuilder GetRefIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref refId);
            }

            public void SetRefIdBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                refId.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetRefIdSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.refId);
            }

            /// <summary>
            /// Optional member: the setter passes null through without a check, and BuildImpl wraps
            /// whatever the member yields, null included, in Option.New when copying from an
            /// origin.
            /// </summary>
            public DtsxLiteral ThreadHint
            {
                get => threadHint.Value;
                set => threadHint.SetValue(value, this);
            }

            /// <summary>
            /// BuildImpl checks threadHint.Builder first and uses its Build result ahead of the
            /// stored value; the same holds for every optional member below.
            /// </summary>
            public TBuilder GetThreadHintBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref threadHint);
            }

            public void SetThreadHintBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                threadHint.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetThreadHintSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.threadHint);
            }

            public DtsxLiteral DisableEventHandlers
            {
                get => disableEventHandlers.Value;
                set => disableEventHandlers.SetValue(value, this);
            }

            public TBuilder GetDisableEventHandlersBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref disableEventHandlers);
            }

            public void SetDisableEventHandlersBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                disableEventHandlers.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetDisableEventHandlersSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.disableEventHandlers);
            }

            public DtsxLiteral ForceExecValue
            {
                get => forceExecValue.Value;
                set => forceExecValue.SetValue(value, this);
            }

            public TBuilder GetForceExecValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref forceExecValue);
            }

            public void SetForceExecValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                forceExecValue.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetForceExecValueSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.forceExecValue);
            }

            public DtsxLiteral ExecValue
            {
                get => execValue.Value;
                set => execValue.SetValue(value, this);
            }

            public TBuilder GetExecValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref execValue);
            }

            public void SetExecValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                execValue.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetExecValueSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.execValue);
            }

            /// <summary>
            /// Like the other optional members, this one has a value property, a builder getter and
            /// setter, and a slot proxy, all working on the same member field.
            /// </summary>
            public DtsxLiteral ForceExecutionResult
            {
                get => forceExecutionResult.Value;
                set => forceExecutionResult.SetValue(value, this);
            }

            public TBuilder GetForceExecutionResultBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref forceExecutionResult);
            }

            public void SetForceExecutionResultBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                forceExecutionResult.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetForceExecutionResultSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.forceExecutionResult);
            }

            public DtsxLiteral Disabled
            {
                get => disabled.Value;
                set => disabled.SetValue(value, this);
            }

            public TBuilder GetDisabledBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref disabled);
            }

            public void SetDisabledBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                disabled.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetDisabledSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.disabled);
            }

            public DtsxLiteral FailPackageOnFailure
            {
                get => failPackageOnFailure.Value;
                set => failPackageOnFailure.SetValue(value, this);
            }

            public TBuilder GetFailPackageOnFailureBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref failPackageOnFailure);
            }

            public void SetFailPackageOnFailureBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                failPackageOnFailure.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetFailPackageOnFailureSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.failPackageOnFailure);
            }

            public DtsxLiteral FailParentOnFailure
            {
                get => failParentOnFailure.Value;
                set => failParentOnFailure.SetValue(value, this);
            }

            public TBuilder GetFailParentOnFailureBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref failParentOnFailure);
            }

            public void SetFailParentOnFailureBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                failParentOnFailure.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetFailParentOnFailureSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.failParentOnFailure);
            }

            /// <summary>
            /// MaxErrorCount is kept as a literal, so the builder stores its text form and does no
            /// numeric check.
            /// </summary>
            public DtsxLiteral MaxErrorCount
            {
                get => maxErrorCount.Value;
                set => maxErrorCount.SetValue(value, this);
            }

            public TBuilder GetMaxErrorCountBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref maxErrorCount);
            }

            public void SetMaxErrorCountBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                maxErrorCount.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetMaxErrorCountSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.maxErrorCount);
            }

            public DtsxLiteral ISOLevel
            {
                get => iSOLevel.Value;
                set => iSOLevel.SetValue(value, this);
            }

            public TBuilder GetISOLevelBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref iSOLevel);
            }

            public void SetISOLevelBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                iSOLevel.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetISOLevelSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.iSOLevel);
            }

            public DtsxLiteral LocaleID
            {
                get => localeID.Value;
                set => localeID.SetValue(value, this);
            }

            public TBuilder GetLocaleIDBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref localeID);
            }

            public void SetLocaleIDBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                localeID.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetLocaleIDSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.localeID);
            }

            public DtsxLiteral TransactionOption
            {
                get => transactionOption.Value;
                set => transactionOption.SetValue(value, this);
            }

            public TBuilder GetTransactionOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref transactionOption);
            }

            public void SetTransactionOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                transactionOption.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetTransactionOptionSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.transactionOption);
            }

            public DtsxLiteral DelayValidation
            {
                get => delayValidation.Value;
                set => delayValidation.SetValue(value, this);
            }

            public TBuilder GetDelayValidationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref delayValidation);
            }

            public void SetDelayValidationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                delayValidation.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetDelayValidationSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.delayValidation);
            }

            /// <summary>
            /// ExecValueType is independent of ExecValue; the builder keeps and builds each member
            /// separately.
            /// </summary>
            public DtsxLiteral ExecValueType
            {
                get => execValueType.Value;
                set => execValueType.SetValue(value, this);
            }

            public TBuilder GetExecValueTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref execValueType);
            }

            public void SetExecValueTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                execValueType.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetExecValueTypeSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.execValueType);
            }

            public DtsxLiteral Description
            {
                get => description.Value;
                set => description.SetValue(value, this);
            }

            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref description);
            }

            public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                description.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetDescriptionSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.description);
            }

            public DtsxLiteral DTSID
            {
                get => dTSID.Value;
                set => dTSID.SetValue(value, this);
            }

            public TBuilder GetDTSIDBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref dTSID);
            }

            public void SetDTSIDBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                dTSID.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetDTSIDSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.dTSID);
            }

            public DtsxLiteral CreationName
            {
                get => creationName.Value;
                set => creationName.SetValue(value, this);
            }

            public TBuilder GetCreationNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref creationName);
            }

            public void SetCreationNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                creationName.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetCreationNameSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.creationName);
            }

            public DtsxLiteral ObjectName
            {
                get => objectName.Value;
                set => objectName.SetValue(value, this);
            }

            public TBuilder GetObjectNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref objectName);
            }

            public void SetObjectNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                objectName.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetObjectNameSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.objectName);
            }

            public DtsxLiteral ExecutionLocation
            {
                get => executionLocation.Value;
                set => executionLocation.SetValue(value, this);
            }

            public TBuilder GetExecutionLocationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref executionLocation);
            }

            public void SetExecutionLocationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                executionLocation.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetExecutionLocationSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.executionLocation);
            }

            public DtsxLiteral ExecutionAddress
            {
                get => executionAddress.Value;
                set => executionAddress.SetValue(value, this);
            }

            public TBuilder GetExecutionAddressBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref executionAddress);
            }

            public void SetExecutionAddressBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                executionAddress.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetExecutionAddressSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.executionAddress);
            }

            public DtsxLiteral TaskContact
            {
                get => taskContact.Value;
                set => taskContact.SetValue(value, this);
            }

            public TBuilder GetTaskContactBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref taskContact);
            }

            public void SetTaskContactBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                taskContact.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetTaskContactSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.taskContact);
            }

            /// <summary>
            /// InitExpression, EvalExpression and AssignExpression are held as literals, so the
            /// builder stores their text as given and does not parse it.
            /// </summary>
            public DtsxLiteral InitExpression
            {
                get => initExpression.Value;
                set => initExpression.SetValue(value, this);
            }

            public TBuilder GetInitExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref initExpression);
            }

            public void SetInitExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                initExpression.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetInitExpressionSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.initExpression);
            }

            public DtsxLiteral EvalExpression
            {
                get => evalExpression.Value;
                set => evalExpression.SetValue(value, this);
            }

            public TBuilder GetEvalExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref evalExpression);
            }

            public void SetEvalExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                evalExpression.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetEvalExpressionSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.evalExpression);
            }

            public DtsxLiteral AssignExpression
            {
                get => assignExpression.Value;
                set => assignExpression.SetValue(value, this);
            }

            public TBuilder GetAssignExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref assignExpression);
            }

            public void SetAssignExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                assignExpression.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetAssignExpressionSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.assignExpression);
            }

            public DtsxLiteral MaxConcurrent
            {
                get => maxConcurrent.Value;
                set => maxConcurrent.SetValue(value, this);
            }

            public TBuilder GetMaxConcurrentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref maxConcurrent);
            }

            public void SetMaxConcurrentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                maxConcurrent.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetMaxConcurrentSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.maxConcurrent);
            }

            /// <summary>
            /// LockName is the last member, matching slot 36 in GetSlot and the last Option in the
            /// Serializer.
            /// </summary>
            public DtsxLiteral LockName
            {
                get => lockName.Value;
                set => lockName.SetValue(value, this);
            }

            public TBuilder GetLockNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref lockName);
            }

            public void SetLockNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                lockName.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetLockNameSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, builder => ref builder.lockName);
            }

            /// <summary>
            /// Produces the node. With an origin it goes through Origin.Copy, passing
            /// CopyTrackerToken so the copy is tracked; without one it emits a new node. For every
            /// member a builder's Build output is preferred over the stored value.
            /// </summary>
            protected override DtsxControlFlowExecutable BuildImpl()
            {
                if (Origin is not null)
                {
                    // Origin.Copy takes the sequences first and the required literals after them.
                    // A sequence that resolves to null falls back to the origin's through Copy's
                    // ?? rule, while every optional member is wrapped in Option.New of its builder
                    // output or stored value.
                    return Origin.Copy(
                        forEachEnumeratorBuilder?.Build() ?? forEachEnumerator,
                        variablesBuilder?.Build() ?? variables,
                        loggingOptionsBuilder?.Build() ?? loggingOptions,
                        propertyExpressionsBuilder?.Build() ?? propertyExpressions,
                        executablesBuilder?.Build() ?? executables,
                        precedenceConstraintsBuilder?.Build() ?? precedenceConstraints,
                        forEachVariableMappingsBuilder?.Build() ?? forEachVariableMappings,
                        eventHandlersBuilder?.Build() ?? eventHandlers,
                        objectDataBuilder?.Build() ?? objectData,
                        executableType.GetValue(),
                        refId.GetValue(),
                        Option.New(threadHint.Builder?.Build() ?? threadHint.Value),
                        Option.New(disableEventHandlers.Builder?.Build() ?? disableEventHandlers.Value),
                        Option.New(forceExecValue.Builder?.Build() ?? forceExecValue.Value),
                        Option.New(execValue.Builder?.Build() ?? execValue.Value),
                        Option.New(forceExecutionResult.Builder?.Build() ?? forceExecutionResult.Value),
                        Option.New(disabled.Builder?.Build() ?? disabled.Value),
                        Option.New(failPackageOnFailure.Builder?.Build() ?? failPackageOnFailure.Value),
                        Option.New(failParentOnFailure.Builder?.Build() ?? failParentOnFailure.Value),
                        Option.New(maxErrorCount.Builder?.Build() ?? maxErrorCount.Value),
                        Option.New(iSOLevel.Builder?.Build() ?? iSOLevel.Value),
                        Option.New(localeID.Builder?.Build() ?? localeID.Value),
                        Option.New(transactionOption.Builder?.Build() ?? transactionOption.Value),
                        Option.New(delayValidation.Builder?.Build() ?? delayValidation.Value),
                        Option.New(execValueType.Builder?.Build() ?? execValueType.Value),
                        Option.New(description.Builder?.Build() ?? description.Value),
                        Option.New(dTSID.Builder?.Build() ?? dTSID.Value),
                        Option.New(creationName.Builder?.Build() ?? creationName.Value),
                        Option.New(objectName.Builder?.Build() ?? objectName.Value),
                        Option.New(executionLocation.Builder?.Build() ?? executionLocation.Value),
                        Option.New(executionAddress.Builder?.Build() ?? executionAddress.Value),
                        Option.New(taskContact.Builder?.Build() ?? taskContact.Value),
                        Option.New(initExpression.Builder?.Build() ?? initExpression.Value),
                        Option.New(evalExpression.Builder?.Build() ?? evalExpression.Value),
                        Option.New(assignExpression.Builder?.Build() ?? assignExpression.Value),
                        Option.New(maxConcurrent.Builder?.Build() ?? maxConcurrent.Value),
                        Option.New(lockName.Builder?.Build() ?? lockName.Value),
                        CopyTrackerToken);
                }
                // Without an origin the emit call receives the two required literals first and the
                // optional ones unwrapped, the same argument shape ReadFrom uses.
                try
                {
                    return DtsxEmit.Instance.ControlFlowExecutable(
                        executableType.GetValue(),
                        refId.GetValue(),
                        forEachEnumeratorBuilder?.Build() ?? forEachEnumerator,
                        variablesBuilder?.Build() ?? variables,
                        loggingOptionsBuilder?.Build() ?? loggingOptions,
                        propertyExpressionsBuilder?.Build() ?? propertyExpressions,
                        executablesBuilder?.Build() ?? executables,
                        precedenceConstraintsBuilder?.Build() ?? precedenceConstraints,
                        forEachVariableMappingsBuilder?.Build() ?? forEachVariableMappings,
                        eventHandlersBuilder?.Build() ?? eventHandlers,
                        objectDataBuilder?.Build() ?? objectData,
                        threadHint.Builder?.Build() ?? threadHint.Value,
                        disableEventHandlers.Builder?.Build() ?? disableEventHandlers.Value,
                        forceExecValue.Builder?.Build() ?? forceExecValue.Value,
                        execValue.Builder?.Build() ?? execValue.Value,
                        forceExecutionResult.Builder?.Build() ?? forceExecutionResult.Value,
                        disabled.Builder?.Build() ?? disabled.Value,
                        failPackageOnFailure.Builder?.Build() ?? failPackageOnFailure.Value,
                        failParentOnFailure.Builder?.Build() ?? failParentOnFailure.Value,
                        maxErrorCount.Builder?.Build() ?? maxErrorCount.Value,
                        iSOLevel.Builder?.Build() ?? iSOLevel.Value,
                        localeID.Builder?.Build() ?? localeID.Value,
                        transactionOption.Builder?.Build() ?? transactionOption.Value,
                        delayValidation.Builder?.Build() ?? delayValidation.Value,
                        execValueType.Builder?.Build() ?? execValueType.Value,
                        description.Builder?.Build() ?? description.Value,
                        dTSID.Builder?.Build() ?? dTSID.Value,
                        creationName.Builder?.Build() ?? creationName.Value,
                        objectName.Builder?.Build() ?? objectName.Value,
                        executionLocation.Builder?.Build() ?? executionLocation.Value,
                        executionAddress.Builder?.Build() ?? executionAddress.Value,
                        taskContact.Builder?.Build() ?? taskContact.Value,
                        initExpression.Builder?.Build() ?? initExpression.Value,
                        evalExpression.Builder?.Build() ?? evalExpression.Value,
                        assignExpression.Builder?.Build() ?? assignExpression.Value,
                        maxConcurrent.Builder?.Build() ?? maxConcurrent.Value,
                        lockName.Builder?.Build() ?? lockName.Value);
                }
                catch (ArgumentNullException exception)
                {
                    // Any ArgumentNullException thrown while the node is assembled is passed to
                    // GetMissingMemberException, and the exception it returns is thrown instead.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
