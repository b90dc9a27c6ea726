/*
 * Builds a DtsxExecutableMatcher, a matcher nested in MatcherProcessor and derived from
 * BaseTypeMatcher, from one sub-matcher per named property. The constructor only copies each
 * argument into the instance member of the same name, so the object's behaviour comes entirely
 * from the matchers the caller passes in. Arguments come in three kinds: plain IMatcher,
 * OptionMatcher, and ISeqMatcher<T> typed by the element of a sequence property. The constructor
 * does no other work and keeps no other state.
 */
namespace Snowflake.SnowConvert.Dtsx.AST.AMG;

using Zenletia.Common.Tools.Matching;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public partial class DtsxExecutableMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Arguments are positional, and most share the type OptionMatcher, so passing two of them
        /// in swapped order still compiles but binds each matcher to the wrong property. Callers
        /// must follow this exact parameter order.
        /// </summary>
        public DtsxExecutableMatcher(IMatcher RefIdPropMatcher,IMatcher ExecutableTypePropMatcher,OptionMatcher DisableEventHandlersPropMatcher,OptionMatcher ForceExecValuePropMatcher,OptionMatcher ExecValuePropMatcher,OptionMatcher ForceExecutionResultPropMatcher,OptionMatcher DisabledPropMatcher,OptionMatcher FailPackageOnFailurePropMatcher,OptionMatcher FailParentOnFailurePropMatcher,OptionMatcher MaxErrorCountPropMatcher,OptionMatcher ISOLevelPropMatcher,OptionMatcher LocaleIDPropMatcher,OptionMatcher TransactionOptionPropMatcher,OptionMatcher DelayValidationPropMatcher,IMatcher ExecValueTypePropMatcher,OptionMatcher DescriptionPropMatcher,IMatcher DTSIDPropMatcher,IMatcher CreationNamePropMatcher,OptionMatcher ObjectNamePropMatcher,OptionMatcher VersionCommentsPropMatcher,OptionMatcher CreatorNamePropMatcher,OptionMatcher CreatorComputerNamePropMatcher,OptionMatcher CreationDatePropMatcher,OptionMatcher PackageTypePropMatcher,OptionMatcher ProtectionLevelPropMatcher,OptionMatcher MaxConcurrentExecutablesPropMatcher,OptionMatcher PackagePriorityClassPropMatcher,OptionMatcher VersionMajorPropMatcher,OptionMatcher VersionMinorPropMatcher,OptionMatcher VersionBuildPropMatcher,OptionMatcher VersionGUIDPropMatcher,OptionMatcher EnableConfigPropMatcher,OptionMatcher CheckpointFileNamePropMatcher,OptionMatcher SaveCheckpointsPropMatcher,OptionMatcher CheckpointUsagePropMatcher,OptionMatcher SuppressConfigurationWarningsPropMatcher,OptionMatcher LastModifiedProductVersionPropMatcher,ISeqMatcher<DtsxProperty> PropertiesPropMatcher,ISeqMatcher<DtsxExecutableConnectionManager> ConnectionManagersPropMatcher,ISeqMatcher<DtsxVariable> VariablesPropMatcher,OptionMatcher LoggingOptionsPropMatcher,ISeqMatcher<DtsxPropertyExpression> PropertyExpressionsPropMatcher,OptionMatcher ExecutablesPropMatcher,ISeqMatcher<DtsxPrecedenceConstraint> PrecedenceConstraintsPropMatcher,ISeqMatcher<DtsxEventHandler> EventHandlersPropMatcher,ISeqMatcher<DtsxPackageParameter> PackageParametersPropMatcher,ISeqMatcher<DtsxPackageVariable> PackageVariablesPropMatcher,OptionMatcher DesignTimePropertiesPropMatcher)
        {
            // The this. qualifier is required because each parameter has the same name as the
            // member it fills. Without it, the line would assign the parameter to itself and leave
            // the member unset.
            this.RefIdPropMatcher=RefIdPropMatcher;
            this.ExecutableTypePropMatcher=ExecutableTypePropMatcher;
            this.DisableEventHandlersPropMatcher=DisableEventHandlersPropMatcher;
            this.ForceExecValuePropMatcher=ForceExecValuePropMatcher;
            this.ExecValuePropMatcher=ExecValuePropMatcher;
            this.ForceExecutionResultPropMatcher=ForceExecutionResultPropMatcher;
            this.DisabledPropMatcher=DisabledPropMatcher;
            this.FailPackageOnFailurePropMatcher=FailPackageOnFailurePropMatcher;
            this.FailParentOnFailurePropMatcher=FailParentOnFailurePropMatcher;
            this.MaxErrorCountPropMatcher=MaxErrorCountPropMatcher;
            this.ISOLevelPropMatcher=ISOLevelPropMatcher;
            this.LocaleIDPropMatcher=LocaleIDPropMatcher;
            this.TransactionOptionPropMatcher=TransactionOptionPropMatcher;
            this.DelayValidationPropMatcher=DelayValidationPropMatcher;
            // ExecValueType takes a plain IMatcher, like RefId, ExecutableType, DTSID and
            // CreationName. The neighbouring properties take OptionMatcher instead.
            this.ExecValueTypePropMatcher=ExecValueTypePropMatcher;
            this.DescriptionPropMatcher=DescriptionPropMatcher;
            this.DTSIDPropMatcher=DTSIDPropMatcher;
            this.CreationNamePropMatcher=CreationNamePropMatcher;
            this.ObjectNamePropMatcher=ObjectNamePropMatcher;
            this.VersionCommentsPropMatcher=VersionCommentsPropMatcher;
            this.CreatorNamePropMatcher=CreatorNamePropMatcher;
            this.CreatorComputerNamePropMatcher=CreatorComputerNamePropMatcher;
            this.CreationDatePropMatcher=CreationDatePropMatcher;
            this.PackageTypePropMatcher=PackageTypePropMatcher;
            this.ProtectionLevelPropMatcher=ProtectionLevelPropMatcher;
            this.MaxConcurrentExecutablesPropMatcher=MaxConcurrentExecutablesPropMatcher;
            this.PackagePriorityClassPropMatcher=PackagePriorityClassPropMatcher;
            this.VersionMajorPropMatcher=VersionMajorPropMatcher;
            this.VersionMinorPropMatcher=VersionMinorPropMatcher;
            this.VersionBuildPropMatcher=VersionBuildPropMatcher;
            this.VersionGUIDPropMatcher=VersionGUIDPropMatcher;
            this.EnableConfigPropMatcher=EnableConfigPropMatcher;
            this.CheckpointFileNamePropMatcher=CheckpointFileNamePropMatcher;
            this.SaveCheckpointsPropMatcher=SaveCheckpointsPropMatcher;
            this.CheckpointUsagePropMatcher=CheckpointUsagePropMatcher;
            this.SuppressConfigurationWarningsPropMatcher=SuppressConfigurationWarningsPropMatcher;
            this.LastModifiedProductVersionPropMatcher=LastModifiedProductVersionPropMatcher;
            // From here the collection properties (Properties, ConnectionManagers, Variables,
            // PropertyExpressions, PrecedenceConstraints, EventHandlers, PackageParameters,
            // PackageVariables) take ISeqMatcher<T>, each typed by its element type.
            this.PropertiesPropMatcher=PropertiesPropMatcher;
            this.ConnectionManagersPropMatcher=ConnectionManagersPropMatcher;
            this.VariablesPropMatcher=VariablesPropMatcher;
            this.LoggingOptionsPropMatcher=LoggingOptionsPropMatcher;
            this.PropertyExpressionsPropMatcher=PropertyExpressionsPropMatcher;
            // Executables is typed OptionMatcher, not ISeqMatcher<T> like the other collections
            // around it. A caller must therefore supply an OptionMatcher here.
            this.ExecutablesPropMatcher=ExecutablesPropMatcher;
            this.PrecedenceConstraintsPropMatcher=PrecedenceConstraintsPropMatcher;
            this.EventHandlersPropMatcher=EventHandlersPropMatcher;
            this.PackageParametersPropMatcher=PackageParametersPropMatcher;
            this.PackageVariablesPropMatcher=PackageVariablesPropMatcher;
            // No argument is checked before it is stored. A null passed for any matcher is kept as
            // it is.
            this.DesignTimePropertiesPropMatcher=DesignTimePropertiesPropMatcher;
        }
    }
}
