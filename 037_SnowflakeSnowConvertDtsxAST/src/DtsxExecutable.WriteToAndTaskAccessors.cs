/*
 * Writes a DTSX executable node back out as XML and presents it to ETL orchestration code as a
 * package with a name, a description, inner tasks and the links between them. WriteTo emits the
 * element's attributes first, writing required ones unconditionally and optional ones only when
 * present, then its child nodes in a fixed order, each child writing itself to the same writer.
 * The orchestrator accessors read the same members that WriteTo serializes and keep no state of
 * their own. The internal constructors run MemberValidation while evaluating the arguments of the
 * chained constructor, so a null required member throws before any member is assigned.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Snowflake.Etl.AST;
using Snowflake.Etl.AST.Mining;
using Snowflake.SnowConvert.Dtsx.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    public partial class DtsxExecutable : DtsxCompound, IEtlOrchestrator
    {
		/// <summary>
		/// Produces one element for this executable. Each child node appends its own markup to the
		/// same writer, so the nesting in the output follows the nesting of the tree.
		/// </summary>
		public override void WriteTo(XmlWriter writer)
		{
			// Rejects a null writer up front, before a start element has been written.
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			// The element name comes from NodeName rather than a literal, and the matching
			// WriteEndElement at the end of the method closes this element.
			writer.WriteStartElement(NodeName);

			// These five attributes are written unconditionally because the constructors refuse
			// null for them. The first attribute name is spelled "refId", with a lower-case first
			// letter, unlike every other attribute name here.
			writer.WriteAttributeString("refId", RefId.Value.AsString());
			writer.WriteAttributeString("ExecutableType", ExecutableType.Value.AsString());
			writer.WriteAttributeString("ExecValueType", ExecValueType.Value.AsString());
			writer.WriteAttributeString("DTSID", DTSID.Value.AsString());
			writer.WriteAttributeString("CreationName", CreationName.Value.AsString());
			// Each optional attribute is emitted only when its Option holds a value, so absent
			// members leave no empty attribute behind. The attributes appear in the output in the
			// order of these calls.
			DisableEventHandlers.IfSome(v => writer.WriteAttributeString("DisableEventHandlers", v.Value.AsString()));
			ForceExecValue.IfSome(v => writer.WriteAttributeString("ForceExecValue", v.Value.AsString()));
			ExecValue.IfSome(v => writer.WriteAttributeString("ExecValue", v.Value.AsString()));
			ForceExecutionResult.IfSome(v => writer.WriteAttributeString("ForceExecutionResult", v.Value.AsString()));
			Disabled.IfSome(v => writer.WriteAttributeString("Disabled", v.Value.AsString()));
			FailPackageOnFailure.IfSome(v => writer.WriteAttributeString("FailPackageOnFailure", v.Value.AsString()));
			FailParentOnFailure.IfSome(v => writer.WriteAttributeString("FailParentOnFailure", v.Value.AsString()));
			MaxErrorCount.IfSome(v => writer.WriteAttributeString("MaxErrorCount", v.Value.AsString()));
			ISOLevel.IfSome(v => writer.WriteAttributeString("ISOLevel", v.Value.AsString()));
			LocaleID.IfSome(v => writer.WriteAttributeString("LocaleID", v.Value.AsString()));
			TransactionOption.IfSome(v => writer.WriteAttributeString("TransactionOption", v.Value.AsString()));
			DelayValidation.IfSome(v => writer.WriteAttributeString("DelayValidation", v.Value.AsString()));
			Description.IfSome(v => writer.WriteAttributeString("Description", v.Value.AsString()));
			ObjectName.IfSome(v => writer.WriteAttributeString("ObjectName", v.Value.AsString()));
			VersionComments.IfSome(v => writer.WriteAttributeString("VersionComments", v.Value.AsString()));
			CreatorName.IfSome(v => writer.WriteAttributeString("CreatorName", v.Value.AsString()));
			CreatorComputerName.IfSome(v => writer.WriteAttributeString("CreatorComputerName", v.Value.AsString()));
			CreationDate.IfSome(v => writer.WriteAttributeString("CreationDate", v.Value.AsString()));
			PackageType.IfSome(v => writer.WriteAttributeString("PackageType", v.Value.AsString()));
			ProtectionLevel.IfSome(v => writer.WriteAttributeString("ProtectionLevel", v.Value.AsString()));
			MaxConcurrentExecutables.IfSome(v => writer.WriteAttributeString("MaxConcurrentExecutables", v.Value.AsString()));
			PackagePriorityClass.IfSome(v => writer.WriteAttributeString("PackagePriorityClass", v.Value.AsString()));
			VersionMajor.IfSome(v => writer.WriteAttributeString("VersionMajor", v.Value.AsString()));
			VersionMinor.IfSome(v => writer.WriteAttributeString("VersionMinor", v.Value.AsString()));
			VersionBuild.IfSome(v => writer.WriteAttributeString("VersionBuild", v.Value.AsString()));
			VersionGUID.IfSome(v => writer.WriteAttributeString("VersionGUID", v.Value.AsString()));
			EnableConfig.IfSome(v => writer.WriteAttributeString("EnableConfig", v.Value.AsString()));
			CheckpointFileName.IfSome(v => writer.WriteAttributeString("CheckpointFileName", v.Value.AsString()));
			SaveCheckpoints.IfSome(v => writer.WriteAttributeString("SaveCheckpoints", v.Value.AsString()));
			CheckpointUsage.IfSome(v => writer.WriteAttributeString("CheckpointUsage", v.Value.AsString()));
			SuppressConfigurationWarnings.IfSome(v => writer.WriteAttributeString("SuppressConfigurationWarnings", v.Value.AsString()));
			LastModifiedProductVersion.IfSome(v => writer.WriteAttributeString("LastModifiedProductVersion", v.Value.AsString()));

			// Child content starts only after all attributes, because an XmlWriter does not accept
			// attributes once element content has been written. The order of these loops fixes the
			// order of the child elements in the output. An empty sequence writes nothing.
			foreach (var child in Properties)
				child.WriteTo(writer);

			foreach (var child in ConnectionManagers)
				child.WriteTo(writer);

			foreach (var child in Variables)
				child.WriteTo(writer);

			// The single optional logging block goes between the variables and the property
			// expressions and is skipped when absent.
			LoggingOptions.IfSome(v => v.WriteTo(writer));

			foreach (var child in PropertyExpressions)
				child.WriteTo(writer);

			// Nested executables sit in one optional container node that writes its own wrapper
			// and children. When it is absent, no nested executables are written.
			Executables.IfSome(v => v.WriteTo(writer));

			// Precedence constraints come after the nested executables, each written as its own
			// child element.
			if (this.PrecedenceConstraints.Count > 0)
			{
				foreach (var child in this.PrecedenceConstraints)
					child.WriteTo(writer);
			}

			// Event handlers, package parameters and package variables follow in that order, each
			// sequence written child by child.
			foreach (var child in EventHandlers)
				child.WriteTo(writer);

			foreach (var child in PackageParameters)
				child.WriteTo(writer);

			foreach (var child in PackageVariables)
				child.WriteTo(writer);

			// Design-time properties are written as a text-only child element. WriteString escapes
			// markup characters, so the stored value appears as character data instead of nested
			// XML.
			DesignTimeProperties.IfSome((v) => { 
				writer.WriteStartElement("DesignTimeProperties"); 
				writer.WriteString(v.Value.AsString()); 
				writer.WriteEndElement(); 
			});

			// Closes the element opened at the start, after every attribute and child has been
			// written.
			writer.WriteEndElement();
		}

		/// <summary>
		/// Returns the object name as a string. When the Option's value or the literal inside it is
		/// null, the null-conditional chain yields null and the method returns an empty string
		/// instead.
		/// </summary>
		public string GetName() => ObjectName.Value?.Value?.AsString() ?? string.Empty;

		/// <summary>
		/// Works the same way as GetName but reads Description, so a missing description gives an
		/// empty string, never null.
		/// </summary>
		public string GetDescription() => Description.Value?.Value?.AsString() ?? string.Empty;

		/// <summary>
		/// Exposes the precedence constraints directly as the orchestrator's links between tasks,
		/// so each DtsxPrecedenceConstraint serves as an IEtlOrchestratorTaskLink without copying.
		/// </summary>
		public System.Collections.Generic.IEnumerable<IEtlOrchestratorTaskLink> GetLinks()
			=> PrecedenceConstraints;

		/// <summary>
		/// Returns the executables nested in this one as the orchestrator's inner tasks.
		/// </summary>
		public System.Collections.Generic.IEnumerable<IEtlOrchestratorTask> GetInnerTasks()
		{
			// With no Executables container, the method returns an empty sequence rather than
			// null, so callers can enumerate the result without checking.
			if (!Executables.HasValue)
				return Enumerable.Empty<IEtlOrchestratorTask>();
			// Unwraps the container and hands back its inner Executables collection.
			return Executables.Value.Executables;
		}

		/// <summary>
		/// Reports SsisPackage for every instance, whatever ExecutableType or CreationName hold.
		/// </summary>
		public Miberia.AnsiSql.AST.ElementKind GetElementKind() => ElementKind.SsisPackage;

		/// <summary>
		/// Validates the required members and then delegates to the protected constructor.
		/// MemberValidation either throws or returns true, so the conditional always passes refId
		/// through. It exists only to force validation to run before the chained constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal DtsxExecutable(DtsxLiteral refId, DtsxLiteral executableType, Option<DtsxLiteral> disableEventHandlers, Option<DtsxLiteral> forceExecValue, Option<DtsxLiteral> execValue, Option<DtsxLiteral> forceExecutionResult, Option<DtsxLiteral> disabled, Option<DtsxLiteral> failPackageOnFailure, Option<DtsxLiteral> failParentOnFailure, Option<DtsxLiteral> maxErrorCount, Option<DtsxLiteral> iSOLevel, Option<DtsxLiteral> localeID, Option<DtsxLiteral> transactionOption, Option<DtsxLiteral> delayValidation, DtsxLiteral execValueType, Option<DtsxLiteral> description, DtsxLiteral dTSID, DtsxLiteral creationName, Option<DtsxLiteral> objectName, Option<DtsxLiteral> versionComments, Option<DtsxLiteral> creatorName, Option<DtsxLiteral> creatorComputerName, Option<DtsxLiteral> creationDate, Option<DtsxLiteral> packageType, Option<DtsxLiteral> protectionLevel, Option<DtsxLiteral> maxConcurrentExecutables, Option<DtsxLiteral> packagePriorityClass, Option<DtsxLiteral> versionMajor, Option<DtsxLiteral> versionMinor, Option<DtsxLiteral> versionBuild, Option<DtsxLiteral> versionGUID, Option<DtsxLiteral> enableConfig, Option<DtsxLiteral> checkpointFileName, Option<DtsxLiteral> saveCheckpoints, Option<DtsxLiteral> checkpointUsage, Option<DtsxLiteral> suppressConfigurationWarnings, Option<DtsxLiteral> lastModifiedProductVersion, Sequence<DtsxProperty> properties, Sequence<DtsxExecutableConnectionManager> connectionManagers, Sequence<DtsxVariable> variables, Option<DtsxLoggingOptions> loggingOptions, Sequence<DtsxPropertyExpression> propertyExpressions, Option<DtsxExecutables> executables, Sequence<DtsxPrecedenceConstraint> precedenceConstraints, Sequence<DtsxEventHandler> eventHandlers, Sequence<DtsxPackageParameter> packageParameters, Sequence<DtsxPackageVariable> packageVariables, Option<DtsxLiteral> designTimeProperties)
			: this(MemberValidation(refId, executableType, execValueType, dTSID, creationName, properties, connectionManagers, variables, propertyExpressions, precedenceConstraints, eventHandlers, packageParameters, packageVariables) ? refId : null,
				executableType, disableEventHandlers, forceExecValue, execValue, forceExecutionResult, disabled, failPackageOnFailure, failParentOnFailure, maxErrorCount, iSOLevel, localeID, transactionOption, delayValidation, execValueType, description, dTSID, creationName, objectName, versionComments, creatorName, creatorComputerName, creationDate, packageType, protectionLevel, maxConcurrentExecutables, packagePriorityClass, versionMajor, versionMinor, versionBuild, versionGUID, enableConfig, checkpointFileName, saveCheckpoints, checkpointUsage, suppressConfigurationWarnings, lastModifiedProductVersion, properties, connectionManagers, variables, loggingOptions, propertyExpressions, executables, precedenceConstraints, eventHandlers, packageParameters, packageVariables, designTimeProperties, 0)
		{
		}

		/// <summary>
		/// Checks the required members: the five literals written unconditionally by WriteTo and
		/// the nine Sequence collections. Option-typed members are not checked here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(DtsxLiteral refId, DtsxLiteral executableType, DtsxLiteral execValueType, DtsxLiteral dTSID, DtsxLiteral creationName, Sequence<DtsxProperty> properties, Sequence<DtsxExecutableConnectionManager> connectionManagers, Sequence<DtsxVariable> variables, Sequence<DtsxPropertyExpression> propertyExpressions, Sequence<DtsxPrecedenceConstraint> precedenceConstraints, Sequence<DtsxEventHandler> eventHandlers, Sequence<DtsxPackageParameter> packageParameters, Sequence<DtsxPackageVariable> packageVariables)
		{
			// The first null in this order decides the reported name. For example, if both dTSID
			// and properties are null, the exception names "DTSID", and the properties check is
			// never reached.
			string missingMember =
				refId is null ? "RefId" :
				executableType is null ? "ExecutableType" :
				execValueType is null ? "ExecValueType" :
				dTSID is null ? "DTSID" :
				creationName is null ? "CreationName" :
				properties is null ? "Properties" :
				connectionManagers is null ? "ConnectionManagers" :
				variables is null ? "Variables" :
				propertyExpressions is null ? "PropertyExpressions" :
				precedenceConstraints is null ? "PrecedenceConstraints" :
				eventHandlers is null ? "EventHandlers" :
				packageParameters is null ? "PackageParameters" :
				packageVariables is null ? "PackageVariables" :
				null;

			// Any null required member makes construction fail with an ArgumentNullException whose
			// parameter name is that member's name.
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "DtsxExecutable must not contain null members.");
			}

			// Returning true lets the callers use this check as a condition inside a
			// constructor-chaining expression.
			return true;
		}

		/// <summary>
		/// Assigns every member without validating anything. The trailing filler argument exists
		/// only to give this overload a parameter list different from the internal constructor's,
		/// which otherwise has the same parameters. A derived class calling this constructor
		/// directly skips MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DtsxExecutable(DtsxLiteral refId, DtsxLiteral executableType, Option<DtsxLiteral> disableEventHandlers, Option<DtsxLiteral> forceExecValue, Option<DtsxLiteral> execValue, Option<DtsxLiteral> forceExecutionResult, Option<DtsxLiteral> disabled, Option<DtsxLiteral> failPackageOnFailure, Option<DtsxLiteral> failParentOnFailure, Option<DtsxLiteral> maxErrorCount, Option<DtsxLiteral> iSOLevel, Option<DtsxLiteral> localeID, Option<DtsxLiteral> transactionOption, Option<DtsxLiteral> delayValidation, DtsxLiteral execValueType, Option<DtsxLiteral> description, DtsxLiteral dTSID, DtsxLiteral creationName, Option<DtsxLiteral> objectName, Option<DtsxLiteral> versionComments, Option<DtsxLiteral> creatorName, Option<DtsxLiteral> creatorComputerName, Option<DtsxLiteral> creationDate, Option<DtsxLiteral> packageType, Option<DtsxLiteral> protectionLevel, Option<DtsxLiteral> maxConcurrentExecutables, Option<DtsxLiteral> packagePriorityClass, Option<DtsxLiteral> versionMajor, Option<DtsxLiteral> versionMinor, Option<DtsxLiteral> versionBuild, Option<DtsxLiteral> versionGUID, Option<DtsxLiteral> enableConfig, Option<DtsxLiteral> checkpointFileName, Option<DtsxLiteral> saveCheckpoints, Option<DtsxLiteral> checkpointUsage, Option<DtsxLiteral> suppressConfigurationWarnings, Option<DtsxLiteral> lastModifiedProductVersion, Sequence<DtsxProperty> properties, Sequence<DtsxExecutableConnectionManager> connectionManagers, Sequence<DtsxVariable> variables, Option<DtsxLoggingOptions> loggingOptions, Sequence<DtsxPropertyExpression> propertyExpressions, Option<DtsxExecutables> executables, Sequence<DtsxPrecedenceConstraint> precedenceConstraints, Sequence<DtsxEventHandler> eventHandlers, Sequence<DtsxPackageParameter> packageParameters, Sequence<DtsxPackageVariable> packageVariables, Option<DtsxLiteral> designTimeProperties, int filler)
			: base(0)
		{
			// Each constructor argument is stored as given, with no copying or defaulting, so an
			// Option passed in empty stays empty and WriteTo later omits that attribute.
			RefId = refId;
			ExecutableType = executableType;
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
			VersionComments = versionComments;
			CreatorName = creatorName;
			CreatorComputerName = creatorComputerName;
			CreationDate = creationDate;
			PackageType = packageType;
			ProtectionLevel = protectionLevel;
			MaxConcurrentExecutables = maxConcurrentExecutables;
			PackagePriorityClass = packagePriorityClass;
			VersionMajor = versionMajor;
			VersionMinor = versionMinor;
			VersionBuild = versionBuild;
			VersionGUID = versionGUID;
			EnableConfig = enableConfig;
			CheckpointFileName = checkpointFileName;
			SaveCheckpoints = saveCheckpoints;
			CheckpointUsage = checkpointUsage;
			SuppressConfigurationWarnings = suppressConfigurationWarnings;
			LastModifiedProductVersion = lastModifiedProductVersion;
			Properties = properties;
			ConnectionManagers = connectionManagers;
			Variables = variables;
			LoggingOptions = loggingOptions;
			PropertyExpressions = propertyExpressions;
			Executables = executables;
			PrecedenceConstraints = precedenceConstraints;
			EventHandlers = eventHandlers;
			PackageParameters = packageParameters;
			PackageVariables = packageVariables;
			DesignTimeProperties = designTimeProperties;
		}

		/// <summary>
		/// Runs the same MemberValidation as the constructor above, then forwards the caller's
		/// location info by reference together with the validated members, passing locationInfo as
		/// the first argument of the chained overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal DtsxExecutable(DtsxLiteral refId, DtsxLiteral executableType, Option<DtsxLiteral> disableEventHandlers, Option<DtsxLiteral> forceExecValue, Option<DtsxLiteral> execValue, Option<DtsxLiteral> forceExecutionResult, Option<DtsxLiteral> disabled, Option<DtsxLiteral> failPackageOnFailure, Option<DtsxLiteral> failParentOnFailure, Option<DtsxLiteral> maxErrorCount, Option<DtsxLiteral> iSOLevel, Option<DtsxLiteral> localeID, Option<DtsxLiteral> transactionOption, Option<DtsxLiteral> delayValidation, DtsxLiteral execValueType, Option<DtsxLiteral> description, DtsxLiteral dTSID, DtsxLiteral creationName, Option<DtsxLiteral> objectName, Option<DtsxLiteral> versionComments, Option<DtsxLiteral> creatorName, Option<DtsxLiteral> creatorComputerName, Option<DtsxLiteral> creationDate, Option<DtsxLiteral> packageType, Option<DtsxLiteral> protectionLevel, Option<DtsxLiteral> maxConcurrentExecutables, Option<DtsxLiteral> packagePriorityClass, Option<DtsxLiteral> versionMajor, Option<DtsxLiteral> versionMinor, Option<DtsxLiteral> versionBuild, Option<DtsxLiteral> versionGUID, Option<DtsxLiteral> enableConfig, Option<DtsxLiteral> checkpointFileName, Option<DtsxLiteral> saveCheckpoints, Option<DtsxLiteral> checkpointUsage, Option<DtsxLiteral> suppressConfigurationWarnings, Option<DtsxLiteral> lastModifiedProductVersion, Sequence<DtsxProperty> properties, Sequence<DtsxExecutableConnectionManager> connectionManagers, Sequence<DtsxVariable> variables, Option<DtsxLoggingOptions> loggingOptions, Sequence<DtsxPropertyExpression> propertyExpressions, Option<DtsxExecutables> executables, Sequence<DtsxPrecedenceConstraint> precedenceConstraints, Sequence<DtsxEventHandler> eventHandlers, Sequence<DtsxPackageParameter> packageParameters, Sequence<DtsxPackageVariable> packageVariables, Option<DtsxLiteral> designTimeProperties, ref LocationInfo locationInfo)
			: this(ref locationInfo,
				MemberValidation(refId, executableType, execValueType, dTSID, creationName, properties, connectionManagers, variables, propertyExpressions, precedenceConstraints, eventHandlers, packageParameters, packageVariables) ? refId : null,
				executableType, disableEventHandlers, forceExecValue, execValue, forceExecutionResult, disabled, failPackageOnFailure, failParentOnFailure, maxErrorCount, iSOLevel, localeID, transactionOption, delayValidation, execValueType, description, dTSID, creationName, objectName, versionComments, creatorName, creatorComputerName, creationDate, packageType, protectionLevel, maxConcurrentExecutables, packagePriorityClass, versionMajor, versionMinor, versionBuild, versionGUID, enableConfig, checkpointFileName, saveCheckpoints, checkpointUsage, suppressConfigurationWarnings, lastModifiedProductVersion, properties, connectionManagers, variables, loggingOptions, propertyExpressions, executables, precedenceConstraints, eventHandlers, packageParameters, packageVariables, designTimeProperties)
		{
		}
	}
}
