/*
 * Matchers for several script syntax-tree node types, each following the same scheme. A matcher
 * first tests the node's runtime type. It then checks each property against a sub-matcher it was
 * given. Match returns a single result: the first failing property's result, or all property
 * results folded together with Combine. MultiMatchCompound lazily yields every binding state,
 * feeding each state produced for one property into the matcher for the next.
 * GenerateMatchinePattern writes the same structure as text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Collections.Generic;

namespace Miberia.T12Data.Script.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		#region class-matchers-declarations

		public partial class TdsSeverityMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Checks SeverityParameter and then N. As soon as one property fails, its result is
			/// returned as it stands and later properties are never evaluated, so the caller sees
			/// the failure from the property that stopped the match.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				// A compound that is not a TdsSeverity, including null (an `is` test is false for
				// null), goes to the Fail branch at the bottom.
				if (compound is TdsSeverity)
				{
					TdsSeverity _ = (TdsSeverity)compound;
					result = new MatchResult(true);
					IMatchResult mr;
					// Presence rule for an optional property. If the node has a value and the
					// pattern specifies a sub-matcher, the work is delegated to it. If both are
					// absent, this is a trivial success. If only one side is present, it fails.
					// Example: a node without a SeverityParameter, checked against a pattern that
					// specifies one, fails here before N is looked at.
					if (_.SeverityParameter.HasValue && SeverityParameterPropMatcher.Specified)
					{
						// The optional value is handed over as a compound node, so the
						// sub-matcher's compound path is used rather than its atom path.
						mr = SeverityParameterPropMatcher.Matcher.MatchCompound((ICompound)_.SeverityParameter.Value);
					}
					else if (!_.SeverityParameter.HasValue && !SeverityParameterPropMatcher.Specified)
					{
						mr = new MatchResult(true);
					}
					else
					{
						mr = MatchResult.Fail;
					}
					if (!mr.Success)
					{
						return mr;
					}
					// The running result starts as the plain success created above, and each
					// property's result is folded into it in turn.
					result = result.Combine(mr);
					if (_.N.HasValue && NPropMatcher.Specified)
					{
						// N is matched as an atom, so MatchAtom is used here rather than
						// MatchCompound.
						mr = NPropMatcher.Matcher.MatchAtom(_.N.Value);
					}
					else if (!_.N.HasValue && !NPropMatcher.Specified)
					{
						mr = new MatchResult(true);
					}
					else
					{
						mr = MatchResult.Fail;
					}
					if (!mr.Success)
					{
						return mr;
					}
					result = result.Combine(mr);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// Enumerates every way this node can match. It starts from the incoming state currBs
			/// and passes each state yielded for SeverityParameter on as the starting state for N.
			/// It yields nothing if the type differs or a presence rule fails. Because this is an
			/// iterator, no checks run until the caller begins enumerating.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult mr = currBs;
				if (compound is TdsSeverity)
				{
					TdsSeverity _ = (TdsSeverity)compound;
					System.Collections.Generic.IEnumerable<IMatchResult> results1;
					if (_.SeverityParameter.HasValue && SeverityParameterPropMatcher.Specified)
					{
						results1 = SeverityParameterPropMatcher.Matcher.MultiMatchCompound(_.SeverityParameter.Value, mr, ctxt);
					}
					else if (!_.SeverityParameter.HasValue && !SeverityParameterPropMatcher.Specified)
					{
						// When both sides lack the property, the current state passes through
						// unchanged as a one-element sequence, so the loop below still runs once.
						results1 = MatchResult.SingleElementSequence(mr);
					}
					else
					{
						// A presence mismatch ends the enumeration before anything is yielded.
						yield break;
					}
					// The nested loops form a product of the alternatives. Example: if
					// SeverityParameter yields 2 states and N yields 3 for each, up to 6 states
					// are yielded, grouped by the first property's order.
					foreach (IMatchResult r1 in results1)
					{
						mr = r1;
						System.Collections.Generic.IEnumerable<IMatchResult> results2;
						if (_.N.HasValue && NPropMatcher.Specified)
						{
							results2 = NPropMatcher.Matcher.MultiMatchAtom(_.N.Value, mr, ctxt);
						}
						else if (!_.N.HasValue && !NPropMatcher.Specified)
						{
							results2 = MatchResult.SingleElementSequence(mr);
						}
						else
						{
							// This leaves the outer loop, and nothing follows it, so the
							// enumeration ends. The N presence test does not depend on r1, so it
							// would fail for every r1 anyway.
							break;
						}
						foreach (IMatchResult r2 in results2)
						{
							mr = r2;
							yield return mr;
						}
					}

				}
			}

			/// <summary>
			/// Output has the shape `(TdsSeverity _: ((@`_.SeverityParameter` :…)&amp;(@`_.N`
			/// :…)))`. Each sub-matcher appends its own text in place of the ellipses. Properties
			/// appear in the same order that Match checks them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsSeverity _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.SeverityParameter` :");
				SeverityParameterPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.N` :");
				NPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		}
		/// <summary>
		/// Matches TdsSeverityParameter nodes, whose ErrorCode holds one of two alternatives
		/// identified by Kind.
		/// </summary>
		public class TdsSeverityParameterMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Supplies both the Kind the pattern expects and the sub-matcher used for that
			/// alternative.
			/// </summary>
			private ChoiceMatcher ErrorCodePropMatcher;
			public TdsSeverityParameterMatcher(ChoiceMatcher ErrorCodePropMatcher)
			{
				this.ErrorCodePropMatcher = ErrorCodePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is TdsSeverityParameter)
				{
					TdsSeverityParameter _ = (TdsSeverityParameter)compound;
					result = new MatchResult(true);
					IMatchResult mr;
					// Kinds must agree before any value is examined. A matcher built for kind 1
					// never matches a node that holds kind 2, whatever the values are.
					if (_.ErrorCode.Kind == ErrorCodePropMatcher.Kind)
					{
						// Kind 1 carries an atom in Value1 and kind 2 carries a compound in
						// Value2. Any other Kind fails, even when both sides agree on it.
						if (_.ErrorCode.Kind == 1)
						{
							mr = ErrorCodePropMatcher.Matcher.MatchAtom(_.ErrorCode.Value1);
						}
						else if (_.ErrorCode.Kind == 2)
						{
							mr = ErrorCodePropMatcher.Matcher.MatchCompound(_.ErrorCode.Value2);
						}
						else
						{
							mr = MatchResult.Fail;
						}
					}
					else
					{
						mr = MatchResult.Fail;
					}
					if (!mr.Success)
					{
						return mr;
					}
					result = result.Combine(mr);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// Applies the same Kind checks as Match, then yields each state the chosen
			/// alternative's multi-matcher produces from currBs. A Kind mismatch or an unknown Kind
			/// yields nothing.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult mr = currBs;
				if (compound is TdsSeverityParameter)
				{
					TdsSeverityParameter _ = (TdsSeverityParameter)compound;
					if (_.ErrorCode.Kind == ErrorCodePropMatcher.Kind)
					{
						System.Collections.Generic.IEnumerable<IMatchResult> results;
						if (_.ErrorCode.Kind == 1)
						{
							results = ErrorCodePropMatcher.Matcher.MultiMatchAtom(_.ErrorCode.Value1, mr, ctxt);
						}
						else if (_.ErrorCode.Kind == 2)
						{
							results = ErrorCodePropMatcher.Matcher.MultiMatchCompound(_.ErrorCode.Value2, mr, ctxt);
						}
						else
						{
							yield break;
						}
						foreach (IMatchResult r1 in results)
						{
							mr = r1;
							yield return mr;
						}

					}
				}
			}

			/// <summary>
			/// Unlike the other generators here, the single ErrorCode sub-pattern is written
			/// without any `&amp;` joins.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsSeverityParameter _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ErrorCode` :");
				ErrorCodePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		}
		/// <summary>
		/// Matches TdsSeveritySequence nodes by handing their SeverityPunctuator elements to a
		/// sequence matcher typed over TdsSeverity.
		/// </summary>
		public class TdsSeveritySequenceMatcher : BaseTypeMatcher
		{
			private ISeqMatcher<Miberia.T12Data.Script.Ast.TdsSeverity> SeverityPunctuatorPropMatcher;
			public TdsSeveritySequenceMatcher(ISeqMatcher<Miberia.T12Data.Script.Ast.TdsSeverity> SeverityPunctuatorPropMatcher)
			{
				this.SeverityPunctuatorPropMatcher = SeverityPunctuatorPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is TdsSeveritySequence)
				{
					TdsSeveritySequence _ = (TdsSeveritySequence)compound;
					result = new MatchResult(true);
					IMatchResult mr;
					// Sequence matching starts at position 0, so the pattern is applied from the
					// first element. How many elements must be consumed for success is decided by
					// the sequence matcher.
					mr = SeverityPunctuatorPropMatcher.Match(0, _.SeverityPunctuator);
					if (!mr.Success)
					{
						return mr;
					}
					result = result.Combine(mr);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult mr = currBs;
				if (compound is TdsSeveritySequence)
				{
					TdsSeveritySequence _ = (TdsSeveritySequence)compound;
					// Each state the sequence matcher yields is passed straight through; this node
					// adds no further checks.
					foreach (IMatchResult r in SeverityPunctuatorPropMatcher.MultiMatch(0, _.SeverityPunctuator, mr, ctxt))
					{
						mr = r;
						yield return mr;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsSeveritySequence _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.SeverityPunctuator` :");
				SeverityPunctuatorPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		}
		/// <summary>
		/// Matches TdsShow nodes, whose only checked property is the optional atom Point, using the
		/// same presence rule as above.
		/// </summary>
		public class TdsShowMatcher : BaseTypeMatcher
		{
			private OptionMatcher PointPropMatcher;
			public TdsShowMatcher(OptionMatcher PointPropMatcher)
			{
				this.PointPropMatcher = PointPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is TdsShow)
				{
					TdsShow _ = (TdsShow)compound;
					result = new MatchResult(true);
					IMatchResult mr;
					// Example: if the node has a Point but the pattern leaves Point unspecified,
					// the match fails here.
					if (_.Point.HasValue && PointPropMatcher.Specified)
					{
						mr = PointPropMatcher.Matcher.MatchAtom(_.Point.Value);
					}
					else if (!_.Point.HasValue && !PointPropMatcher.Specified)
					{
						mr = new MatchResult(true);
					}
					else
					{
						mr = MatchResult.Fail;
					}
					if (!mr.Success)
					{
						return mr;
					}
					result = result.Combine(mr);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// A single property means at most one level of nesting. The yielded states are exactly
			/// those produced for Point, or currBs alone when both sides lack it.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult mr = currBs;
				if (compound is TdsShow)
				{
					TdsShow _ = (TdsShow)compound;
					System.Collections.Generic.IEnumerable<IMatchResult> results;
					if (_.Point.HasValue && PointPropMatcher.Specified)
					{
						results = PointPropMatcher.Matcher.MultiMatchAtom(_.Point.Value, mr, ctxt);
					}
					else if (!_.Point.HasValue && !PointPropMatcher.Specified)
					{
						results = MatchResult.SingleElementSequence(mr);
					}
					else
					{
						yield break;
					}
					foreach (IMatchResult r in results)
					{
						mr = r;
						yield return mr;
					}

				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsShow _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Point` :");
				PointPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		}
		/// <summary>
		/// Matches TdsShowControls nodes through three optional atoms, Point, OptionalCMD and CMD,
		/// each with its own option matcher.
		/// </summary>
		public class TdsShowControlsMatcher : BaseTypeMatcher
		{
			private OptionMatcher PointPropMatcher;
			private OptionMatcher OptionalCMDPropMatcher;
			private OptionMatcher CMDPropMatcher;
			public TdsShowControlsMatcher(OptionMatcher PointPropMatcher, OptionMatcher OptionalCMDPropMatcher, OptionMatcher CMDPropMatcher)
			{
				this.PointPropMatcher = PointPropMatcher;
				this.OptionalCMDPropMatcher = OptionalCMDPropMatcher;
				this.CMDPropMatcher = CMDPropMatcher;
			}
			/// <summary>
			/// Checks Point, then OptionalCMD, then CMD. The first failure is returned at once, so
			/// with a failing Point, OptionalCMD and CMD are never evaluated.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is TdsShowControls)
				{
					TdsShowControls _ = (TdsShowControls)compound;
					result = new MatchResult(true);
					IMatchResult mr;
					if (_.Point.HasValue && PointPropMatcher.Specified)
					{
						mr = PointPropMatcher.Matcher.MatchAtom(_.Point.Value);
					}
					else if (!_.Point.HasValue && !PointPropMatcher.Specified)
					{
						mr = new MatchResult(true);
					}
					else
					{
						mr = MatchResult.Fail;
					}
					if (!mr.Success)
					{
						return mr;
					}
					result = result.Combine(mr);
					// OptionalCMD is subject to the same presence rule as the others: if the node
					// has it but the pattern leaves it unspecified, the match fails.
					if (_.OptionalCMD.HasValue && OptionalCMDPropMatcher.Specified)
					{
						mr = OptionalCMDPropMatcher.Matcher.MatchAtom(_.OptionalCMD.Value);
					}
					else if (!_.OptionalCMD.HasValue && !OptionalCMDPropMatcher.Specified)
					{
						mr = new MatchResult(true);
					}
					else
					{
						mr = MatchResult.Fail;
					}
					if (!mr.Success)
					{
						return mr;
					}
					result = result.Combine(mr);
					if (_.CMD.HasValue && CMDPropMatcher.Specified)
					{
						mr = CMDPropMatcher.Matcher.MatchAtom(_.CMD.Value);
					}
					else if (!_.CMD.HasValue && !CMDPropMatcher.Specified)
					{
						mr = new MatchResult(true);
					}
					else
					{
						mr = MatchResult.Fail;
					}
					if (!mr.Success)
					{
						return mr;
					}
					result = result.Combine(mr);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// Nests three levels. Each state from Point seeds OptionalCMD, and each state from
			/// OptionalCMD seeds CMD. Only states that pass all three are yielded.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult mr = currBs;
				if (compound is TdsShowControls)
				{
					TdsShowControls _ = (TdsShowControls)compound;
					System.Collections.Generic.IEnumerable<IMatchResult> results1;
					if (_.Point.HasValue && PointPropMatcher.Specified)
					{
						results1 = PointPropMatcher.Matcher.MultiMatchAtom(_.Point.Value, mr, ctxt);
					}
					else if (!_.Point.HasValue && !PointPropMatcher.Specified)
					{
						results1 = MatchResult.SingleElementSequence(mr);
					}
					else
					{
						yield break;
					}
					foreach (IMatchResult r1 in results1)
					{
						mr = r1;
						System.Collections.Generic.IEnumerable<IMatchResult> results2;
						if (_.OptionalCMD.HasValue && OptionalCMDPropMatcher.Specified)
						{
							results2 = OptionalCMDPropMatcher.Matcher.MultiMatchAtom(_.OptionalCMD.Value, mr, ctxt);
						}
						else if (!_.OptionalCMD.HasValue && !OptionalCMDPropMatcher.Specified)
						{
							results2 = MatchResult.SingleElementSequence(mr);
						}
						else
						{
							// Leaves the Point loop, and nothing follows it, so the whole
							// enumeration ends.
							break;
						}
						foreach (IMatchResult r2 in results2)
						{
							mr = r2;
							System.Collections.Generic.IEnumerable<IMatchResult> results3;
							if (_.CMD.HasValue && CMDPropMatcher.Specified)
							{
								results3 = CMDPropMatcher.Matcher.MultiMatchAtom(_.CMD.Value, mr, ctxt);
							}
							else if (!_.CMD.HasValue && !CMDPropMatcher.Specified)
							{
								results3 = MatchResult.SingleElementSequence(mr);
							}
							else
							{
								// This ends the whole enumeration, not just the current
								// OptionalCMD state. States yielded before this point have already
								// reached the caller.
								yield break;
							}
							foreach (IMatchResult r3 in results3)
							{
								mr = r3;
								yield return mr;
							}
						}
					}

				}
			}

			/// <summary>
			/// Writes the three sub-patterns joined by `&amp;`, in the same order that Match checks
			/// them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsShowControls _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Point` :");
				PointPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.OptionalCMD` :");
				OptionalCMDPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.CMD` :");
				CMDPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		}
		/// <summary>
		/// Matches TdsShowErrorMap nodes with the same single optional Point check as
		/// TdsShowMatcher.
		/// </summary>
		public class TdsShowErrorMapMatcher : BaseTypeMatcher
		{
			private OptionMatcher PointPropMatcher;
			public TdsShowErrorMapMatcher(OptionMatcher PointPropMatcher)
			{
				this.PointPropMatcher = PointPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is TdsShowErrorMap)
				{
					TdsShowErrorMap _ = (TdsShowErrorMap)compound;
					result = new MatchResult(true);
					IMatchResult mr;
					if (_.Point.HasValue && PointPropMatcher.Specified)
					{
						mr = PointPropMatcher.Matcher.MatchAtom(_.Point.Value);
					}
					else if (!_.Point.HasValue && !PointPropMatcher.Specified)
					{
						mr = new MatchResult(true);
					}
					else
					{
						mr = MatchResult.Fail;
					}
					if (!mr.Success)
					{
						return mr;
					}
					result = result.Combine(mr);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// Yields each state produced for Point from currBs, currBs alone when both sides lack
			/// Point, or nothing on a type or presence mismatch.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult mr = currBs;
				if (compound is TdsShowErrorMap)
				{
					TdsShowErrorMap _ = (TdsShowErrorMap)compound;
					System.Collections.Generic.IEnumerable<IMatchResult> results;
					if (_.Point.HasValue && PointPropMatcher.Specified)
					{
						results = PointPropMatcher.Matcher.MultiMatchAtom(_.Point.Value, mr, ctxt);
					}
					else if (!_.Point.HasValue && !PointPropMatcher.Specified)
					{
						results = MatchResult.SingleElementSequence(mr);
					}
					else
					{
						yield break;
					}
					foreach (IMatchResult r in results)
					{
						mr = r;
						yield return mr;
					}

				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsShowErrorMap _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Point` :");
				PointPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		}
		/// <summary>
		/// Matches TdsShowVersions nodes with the same single optional Point check as
		/// TdsShowMatcher.
		/// </summary>
		public class TdsShowVersionsMatcher : BaseTypeMatcher
		{
			private OptionMatcher PointPropMatcher;
			public TdsShowVersionsMatcher(OptionMatcher PointPropMatcher)
			{
				this.PointPropMatcher = PointPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is TdsShowVersions)
				{
					TdsShowVersions _ = (TdsShowVersions)compound;
					result = new MatchResult(true);
					IMatchResult mr;
					if (_.Point.HasValue && PointPropMatcher.Specified)
					{
						mr = PointPropMatcher.Matcher.MatchAtom(_.Point.Value);
					}
					else if (!_.Point.HasValue && !PointPropMatcher.Specified)
					{
						mr = new MatchResult(true);
					}
					else
					{
						mr = MatchResult.Fail;
					}
					if (!mr.Success)
					{
						return mr;
					}
					result = result.Combine(mr);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// Follows the same single-property enumeration as the other Point-only matchers; the
			/// type test is the only difference.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult mr = currBs;
				if (compound is TdsShowVersions)
				{
					TdsShowVersions _ = (TdsShowVersions)compound;
					System.Collections.Generic.IEnumerable<IMatchResult> results;
					if (_.Point.HasValue && PointPropMatcher.Specified)
					{
						results = PointPropMatcher.Matcher.MultiMatchAtom(_.Point.Value, mr, ctxt);
					}
					else if (!_.Point.HasValue && !PointPropMatcher.Specified)
					{
						results = MatchResult.SingleElementSequence(mr);
					}
					else
					{
						yield break;
					}
					foreach (IMatchResult r in results)
					{
						mr = r;
						yield return mr;
					}

				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsShowVersions _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Point` :");
				PointPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		}
		public partial class TdsSideTitlesMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Point, Set and OnOrOff are matched as atoms, while Parameters is matched as a
			/// compound.
			/// </summary>
			private OptionMatcher PointPropMatcher;
			private OptionMatcher SetPropMatcher;
			private OptionMatcher OnOrOffPropMatcher;
			private OptionMatcher ParametersPropMatcher;
			public TdsSideTitlesMatcher(OptionMatcher PointPropMatcher, OptionMatcher SetPropMatcher, OptionMatcher OnOrOffPropMatcher, OptionMatcher ParametersPropMatcher)
			{
				this.PointPropMatcher = PointPropMatcher;
				this.SetPropMatcher = SetPropMatcher;
				this.OnOrOffPropMatcher = OnOrOffPropMatcher;
				this.ParametersPropMatcher = ParametersPropMatcher;
			}
			/// <summary>
			/// Checks four optional properties in the order Point, Set, OnOrOff, Parameters. The
			/// first failure is returned as it stands, and later properties are skipped.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is TdsSideTitles)
				{
					TdsSideTitles _ = (TdsSideTitles)compound;
					result = new MatchResult(true);
					IMatchResult mr;
					if (_.Point.HasValue && PointPropMatcher.Specified)
					{
						mr = PointPropMatcher.Matcher.MatchAtom(_.Point.Value);
					}
					else if (!_.Point.HasValue && !PointPropMatcher.Specified)
					{
						mr = new MatchResult(true);
					}
					else
					{
						mr = MatchResult.Fail;
					}
					if (!mr.Success)
					{
						return mr;
					}
					result = result.Combine(mr);
					// Reached only if Point passed; its result is already folded into the running
					// result.
					if (_.Set.HasValue && SetPropMatcher.Specified)
					{
						mr = SetPropMatcher.Matcher.MatchAtom(_.Set.Value);
					}
					else if (!_.Set.HasValue && !SetPropMatcher.Specified)
					{
						mr = new MatchResult(true);
					}
					else
					{
						mr = MatchResult.Fail;
					}
					if (!mr.Success)
					{
						return mr;
					}
					result = result.Combine(mr);
					if (_.OnOrOff.HasValue && OnOrOffPropMatcher.Specified)
					{
						mr = OnOrOffPropMatcher.Matcher.MatchAtom(_.OnOrOff.Value);
					}
					else if (!_.OnOrOff.HasValue && !OnOrOffPropMatcher.Specified)
					{
						mr = new MatchResult(true);
					}
					else
					{
						mr = MatchResult.Fail;
					}
					if (!mr.Success)
					{
						return mr;
					}
					result = result.Combine(mr);
					// Parameters is the only compound property of this node, so it goes through
					// MatchCompound.
					if (_.Parameters.HasValue && ParametersPropMatcher.Specified)
					{
						mr = ParametersPropMatcher.Matcher.MatchCompound(_.Parameters.Value);
					}
					else if (!_.Parameters.HasValue && !ParametersPropMatcher.Specified)
					{
						mr = new MatchResult(true);
					}
					else
					{
						mr = MatchResult.Fail;
					}
					if (!mr.Success)
					{
						return mr;
					}
					// After all four properties succeed, the returned result carries every
					// property's contribution folded together.
					result = result.Combine(mr);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
		}
		#endregion
	}
}
