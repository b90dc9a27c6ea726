/*
 * Tests AST nodes against a pattern made of one sub-matcher per node property, and prints that
 * pattern as text. Each matcher class first checks that the compound is its node type, then visits
 * the properties in one fixed order. Match stops at the first failing property and otherwise
 * returns every property result merged with Combine. MultiMatchCompound passes a running binding
 * result through nested enumerations and yields one result for each combination of candidates in
 * which all properties match. GenerateMatchinePattern writes the same properties, in the same
 * order, joined by "&".
 */
using System.Linq;
using System.Text;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Xml.Serializer;
using Zenletia.Common.Tools.Matching;
using Snowflake.SnowConvert.InfPc.AST;
using Snowflake.ETL.AST;



namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
public abstract partial class MatcherProcessor : BaseMatcherProcessor{



public partial class InfPcTaskInstanceMatcher : BaseTypeMatcher
{


	/// <summary>
	/// Runs each property sub-matcher in declaration order. The first result whose Success is false
	/// is returned as is, so later properties are never evaluated and the caller sees that
	/// property's own failure rather than a merged one.
	/// </summary>
	public override IMatchResult Match(ICompound compound)
	{
		// Any compound of another type, including null, skips the property checks and falls
		// through to MatchResult.Fail.
		if(compound is InfPcTaskInstance)
		{
			InfPcTaskInstance node = (InfPcTaskInstance)compound;
			// Starts from an empty successful result so each successful property result can be
			// folded in with Combine. A node whose properties all match yields the merge of every
			// property's result.
			IMatchResult res = new MatchResult(true);

			// Required properties are handed to their matcher directly, whatever their value.
			// Matchers for optional properties are consulted only when the value is present.
			IMatchResult propMatch = NamePropMatcher.MatchCompound(node.@Name);
			if(!propMatch.Success)
				return propMatch;
			res = res.Combine(propMatch);

			propMatch = DescriptionPropMatcher.MatchCompound(node.@Description);
			if(!propMatch.Success)
				return propMatch;
			res = res.Combine(propMatch);

			propMatch = TaskTypePropMatcher.MatchCompound(node.@TaskType);
			if(!propMatch.Success)
				return propMatch;
			res = res.Combine(propMatch);

			propMatch = TaskNamePropMatcher.MatchCompound(node.@TaskName);
			if(!propMatch.Success)
				return propMatch;
			res = res.Combine(propMatch);
			// For a nullable property the node and the OptionMatcher must agree on presence. For
			// example, IsEnabled set and matcher Specified delegates to the inner Matcher with the
			// unwrapped value. IsEnabled null and matcher not Specified succeeds with no bindings.
			// Either mismatch, a value with no matcher or a matcher with no value, fails the whole
			// node.
			if(node.@IsEnabled.HasValue && IsEnabledPropMatcher.Specified)
			   propMatch = IsEnabledPropMatcher.Matcher.MatchCompound(node.@IsEnabled.Value);
			else if (node.@IsEnabled.HasValue == false && !IsEnabledPropMatcher.Specified)
			       propMatch = new MatchResult(true);
			else propMatch = MatchResult.Fail;
			if(!propMatch.Success)
				return propMatch;
			res = res.Combine(propMatch);

			propMatch = ReusablePropMatcher.MatchCompound(node.@Reusable);
			if(!propMatch.Success)
				return propMatch;
			res = res.Combine(propMatch);
			if(node.@TreatInputLinkAsAnd.HasValue && TreatInputLinkAsAndPropMatcher.Specified)
			   propMatch = TreatInputLinkAsAndPropMatcher.Matcher.MatchCompound(node.@TreatInputLinkAsAnd.Value);
			else if (node.@TreatInputLinkAsAnd.HasValue == false && !TreatInputLinkAsAndPropMatcher.Specified)
			       propMatch = new MatchResult(true);
			else propMatch = MatchResult.Fail;
			if(!propMatch.Success)
				return propMatch;
			res = res.Combine(propMatch);
			if(node.@FailParentIfInstanceFails.HasValue && FailParentIfInstanceFailsPropMatcher.Specified)
			   propMatch = FailParentIfInstanceFailsPropMatcher.Matcher.MatchCompound(node.@FailParentIfInstanceFails.Value);
			else if (node.@FailParentIfInstanceFails.HasValue == false && !FailParentIfInstanceFailsPropMatcher.Specified)
			       propMatch = new MatchResult(true);
			else propMatch = MatchResult.Fail;
			if(!propMatch.Success)
				return propMatch;
			res = res.Combine(propMatch);
			if(node.@FailParentIfInstanceDidNotRun.HasValue && FailParentIfInstanceDidNotRunPropMatcher.Specified)
			   propMatch = FailParentIfInstanceDidNotRunPropMatcher.Matcher.MatchCompound(node.@FailParentIfInstanceDidNotRun.Value);
			else if (node.@FailParentIfInstanceDidNotRun.HasValue == false && !FailParentIfInstanceDidNotRunPropMatcher.Specified)
			       propMatch = new MatchResult(true);
			else propMatch = MatchResult.Fail;
			if(!propMatch.Success)
				return propMatch;
			res = res.Combine(propMatch);
			if(node.@ServerOverride.HasValue && ServerOverridePropMatcher.Specified)
			   propMatch = ServerOverridePropMatcher.Matcher.MatchCompound(node.@ServerOverride.Value);
			else if (node.@ServerOverride.HasValue == false && !ServerOverridePropMatcher.Specified)
			       propMatch = new MatchResult(true);
			else propMatch = MatchResult.Fail;
			if(!propMatch.Success)
				return propMatch;
			res = res.Combine(propMatch);

			// List properties go to a sequence matcher starting at index 0, so the pattern is
			// applied to the list from its first element.
			propMatch = AttributesPropMatcher.Match(0, node.@Attributes);
			if(!propMatch.Success)
				return propMatch;
			res = res.Combine(propMatch);

			propMatch = WorkflowVariablesPropMatcher.Match(0, node.@WorkflowVariables);
			if(!propMatch.Success)
				return propMatch;
			res = res.Combine(propMatch);

			propMatch = ValuePairsPropMatcher.Match(0, node.@ValuePairs);
			if(!propMatch.Success)
				return propMatch;
			res = res.Combine(propMatch);
			if(node.@ConfigReference.HasValue && ConfigReferencePropMatcher.Specified)
			   propMatch = ConfigReferencePropMatcher.Matcher.MatchCompound(node.@ConfigReference.Value);
			else if (node.@ConfigReference.HasValue == false && !ConfigReferencePropMatcher.Specified)
			       propMatch = new MatchResult(true);
			else propMatch = MatchResult.Fail;
			if(!propMatch.Success)
				return propMatch;
			res = res.Combine(propMatch);

			propMatch = SessionComponentsPropMatcher.Match(0, node.@SessionComponents);
			if(!propMatch.Success)
				return propMatch;
			res = res.Combine(propMatch);

			propMatch = SessionExtensionsPropMatcher.Match(0, node.@SessionExtensions);
			if(!propMatch.Success)
				return propMatch;
			res = res.Combine(propMatch);

			propMatch = ResourceReferencesPropMatcher.Match(0, node.@ResourceReferences);
			if(!propMatch.Success)
				return propMatch;
			res = res.Combine(propMatch);

			propMatch = TransformResourceRefsPropMatcher.Match(0, node.@TransformResourceRefs);
			if(!propMatch.Success)
				return propMatch;
			res = res.Combine(propMatch);
			// Reached only when all eighteen property checks succeeded.
			return res;
		}
		return MatchResult.Fail;
	}

