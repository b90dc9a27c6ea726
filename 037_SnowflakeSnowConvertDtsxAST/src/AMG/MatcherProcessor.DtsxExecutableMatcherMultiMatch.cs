/*
 * Matches a DtsxExecutable node against a pattern one property at a time and yields every
 * combination of per-property match results. The running result, held in cbs, is handed to each
 * property's matcher. Each result that matcher yields becomes the input to the next property,
 * through one nested foreach per property, and the innermost level yields the fully accumulated
 * result. Optional properties go through MatchOptionalProperty, which either delegates to the
 * matcher, passes the current result through unchanged, or signals a mismatch that ends the
 * enumeration. Collection properties use MultiMatch, and a compound that is not a DtsxExecutable
 * yields nothing.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.Tools;
using System.ComponentModel;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Dtsx.AST.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    	public partial class DtsxExecutableMatcher : BaseTypeMatcher 
	{	
	
		/// <summary>
		/// Decides how one optional property contributes, from two flags: whether the node actually
		/// carries a value and whether the pattern's matcher for that property is marked Specified.
		/// The value matcher is passed as a delegate so that it, and the read of the property's
		/// Value inside it, runs only when both flags are true.
		/// </summary>
		private static IEnumerable<IMatchResult> MatchOptionalProperty(bool hasValue, bool specified, Func<IEnumerable<IMatchResult>> matchValue, IMatchResult current)
		{
			// Value present and pattern specified: the matcher's own sequence is returned, which
			// may hold zero, one or several alternative results.
			if (hasValue && specified)
				return matchValue();
			// Value absent and pattern unspecified: the property is irrelevant, so the current
			// result passes through as a one-element sequence and the caller's branch count is
			// unchanged.
			if (!hasValue && !specified)
				return MatchResult.SingleElementSequence(current);
			// Exactly one flag set (value present but not in the pattern, or required by the
			// pattern but absent) is a mismatch, reported as null rather than an empty sequence so
			// the caller can tell the two apart.
			return null;
		}

		/// <summary>
		/// Runs lazily as an iterator: no matcher is called until the caller enumerates, and each
		/// property step is re-entered once for every alternative produced by the steps before it.
		/// The same ctxt is passed unchanged to every property matcher.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			// One local is shared by all nesting levels; each foreach overwrites it with its
			// current element before the next step reads it, so every step sees the result built
			// by the steps above it on the current branch.
			IMatchResult cbs = currBs;
			// Any other compound type skips the whole block and reaches the final yield break,
			// giving an empty sequence, meaning no match.
			if (compound is DtsxExecutable c)
			{
				// Required properties are matched directly with no presence check. Alternatives
				// multiply down the nesting: if RefId yields 2 results and ExecutableType yields 3
				// for each, with every later step yielding one, the method yields 6 results. Order
				// is depth-first, so all 3 built on RefId's first result come before any built on
				// its second.
				foreach(IMatchResult cbsRefId in RefIdPropMatcher.MultiMatchCompound(c.RefId, cbs, ctxt))
				{cbs = cbsRefId;
				// Reassigning cbs here is what chains the steps; the ExecutableType matcher
				// receives the RefId result of this branch, not the original currBs.
				foreach(IMatchResult cbsExecutableType in ExecutableTypePropMatcher.MultiMatchCompound(c.ExecutableType, cbs, ctxt))
				{cbs = cbsExecutableType;
				// The lambda captures the local cbs, but MatchOptionalProperty invokes it
				// immediately, so it sees the value set by the enclosing loop on this branch.
				IEnumerable<IMatchResult> seqDisableEventHandlers = MatchOptionalProperty(c.DisableEventHandlers.HasValue, DisableEventHandlersPropMatcher.Specified, () => DisableEventHandlersPropMatcher.Matcher.MultiMatchCompound(c.DisableEventHandlers.Value, cbs, ctxt), cbs);
				// yield break ends the whole method, not just this branch. Neither flag passed in
				// depends on cbs, so a null here already happens the first time this step is
				// reached, before any result has been yielded; a null from any optional step
				// therefore means the method yields nothing at all.
				if (seqDisableEventHandlers == null) yield break;
				// An empty sequence, unlike null, only kills this branch: the loop body never runs
				// and control returns to the next alternative of the enclosing step.
				foreach(IMatchResult cbsDisableEventHandlers in seqDisableEventHandlers)
				{cbs = cbsDisableEventHandlers;
				IEnumerable<IMatchResult> seqForceExecValue = MatchOptionalProperty(c.ForceExecValue.HasValue, ForceExecValuePropMatcher.Specified, () => ForceExecValuePropMatcher.Matcher.MultiMatchCompound(c.ForceExecValue.Value, cbs, ctxt), cbs);
				if (seqForceExecValue == null) yield break;
				foreach(IMatchResult cbsForceExecValue in seqForceExecValue)
				{cbs = cbsForceExecValue;
				IEnumerable<IMatchResult> seqExecValue = MatchOptionalProperty(c.ExecValue.HasValue, ExecValuePropMatcher.Specified, () => ExecValuePropMatcher.Matcher.MultiMatchCompound(c.ExecValue.Value, cbs, ctxt), cbs);
				if (seqExecValue == null) yield break;
				foreach(IMatchResult cbsExecValue in seqExecValue)
				{cbs = cbsExecValue;
				IEnumerable<IMatchResult> seqForceExecutionResult = MatchOptionalProperty(c.ForceExecutionResult.HasValue, ForceExecutionResultPropMatcher.Specified, () => ForceExecutionResultPropMatcher.Matcher.MultiMatchCompound(c.ForceExecutionResult.Value, cbs, ctxt), cbs);
				if (seqForceExecutionResult == null) yield break;
				foreach(IMatchResult cbsForceExecutionResult in seqForceExecutionResult)
				{cbs = cbsForceExecutionResult;
				IEnumerable<IMatchResult> seqDisabled = MatchOptionalProperty(c.Disabled.HasValue, DisabledPropMatcher.Specified, () => DisabledPropMatcher.Matcher.MultiMatchCompound(c.Disabled.Value, cbs, ctxt), cbs);
				if (seqDisabled == null) yield break;
				foreach(IMatchResult cbsDisabled in seqDisabled)
				{cbs = cbsDisabled;
				IEnumerable<IMatchResult> seqFailPackageOnFailure = MatchOptionalProperty(c.FailPackageOnFailure.HasValue, FailPackageOnFailurePropMatcher.Specified, () => FailPackageOnFailurePropMatcher.Matcher.MultiMatchCompound(c.FailPackageOnFailure.Value, cbs, ctxt), cbs);
				if (seqFailPackageOnFailure == null) yield break;
				foreach(IMatchResult cbsFailPackageOnFailure in seqFailPackageOnFailure)
				{cbs = cbsFailPackageOnFailure;
				IEnumerable<IMatchResult> seqFailParentOnFailure = MatchOptionalProperty(c.FailParentOnFailure.HasValue, FailParentOnFailurePropMatcher.Specified, () => FailParentOnFailurePropMatcher.Matcher.MultiMatchCompound(c.FailParentOnFailure.Value, cbs, ctxt), cbs);
				if (seqFailParentOnFailure == null) yield break;
				foreach(IMatchResult cbsFailParentOnFailure in seqFailParentOnFailure)
				{cbs = cbsFailParentOnFailure;
				IEnumerable<IMatchResult> seqMaxErrorCount = MatchOptionalProperty(c.MaxErrorCount.HasValue, MaxErrorCountPropMatcher.Specified, () => MaxErrorCountPropMatcher.Matcher.MultiMatchCompound(c.MaxErrorCount.Value, cbs, ctxt), cbs);
				if (seqMaxErrorCount == null) yield break;
				foreach(IMatchResult cbsMaxErrorCount in seqMaxErrorCount)
				{cbs = cbsMaxErrorCount;
				IEnumerable<IMatchResult> seqISOLevel = MatchOptionalProperty(c.ISOLevel.HasValue, ISOLevelPropMatcher.Specified, () => ISOLevelPropMatcher.Matcher.MultiMatchCompound(c.ISOLevel.Value, cbs, ctxt), cbs);
				if (seqISOLevel == null) yield break;
				foreach(IMatchResult cbsISOLevel in seqISOLevel)
				{cbs = cbsISOLevel;
				IEnumerable<IMatchResult> seqLocaleID = MatchOptionalProperty(c.LocaleID.HasValue, LocaleIDPropMatcher.Specified, () => LocaleIDPropMatcher.Matcher.MultiMatchCompound(c.LocaleID.Value, cbs, ctxt), cbs);
				if (seqLocaleID == null) yield break;
				foreach(IMatchResult cbsLocaleID in seqLocaleID)
				{cbs = cbsLocaleID;
				IEnumerable<IMatchResult> seqTransactionOption = MatchOptionalProperty(c.TransactionOption.HasValue, TransactionOptionPropMatcher.Specified, () => TransactionOptionPropMatcher.Matcher.MultiMatchCompound(c.TransactionOption.Value, cbs, ctxt), cbs);
				if (seqTransactionOption == null) yield break;
				foreach(IMatchResult cbsTransactionOption in seqTransactionOption)
				{cbs = cbsTransactionOption;
				IEnumerable<IMatchResult> seqDelayValidation = MatchOptionalProperty(c.DelayValidation.HasValue, DelayValidationPropMatcher.Specified, () => DelayValidationPropMatcher.Matcher.MultiMatchCompound(c.DelayValidation.Value, cbs, ctxt), cbs);
				if (seqDelayValidation == null) yield break;
				foreach(IMatchResult cbsDelayValidation in seqDelayValidation)
				{cbs = cbsDelayValidation;
				// ExecValueType, DTSID and CreationName are required steps placed among the
				// optional ones; their matchers are called with no presence check, and an empty
				// result from them ends only the current branch.
				foreach(IMatchResult cbsExecValueType in ExecValueTypePropMatcher.MultiMatchCompound(c.ExecValueType, cbs,ctxt))
				{cbs = cbsExecValueType;
				IEnumerable<IMatchResult> seqDescription = MatchOptionalProperty(c.Description.HasValue, DescriptionPropMatcher.Specified, () => DescriptionPropMatcher.Matcher.MultiMatchCompound(c.Description.Value, cbs, ctxt), cbs);
				if (seqDescription == null) yield break;
				foreach(IMatchResult cbsDescription in seqDescription)
				{cbs = cbsDescription;
				// The position of each step in this chain fixes which accumulated result its
				// matcher receives and the order of the final results, so moving a step changes
				// both.
				foreach(IMatchResult cbsDTSID in DTSIDPropMatcher.MultiMatchCompound(c.DTSID, cbs,ctxt))
				{cbs = cbsDTSID;
				foreach(IMatchResult cbsCreationName in CreationNamePropMatcher.MultiMatchCompound(c.CreationName, cbs,ctxt))
				{cbs = cbsCreationName;
				IEnumerable<IMatchResult> seqObjectName = MatchOptionalProperty(c.ObjectName.HasValue, ObjectNamePropMatcher.Specified, () => ObjectNamePropMatcher.Matcher.MultiMatchCompound(c.ObjectName.Value, cbs, ctxt), cbs);
				if (seqObjectName == null) yield break;
				foreach(IMatchResult cbsObjectName in seqObjectName)
				{cbs = cbsObjectName;
				IEnumerable<IMatchResult> seqVersionComments = MatchOptionalProperty(c.VersionComments.HasValue, VersionCommentsPropMatcher.Specified, () => VersionCommentsPropMatcher.Matcher.MultiMatchCompound(c.VersionComments.Value, cbs, ctxt), cbs);
				if (seqVersionComments == null) yield break;
				foreach(IMatchResult cbsVersionComments in seqVersionComments)
				{cbs = cbsVersionComments;
				IEnumerable<IMatchResult> seqCreatorName = MatchOptionalProperty(c.CreatorName.HasValue, CreatorNamePropMatcher.Specified, () => CreatorNamePropMatcher.Matcher.MultiMatchCompound(c.CreatorName.Value, cbs, ctxt), cbs);
				if (seqCreatorName == null) yield break;
				foreach(IMatchResult cbsCreatorName in seqCreatorName)
				{cbs = cbsCreatorName;
				IEnumerable<IMatchResult> seqCreatorComputerName = MatchOptionalProperty(c.CreatorComputerName.HasValue, CreatorComputerNamePropMatcher.Specified, () => CreatorComputerNamePropMatcher.Matcher.MultiMatchCompound(c.CreatorComputerName.Value, cbs, ctxt), cbs);
				if (seqCreatorComputerName == null) yield break;
				foreach(IMatchResult cbsCreatorComputerName in seqCreatorComputerName)
				{cbs = cbsCreatorComputerName;
				IEnumerable<IMatchResult> seqCreationDate = MatchOptionalProperty(c.CreationDate.HasValue, CreationDatePropMatcher.Specified, () => CreationDatePropMatcher.Matcher.MultiMatchCompound(c.CreationDate.Value, cbs, ctxt), cbs);
				if (seqCreationDate == null) yield break;
				foreach(IMatchResult cbsCreationDate in seqCreationDate)
				{cbs = cbsCreationDate;
				IEnumerable<IMatchResult> seqPackageType = MatchOptionalProperty(c.PackageType.HasValue, PackageTypePropMatcher.Specified, () => PackageTypePropMatcher.Matcher.MultiMatchCompound(c.PackageType.Value, cbs, ctxt), cbs);
				if (seqPackageType == null) yield break;
				foreach(IMatchResult cbsPackageType in seqPackageType)
				{cbs = cbsPackageType;
				IEnumerable<IMatchResult> seqProtectionLevel = MatchOptionalProperty(c.ProtectionLevel.HasValue, ProtectionLevelPropMatcher.Specified, () => ProtectionLevelPropMatcher.Matcher.MultiMatchCompound(c.ProtectionLevel.Value, cbs, ctxt), cbs);
				if (seqProtectionLevel == null) yield break;
				foreach(IMatchResult cbsProtectionLevel in seqProtectionLevel)
				{cbs = cbsProtectionLevel;
				IEnumerable<IMatchResult> seqMaxConcurrentExecutables = MatchOptionalProperty(c.MaxConcurrentExecutables.HasValue, MaxConcurrentExecutablesPropMatcher.Specified, () => MaxConcurrentExecutablesPropMatcher.Matcher.MultiMatchCompound(c.MaxConcurrentExecutables.Value, cbs, ctxt), cbs);
				if (seqMaxConcurrentExecutables == null) yield break;
				foreach(IMatchResult cbsMaxConcurrentExecutables in seqMaxConcurrentExecutables)
				{cbs = cbsMaxConcurrentExecutables;
				IEnumerable<IMatchResult> seqPackagePriorityClass = MatchOptionalProperty(c.PackagePriorityClass.HasValue, PackagePriorityClassPropMatcher.Specified, () => PackagePriorityClassPropMatcher.Matcher.MultiMatchCompound(c.PackagePriorityClass.Value, cbs, ctxt), cbs);
				if (seqPackagePriorityClass == null) yield break;
				foreach(IMatchResult cbsPackagePriorityClass in seqPackagePriorityClass)
				{cbs = cbsPackagePriorityClass;
				IEnumerable<IMatchResult> seqVersionMajor = MatchOptionalProperty(c.VersionMajor.HasValue, VersionMajorPropMatcher.Specified, () => VersionMajorPropMatcher.Matcher.MultiMatchCompound(c.VersionMajor.Value, cbs, ctxt), cbs);
				if (seqVersionMajor == null) yield break;
				foreach(IMatchResult cbsVersionMajor in seqVersionMajor)
				{cbs = cbsVersionMajor;
				IEnumerable<IMatchResult> seqVersionMinor = MatchOptionalProperty(c.VersionMinor.HasValue, VersionMinorPropMatcher.Specified, () => VersionMinorPropMatcher.Matcher.MultiMatchCompound(c.VersionMinor.Value, cbs, ctxt), cbs);
				if (seqVersionMinor == null) yield break;
				foreach(IMatchResult cbsVersionMinor in seqVersionMinor)
				{cbs = cbsVersionMinor;
				IEnumerable<IMatchResult> seqVersionBuild = MatchOptionalProperty(c.VersionBuild.HasValue, VersionBuildPropMatcher.Specified, () => VersionBuildPropMatcher.Matcher.MultiMatchCompound(c.VersionBuild.Value, cbs, ctxt), cbs);
				if (seqVersionBuild == null) yield break;
				foreach(IMatchResult cbsVersionBuild in seqVersionBuild)
				{cbs = cbsVersionBuild;
				IEnumerable<IMatchResult> seqVersionGUID = MatchOptionalProperty(c.VersionGUID.HasValue, VersionGUIDPropMatcher.Specified, () => VersionGUIDPropMatcher.Matcher.MultiMatchCompound(c.VersionGUID.Value, cbs, ctxt), cbs);
				if (seqVersionGUID == null) yield break;
				foreach(IMatchResult cbsVersionGUID in seqVersionGUID)
				{cbs = cbsVersionGUID;
				IEnumerable<IMatchResult> seqEnableConfig = MatchOptionalProperty(c.EnableConfig.HasValue, EnableConfigPropMatcher.Specified, () => EnableConfigPropMatcher.Matcher.MultiMatchCompound(c.EnableConfig.Value, cbs, ctxt), cbs);
				if (seqEnableConfig == null) yield break;
				foreach(IMatchResult cbsEnableConfig in seqEnableConfig)
				{cbs = cbsEnableConfig;
				IEnumerable<IMatchResult> seqCheckpointFileName = MatchOptionalProperty(c.CheckpointFileName.HasValue, CheckpointFileNamePropMatcher.Specified, () => CheckpointFileNamePropMatcher.Matcher.MultiMatchCompound(c.CheckpointFileName.Value, cbs, ctxt), cbs);
				if (seqCheckpointFileName == null) yield break;
				foreach(IMatchResult cbsCheckpointFileName in seqCheckpointFileName)
				{cbs = cbsCheckpointFileName;
				IEnumerable<IMatchResult> seqSaveCheckpoints = MatchOptionalProperty(c.SaveCheckpoints.HasValue, SaveCheckpointsPropMatcher.Specified, () => SaveCheckpointsPropMatcher.Matcher.MultiMatchCompound(c.SaveCheckpoints.Value, cbs, ctxt), cbs);
				if (seqSaveCheckpoints == null) yield break;
				foreach(IMatchResult cbsSaveCheckpoints in seqSaveCheckpoints)
				{cbs = cbsSaveCheckpoints;
				IEnumerable<IMatchResult> seqCheckpointUsage = MatchOptionalProperty(c.CheckpointUsage.HasValue, CheckpointUsagePropMatcher.Specified, () => CheckpointUsagePropMatcher.Matcher.MultiMatchCompound(c.CheckpointUsage.Value, cbs, ctxt), cbs);
				if (seqCheckpointUsage == null) yield break;
				foreach(IMatchResult cbsCheckpointUsage in seqCheckpointUsage)
				{cbs = cbsCheckpointUsage;
				IEnumerable<IMatchResult> seqSuppressConfigurationWarnings = MatchOptionalProperty(c.SuppressConfigurationWarnings.HasValue, SuppressConfigurationWarningsPropMatcher.Specified, () => SuppressConfigurationWarningsPropMatcher.Matcher.MultiMatchCompound(c.SuppressConfigurationWarnings.Value, cbs, ctxt), cbs);
				if (seqSuppressConfigurationWarnings == null) yield break;
				foreach(IMatchResult cbsSuppressConfigurationWarnings in seqSuppressConfigurationWarnings)
				{cbs = cbsSuppressConfigurationWarnings;
				IEnumerable<IMatchResult> seqLastModifiedProductVersion = MatchOptionalProperty(c.LastModifiedProductVersion.HasValue, LastModifiedProductVersionPropMatcher.Specified, () => LastModifiedProductVersionPropMatcher.Matcher.MultiMatchCompound(c.LastModifiedProductVersion.Value, cbs, ctxt), cbs);
				if (seqLastModifiedProductVersion == null) yield break;
				foreach(IMatchResult cbsLastModifiedProductVersion in seqLastModifiedProductVersion)
				{cbs = cbsLastModifiedProductVersion;
				// Collection properties go through MultiMatch with 0 and the node's collection;
				// their results chain into cbs exactly as single-value steps do.
				foreach(IMatchResult cbsProperties in PropertiesPropMatcher.MultiMatch(0, c.Properties, cbs,ctxt))
				{cbs = cbsProperties;
				foreach(IMatchResult cbsConnectionManagers in ConnectionManagersPropMatcher.MultiMatch(0, c.ConnectionManagers, cbs,ctxt))
				{cbs = cbsConnectionManagers;
				foreach(IMatchResult cbsVariables in VariablesPropMatcher.MultiMatch(0, c.Variables, cbs,ctxt))
				{cbs = cbsVariables;
				IEnumerable<IMatchResult> seqLoggingOptions = MatchOptionalProperty(c.LoggingOptions.HasValue, LoggingOptionsPropMatcher.Specified, () => LoggingOptionsPropMatcher.Matcher.MultiMatchCompound(c.LoggingOptions.Value, cbs, ctxt), cbs);
				if (seqLoggingOptions == null) yield break;
				foreach(IMatchResult cbsLoggingOptions in seqLoggingOptions)
				{cbs = cbsLoggingOptions;
				foreach(IMatchResult cbsPropertyExpressions in PropertyExpressionsPropMatcher.MultiMatch(0, c.PropertyExpressions, cbs,ctxt))
				{cbs = cbsPropertyExpressions;
				// Executables is optional like the scalar properties, so the presence and
				// Specified rules, including the null mismatch that ends the method, apply to it
				// as well.
				IEnumerable<IMatchResult> seqExecutables = MatchOptionalProperty(c.Executables.HasValue, ExecutablesPropMatcher.Specified, () => ExecutablesPropMatcher.Matcher.MultiMatchCompound(c.Executables.Value, cbs, ctxt), cbs);
				if (seqExecutables == null) yield break;
				foreach(IMatchResult cbsExecutables in seqExecutables)
				{cbs = cbsExecutables;
				foreach(IMatchResult cbsPrecedenceConstraints in PrecedenceConstraintsPropMatcher.MultiMatch(0, c.PrecedenceConstraints, cbs,ctxt))
				{cbs = cbsPrecedenceConstraints;
				foreach(IMatchResult cbsEventHandlers in EventHandlersPropMatcher.MultiMatch(0, c.EventHandlers, cbs,ctxt))
				{cbs = cbsEventHandlers;
				foreach(IMatchResult cbsPackageParameters in PackageParametersPropMatcher.MultiMatch(0, c.PackageParameters, cbs,ctxt))
				{cbs = cbsPackageParameters;
				foreach(IMatchResult cbsPackageVariables in PackageVariablesPropMatcher.MultiMatch(0, c.PackageVariables, cbs,ctxt))
				{cbs = cbsPackageVariables;
				// Last step of the chain; every property above has been matched on this branch by
				// the time it runs.
				IEnumerable<IMatchResult> seqDesignTimeProperties = MatchOptionalProperty(c.DesignTimeProperties.HasValue, DesignTimePropertiesPropMatcher.Specified, () => DesignTimePropertiesPropMatcher.Matcher.MultiMatchCompound(c.DesignTimeProperties.Value, cbs, ctxt), cbs);
				if (seqDesignTimeProperties == null) yield break;
				foreach(IMatchResult cbsDesignTimeProperties in seqDesignTimeProperties)
				{cbs = cbsDesignTimeProperties;
				// Emitted once for each surviving combination, carrying the result accumulated
				// through every property step; control then resumes the innermost loop with its
				// next alternative.
				yield return cbs;
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
				}
			}
			// Reached when every nested loop is exhausted or when the compound is not a
			// DtsxExecutable; in the second case nothing has been yielded.
			yield break;
		}

	}
}
