/*
 * Decides whether an AST compound is a DtsxExecutable whose properties all satisfy the
 * per-property matchers held by the enclosing DtsxExecutableMatcher. Five properties are passed
 * straight to their matcher's MatchCompound, eight collection properties go through Match with 0
 * as the first argument, and each property read through HasValue is first checked for presence
 * against its matcher's Specified flag. Each successful property result is folded into a running
 * result with Combine, starting from a successful MatchResult. The first property that fails ends
 * the walk and its own result is returned, so later matchers are never called.
 */
namespace Snowflake.SnowConvert.Dtsx.AST.AMG
{
    using static System.String;
    using System.Runtime.CompilerServices;
    using Zenletia.Common.Tools.Matching;

    public abstract partial class MatcherProcessor: BaseMatcherProcessor
    {

		
        public partial class DtsxExecutableMatcher: BaseTypeMatcher
			
        {
						
            /// <summary>
            /// Takes any compound and returns MatchResult.Fail unless it is a DtsxExecutable.
            /// Otherwise it returns either the combined result of every property check or the first
            /// failing check's result unchanged. Because the checks run in a fixed order, that
            /// order decides which matchers run and which failure the caller receives. For example,
            /// a failing ExecutableType check means no matcher for Description, Executables or any
            /// later property runs.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound) 
            {
			// Assigned on both branches of the type test below, so the single return at the end
			// always has a value.
			IMatchResult result;
            // Only DtsxExecutable instances are examined; any other compound skips every property
            // check and gets MatchResult.Fail from the else branch.
            if (compound is DtsxExecutable  ) {
			{
				// The cast cannot throw here because the type test above has already passed.
				var casted = ((DtsxExecutable)compound);
				
				// The walk starts from success so that Combine has a result to extend. If every
				// later check passes, the method returns this seed combined with each property
				// result in turn.
				result = new MatchResult(true);
				// RefId has no HasValue check, so its matcher is applied directly and must itself
				// decide what an unset or empty RefId means.
				var propMatch = RefIdPropMatcher.MatchCompound(casted.RefId);
				if (!propMatch.Success)
				{
					// The failing property result is returned as it is, without the results
					// combined so far.
					return propMatch;
				}
				
				// Combine runs only after a success check, so the running result only ever absorbs
				// successful property results.
				result = result.Combine(propMatch);
				// ExecutableType is matched unconditionally like RefId. A mismatch here stops the
				// walk before any optional property is looked at.
				propMatch = ExecutableTypePropMatcher.MatchCompound(casted.ExecutableType);
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				// Optional properties use a three-way rule. If the value is present and the
				// matcher is Specified, the inner Matcher judges the value. If both are absent,
				// the check succeeds. If only one side has something, the check fails. So a
				// matcher that is not Specified accepts only executables that also lack the
				// property.
				if(casted.DisableEventHandlers.HasValue && DisableEventHandlersPropMatcher.Specified)
				{
				    propMatch = DisableEventHandlersPropMatcher.Matcher.MatchCompound(casted.DisableEventHandlers.Value);
				}
				else if (!casted.DisableEventHandlers.HasValue && !DisableEventHandlersPropMatcher.Specified)
				{
					// No value and no matcher expectation counts as a match. A fresh successful
					// MatchResult is used so that the Combine below has a result to take in.
					propMatch = new MatchResult(true);
				}
				else
				{
					// For example, an executable with DisableEventHandlers set, checked against a
					// matcher whose Specified is false, lands here. The Fail is then returned from
					// the check below, before ForceExecValue is looked at.
					propMatch =  MatchResult.Fail;
				}
				
				// This success check is shared by all three branches above, so a failure from the
				// inner Matcher and the presence-mismatch Fail leave the method the same way.
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				// ForceExecValue follows the same presence rule; only the value inside the
				// nullable is handed to the inner Matcher, never the nullable wrapper.
				if(casted.ForceExecValue.HasValue && ForceExecValuePropMatcher.Specified)
				{
				    propMatch = ForceExecValuePropMatcher.Matcher.MatchCompound(casted.ForceExecValue.Value);
				}
				else if (!casted.ForceExecValue.HasValue && !ForceExecValuePropMatcher.Specified)
				{
					propMatch = new MatchResult(true);
				}
				else
				{
					propMatch =  MatchResult.Fail;
				}
				
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				// ExecValue is tested separately from ForceExecValue, so a pattern can pass one
				// and fail on the other.
				if(casted.ExecValue.HasValue && ExecValuePropMatcher.Specified)
				{
				    propMatch = ExecValuePropMatcher.Matcher.MatchCompound(casted.ExecValue.Value);
				}
				else if (!casted.ExecValue.HasValue && !ExecValuePropMatcher.Specified)
				{
					propMatch = new MatchResult(true);
				}
				else
				{
					propMatch =  MatchResult.Fail;
				}
				
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				if(casted.ForceExecutionResult.HasValue && ForceExecutionResultPropMatcher.Specified)
				{
				    propMatch = ForceExecutionResultPropMatcher.Matcher.MatchCompound(casted.ForceExecutionResult.Value);
				}
				else if (!casted.ForceExecutionResult.HasValue && !ForceExecutionResultPropMatcher.Specified)
				{
					propMatch = new MatchResult(true);
				}
				else
				{
					propMatch =  MatchResult.Fail;
				}
				
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				// Disabled uses the same presence rule. When the pattern does not specify it,
				// executables that carry a Disabled value are rejected rather than ignored.
				if(casted.Disabled.HasValue && DisabledPropMatcher.Specified)
				{
				    propMatch = DisabledPropMatcher.Matcher.MatchCompound(casted.Disabled.Value);
				}
				else if (!casted.Disabled.HasValue && !DisabledPropMatcher.Specified)
				{
					propMatch = new MatchResult(true);
				}
				else
				{
					propMatch =  MatchResult.Fail;
				}
				
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				if(casted.FailPackageOnFailure.HasValue && FailPackageOnFailurePropMatcher.Specified)
				{
				    propMatch = FailPackageOnFailurePropMatcher.Matcher.MatchCompound(casted.FailPackageOnFailure.Value);
				}
				else if (!casted.FailPackageOnFailure.HasValue && !FailPackageOnFailurePropMatcher.Specified)
				{
					propMatch = new MatchResult(true);
				}
				else
				{
					propMatch =  MatchResult.Fail;
				}
				
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				if(casted.FailParentOnFailure.HasValue && FailParentOnFailurePropMatcher.Specified)
				{
				    propMatch = FailParentOnFailurePropMatcher.Matcher.MatchCompound(casted.FailParentOnFailure.Value);
				}
				else if (!casted.FailParentOnFailure.HasValue && !FailParentOnFailurePropMatcher.Specified)
				{
					propMatch = new MatchResult(true);
				}
				else
				{
					propMatch =  MatchResult.Fail;
				}
				
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				// MaxErrorCount's value goes to the inner Matcher as it is, so any range or
				// equality rule on the count belongs to that matcher, not to this method.
				if(casted.MaxErrorCount.HasValue && MaxErrorCountPropMatcher.Specified)
				{
				    propMatch = MaxErrorCountPropMatcher.Matcher.MatchCompound(casted.MaxErrorCount.Value);
				}
				else if (!casted.MaxErrorCount.HasValue && !MaxErrorCountPropMatcher.Specified)
				{
					propMatch = new MatchResult(true);
				}
				else
				{
					propMatch =  MatchResult.Fail;
				}
				
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				if(casted.ISOLevel.HasValue && ISOLevelPropMatcher.Specified)
				{
				    propMatch = ISOLevelPropMatcher.Matcher.MatchCompound(casted.ISOLevel.Value);
				}
				else if (!casted.ISOLevel.HasValue && !ISOLevelPropMatcher.Specified)
				{
					propMatch = new MatchResult(true);
				}
				else
				{
					propMatch =  MatchResult.Fail;
				}
				
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				if(casted.LocaleID.HasValue && LocaleIDPropMatcher.Specified)
				{
				    propMatch = LocaleIDPropMatcher.Matcher.MatchCompound(casted.LocaleID.Value);
				}
				else if (!casted.LocaleID.HasValue && !LocaleIDPropMatcher.Specified)
				{
					propMatch = new MatchResult(true);
				}
				else
				{
					propMatch =  MatchResult.Fail;
				}
				
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				if(casted.TransactionOption.HasValue && TransactionOptionPropMatcher.Specified)
				{
				    propMatch = TransactionOptionPropMatcher.Matcher.MatchCompound(casted.TransactionOption.Value);
				}
				else if (!casted.TransactionOption.HasValue && !TransactionOptionPropMatcher.Specified)
				{
					propMatch = new MatchResult(true);
				}
				else
				{
					propMatch =  MatchResult.Fail;
				}
				
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				if(casted.DelayValidation.HasValue && DelayValidationPropMatcher.Specified)
				{
				    propMatch = DelayValidationPropMatcher.Matcher.MatchCompound(casted.DelayValidation.Value);
				}
				else if (!casted.DelayValidation.HasValue && !DelayValidationPropMatcher.Specified)
				{
					propMatch = new MatchResult(true);
				}
				else
				{
					propMatch =  MatchResult.Fail;
				}
				
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				// ExecValueType has no HasValue check even though it sits among optional
				// properties. Its matcher is always called, even when ExecValue above was absent
				// and accepted.
				propMatch = ExecValueTypePropMatcher.MatchCompound(casted.ExecValueType);
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				if(casted.Description.HasValue && DescriptionPropMatcher.Specified)
				{
				    propMatch = DescriptionPropMatcher.Matcher.MatchCompound(casted.Description.Value);
				}
				else if (!casted.Description.HasValue && !DescriptionPropMatcher.Specified)
				{
					propMatch = new MatchResult(true);
				}
				else
				{
					propMatch =  MatchResult.Fail;
				}
				
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				// DTSID is another unconditional property. Its matcher runs on every executable
				// that reaches this point, whatever the optional properties before it held.
				propMatch = DTSIDPropMatcher.MatchCompound(casted.DTSID);
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				// CreationName is the last of the five unconditional checks. Every property after
				// it, apart from the collections, goes through the presence rule.
				propMatch = CreationNamePropMatcher.MatchCompound(casted.CreationName);
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				if(casted.ObjectName.HasValue && ObjectNamePropMatcher.Specified)
				{
				    propMatch = ObjectNamePropMatcher.Matcher.MatchCompound(casted.ObjectName.Value);
				}
				else if (!casted.ObjectName.HasValue && !ObjectNamePropMatcher.Specified)
				{
					propMatch = new MatchResult(true);
				}
				else
				{
					propMatch =  MatchResult.Fail;
				}
				
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				if(casted.VersionComments.HasValue && VersionCommentsPropMatcher.Specified)
				{
				    propMatch = VersionCommentsPropMatcher.Matcher.MatchCompound(casted.VersionComments.Value);
				}
				else if (!casted.VersionComments.HasValue && !VersionCommentsPropMatcher.Specified)
				{
					propMatch = new MatchResult(true);
				}
				else
				{
					propMatch =  MatchResult.Fail;
				}
				
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				if(casted.CreatorName.HasValue && CreatorNamePropMatcher.Specified)
				{
				    propMatch = CreatorNamePropMatcher.Matcher.MatchCompound(casted.CreatorName.Value);
				}
				else if (!casted.CreatorName.HasValue && !CreatorNamePropMatcher.Specified)
				{
					propMatch = new MatchResult(true);
				}
				else
				{
					propMatch =  MatchResult.Fail;
				}
				
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				if(casted.CreatorComputerName.HasValue && CreatorComputerNamePropMatcher.Specified)
				{
				    propMatch = CreatorComputerNamePropMatcher.Matcher.MatchCompound(casted.CreatorComputerName.Value);
				}
				else if (!casted.CreatorComputerName.HasValue && !CreatorComputerNamePropMatcher.Specified)
				{
					propMatch = new MatchResult(true);
				}
				else
				{
					propMatch =  MatchResult.Fail;
				}
				
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				// CreationDate is matched on its unwrapped value, so a present date against a
				// pattern that does not specify it fails without the inner Matcher being
				// consulted.
				if(casted.CreationDate.HasValue && CreationDatePropMatcher.Specified)
				{
				    propMatch = CreationDatePropMatcher.Matcher.MatchCompound(casted.CreationDate.Value);
				}
				else if (!casted.CreationDate.HasValue && !CreationDatePropMatcher.Specified)
				{
					propMatch = new MatchResult(true);
				}
				else
				{
					propMatch =  MatchResult.Fail;
				}
				
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				if(casted.PackageType.HasValue && PackageTypePropMatcher.Specified)
				{
				    propMatch = PackageTypePropMatcher.Matcher.MatchCompound(casted.PackageType.Value);
				}
				else if (!casted.PackageType.HasValue && !PackageTypePropMatcher.Specified)
				{
					propMatch = new MatchResult(true);
				}
				else
				{
					propMatch =  MatchResult.Fail;
				}
				
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				if(casted.ProtectionLevel.HasValue && ProtectionLevelPropMatcher.Specified)
				{
				    propMatch = ProtectionLevelPropMatcher.Matcher.MatchCompound(casted.ProtectionLevel.Value);
				}
				else if (!casted.ProtectionLevel.HasValue && !ProtectionLevelPropMatcher.Specified)
				{
					propMatch = new MatchResult(true);
				}
				else
				{
					propMatch =  MatchResult.Fail;
				}
				
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				// MaxConcurrentExecutables follows the presence rule, so a pattern that leaves it
				// unspecified matches only executables that also have no value for it.
				if(casted.MaxConcurrentExecutables.HasValue && MaxConcurrentExecutablesPropMatcher.Specified)
				{
				    propMatch = MaxConcurrentExecutablesPropMatcher.Matcher.MatchCompound(casted.MaxConcurrentExecutables.Value);
				}
				else if (!casted.MaxConcurrentExecutables.HasValue && !MaxConcurrentExecutablesPropMatcher.Specified)
				{
					propMatch = new MatchResult(true);
				}
				else
				{
					propMatch =  MatchResult.Fail;
				}
				
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				if(casted.PackagePriorityClass.HasValue && PackagePriorityClassPropMatcher.Specified)
				{
				    propMatch = PackagePriorityClassPropMatcher.Matcher.MatchCompound(casted.PackagePriorityClass.Value);
				}
				else if (!casted.PackagePriorityClass.HasValue && !PackagePriorityClassPropMatcher.Specified)
				{
					propMatch = new MatchResult(true);
				}
				else
				{
					propMatch =  MatchResult.Fail;
				}
				
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				if(casted.VersionMajor.HasValue && VersionMajorPropMatcher.Specified)
				{
				    propMatch = VersionMajorPropMatcher.Matcher.MatchCompound(casted.VersionMajor.Value);
				}
				else if (!casted.VersionMajor.HasValue && !VersionMajorPropMatcher.Specified)
				{
					propMatch = new MatchResult(true);
				}
				else
				{
					propMatch =  MatchResult.Fail;
				}
				
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				if(casted.VersionMinor.HasValue && VersionMinorPropMatcher.Specified)
				{
				    propMatch = VersionMinorPropMatcher.Matcher.MatchCompound(casted.VersionMinor.Value);
				}
				else if (!casted.VersionMinor.HasValue && !VersionMinorPropMatcher.Specified)
				{
					propMatch = new MatchResult(true);
				}
				else
				{
					propMatch =  MatchResult.Fail;
				}
				
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				if(casted.VersionBuild.HasValue && VersionBuildPropMatcher.Specified)
				{
				    propMatch = VersionBuildPropMatcher.Matcher.MatchCompound(casted.VersionBuild.Value);
				}
				else if (!casted.VersionBuild.HasValue && !VersionBuildPropMatcher.Specified)
				{
					propMatch = new MatchResult(true);
				}
				else
				{
					propMatch =  MatchResult.Fail;
				}
				
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				// VersionGUID is compared through its inner Matcher only when both sides have it,
				// so two absent GUIDs count as a match here.
				if(casted.VersionGUID.HasValue && VersionGUIDPropMatcher.Specified)
				{
				    propMatch = VersionGUIDPropMatcher.Matcher.MatchCompound(casted.VersionGUID.Value);
				}
				else if (!casted.VersionGUID.HasValue && !VersionGUIDPropMatcher.Specified)
				{
					propMatch = new MatchResult(true);
				}
				else
				{
					propMatch =  MatchResult.Fail;
				}
				
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				if(casted.EnableConfig.HasValue && EnableConfigPropMatcher.Specified)
				{
				    propMatch = EnableConfigPropMatcher.Matcher.MatchCompound(casted.EnableConfig.Value);
				}
				else if (!casted.EnableConfig.HasValue && !EnableConfigPropMatcher.Specified)
				{
					propMatch = new MatchResult(true);
				}
				else
				{
					propMatch =  MatchResult.Fail;
				}
				
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				if(casted.CheckpointFileName.HasValue && CheckpointFileNamePropMatcher.Specified)
				{
				    propMatch = CheckpointFileNamePropMatcher.Matcher.MatchCompound(casted.CheckpointFileName.Value);
				}
				else if (!casted.CheckpointFileName.HasValue && !CheckpointFileNamePropMatcher.Specified)
				{
					propMatch = new MatchResult(true);
				}
				else
				{
					propMatch =  MatchResult.Fail;
				}
				
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				if(casted.SaveCheckpoints.HasValue && SaveCheckpointsPropMatcher.Specified)
				{
				    propMatch = SaveCheckpointsPropMatcher.Matcher.MatchCompound(casted.SaveCheckpoints.Value);
				}
				else if (!casted.SaveCheckpoints.HasValue && !SaveCheckpointsPropMatcher.Specified)
				{
					propMatch = new MatchResult(true);
				}
				else
				{
					propMatch =  MatchResult.Fail;
				}
				
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				if(casted.CheckpointUsage.HasValue && CheckpointUsagePropMatcher.Specified)
				{
				    propMatch = CheckpointUsagePropMatcher.Matcher.MatchCompound(casted.CheckpointUsage.Value);
				}
				else if (!casted.CheckpointUsage.HasValue && !CheckpointUsagePropMatcher.Specified)
				{
					propMatch = new MatchResult(true);
				}
				else
				{
					propMatch =  MatchResult.Fail;
				}
				
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				if(casted.SuppressConfigurationWarnings.HasValue && SuppressConfigurationWarningsPropMatcher.Specified)
				{
				    propMatch = SuppressConfigurationWarningsPropMatcher.Matcher.MatchCompound(casted.SuppressConfigurationWarnings.Value);
				}
				else if (!casted.SuppressConfigurationWarnings.HasValue && !SuppressConfigurationWarningsPropMatcher.Specified)
				{
					propMatch = new MatchResult(true);
				}
				else
				{
					propMatch =  MatchResult.Fail;
				}
				
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				// LastModifiedProductVersion is the last optional property before the collection
				// checks begin.
				if(casted.LastModifiedProductVersion.HasValue && LastModifiedProductVersionPropMatcher.Specified)
				{
				    propMatch = LastModifiedProductVersionPropMatcher.Matcher.MatchCompound(casted.LastModifiedProductVersion.Value);
				}
				else if (!casted.LastModifiedProductVersion.HasValue && !LastModifiedProductVersionPropMatcher.Specified)
				{
					propMatch = new MatchResult(true);
				}
				else
				{
					propMatch =  MatchResult.Fail;
				}
				
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				// Collections are not presence-checked. Properties is handed as a whole to its
				// matcher's Match with 0 as the first argument, and that matcher alone decides how
				// an empty or missing collection is judged.
				propMatch = PropertiesPropMatcher.Match(0, casted.Properties);
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				// ConnectionManagers is matched the same way as Properties, with 0 as the first
				// argument.
				propMatch = ConnectionManagersPropMatcher.Match(0, casted.ConnectionManagers);
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				// Variables is matched as a collection. A failure here still discards everything
				// combined before it.
				propMatch = VariablesPropMatcher.Match(0, casted.Variables);
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				// LoggingOptions sits between collection checks but is a nullable property, so it
				// goes through the three-way presence rule rather than through Match.
				if(casted.LoggingOptions.HasValue && LoggingOptionsPropMatcher.Specified)
				{
				    propMatch = LoggingOptionsPropMatcher.Matcher.MatchCompound(casted.LoggingOptions.Value);
				}
				else if (!casted.LoggingOptions.HasValue && !LoggingOptionsPropMatcher.Specified)
				{
					propMatch = new MatchResult(true);
				}
				else
				{
					propMatch =  MatchResult.Fail;
				}
				
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				// PropertyExpressions returns to the collection form, again with 0 as the first
				// argument.
				propMatch = PropertyExpressionsPropMatcher.Match(0, casted.PropertyExpressions);
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				// Executables is read through HasValue, so it goes through the presence rule, and
				// its inner Matcher receives the whole value through MatchCompound rather than a
				// collection call.
				if(casted.Executables.HasValue && ExecutablesPropMatcher.Specified)
				{
				    propMatch = ExecutablesPropMatcher.Matcher.MatchCompound(casted.Executables.Value);
				}
				else if (!casted.Executables.HasValue && !ExecutablesPropMatcher.Specified)
				{
					propMatch = new MatchResult(true);
				}
				else
				{
					propMatch =  MatchResult.Fail;
				}
				
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				// PrecedenceConstraints is checked only after Executables has passed, so a failing
				// Executables check means this matcher never runs.
				propMatch = PrecedenceConstraintsPropMatcher.Match(0, casted.PrecedenceConstraints);
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				// EventHandlers is a collection check that does not depend on the
				// DisableEventHandlers result beyond that check having already passed.
				propMatch = EventHandlersPropMatcher.Match(0, casted.EventHandlers);
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				// PackageParameters is matched through Match with 0 as the first argument, like
				// the other collections.
				propMatch = PackageParametersPropMatcher.Match(0, casted.PackageParameters);
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				// PackageVariables is the last collection check. Only DesignTimeProperties remains
				// after it.
				propMatch = PackageVariablesPropMatcher.Match(0, casted.PackageVariables);
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				result = result.Combine(propMatch);
				// DesignTimeProperties is the final optional property. Passing it means every
				// property check has succeeded.
				if(casted.DesignTimeProperties.HasValue && DesignTimePropertiesPropMatcher.Specified)
				{
				    propMatch = DesignTimePropertiesPropMatcher.Matcher.MatchCompound(casted.DesignTimeProperties.Value);
				}
				else if (!casted.DesignTimeProperties.HasValue && !DesignTimePropertiesPropMatcher.Specified)
				{
					propMatch = new MatchResult(true);
				}
				else
				{
					propMatch =  MatchResult.Fail;
				}
				
				if (!propMatch.Success)
				{
					return propMatch;
				}
				
				// After this final Combine the running result holds the seed plus every property's
				// successful result, in the order checked above.
				result = result.Combine(propMatch);
			}}
            else {			result =  MatchResult.Fail;}
            // Reached only when no property failed or when the compound was not a DtsxExecutable.
            // Each property failure leaves through its own early return.
            return result;
			}

        }

    }
}