	/// <summary>
	/// Enumerates every way the node can match, lazily and with backtracking. Each nesting level
	/// takes the binding produced by the level above and extends it, and a result is yielded only
	/// from the innermost level.
	/// </summary>
	public override IEnumerable<IMatchResult> MultiMatchCompound(
		ICompound compound, 
		IMatchResult currBs, 
		IMatchContext ctxt)
	{
		// _bs is the binding carried forward. Each loop overwrites it with its current candidate
		// before descending, so inner matchers always extend the candidate chosen by the enclosing
		// loops.
		var _bs = currBs;
		if(compound is InfPcTaskInstance)
		{
			InfPcTaskInstance node = (InfPcTaskInstance)compound;

			// The nesting multiplies the candidates. If Name yields 2 bindings and Description
			// yields 3 for each, up to 6 partial bindings reach TaskType. A level that yields
			// nothing prunes only the branch above it.
			foreach(var _bs1 in NamePropMatcher.MultiMatchCompound(node.@Name, _bs, ctxt))
			{
				_bs = _bs1;
				foreach(var _bs2 in DescriptionPropMatcher.MultiMatchCompound(node.@Description, _bs, ctxt))
				{
					_bs = _bs2;
					foreach(var _bs3 in TaskTypePropMatcher.MultiMatchCompound(node.@TaskType, _bs, ctxt))
					{
						_bs = _bs3;
						foreach(var _bs4 in TaskNamePropMatcher.MultiMatchCompound(node.@TaskName, _bs, ctxt))
						{
							_bs = _bs4;
							IEnumerable<IMatchResult> _l185;
							// The presence test reads only the node and the matcher, never _bs.
							// Every outer candidate would therefore reach the same mismatch, and
							// ending the whole enumeration with yield break gives the same outcome
							// as failing each branch. When both sides are absent, the current
							// binding passes through unchanged as a one-element sequence.
							if(node.@IsEnabled.HasValue && IsEnabledPropMatcher.Specified)
							   _l185 = IsEnabledPropMatcher.Matcher.MultiMatchCompound(node.@IsEnabled.Value, _bs, ctxt);
							else if (node.@IsEnabled.HasValue == false && !IsEnabledPropMatcher.Specified)
							       _l185 = MatchResult.SingleElementSequence(_bs);
							else yield break;
							foreach(var _bs5 in _l185)
							{
								_bs = _bs5;
								foreach(var _bs6 in ReusablePropMatcher.MultiMatchCompound(node.@Reusable, _bs, ctxt))
								{
									_bs = _bs6;
									IEnumerable<IMatchResult> _l186;
									// Uses the same presence rule as IsEnabled, applied to
									// TreatInputLinkAsAnd.
									if(node.@TreatInputLinkAsAnd.HasValue && TreatInputLinkAsAndPropMatcher.Specified)
									   _l186 = TreatInputLinkAsAndPropMatcher.Matcher.MultiMatchCompound(node.@TreatInputLinkAsAnd.Value, _bs, ctxt);
									else if (node.@TreatInputLinkAsAnd.HasValue == false && !TreatInputLinkAsAndPropMatcher.Specified)
									       _l186 = MatchResult.SingleElementSequence(_bs);
									else yield break;
									foreach(var _bs7 in _l186)
									{
										_bs = _bs7;
										IEnumerable<IMatchResult> _l187;
										if(node.@FailParentIfInstanceFails.HasValue && FailParentIfInstanceFailsPropMatcher.Specified)
										   _l187 = FailParentIfInstanceFailsPropMatcher.Matcher.MultiMatchCompound(node.@FailParentIfInstanceFails.Value, _bs, ctxt);
										else if (node.@FailParentIfInstanceFails.HasValue == false && !FailParentIfInstanceFailsPropMatcher.Specified)
										       _l187 = MatchResult.SingleElementSequence(_bs);
										else yield break;
										foreach(var _bs8 in _l187)
										{
											_bs = _bs8;
											IEnumerable<IMatchResult> _l188;
											// Uses the same presence rule, applied to
											// FailParentIfInstanceDidNotRun.
											if(node.@FailParentIfInstanceDidNotRun.HasValue && FailParentIfInstanceDidNotRunPropMatcher.Specified)
											   _l188 = FailParentIfInstanceDidNotRunPropMatcher.Matcher.MultiMatchCompound(node.@FailParentIfInstanceDidNotRun.Value, _bs, ctxt);
											else if (node.@FailParentIfInstanceDidNotRun.HasValue == false && !FailParentIfInstanceDidNotRunPropMatcher.Specified)
											       _l188 = MatchResult.SingleElementSequence(_bs);
											else yield break;
											foreach(var _bs9 in _l188)
											{
												_bs = _bs9;
												IEnumerable<IMatchResult> _l189;
												if(node.@ServerOverride.HasValue && ServerOverridePropMatcher.Specified)
												   _l189 = ServerOverridePropMatcher.Matcher.MultiMatchCompound(node.@ServerOverride.Value, _bs, ctxt);
												else if (node.@ServerOverride.HasValue == false && !ServerOverridePropMatcher.Specified)
												       _l189 = MatchResult.SingleElementSequence(_bs);
												else yield break;
												foreach(var _bs10 in _l189)
												{
													_bs = _bs10;
													// Sequence matchers can yield several bindings for
													// one list, for instance when a pattern can align
													// with different element runs. Each such binding
													// opens its own branch for the remaining properties.
													foreach(var _bs11 in AttributesPropMatcher.MultiMatch(0, node.@Attributes, _bs, ctxt))
													{
														_bs = _bs11;
														foreach(var _bs12 in WorkflowVariablesPropMatcher.MultiMatch(0, node.@WorkflowVariables, _bs, ctxt))
														{
															_bs = _bs12;
															foreach(var _bs13 in ValuePairsPropMatcher.MultiMatch(0, node.@ValuePairs, _bs, ctxt))
															{
																_bs = _bs13;
																IEnumerable<IMatchResult> _l190;
																// ConfigReference is the one optional property
																// placed between the list properties. It is checked
																// after ValuePairs and before SessionComponents,
																// matching the order used in Match.
																if(node.@ConfigReference.HasValue && ConfigReferencePropMatcher.Specified)
																   _l190 = ConfigReferencePropMatcher.Matcher.MultiMatchCompound(node.@ConfigReference.Value, _bs, ctxt);
																else if (node.@ConfigReference.HasValue == false && !ConfigReferencePropMatcher.Specified)
																       _l190 = MatchResult.SingleElementSequence(_bs);
																else yield break;
																foreach(var _bs14 in _l190)
																{
																	_bs = _bs14;
																	foreach(var _bs15 in SessionComponentsPropMatcher.MultiMatch(0, node.@SessionComponents, _bs, ctxt))
																	{
																		_bs = _bs15;
																		foreach(var _bs16 in SessionExtensionsPropMatcher.MultiMatch(0, node.@SessionExtensions, _bs, ctxt))
																		{
																			_bs = _bs16;
																			foreach(var _bs17 in ResourceReferencesPropMatcher.MultiMatch(0, node.@ResourceReferences, _bs, ctxt))
																			{
																				_bs = _bs17;
																				foreach(var _bs18 in TransformResourceRefsPropMatcher.MultiMatch(0, node.@TransformResourceRefs, _bs, ctxt))
																				{
																					_bs = _bs18;
																					// Yields the binding only after all eighteen
																					// property levels accepted it, so each yielded value
																					// carries the bindings of every property.
																					yield return _bs;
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
		// A compound of another type produces an empty sequence rather than a failure result.
		yield break;
	}

	/// <summary>
	/// Writes the pattern as "(InfPcTaskInstance _: (" followed by one "(@`_.Prop` :" group per
	/// property, each closed after the sub-matcher writes its own pattern. The properties appear in
	/// the same order Match checks them.
	/// </summary>
	public override void GenerateMatchinePattern(StringBuilder builder)
	{
		builder.Append("(");
		builder.Append("InfPcTaskInstance _");
		builder.Append(": (");
		{ // Matcher for Prop Name
			builder.Append("(");
			builder.Append("@`_.Name` :");
			NamePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
		}
		// The "&" separator is written only between groups, never after the last one, so the
		// conjunction stays well-formed.
		builder.Append("&");
		{ // Matcher for Prop Description
			builder.Append("(");
			builder.Append("@`_.Description` :");
			DescriptionPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
		}
		builder.Append("&");
		{ // Matcher for Prop TaskType
			builder.Append("(");
			builder.Append("@`_.TaskType` :");
			TaskTypePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
		}
		builder.Append("&");
		{ // Matcher for Prop TaskName
			builder.Append("(");
			builder.Append("@`_.TaskName` :");
			TaskNamePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
		}
		builder.Append("&");
		{ // Matcher for Prop IsEnabled
			builder.Append("(");
			builder.Append("@`_.IsEnabled` :");
			IsEnabledPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
		}
		builder.Append("&");
		{ // Matcher for Prop Reusable
			builder.Append("(");
			builder.Append("@`_.Reusable` :");
			ReusablePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
		}
		builder.Append("&");
		{ // Matcher for Prop TreatInputLinkAsAnd
			builder.Append("(");
			builder.Append("@`_.TreatInputLinkAsAnd` :");
			TreatInputLinkAsAndPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
		}
		builder.Append("&");
		{ // Matcher for Prop FailParentIfInstanceFails
			builder.Append("(");
			builder.Append("@`_.FailParentIfInstanceFails` :");
			FailParentIfInstanceFailsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
		}
		builder.Append("&");
		{ // Matcher for Prop FailParentIfInstanceDidNotRun
			builder.Append("(");
			builder.Append("@`_.FailParentIfInstanceDidNotRun` :");
			FailParentIfInstanceDidNotRunPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
		}
		builder.Append("&");
		{ // Matcher for Prop ServerOverride
			builder.Append("(");
			builder.Append("@`_.ServerOverride` :");
			ServerOverridePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
		}
		// List properties are printed in the same form as scalar ones. Their sequence matcher
		// writes its own pattern inside the group.
		builder.Append("&");
		{ // Matcher for Prop Attributes
			builder.Append("(");
			builder.Append("@`_.Attributes` :");
			AttributesPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
		}
		builder.Append("&");
		{ // Matcher for Prop WorkflowVariables
			builder.Append("(");
			builder.Append("@`_.WorkflowVariables` :");
			WorkflowVariablesPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
		}
		builder.Append("&");
		{ // Matcher for Prop ValuePairs
			builder.Append("(");
			builder.Append("@`_.ValuePairs` :");
			ValuePairsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
		}
		builder.Append("&");
		{ // Matcher for Prop ConfigReference
			builder.Append("(");
			builder.Append("@`_.ConfigReference` :");
			ConfigReferencePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
		}
		builder.Append("&");
		{ // Matcher for Prop SessionComponents
			builder.Append("(");
			builder.Append("@`_.SessionComponents` :");
			SessionComponentsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
		}
		builder.Append("&");
		{ // Matcher for Prop SessionExtensions
			builder.Append("(");
			builder.Append("@`_.SessionExtensions` :");
			SessionExtensionsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
		}
		builder.Append("&");
		{ // Matcher for Prop ResourceReferences
			builder.Append("(");
			builder.Append("@`_.ResourceReferences` :");
			ResourceReferencesPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
		}
		builder.Append("&");
		{ // Matcher for Prop TransformResourceRefs
			builder.Append("(");
			builder.Append("@`_.TransformResourceRefs` :");
			TransformResourceRefsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
		}
		// The first closing parenthesis ends the property conjunction and the second ends the
		// group opened with the type name. Removing either would unbalance every pattern that
		// embeds this one.
		builder.Append(")");
		builder.Append(")");
	}
}

/// <summary>
/// Applies the same matching scheme to timer nodes with three properties. TimerType is required,
/// while StartOptions and Recurring are optional and go through the presence rule.
/// </summary>
public class InfPcTimerMatcher : BaseTypeMatcher
{
	/// <summary>
	/// Every node goes through TimerTypePropMatcher, whatever its TimerType value. The two
	/// OptionMatcher fields decide both whether their property may be absent and how a present
	/// value is matched.
	/// </summary>
	private IMatcher TimerTypePropMatcher;
	private OptionMatcher StartOptionsPropMatcher;
	private OptionMatcher RecurringPropMatcher;

	/// <summary>
	/// Stores the three sub-matchers as given. Match, MultiMatchCompound and
	/// GenerateMatchinePattern all dereference them without a null check.
	/// </summary>
	public InfPcTimerMatcher(IMatcher TimerTypePropMatcher,
		OptionMatcher StartOptionsPropMatcher,
		OptionMatcher RecurringPropMatcher)
	{
		this.TimerTypePropMatcher = TimerTypePropMatcher;
		this.StartOptionsPropMatcher = StartOptionsPropMatcher;
		this.RecurringPropMatcher = RecurringPropMatcher;
	}

	public override IMatchResult Match(ICompound compound)
	{
		if(compound is InfPcTimer)
		{
			InfPcTimer node = (InfPcTimer)compound;
			IMatchResult res = new MatchResult(true);

			// TimerType is checked first, so when it fails, the optional properties are never
			// inspected.
			IMatchResult propMatch = TimerTypePropMatcher.MatchCompound(node.@TimerType);
			if(!propMatch.Success)
				return propMatch;
			res = res.Combine(propMatch);
			// Example: StartOptions null with StartOptionsPropMatcher not Specified passes.
			// StartOptions set with the matcher not Specified returns MatchResult.Fail before
			// Recurring is looked at.
			if(node.@StartOptions.HasValue && StartOptionsPropMatcher.Specified)
			   propMatch = StartOptionsPropMatcher.Matcher.MatchCompound(node.@StartOptions.Value);
			else if (node.@StartOptions.HasValue == false && !StartOptionsPropMatcher.Specified)
			       propMatch = new MatchResult(true);
			else propMatch = MatchResult.Fail;
			if(!propMatch.Success)
				return propMatch;
			res = res.Combine(propMatch);
			if(node.@Recurring.HasValue && RecurringPropMatcher.Specified)
			   propMatch = RecurringPropMatcher.Matcher.MatchCompound(node.@Recurring.Value);
			else if (node.@Recurring.HasValue == false && !RecurringPropMatcher.Specified)
			       propMatch = new MatchResult(true);
			else propMatch = MatchResult.Fail;
			if(!propMatch.Success)
				return propMatch;
			res = res.Combine(propMatch);
			return res;
		}
		return MatchResult.Fail;
	}

	/// <summary>
	/// Yields one binding for each combination of a TimerType candidate with the StartOptions and
	/// Recurring candidates that extend it. For example, 2 TimerType bindings with one pass-through
	/// each for the absent options give 2 results.
	/// </summary>
	public override IEnumerable<IMatchResult> MultiMatchCompound(
		ICompound compound, 
		IMatchResult currBs, 
		IMatchContext ctxt)
	{
		var _bs = currBs;
		if(compound is InfPcTimer)
		{
			InfPcTimer node = (InfPcTimer)compound;

			foreach(var _bs1 in TimerTypePropMatcher.MultiMatchCompound(node.@TimerType, _bs, ctxt))
			{
				_bs = _bs1;
				IEnumerable<IMatchResult> _l192;
				if(node.@StartOptions.HasValue && StartOptionsPropMatcher.Specified)
				   _l192 = StartOptionsPropMatcher.Matcher.MultiMatchCompound(node.@StartOptions.Value, _bs, ctxt);
				else if (node.@StartOptions.HasValue == false && !StartOptionsPropMatcher.Specified)
				       _l192 = MatchResult.SingleElementSequence(_bs);
				else yield break;
				foreach(var _bs2 in _l192)
				{
					_bs = _bs2;
					IEnumerable<IMatchResult> _l193;
					if(node.@Recurring.HasValue && RecurringPropMatcher.Specified)
					   _l193 = RecurringPropMatcher.Matcher.MultiMatchCompound(node.@Recurring.Value, _bs, ctxt);
					else if (node.@Recurring.HasValue == false && !RecurringPropMatcher.Specified)
					       _l193 = MatchResult.SingleElementSequence(_bs);
					else yield break;
					foreach(var _bs3 in _l193)
					{
						_bs = _bs3;
						yield return _bs;
					}
				}
			}
		}
		yield break;
	}

	/// <summary>
	/// Produces "(InfPcTimer _: ((@`_.TimerType` :…)&amp;(@`_.StartOptions` :…)&amp;(@`_.Recurring`
	/// :…)))", with each ellipsis filled by the sub-matcher's own pattern.
	/// </summary>
	public override void GenerateMatchinePattern(StringBuilder builder)
	{
		builder.Append("(");
		builder.Append("InfPcTimer _");
		builder.Append(": (");
		{ // Matcher for Prop TimerType
			builder.Append("(");
			builder.Append("@`_.TimerType` :");
			TimerTypePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
		}
		builder.Append("&");
		{ // Matcher for Prop StartOptions
			builder.Append("(");
			builder.Append("@`_.StartOptions` :");
			StartOptionsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
		}
		builder.Append("&");
		{ // Matcher for Prop Recurring
			builder.Append("(");
			builder.Append("@`_.Recurring` :");
			RecurringPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
		}
		builder.Append(")");
		builder.Append(")");
	}
}

public partial class InfPcTransformationMatcher : BaseTypeMatcher
{
	/// <summary>
	/// Name and Type are required properties held as plain IMatcher. Each OptionMatcher field pairs
	/// a Specified flag with an inner matcher for a property that a node may leave empty.
	/// </summary>
	private IMatcher NamePropMatcher;
	private IMatcher TypePropMatcher;
	private OptionMatcher DescriptionPropMatcher;
	private OptionMatcher ObjectVersionPropMatcher;
	private OptionMatcher ReusablePropMatcher;
	private OptionMatcher IsVsamNormalizerPropMatcher;
	private OptionMatcher RefSourceNamePropMatcher;
	private OptionMatcher RefDbdNamePropMatcher;
	private OptionMatcher TemplateIdPropMatcher;
	private OptionMatcher TemplateNamePropMatcher;
	private OptionMatcher ParentPropMatcher;
	private OptionMatcher ParentTypePropMatcher;
	private OptionMatcher VersionNumberPropMatcher;
	private OptionMatcher ComponentVersionPropMatcher;
	private OptionMatcher CrcValuePropMatcher;
	/// <summary>
	/// ISeqMatcher fields match list properties and are typed by element. For example,
	/// GroupsPropMatcher matches a sequence of InfPcGroup.
	/// </summary>
	private ISeqMatcher<InfPcGroup> GroupsPropMatcher;
	private ISeqMatcher<InfPcSourceField> SourceFieldsPropMatcher;
	private ISeqMatcher<InfPcTransformField> TransformFieldsPropMatcher;
	private ISeqMatcher<InfPcNameValuePair> TableAttributesPropMatcher;
	private ISeqMatcher<InfPcInitProp> InitPropsPropMatcher;
	private ISeqMatcher<InfPcMetadataExtension> MetadataExtensionsPropMatcher;
	private ISeqMatcher<InfPcTransformFieldAttrDef> TransformFieldAttrDefsPropMatcher;
	private ISeqMatcher<InfPcFieldDependency> FieldDependenciesPropMatcher;
	/// <summary>
	/// FlatFile is an optional single value listed among the sequence properties. It follows the
	/// OptionMatcher presence rule, not the sequence form.
	/// </summary>
	private OptionMatcher FlatFilePropMatcher;
	private ISeqMatcher<InfPcNamedElement> ExprMacroDependenciesPropMatcher;
}
}
}
