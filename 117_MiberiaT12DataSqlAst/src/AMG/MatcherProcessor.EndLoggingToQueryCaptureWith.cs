/*
 * Pattern matchers for several SQL AST node kinds, each checking the node's runtime type and then
 * testing its properties against sub-matchers supplied at construction. Match gives one yes/no
 * answer: it combines the sub-results in property order and stops at the first failure.
 * MultiMatchCompound lazily enumerates every binding state that satisfies all properties. It does
 * this by nesting one enumeration per property, each seeded with the bindings produced by the
 * enclosing one. GenerateMatchinePattern appends a textual form of the pattern to a shared
 * StringBuilder by asking each sub-matcher to append its own part. For properties that may be
 * absent, the node value and its OptionMatcher must agree: both present, or both absent.
 */
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Collections.Generic;
using System.Text;
using Miberia.T12Data.Sql.Ast.AMG;
namespace Miberia.T12Data.Sql.Ast.AMG;

/* -- TD M A Helpers -- */

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{

	/* - TdEndLogging - */

	public partial class TdEndLoggingMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Takes one sub-matcher per TdEndLogging property. Six are OptionMatcher because their
		/// node values are optional and the option records whether the pattern constrains them at
		/// all. Operations gets a plain IMatcher because Match and MultiMatch pass node.Operations
		/// straight through without a HasValue test.
		/// </summary>
		public TdEndLoggingMatcher(
            OptionMatcher DenialsPropMatcher,
			OptionMatcher WithPropMatcher,
			OptionMatcher TextPropMatcher,
			IMatcher OperationsPropMatcher,
			OptionMatcher ForConstraintPropMatcher,
			OptionMatcher ByUsersPropMatcher,
			OptionMatcher ObjectsLogAccessPropMatcher)
		{
			this.DenialsPropMatcher = DenialsPropMatcher;
			this.WithPropMatcher = WithPropMatcher;
			this.TextPropMatcher = TextPropMatcher;
			this.OperationsPropMatcher = OperationsPropMatcher;
			this.ForConstraintPropMatcher = ForConstraintPropMatcher;
			this.ByUsersPropMatcher = ByUsersPropMatcher;
			this.ObjectsLogAccessPropMatcher = ObjectsLogAccessPropMatcher;
		}
    

		// Match
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			// Any compound that is not a TdEndLogging fails outright in the else branch, and none
			// of the sub-matchers is consulted.
			if (compound is TdEndLogging)
			{
				IMatchResult subresult;
				var node = (TdEndLogging)compound;
				// Starts from success and folds each property's result in with Combine. A failing
				// sub-result is returned as-is, so the caller receives that property's failure
				// object rather than a combined one, and later properties are never examined.
				result = new MatchResult(true);
				// Denials
				if (node.Denials.HasValue && DenialsPropMatcher.Specified)
				{
					// Denials, With and Text are matched as atoms through MatchAtom.
					// ForConstraint, ByUsers and ObjectsLogAccess below are compound values and
					// use MatchCompound.
					subresult = DenialsPropMatcher.Matcher.MatchAtom(node.Denials.Value);
				}
				else if (!node.Denials.HasValue && !DenialsPropMatcher.Specified)
				{
					subresult = new MatchResult(true);
				}
				else
				{
					subresult = MatchResult.Fail;
				}
				if (!subresult.Success)
				{
					return subresult;
				}
				result = result.Combine(subresult);
				// With
				if (node.With.HasValue && WithPropMatcher.Specified)
				{
					subresult = WithPropMatcher.Matcher.MatchAtom(node.With.Value);
				}
				else if (!node.With.HasValue && !WithPropMatcher.Specified)
				{
					subresult = new MatchResult(true);
				}
				else
				{
					subresult = MatchResult.Fail;
				}
				if (!subresult.Success)
				{
					return subresult;
				}
				result = result.Combine(subresult);
				// Text
				if (node.Text.HasValue && TextPropMatcher.Specified)
				{
					subresult = TextPropMatcher.Matcher.MatchAtom(node.Text.Value);
				}
				else if (!node.Text.HasValue && !TextPropMatcher.Specified)
				{
					subresult = new MatchResult(true);
				}
				else
				{
					subresult = MatchResult.Fail;
				}
				if (!subresult.Success)
				{
					return subresult;
				}
				result = result.Combine(subresult);
				// Operations
				subresult = OperationsPropMatcher.MatchCompound(node.Operations);
				// Operations is mandatory here: there is no presence check, so its matcher alone
				// decides success for whatever node.Operations holds.
				if (!subresult.Success)
				{
					return subresult;
				}
				result = result.Combine(subresult);
				// ForConstraint
				if (node.ForConstraint.HasValue && ForConstraintPropMatcher.Specified)
				{
					// Same presence rule as above, but the optional value is a compound node, so
					// the nested matcher receives it through MatchCompound.
					subresult = ForConstraintPropMatcher.Matcher.MatchCompound(node.ForConstraint.Value);
				}
				else if (!node.ForConstraint.HasValue && !ForConstraintPropMatcher.Specified)
				{
					subresult = new MatchResult(true);
				}
				else
				{
					subresult = MatchResult.Fail;
				}
				if (!subresult.Success)
				{
					return subresult;
				}
				result = result.Combine(subresult);
				// ByUsers
				if (node.ByUsers.HasValue && ByUsersPropMatcher.Specified)
				{
					subresult = ByUsersPropMatcher.Matcher.MatchCompound(node.ByUsers.Value);
				}
				else if (!node.ByUsers.HasValue && !ByUsersPropMatcher.Specified)
				{
					subresult = new MatchResult(true);
				}
				else
				{
					subresult = MatchResult.Fail;
				}
				if (!subresult.Success)
				{
					return subresult;
				}
				result = result.Combine(subresult);
				// ObjectsLogAccess
				if (node.ObjectsLogAccess.HasValue && ObjectsLogAccessPropMatcher.Specified)
				{
					subresult = ObjectsLogAccessPropMatcher.Matcher.MatchCompound(node.ObjectsLogAccess.Value);
				}
				else if (!node.ObjectsLogAccess.HasValue && !ObjectsLogAccessPropMatcher.Specified)
				{
					subresult = new MatchResult(true);
				}
				else
				{
					subresult = MatchResult.Fail;
				}
				if (!subresult.Success)
				{
					return subresult;
				}
				// Reached only when all seven properties succeeded, so result then carries the
				// combination of all their sub-results in declaration order.
				result = result.Combine(subresult);
			}
			else
			{
				result = MatchResult.Fail;
			}
			return result;
		}

		// MultiMatch
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			// Enumerates alternatives depth-first, with one foreach per property in the same order
			// as Match. The innermost loop yields once per surviving combination. Example: if
			// Denials offers 2 binding states, With offers 3 for each of them, and every other
			// property offers exactly 1, then 6 results are yielded. Because the method is an
			// iterator, nothing runs until the caller enumerates, and stopping early skips the
			// remaining alternatives.
			IMatchResult currentBindings = currBs;
			if (compound is TdEndLogging)
			{
				var node = (TdEndLogging)compound;
				// Chooses the sequence for this level. Present and specified uses the
				// sub-matcher's alternatives. A presence mismatch uses the empty collection [],
				// which ends this branch of the search. Both absent uses a single-element sequence
				// that passes the current bindings on unchanged.
				foreach (var state0 in ((node.Denials.HasValue) && DenialsPropMatcher.Specified) ? DenialsPropMatcher.Matcher.MultiMatchAtom(node.Denials.Value, currentBindings, ctxt) : ((node.Denials.HasValue) || DenialsPropMatcher.Specified) ? [] : MatchResult.SingleElementSequence(currentBindings))
				{
					// currentBindings is reassigned before each inner level is built, so each
					// deeper sub-matcher starts from the state chosen by its enclosing loop. When
					// an outer loop advances, it overwrites the variable before the inner sequence
					// is recreated.
					currentBindings = state0;
					foreach (var state1 in ((node.With.HasValue) && WithPropMatcher.Specified) ? WithPropMatcher.Matcher.MultiMatchAtom(node.With.Value, currentBindings, ctxt) : ((node.With.HasValue) || WithPropMatcher.Specified) ? [] : MatchResult.SingleElementSequence(currentBindings))
					{
						currentBindings = state1;
						foreach (var state2 in ((node.Text.HasValue) && TextPropMatcher.Specified) ? TextPropMatcher.Matcher.MultiMatchAtom(node.Text.Value, currentBindings, ctxt) : ((node.Text.HasValue) || TextPropMatcher.Specified) ? [] : MatchResult.SingleElementSequence(currentBindings))
						{
							currentBindings = state2;
							// No presence test for Operations, matching how Match treats it; its
							// matcher's alternatives feed the remaining levels directly.
							foreach (var state3 in OperationsPropMatcher.MultiMatchCompound(node.Operations, currentBindings, ctxt))
							{
								currentBindings = state3;
								foreach (var state4 in ((node.ForConstraint.HasValue) && ForConstraintPropMatcher.Specified) ? ForConstraintPropMatcher.Matcher.MultiMatchCompound(node.ForConstraint.Value, currentBindings, ctxt) : ((node.ForConstraint.HasValue) || ForConstraintPropMatcher.Specified) ? [] : MatchResult.SingleElementSequence(currentBindings))
								{
									currentBindings = state4;
									foreach (var state5 in ((node.ByUsers.HasValue) && ByUsersPropMatcher.Specified) ? ByUsersPropMatcher.Matcher.MultiMatchCompound(node.ByUsers.Value, currentBindings, ctxt) : ((node.ByUsers.HasValue) || ByUsersPropMatcher.Specified) ? [] : MatchResult.SingleElementSequence(currentBindings))
									{
										currentBindings = state5;
										foreach (var state6 in ((node.ObjectsLogAccess.HasValue) && ObjectsLogAccessPropMatcher.Specified) ? ObjectsLogAccessPropMatcher.Matcher.MultiMatchCompound(node.ObjectsLogAccess.Value, currentBindings, ctxt) : ((node.ObjectsLogAccess.HasValue) || ObjectsLogAccessPropMatcher.Specified) ? [] : MatchResult.SingleElementSequence(currentBindings))
										{
											currentBindings = state6;
											// Each yielded value is the bindings after every
											// property, from Denials through ObjectsLogAccess, has
											// accepted its value.
											yield return currentBindings;
										}
									}
								}
							}
						}
					}
				}
			}
			else
			{
				// A compound of another type produces an empty sequence, which is the multi-match
				// form of failure.
				yield break;
			}
		}

		// GenerateMatchinePattern
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			// Emits the shape (TdEndLogging _: ((@`_.Denials` :…)&(@`_.With`
			// :…)&…&(@`_.ObjectsLogAccess` :…))). Each … is filled in by the matching sub-matcher.
			// All seven properties are written whether or not their option is specified; the
			// OptionMatcher renders that itself.
			builder.Append("(");
				builder.Append("TdEndLogging _");
				builder.Append(": (");
				// Denials
				builder.Append("(");
				builder.Append("@`_.Denials` :");
				DenialsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// "&" joins consecutive property clauses. The last clause, ObjectsLogAccess, is
				// followed only by the closing parentheses, so no trailing separator appears.
				builder.Append("&");
				// With
				builder.Append("(");
				builder.Append("@`_.With` :");
				WithPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				// Text
				builder.Append("(");
				builder.Append("@`_.Text` :");
				TextPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				// Operations
				builder.Append("(");
				builder.Append("@`_.Operations` :");
				OperationsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				// ForConstraint
				builder.Append("(");
				builder.Append("@`_.ForConstraint` :");
				ForConstraintPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				// ByUsers
				builder.Append("(");
				builder.Append("@`_.ByUsers` :");
				ByUsersPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				// ObjectsLogAccess
				builder.Append("(");
				builder.Append("@`_.ObjectsLogAccess` :");
				ObjectsLogAccessPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// The first closing parenthesis ends the property list opened by ": (", and the
				// second ends the outer group opened at the start.
				builder.Append(")");
				builder.Append(")");
		}

	}

	/* - TdEndQueryCapture - */

	public class TdEndQueryCaptureMatcher : BaseTypeMatcher
	{


		/// <summary>
		/// TdEndQueryCapture is matched on type alone, so this matcher takes no sub-matchers.
		/// </summary>
		public TdEndQueryCaptureMatcher()
		{
		}
    

		// Match
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			if (compound is TdEndQueryCapture)
			{
				var node = (TdEndQueryCapture)compound;
				// Any TdEndQueryCapture succeeds, and nothing is added to the match result.
				result = new MatchResult(true);
			}
			else
			{
				result = MatchResult.Fail;
			}
			return result;
		}

		// MultiMatch
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult currentBindings = currBs;
			if (compound is TdEndQueryCapture)
			{
				var node = (TdEndQueryCapture)compound;
				// Yields the incoming bindings exactly once and unchanged, because no property can
				// add or restrict bindings.
				yield return currentBindings;
			}
			else
			{
				yield break;
			}
		}

		// GenerateMatchinePattern
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
				// The pattern is just the type with the placeholder name and no property block,
				// giving (TdEndQueryCapture _).
				builder.Append("TdEndQueryCapture _");
				builder.Append(")");
		}

	}

	/* - TdEndQueryLogging - */

	public class TdEndQueryLoggingMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Matches the node's mandatory On value, which is passed without any presence check.
		/// </summary>
		private IMatcher OnPropMatcher;

		public TdEndQueryLoggingMatcher(
            IMatcher OnPropMatcher)
		{
			this.OnPropMatcher = OnPropMatcher;
		}
    

		// Match
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			if (compound is TdEndQueryLogging)
			{
				IMatchResult subresult;
				var node = (TdEndQueryLogging)compound;
				result = new MatchResult(true);
				// On
				subresult = OnPropMatcher.MatchCompound(node.On);
				if (!subresult.Success)
				{
					return subresult;
				}
				result = result.Combine(subresult);
			}
			else
			{
				result = MatchResult.Fail;
			}
			return result;
		}

		// MultiMatch
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult currentBindings = currBs;
			if (compound is TdEndQueryLogging)
			{
				var node = (TdEndQueryLogging)compound;
				// Yields one state per alternative of the On matcher. For another node type the
				// iterator simply ends, which gives the same empty sequence that yield break gives
				// elsewhere.
				foreach (var state0 in OnPropMatcher.MultiMatchCompound(node.On, currentBindings, ctxt))
				{
					currentBindings = state0;
					yield return currentBindings;
				}
			}
		}

		// GenerateMatchinePattern
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			// Produces (TdEndQueryLogging _: ((@`_.On` :…))), using the same clause layout as the
			// larger matchers but with no "&" separator, because there is only one clause.
			builder.Append("(");
				builder.Append("TdEndQueryLogging _");
				builder.Append(": (");
				// On
				builder.Append("(");
				builder.Append("@`_.On` :");
				OnPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
		}

	}

	/* - TdFlushQueryLogging - */

	public class TdFlushQueryLoggingMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// FlushOptions is matched as an atom in both Match and MultiMatch, not as a compound.
		/// </summary>
		private IMatcher FlushOptionsPropMatcher;

		public TdFlushQueryLoggingMatcher(
            IMatcher FlushOptionsPropMatcher)
		{
			this.FlushOptionsPropMatcher = FlushOptionsPropMatcher;
		}
    

		// Match
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			if (compound is TdFlushQueryLogging)
			{
				IMatchResult subresult;
				var node = (TdFlushQueryLogging)compound;
				result = new MatchResult(true);
				// FlushOptions
				subresult = FlushOptionsPropMatcher.MatchAtom(node.FlushOptions);
				if (!subresult.Success)
				{
					return subresult;
				}
				result = result.Combine(subresult);
			}
			else
			{
				result = MatchResult.Fail;
			}
			return result;
		}

		// MultiMatch
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult currentBindings = currBs;
			if (compound is TdFlushQueryLogging)
			{
				var node = (TdFlushQueryLogging)compound;
				// Each alternative the atom matcher produces for FlushOptions becomes one yielded
				// binding state.
				foreach (var state0 in FlushOptionsPropMatcher.MultiMatchAtom(node.FlushOptions, currentBindings, ctxt))
				{
					currentBindings = state0;
					yield return currentBindings;
				}
			}
		}

		// GenerateMatchinePattern
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
				builder.Append("TdFlushQueryLogging _");
				builder.Append(": (");
				// FlushOptions
				builder.Append("(");
				builder.Append("@`_.FlushOptions` :");
				FlushOptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
		}

	}

	/* - TdForConstraint - */

	public class TdForConstraintMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// The constraint's Name is a compound value and is always required; no OptionMatcher wraps
		/// it.
		/// </summary>
		private IMatcher NamePropMatcher;

		public TdForConstraintMatcher(
            IMatcher NamePropMatcher)
		{
			this.NamePropMatcher = NamePropMatcher;
		}
    

		// Match
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			if (compound is TdForConstraint)
			{
				IMatchResult subresult;
				var node = (TdForConstraint)compound;
				result = new MatchResult(true);
				// Name
				subresult = NamePropMatcher.MatchCompound(node.Name);
				if (!subresult.Success)
				{
					return subresult;
				}
				result = result.Combine(subresult);
			}
			else
			{
				result = MatchResult.Fail;
			}
			return result;
		}

		// MultiMatch
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult currentBindings = currBs;
			if (compound is TdForConstraint)
			{
				var node = (TdForConstraint)compound;
				// Delegates all alternatives to the name matcher, so this matcher contributes only
				// the type test.
				foreach (var state0 in NamePropMatcher.MultiMatchCompound(node.Name, currentBindings, ctxt))
				{
					currentBindings = state0;
					yield return currentBindings;
				}
			}
		}

		// GenerateMatchinePattern
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
				builder.Append("TdForConstraint _");
				builder.Append(": (");
				// Name
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
		}

	}

	/* - TdOnLogAccessObjects - */

	public class TdOnLogAccessObjectsMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// A sequence matcher over TdLogAccessObject elements, used because LogAccessObject holds a
		/// collection rather than a single node.
		/// </summary>
		private ISeqMatcher<TdLogAccessObject> LogAccessObjectPropMatcher;

		public TdOnLogAccessObjectsMatcher(
            ISeqMatcher<TdLogAccessObject> LogAccessObjectPropMatcher)
		{
			this.LogAccessObjectPropMatcher = LogAccessObjectPropMatcher;
		}
    

		// Match
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			if (compound is TdOnLogAccessObjects)
			{
				IMatchResult subresult;
				var node = (TdOnLogAccessObjects)compound;
				result = new MatchResult(true);
				// LogAccessObject
				subresult = LogAccessObjectPropMatcher.Match(0, node.LogAccessObject);
				if (!subresult.Success)
				{
					return subresult;
				}
				result = result.Combine(subresult);
			}
			else
			{
				result = MatchResult.Fail;
			}
			return result;
		}

		// MultiMatch
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult currentBindings = currBs;
			if (compound is TdOnLogAccessObjects)
			{
				var node = (TdOnLogAccessObjects)compound;
				// Each binding state from the sequence matcher is yielded in turn; an empty result
				// from it means this node does not match.
				foreach (var state0 in LogAccessObjectPropMatcher.MultiMatch(0, node.LogAccessObject, currentBindings, ctxt))
				{
					currentBindings = state0;
					yield return currentBindings;
				}
			}
		}

		// GenerateMatchinePattern
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
				builder.Append("TdOnLogAccessObjects _");
				builder.Append(": (");
				// LogAccessObject
				builder.Append("(");
				builder.Append("@`_.LogAccessObject` :");
				// The sequence matcher writes its own pattern for the collection inside the
				// property clause.
				LogAccessObjectPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
		}

	}

	/* - TdQueryCaptureAsWorkload - */

	public class TdQueryCaptureAsWorkloadMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Holds the matcher for the workload Name, which is required and matched as a compound.
		/// </summary>
		private IMatcher NamePropMatcher;

		public TdQueryCaptureAsWorkloadMatcher(
            IMatcher NamePropMatcher)
		{
			this.NamePropMatcher = NamePropMatcher;
		}
    

		// Match
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			if (compound is TdQueryCaptureAsWorkload)
			{
				IMatchResult subresult;
				var node = (TdQueryCaptureAsWorkload)compound;
				result = new MatchResult(true);
				// Name
				subresult = NamePropMatcher.MatchCompound(node.Name);
				if (!subresult.Success)
				{
					return subresult;
				}
				result = result.Combine(subresult);
			}
			else
			{
				result = MatchResult.Fail;
			}
			return result;
		}

		// MultiMatch
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult currentBindings = currBs;
			if (compound is TdQueryCaptureAsWorkload)
			{
				var node = (TdQueryCaptureAsWorkload)compound;
				foreach (var state0 in NamePropMatcher.MultiMatchCompound(node.Name, currentBindings, ctxt))
				{
					currentBindings = state0;
					yield return currentBindings;
				}
			}
		}

		// GenerateMatchinePattern
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
				builder.Append("TdQueryCaptureAsWorkload _");
				builder.Append(": (");
				// Name
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
		}

	}

	/* - TdQueryCaptureForIndezalnoTiais - */

	public class TdQueryCaptureForIndezalnoTiaisMatcher : BaseTypeMatcher
	{


		/// <summary>
		/// TdQueryCaptureForIndezalnoTiais is matched on type alone: it has no constructor
		/// arguments and no property clauses.
		/// </summary>
		public TdQueryCaptureForIndezalnoTiaisMatcher()
		{
		}
    

		// Match
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			if (compound is TdQueryCaptureForIndezalnoTiais)
			{
				var node = (TdQueryCaptureForIndezalnoTiais)compound;
				result = new MatchResult(true);
			}
			else
			{
				result = MatchResult.Fail;
			}
			return result;
		}

		// MultiMatch
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult currentBindings = currBs;
			if (compound is TdQueryCaptureForIndezalnoTiais)
			{
				var node = (TdQueryCaptureForIndezalnoTiais)compound;
				// Passes the bindings through once, unchanged, for a node of the right type.
				yield return currentBindings;
			}
			else
			{
				yield break;
			}
		}

		// GenerateMatchinePattern
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
				builder.Append("TdQueryCaptureForIndezalnoTiais _");
				builder.Append(")");
		}

	}

	/* - TdQueryCaptureInto - */

	public class TdQueryCaptureIntoMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Matches the node's QcdName as a required compound in Match, MultiMatch and the generated
		/// pattern.
		/// </summary>
		private IMatcher QcdNamePropMatcher;

		public TdQueryCaptureIntoMatcher(
            IMatcher QcdNamePropMatcher)
		{
			this.QcdNamePropMatcher = QcdNamePropMatcher;
		}
    

		// Match
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			if (compound is TdQueryCaptureInto)
			{
				IMatchResult subresult;
				var node = (TdQueryCaptureInto)compound;
				result = new MatchResult(true);
				// QcdName
				subresult = QcdNamePropMatcher.MatchCompound(node.QcdName);
				if (!subresult.Success)
				{
					return subresult;
				}
				result = result.Combine(subresult);
			}
			else
			{
				result = MatchResult.Fail;
			}
			return result;
		}

		// MultiMatch
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult currentBindings = currBs;
			if (compound is TdQueryCaptureInto)
			{
				var node = (TdQueryCaptureInto)compound;
				// Each QcdName alternative is yielded as one binding state; another node type
				// yields nothing.
				foreach (var state0 in QcdNamePropMatcher.MultiMatchCompound(node.QcdName, currentBindings, ctxt))
				{
					currentBindings = state0;
					yield return currentBindings;
				}
			}
		}

        // GenerateMatchinePattern
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
				builder.Append("TdQueryCaptureInto _");
				builder.Append(": (");
				// QcdName
				builder.Append("(");
				builder.Append("@`_.QcdName` :");
				QcdNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
		}
	}

	/* - TdQueryCaptureWith - */

	public partial class TdQueryCaptureWithMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// A sequence matcher over TdQueryCaptureWithOption elements, applied to the node's Options
		/// collection as a whole.
		/// </summary>
		private ISeqMatcher<TdQueryCaptureWithOption> OptionsPropMatcher;

		public TdQueryCaptureWithMatcher(
            ISeqMatcher<TdQueryCaptureWithOption> OptionsPropMatcher)
		{
			this.OptionsPropMatcher = OptionsPropMatcher;
		}
    

		// Match
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			if (compound is TdQueryCaptureWith)
			{
				IMatchResult subresult;
				var node = (TdQueryCaptureWith)compound;
				result = new MatchResult(true);
				// Options
				subresult = OptionsPropMatcher.Match(0, node.Options);
				if (!subresult.Success)
				{
					return subresult;
				}
				result = result.Combine(subresult);
			}
			else
			{
				result = MatchResult.Fail;
			}
			return result;
		}
    }
}
