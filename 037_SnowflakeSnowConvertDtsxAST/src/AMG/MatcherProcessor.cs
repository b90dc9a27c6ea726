/*
 * Builds matcher trees for package AST nodes. Each method takes a generic compound node, casts it
 * to one concrete node type, turns each child field into a sub-matcher, and passes those
 * sub-matchers positionally to a creation method on Factory. Sequence children go through
 * PrepareCompoundSequenceTypeMatcher and required single values go through PrepareTypeMatcher.
 * Nullable values go through PrepareOptionTypeMatcher, which gets null when the value is absent.
 * The methods keep no state of their own and pass ctxt unchanged to every nested call. Each method
 * is virtual, so a subclass can replace the matcher built for one node type without touching the
 * others.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.Dtsx.AST.AMG;

namespace Snowflake.SnowConvert.Dtsx.AST.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    /// <summary>
    /// Builds the matcher for a control-flow executable node from 37 arguments. The first nine are
    /// sequence children. ExecutableType and RefId follow as required values, and the remaining 26
    /// nullable attributes come last. Unlike the event handler, executable and enumerator methods,
    /// this one treats DTSID and CreationName as optional. It also treats LoggingOptions and
    /// ObjectData as sequences rather than single values.
    /// </summary>
    public virtual IMatcher PrepareControlFlowExecutableMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // The cast goes through object and only succeeds when xP really is a
        // DtsxControlFlowExecutable. Any other node type throws InvalidCastException, so the
        // caller has to pick this method by node type.
        var dp = (DtsxControlFlowExecutable)(object)xP;
        // The arguments are positional, so their order must match the factory's parameter list
        // exactly. Swapping two arguments of the same matcher type would still compile but would
        // compare the wrong fields. For ThreadHint, a present value gets its own matcher that is
        // then wrapped; an absent value passes null to the option matcher. Either way the slot is
        // filled, so the argument count never changes.
        return Factory.CreateDtsxControlFlowExecutableMatcher(
            PrepareCompoundSequenceTypeMatcher(dp.ForEachEnumerator, ctxt),
            PrepareCompoundSequenceTypeMatcher(dp.Variables, ctxt),
            PrepareCompoundSequenceTypeMatcher(dp.LoggingOptions, ctxt),
            PrepareCompoundSequenceTypeMatcher(dp.PropertyExpressions, ctxt),
            PrepareCompoundSequenceTypeMatcher(dp.Executables, ctxt),
            PrepareCompoundSequenceTypeMatcher(dp.PrecedenceConstraints, ctxt),
            PrepareCompoundSequenceTypeMatcher(dp.ForEachVariableMappings, ctxt),
            PrepareCompoundSequenceTypeMatcher(dp.EventHandlers, ctxt),
            PrepareCompoundSequenceTypeMatcher(dp.ObjectData, ctxt),
            PrepareTypeMatcher(dp.ExecutableType, ctxt),
            PrepareTypeMatcher(dp.RefId, ctxt),
            PrepareOptionTypeMatcher(true, dp.ThreadHint.HasValue ? PrepareTypeMatcher(dp.ThreadHint.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.DisableEventHandlers.HasValue ? PrepareTypeMatcher(dp.DisableEventHandlers.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.ForceExecValue.HasValue ? PrepareTypeMatcher(dp.ForceExecValue.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.ExecValue.HasValue ? PrepareTypeMatcher(dp.ExecValue.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.ForceExecutionResult.HasValue ? PrepareTypeMatcher(dp.ForceExecutionResult.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.Disabled.HasValue ? PrepareTypeMatcher(dp.Disabled.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.FailPackageOnFailure.HasValue ? PrepareTypeMatcher(dp.FailPackageOnFailure.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.FailParentOnFailure.HasValue ? PrepareTypeMatcher(dp.FailParentOnFailure.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.MaxErrorCount.HasValue ? PrepareTypeMatcher(dp.MaxErrorCount.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.ISOLevel.HasValue ? PrepareTypeMatcher(dp.ISOLevel.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.LocaleID.HasValue ? PrepareTypeMatcher(dp.LocaleID.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.TransactionOption.HasValue ? PrepareTypeMatcher(dp.TransactionOption.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.DelayValidation.HasValue ? PrepareTypeMatcher(dp.DelayValidation.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.ExecValueType.HasValue ? PrepareTypeMatcher(dp.ExecValueType.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.Description.HasValue ? PrepareTypeMatcher(dp.Description.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.DTSID.HasValue ? PrepareTypeMatcher(dp.DTSID.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.CreationName.HasValue ? PrepareTypeMatcher(dp.CreationName.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.ObjectName.HasValue ? PrepareTypeMatcher(dp.ObjectName.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.ExecutionLocation.HasValue ? PrepareTypeMatcher(dp.ExecutionLocation.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.ExecutionAddress.HasValue ? PrepareTypeMatcher(dp.ExecutionAddress.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.TaskContact.HasValue ? PrepareTypeMatcher(dp.TaskContact.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.InitExpression.HasValue ? PrepareTypeMatcher(dp.InitExpression.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.EvalExpression.HasValue ? PrepareTypeMatcher(dp.EvalExpression.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.AssignExpression.HasValue ? PrepareTypeMatcher(dp.AssignExpression.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.MaxConcurrent.HasValue ? PrepareTypeMatcher(dp.MaxConcurrent.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.LockName.HasValue ? PrepareTypeMatcher(dp.LockName.Value, ctxt) : null));
    }

    /// <summary>
    /// Builds the matcher for an event handler from 24 arguments. DTSID, CreationName, EventName
    /// and RefId are required, and EventID and the execution attributes are optional.
    /// LoggingOptions and Executables are single optional children here, where the control-flow
    /// executable treats them as sequences. PropertyExpressions, Variables and
    /// PrecedenceConstraints stay sequences.
    /// </summary>
    public virtual IMatcher PrepareEventHandlerMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // A node that is not a DtsxEventHandler makes this cast throw InvalidCastException.
        var dp = (DtsxEventHandler)(object)xP;
        // Attributes come first and child collections last here, the reverse of the control-flow
        // executable's order. Each creation call therefore has to be checked against its own
        // signature rather than copied from a neighbour.
        return Factory.CreateDtsxEventHandlerMatcher(
            PrepareOptionTypeMatcher(true, dp.Description.HasValue ? PrepareTypeMatcher(dp.Description.Value, ctxt) : null),
            PrepareTypeMatcher(dp.DTSID, ctxt),
            PrepareTypeMatcher(dp.CreationName, ctxt),
            PrepareOptionTypeMatcher(true, dp.ObjectName.HasValue ? PrepareTypeMatcher(dp.ObjectName.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.ForceExecValue.HasValue ? PrepareTypeMatcher(dp.ForceExecValue.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.ExecValue.HasValue ? PrepareTypeMatcher(dp.ExecValue.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.ForceExecutionResult.HasValue ? PrepareTypeMatcher(dp.ForceExecutionResult.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.Disabled.HasValue ? PrepareTypeMatcher(dp.Disabled.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.FailPackageOnFailure.HasValue ? PrepareTypeMatcher(dp.FailPackageOnFailure.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.FailParentOnFailure.HasValue ? PrepareTypeMatcher(dp.FailParentOnFailure.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.MaxErrorCount.HasValue ? PrepareTypeMatcher(dp.MaxErrorCount.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.ISOLevel.HasValue ? PrepareTypeMatcher(dp.ISOLevel.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.LocaleID.HasValue ? PrepareTypeMatcher(dp.LocaleID.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.TransactionOption.HasValue ? PrepareTypeMatcher(dp.TransactionOption.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.DelayValidation.HasValue ? PrepareTypeMatcher(dp.DelayValidation.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.ExecValueType.HasValue ? PrepareTypeMatcher(dp.ExecValueType.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.EventID.HasValue ? PrepareTypeMatcher(dp.EventID.Value, ctxt) : null),
            PrepareTypeMatcher(dp.EventName, ctxt),
            PrepareTypeMatcher(dp.RefId, ctxt),
            PrepareCompoundSequenceTypeMatcher(dp.PropertyExpressions, ctxt),
            PrepareCompoundSequenceTypeMatcher(dp.Variables, ctxt),
            PrepareOptionTypeMatcher(true, dp.LoggingOptions.HasValue ? PrepareTypeMatcher(dp.LoggingOptions.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.Executables.HasValue ? PrepareTypeMatcher(dp.Executables.Value, ctxt) : null),
            PrepareCompoundSequenceTypeMatcher(dp.PrecedenceConstraints, ctxt));
    }

    /// <summary>
    /// Builds the matcher for an executable node, the widest shape in this class with 48 arguments.
    /// RefId, ExecutableType, ExecValueType, DTSID and CreationName are required. ExecValueType is
    /// required only here; the event handler and control-flow executable wrap it as optional.
    /// </summary>
    public virtual IMatcher PrepareExecutableMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // A node that is not a DtsxExecutable makes this cast throw InvalidCastException.
        var dp = (DtsxExecutable)(object)xP;
        // The order is: execution attributes, then identity and creator attributes, then version
        // and checkpoint attributes, then child collections. Eight children are sequences, from
        // Properties through PackageVariables. LoggingOptions, Executables and
        // DesignTimeProperties are single optional children. The long ternaries split across lines
        // still produce one argument each, so the count is unchanged.
        return Factory.CreateDtsxExecutableMatcher(
            PrepareTypeMatcher(dp.RefId, ctxt),
            PrepareTypeMatcher(dp.ExecutableType, ctxt),
            PrepareOptionTypeMatcher(true, dp.DisableEventHandlers.HasValue ? PrepareTypeMatcher(dp.DisableEventHandlers.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.ForceExecValue.HasValue ? PrepareTypeMatcher(dp.ForceExecValue.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.ExecValue.HasValue ? PrepareTypeMatcher(dp.ExecValue.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.ForceExecutionResult.HasValue ? PrepareTypeMatcher(dp.ForceExecutionResult.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.Disabled.HasValue ? PrepareTypeMatcher(dp.Disabled.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.FailPackageOnFailure.HasValue ? PrepareTypeMatcher(dp.FailPackageOnFailure.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.FailParentOnFailure.HasValue ? PrepareTypeMatcher(dp.FailParentOnFailure.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.MaxErrorCount.HasValue ? PrepareTypeMatcher(dp.MaxErrorCount.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.ISOLevel.HasValue ? PrepareTypeMatcher(dp.ISOLevel.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.LocaleID.HasValue ? PrepareTypeMatcher(dp.LocaleID.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.TransactionOption.HasValue ? PrepareTypeMatcher(dp.TransactionOption.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.DelayValidation.HasValue ? PrepareTypeMatcher(dp.DelayValidation.Value, ctxt) : null),
            PrepareTypeMatcher(dp.ExecValueType, ctxt),
            PrepareOptionTypeMatcher(true, dp.Description.HasValue ? PrepareTypeMatcher(dp.Description.Value, ctxt) : null),
            PrepareTypeMatcher(dp.DTSID, ctxt),
            PrepareTypeMatcher(dp.CreationName, ctxt),
            PrepareOptionTypeMatcher(true, dp.ObjectName.HasValue ? PrepareTypeMatcher(dp.ObjectName.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.VersionComments.HasValue ? PrepareTypeMatcher(dp.VersionComments.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.CreatorName.HasValue ? PrepareTypeMatcher(dp.CreatorName.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.CreatorComputerName.HasValue ? PrepareTypeMatcher(
                dp.CreatorComputerName.Value,
                ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.CreationDate.HasValue ? PrepareTypeMatcher(dp.CreationDate.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.PackageType.HasValue ? PrepareTypeMatcher(dp.PackageType.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.ProtectionLevel.HasValue ? PrepareTypeMatcher(dp.ProtectionLevel.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.MaxConcurrentExecutables.HasValue ? PrepareTypeMatcher(
                dp.MaxConcurrentExecutables.Value,
                ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.PackagePriorityClass.HasValue ? PrepareTypeMatcher(
                dp.PackagePriorityClass.Value,
                ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.VersionMajor.HasValue ? PrepareTypeMatcher(dp.VersionMajor.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.VersionMinor.HasValue ? PrepareTypeMatcher(dp.VersionMinor.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.VersionBuild.HasValue ? PrepareTypeMatcher(dp.VersionBuild.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.VersionGUID.HasValue ? PrepareTypeMatcher(dp.VersionGUID.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.EnableConfig.HasValue ? PrepareTypeMatcher(dp.EnableConfig.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.CheckpointFileName.HasValue ? PrepareTypeMatcher(
                dp.CheckpointFileName.Value,
                ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.SaveCheckpoints.HasValue ? PrepareTypeMatcher(dp.SaveCheckpoints.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.CheckpointUsage.HasValue ? PrepareTypeMatcher(dp.CheckpointUsage.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.SuppressConfigurationWarnings.HasValue ? PrepareTypeMatcher(
                dp.SuppressConfigurationWarnings.Value,
                ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.LastModifiedProductVersion.HasValue ? PrepareTypeMatcher(
                dp.LastModifiedProductVersion.Value,
                ctxt) : null),
            PrepareCompoundSequenceTypeMatcher(dp.Properties, ctxt),
            PrepareCompoundSequenceTypeMatcher(dp.ConnectionManagers, ctxt),
            PrepareCompoundSequenceTypeMatcher(dp.Variables, ctxt),
            PrepareOptionTypeMatcher(true, dp.LoggingOptions.HasValue ? PrepareTypeMatcher(dp.LoggingOptions.Value, ctxt) : null),
            PrepareCompoundSequenceTypeMatcher(dp.PropertyExpressions, ctxt),
            PrepareOptionTypeMatcher(true, dp.Executables.HasValue ? PrepareTypeMatcher(dp.Executables.Value, ctxt) : null),
            PrepareCompoundSequenceTypeMatcher(dp.PrecedenceConstraints, ctxt),
            PrepareCompoundSequenceTypeMatcher(dp.EventHandlers, ctxt),
            PrepareCompoundSequenceTypeMatcher(dp.PackageParameters, ctxt),
            PrepareCompoundSequenceTypeMatcher(dp.PackageVariables, ctxt),
            PrepareOptionTypeMatcher(true, dp.DesignTimeProperties.HasValue ? PrepareTypeMatcher(
                dp.DesignTimeProperties.Value,
                ctxt) : null));
    }

    /// <summary>
    /// Builds the matcher for a connection manager attached to an executable, from eight arguments.
    /// DTSID, CreationName and ObjectData are required values. RefId is optional here, while every
    /// other method in this class that reads a RefId treats it as required.
    /// </summary>
    public virtual IMatcher PrepareExecutableConnectionManagerMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // A node that is not a DtsxExecutableConnectionManager makes this cast throw
        // InvalidCastException.
        var dp = (DtsxExecutableConnectionManager)(object)xP;
        // ObjectData is a single required value here, whereas the control-flow executable prepares
        // its ObjectData as a sequence.
        return Factory.CreateDtsxExecutableConnectionManagerMatcher(
            PrepareOptionTypeMatcher(true, dp.Description.HasValue ? PrepareTypeMatcher(dp.Description.Value, ctxt) : null),
            PrepareTypeMatcher(dp.DTSID, ctxt),
            PrepareTypeMatcher(dp.CreationName, ctxt),
            PrepareOptionTypeMatcher(true, dp.ObjectName.HasValue ? PrepareTypeMatcher(dp.ObjectName.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.DelayValidation.HasValue ? PrepareTypeMatcher(dp.DelayValidation.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.RefId.HasValue ? PrepareTypeMatcher(dp.RefId.Value, ctxt) : null),
            PrepareCompoundSequenceTypeMatcher(dp.PropertyExpressions, ctxt),
            PrepareTypeMatcher(dp.ObjectData, ctxt));
    }

    /// <summary>
    /// Builds the matcher for a connection manager's object data, which holds one optional
    /// ConnectionManager child. When that child is absent, the factory still receives an option
    /// matcher built from null, not a missing argument.
    /// </summary>
    public virtual IMatcher PrepareConnectionManagerObjectDataMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // A node that is not a DtsxConnectionManagerObjectData makes this cast throw
        // InvalidCastException.
        var dp = (DtsxConnectionManagerObjectData)(object)xP;
        return Factory.CreateDtsxConnectionManagerObjectDataMatcher(
            PrepareOptionTypeMatcher(true, dp.ConnectionManager.HasValue ? PrepareTypeMatcher(
                dp.ConnectionManager.Value,
                ctxt) : null));
    }

    /// <summary>
    /// Builds the matcher for an executables container from its single sequence of executables.
    /// That sequence goes to PrepareCompoundSequenceTypeMatcher whether it is empty or not.
    /// </summary>
    public virtual IMatcher PrepareExecutablesMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // A node that is not a DtsxExecutables makes this cast throw InvalidCastException.
        var dp = (DtsxExecutables)(object)xP;
        return Factory.CreateDtsxExecutablesMatcher(
            PrepareCompoundSequenceTypeMatcher(dp.Executables, ctxt));
    }

    /// <summary>
    /// Builds the matcher for an external metadata column from ten arguments. RefId and DataType
    /// are required, Properties is a sequence, and Name, Description, MappedColumnId, Precision,
    /// Scale, Length and CodePage are optional.
    /// </summary>
    public virtual IMatcher PrepareExternalMetadataColumnMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // A node that is not a DtsxExternalMetadataColumn makes this cast throw
        // InvalidCastException.
        var dp = (DtsxExternalMetadataColumn)(object)xP;
        // DataType sits between Length and CodePage, so it is the one required value surrounded by
        // optional ones. Reordering the arguments around it would shift every later parameter.
        return Factory.CreateDtsxExternalMetadataColumnMatcher(
            PrepareTypeMatcher(dp.RefId, ctxt),
            PrepareOptionTypeMatcher(true, dp.Name.HasValue ? PrepareTypeMatcher(dp.Name.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.Description.HasValue ? PrepareTypeMatcher(dp.Description.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.MappedColumnId.HasValue ? PrepareTypeMatcher(
                dp.MappedColumnId.Value,
                ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.Precision.HasValue ? PrepareTypeMatcher(dp.Precision.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.Scale.HasValue ? PrepareTypeMatcher(dp.Scale.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.Length.HasValue ? PrepareTypeMatcher(dp.Length.Value, ctxt) : null),
            PrepareTypeMatcher(dp.DataType, ctxt),
            PrepareOptionTypeMatcher(true, dp.CodePage.HasValue ? PrepareTypeMatcher(dp.CodePage.Value, ctxt) : null),
            PrepareCompoundSequenceTypeMatcher(dp.Properties, ctxt));
    }

    /// <summary>
    /// Builds the matcher for the FEFE property node from four optional arguments. If Folder,
    /// FileSpec, FileNameRetrievalType and Recurse are all absent, the factory still receives four
    /// option matchers, each built from null.
    /// </summary>
    public virtual IMatcher PrepareFEFEPropertyMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // A node that is not a DtsxFEFEProperty makes this cast throw InvalidCastException.
        var dp = (DtsxFEFEProperty)(object)xP;
        return Factory.CreateDtsxFEFEPropertyMatcher(
            PrepareOptionTypeMatcher(true, dp.Folder.HasValue ? PrepareTypeMatcher(dp.Folder.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.FileSpec.HasValue ? PrepareTypeMatcher(dp.FileSpec.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.FileNameRetrievalType.HasValue ? PrepareTypeMatcher(
                dp.FileNameRetrievalType.Value,
                ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.Recurse.HasValue ? PrepareTypeMatcher(dp.Recurse.Value, ctxt) : null));
    }

    /// <summary>
    /// Builds the matcher for a for-each enumerator from six arguments. DTSID, CreationName and
    /// ObjectData are required, Description and ObjectName are optional, and PropertyExpressions is
    /// a sequence. Here DTSID and CreationName lead the argument list, while the event handler puts
    /// Description ahead of them.
    /// </summary>
    public virtual IMatcher PrepareForEachEnumeratorMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // A node that is not a DtsxForEachEnumerator makes this cast throw InvalidCastException.
        var dp = (DtsxForEachEnumerator)(object)xP;
        return Factory.CreateDtsxForEachEnumeratorMatcher(
            PrepareTypeMatcher(dp.DTSID, ctxt),
            PrepareTypeMatcher(dp.CreationName, ctxt),
            PrepareOptionTypeMatcher(true, dp.Description.HasValue ? PrepareTypeMatcher(dp.Description.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, dp.ObjectName.HasValue ? PrepareTypeMatcher(dp.ObjectName.Value, ctxt) : null),
            PrepareCompoundSequenceTypeMatcher(dp.PropertyExpressions, ctxt),
            PrepareTypeMatcher(dp.ObjectData, ctxt));
    }

    /// <summary>
    /// Builds the matcher for a for-each enumerator's object data from one optional ForeachElement
    /// child. An absent child becomes an option matcher built from null.
    /// </summary>
    public virtual IMatcher PrepareForEachEnumeratorObjectDataMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // A node that is not a DtsxForEachEnumeratorObjectData makes this cast throw
        // InvalidCastException.
        var dp = (DtsxForEachEnumeratorObjectData)(object)xP;
        return Factory.CreateDtsxForEachEnumeratorObjectDataMatcher(
            PrepareOptionTypeMatcher(true, dp.ForeachElement.HasValue ? PrepareTypeMatcher(
                dp.ForeachElement.Value,
                ctxt) : null));
    }

    /// <summary>
    /// Builds the matcher for a for-each variable mapping. It is the only method in this class
    /// whose five fields are all required, so none of them is wrapped in PrepareOptionTypeMatcher.
    /// </summary>
    public virtual IMatcher PrepareForEachVariableMappingMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // A node that is not a DtsxForEachVariableMapping makes this cast throw
        // InvalidCastException.
        var dp = (DtsxForEachVariableMapping)(object)xP;
        // Each of the five values goes straight to PrepareTypeMatcher, and the results reach the
        // factory in the order CreationName, DTSID, ObjectName, ValueIndex, VariableName.
        return Factory.CreateDtsxForEachVariableMappingMatcher(
            PrepareTypeMatcher(dp.CreationName, ctxt),
            PrepareTypeMatcher(dp.DTSID, ctxt),
            PrepareTypeMatcher(dp.ObjectName, ctxt),
            PrepareTypeMatcher(dp.ValueIndex, ctxt),
            PrepareTypeMatcher(dp.VariableName, ctxt));
    }
}
