/*
 * Builds a DtsxExecutable node from the state held in its builder. The builder either copies an
 * existing node or creates a new one. For most members, a nested child builder takes precedence:
 * when one is present, its Build result is used, and otherwise the stored plain value is used.
 * Collection members work the same way through separate builder and value fields. Five members
 * (refId, executableType, execValueType, dTSID and creationName) are read through GetValue
 * instead. When Origin is set, Origin.Copy receives every member plus a tracker token; otherwise
 * the DtsxEmit singleton creates the node, and any ArgumentNullException is exchanged for the
 * result of GetMissingMemberException.
 */
using Snowflake.SnowConvert.Dtsx.AST;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using System;
using Miberia.AnsiSql.AST;
namespace Snowflake.SnowConvert.Dtsx.AST;

public partial class DtsxExecutable
{
    public partial class Builder
        : CompoundBuilder<DtsxExecutable>
    {
        /// <summary>
        /// Overrides the CompoundBuilder hook and returns one finished node. Both branches resolve
        /// every member as arguments to a single call, so all child builders are built inside this
        /// method before the node exists. Each builder-backed member casts its Builder slot to the
        /// IBuilder of that member's node type. A null slot casts to null, and then ?. skips Build.
        /// A slot holding a builder of another type would make the cast throw InvalidCastException,
        /// so each slot must hold null or a builder of the matching node type.
        /// </summary>
        override protected DtsxExecutable BuildImpl()
        {
            // A set Origin selects the copy path, in which the existing node's Copy method
            // produces the result. Only this path passes CopyTrackerToken as trackerTokenSource;
            // the emit path below has no tracker argument at all. The copy path also has no try
            // block, so an ArgumentNullException raised while resolving members or inside Copy
            // propagates unchanged rather than through GetMissingMemberException.
            if (Origin != null)
            {
                // Arguments are evaluated left to right in the order written, so child builders
                // run in this listed order and all of them finish before Copy is entered. If any
                // child Build or GetValue throws, Copy is never reached. Worked example for
                // disabled: when disabled.Builder holds a child builder, its Build result is
                // passed. When the slot is null, the expression falls back to disabled.Value,
                // which is passed even if it is null. When Build itself returns null, the fallback
                // to disabled.Value also applies.
                return Origin.Copy
                (
                    refId: refId.GetValue(),
                    executableType: executableType.GetValue(),
                    disableEventHandlers: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)disableEventHandlers.Builder)?.Build() ?? disableEventHandlers.Value,
                    forceExecValue: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)forceExecValue.Builder)?.Build() ?? forceExecValue.Value,
                    execValue: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)execValue.Builder)?.Build() ?? execValue.Value,
                    forceExecutionResult: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)forceExecutionResult.Builder)?.Build() ?? forceExecutionResult.Value,
                    disabled: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)disabled.Builder)?.Build() ?? disabled.Value,
                    failPackageOnFailure: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)failPackageOnFailure.Builder)?.Build() ?? failPackageOnFailure.Value,
                    failParentOnFailure: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)failParentOnFailure.Builder)?.Build() ?? failParentOnFailure.Value,
                    maxErrorCount: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)maxErrorCount.Builder)?.Build() ?? maxErrorCount.Value,
                    iSOLevel: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)iSOLevel.Builder)?.Build() ?? iSOLevel.Value,
                    localeID: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)localeID.Builder)?.Build() ?? localeID.Value,
                    transactionOption: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)transactionOption.Builder)?.Build() ?? transactionOption.Value,
                    delayValidation: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)delayValidation.Builder)?.Build() ?? delayValidation.Value,
                    execValueType: execValueType.GetValue(),
                    description: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)description.Builder)?.Build() ?? description.Value,
                    dTSID: dTSID.GetValue(),
                    creationName: creationName.GetValue(),
                    objectName: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)objectName.Builder)?.Build() ?? objectName.Value,
                    versionComments: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)versionComments.Builder)?.Build() ?? versionComments.Value,
                    creatorName: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)creatorName.Builder)?.Build() ?? creatorName.Value,
                    creatorComputerName: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)creatorComputerName.Builder)?.Build() ?? creatorComputerName.Value,
                    creationDate: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)creationDate.Builder)?.Build() ?? creationDate.Value,
                    packageType: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)packageType.Builder)?.Build() ?? packageType.Value,
                    protectionLevel: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)protectionLevel.Builder)?.Build() ?? protectionLevel.Value,
                    maxConcurrentExecutables: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)maxConcurrentExecutables.Builder)?.Build() ?? maxConcurrentExecutables.Value,
                    packagePriorityClass: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)packagePriorityClass.Builder)?.Build() ?? packagePriorityClass.Value,
                    versionMajor: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)versionMajor.Builder)?.Build() ?? versionMajor.Value,
                    versionMinor: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)versionMinor.Builder)?.Build() ?? versionMinor.Value,
                    versionBuild: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)versionBuild.Builder)?.Build() ?? versionBuild.Value,
                    versionGUID: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)versionGUID.Builder)?.Build() ?? versionGUID.Value,
                    enableConfig: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)enableConfig.Builder)?.Build() ?? enableConfig.Value,
                    checkpointFileName: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)checkpointFileName.Builder)?.Build() ?? checkpointFileName.Value,
                    saveCheckpoints: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)saveCheckpoints.Builder)?.Build() ?? saveCheckpoints.Value,
                    checkpointUsage: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)checkpointUsage.Builder)?.Build() ?? checkpointUsage.Value,
                    suppressConfigurationWarnings: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)suppressConfigurationWarnings.Builder)?.Build() ?? suppressConfigurationWarnings.Value,
                    lastModifiedProductVersion: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)lastModifiedProductVersion.Builder)?.Build() ?? lastModifiedProductVersion.Value,
                    properties: propertiesBuilder?.Build() ?? properties,
                    connectionManagers: connectionManagersBuilder?.Build() ?? connectionManagers,
                    variables: variablesBuilder?.Build() ?? variables,
                    loggingOptions: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLoggingOptions>)loggingOptions.Builder)?.Build() ?? loggingOptions.Value,
                    propertyExpressions: propertyExpressionsBuilder?.Build() ?? propertyExpressions,
                    executables: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxExecutables>)executables.Builder)?.Build() ?? executables.Value,
                    precedenceConstraints: precedenceConstraintsBuilder?.Build() ?? precedenceConstraints,
                    eventHandlers: eventHandlersBuilder?.Build() ?? eventHandlers,
                    packageParameters: packageParametersBuilder?.Build() ?? packageParameters,
                    packageVariables: packageVariablesBuilder?.Build() ?? packageVariables,
                    designTimeProperties: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)designTimeProperties.Builder)?.Build() ?? designTimeProperties.Value,
		            trackerTokenSource: CopyTrackerToken
                );
            }
            else
            {
                // The try wraps the whole argument list as well as the call. An
                // ArgumentNullException from the Executable factory, from any child Build, or from
                // any GetValue evaluated as an argument is therefore caught here. No other
                // exception type is caught.
                try
                {
                    // The emit path creates a node without an origin through the DtsxEmit.Instance
                    // factory. Because named arguments are used, the listing order need not match
                    // the parameter order, but it does set the evaluation order. Here the five
                    // GetValue members come first, so they are read before any child builder is
                    // built, unlike the copy path where they are interleaved. Collection members
                    // such as properties or eventHandlers use a separate xxxBuilder field: when
                    // that field is null, or its Build returns null, the plain field of the same
                    // name is passed instead.
                    return DtsxEmit.Instance.Executable
                    (
                        refId: refId.GetValue(),
                        executableType: executableType.GetValue(),
                        execValueType: execValueType.GetValue(),
                        dTSID: dTSID.GetValue(),
                        creationName: creationName.GetValue(),
                        disableEventHandlers: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)disableEventHandlers.Builder)?.Build() ?? disableEventHandlers.Value,
                        forceExecValue: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)forceExecValue.Builder)?.Build() ?? forceExecValue.Value,
                        execValue: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)execValue.Builder)?.Build() ?? execValue.Value,
                        forceExecutionResult: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)forceExecutionResult.Builder)?.Build() ?? forceExecutionResult.Value,
                        disabled: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)disabled.Builder)?.Build() ?? disabled.Value,
                        failPackageOnFailure: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)failPackageOnFailure.Builder)?.Build() ?? failPackageOnFailure.Value,
                        failParentOnFailure: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)failParentOnFailure.Builder)?.Build() ?? failParentOnFailure.Value,
                        maxErrorCount: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)maxErrorCount.Builder)?.Build() ?? maxErrorCount.Value,
                        iSOLevel: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)iSOLevel.Builder)?.Build() ?? iSOLevel.Value,
                        localeID: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)localeID.Builder)?.Build() ?? localeID.Value,
                        transactionOption: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)transactionOption.Builder)?.Build() ?? transactionOption.Value,
                        delayValidation: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)delayValidation.Builder)?.Build() ?? delayValidation.Value,
                        description: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)description.Builder)?.Build() ?? description.Value,
                        objectName: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)objectName.Builder)?.Build() ?? objectName.Value,
                        versionComments: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)versionComments.Builder)?.Build() ?? versionComments.Value,
                        creatorName: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)creatorName.Builder)?.Build() ?? creatorName.Value,
                        creatorComputerName: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)creatorComputerName.Builder)?.Build() ?? creatorComputerName.Value,
                        creationDate: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)creationDate.Builder)?.Build() ?? creationDate.Value,
                        packageType: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)packageType.Builder)?.Build() ?? packageType.Value,
                        protectionLevel: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)protectionLevel.Builder)?.Build() ?? protectionLevel.Value,
                        maxConcurrentExecutables: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)maxConcurrentExecutables.Builder)?.Build() ?? maxConcurrentExecutables.Value,
                        packagePriorityClass: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)packagePriorityClass.Builder)?.Build() ?? packagePriorityClass.Value,
                        versionMajor: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)versionMajor.Builder)?.Build() ?? versionMajor.Value,
                        versionMinor: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)versionMinor.Builder)?.Build() ?? versionMinor.Value,
                        versionBuild: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)versionBuild.Builder)?.Build() ?? versionBuild.Value,
                        versionGUID: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)versionGUID.Builder)?.Build() ?? versionGUID.Value,
                        enableConfig: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)enableConfig.Builder)?.Build() ?? enableConfig.Value,
                        checkpointFileName: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)checkpointFileName.Builder)?.Build() ?? checkpointFileName.Value,
                        saveCheckpoints: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)saveCheckpoints.Builder)?.Build() ?? saveCheckpoints.Value,
                        checkpointUsage: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)checkpointUsage.Builder)?.Build() ?? checkpointUsage.Value,
                        suppressConfigurationWarnings: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)suppressConfigurationWarnings.Builder)?.Build() ?? suppressConfigurationWarnings.Value,
                        lastModifiedProductVersion: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)lastModifiedProductVersion.Builder)?.Build() ?? lastModifiedProductVersion.Value,
                        properties: propertiesBuilder?.Build() ?? properties,
                        connectionManagers: connectionManagersBuilder?.Build() ?? connectionManagers,
                        variables: variablesBuilder?.Build() ?? variables,
                        loggingOptions: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLoggingOptions>)loggingOptions.Builder)?.Build() ?? loggingOptions.Value,
                        propertyExpressions: propertyExpressionsBuilder?.Build() ?? propertyExpressions,
                        executables: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxExecutables>)executables.Builder)?.Build() ?? executables.Value,
                        precedenceConstraints: precedenceConstraintsBuilder?.Build() ?? precedenceConstraints,
                        eventHandlers: eventHandlersBuilder?.Build() ?? eventHandlers,
                        packageParameters: packageParametersBuilder?.Build() ?? packageParameters,
                        packageVariables: packageVariablesBuilder?.Build() ?? packageVariables,
                        designTimeProperties: ((Zenletia.Common.AST.IBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>)designTimeProperties.Builder)?.Build() ?? designTimeProperties.Value
                    );
                }
                catch (ArgumentNullException e)
                {
                    // The exception returned by GetMissingMemberException, given the caught
                    // exception e, is thrown in place of the raw ArgumentNullException. Callers of
                    // the emit path therefore see that exception type rather than
                    // ArgumentNullException for null members. The original exception is passed in
                    // as e, so its details are available to GetMissingMemberException.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
