/*
 * Tests whether an AST compound is one specific TPump DML label node type and whether that node's
 * properties satisfy the sub-matchers each matcher holds. Each matcher offers three operations.
 * Match gives one combined result. MultiMatchCompound lazily lists every binding set it can reach
 * by passing the incoming bindings through each property in turn. GenerateMatchinePattern writes
 * the pattern as text. Properties are visited in a fixed order, and a failing property stops the
 * rest. Optional properties match only when the node value and the pattern agree on being present.
 * Choice properties match only when the node and the pattern pick the same alternative.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
namespace Miberia.T12Data.Script.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class TdsTPumpDmlLabelMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Checks the node type, then matches Point, LabelName and Action in that order,
			/// merging each success into one result with Combine. For example, a node with no
			/// Point, against a matcher whose Point is unspecified, passes the first step and moves
			/// on to LabelName.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				// A compound of any other type goes straight to the Fail branch at the end, and no
				// property is inspected.
				if (compound is Miberia.T12Data.Script.Ast.TdsTPumpDmlLabel)
				{
					Miberia.T12Data.Script.Ast.TdsTPumpDmlLabel c = (Miberia.T12Data.Script.Ast.TdsTPumpDmlLabel)compound;
					// The accumulator starts as a success, so every property result can be merged
					// the same way, including the first one.
					IMatchResult unification = new MatchResult(true);
					IMatchResult imatchResult;
					// Optional-property rule: if the node has a value and the pattern specifies a
					// matcher, the matcher decides. If both are absent, the step succeeds. If only
					// one side is present, the step fails. For example, a node with a Point
					// against a pattern with no Point fails here.
					if (c.Point.HasValue && PointPropMatcher.Specified)
					{
						imatchResult = PointPropMatcher.Matcher.MatchAtom(c.Point.Value);
					}
					else if (!c.Point.HasValue && !PointPropMatcher.Specified)
					{
						imatchResult = new MatchResult(true);
					}
					else
					{
						imatchResult = MatchResult.Fail;
					}
					IMatchResult unification1 = imatchResult;
					if (!unification1.Success)
					{
						// The failing property's own result is returned unchanged, and LabelName
						// and Action are not examined.
						result = unification1;
					}
					else
					{
						unification = unification.Combine(unification1);
						// LabelName is required, so it is matched as an atom with no presence
						// check.
						unification1 = LabelNamePropMatcher.MatchAtom(c.LabelName);
						if (!unification1.Success)
						{
							result = unification1;
						}
						else
						{
							unification = unification.Combine(unification1);
							if (c.Action.HasValue && ActionPropMatcher.Specified)
							{
								// Action is matched with MatchCompound rather than MatchAtom, so
								// its sub-matcher works on the nested node.
								imatchResult = ActionPropMatcher.Matcher.MatchCompound(c.Action.Value);
							}
							else if (!c.Action.HasValue && !ActionPropMatcher.Specified)
							{
								imatchResult = new MatchResult(true);
							}
							else
							{
								imatchResult = MatchResult.Fail;
							}
							unification1 = imatchResult;
							if (!unification1.Success)
							{
								result = unification1;
							}
							else
							{
								unification = unification.Combine(unification1);
								// This is reached only after all three properties have succeeded,
								// and it returns their merged result.
								result = unification;
							}
						}
					}
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// A lazy generator. Each result from Point becomes the incoming bindings for
			/// LabelName, and each LabelName result becomes the incoming bindings for Action, so
			/// the combinations are produced depth first. For example, 2 Point results, 1 LabelName
			/// result and 3 Action results for each give up to 6 yielded results. A compound of
			/// another type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IEnumerable<IMatchResult> imatchResults;
				if (compound is Miberia.T12Data.Script.Ast.TdsTPumpDmlLabel)
				{
					Miberia.T12Data.Script.Ast.TdsTPumpDmlLabel c = (Miberia.T12Data.Script.Ast.TdsTPumpDmlLabel)compound;
					if (c.Point.HasValue && PointPropMatcher.Specified)
					{
						imatchResults = PointPropMatcher.Matcher.MultiMatchAtom(c.Point.Value, currBs, ctxt);
					}
					else if ((c.Point.HasValue || PointPropMatcher.Specified))
					{
						// The node and the pattern disagree about whether Point is present, so the
						// sequence ends with no results.
						yield break;
					}
					else
					{
						// Neither side has a Point, so the incoming bindings pass through
						// unchanged as a one-item sequence, and the loops below still run once.
						imatchResults = MatchResult.SingleElementSequence(currBs);
					}
					foreach (IMatchResult pointResult in imatchResults)
					{
						IEnumerable<IMatchResult> matchResults;
						// Reassigning currBs carries the bindings forward, so LabelName is matched
						// under whatever Point bound.
						currBs = pointResult;
						foreach (IMatchResult matchResult in LabelNamePropMatcher.MultiMatchAtom(c.LabelName, currBs, ctxt))
						{
							currBs = matchResult;
							if (c.Action.HasValue && ActionPropMatcher.Specified)
							{
								matchResults = ActionPropMatcher.Matcher.MultiMatchCompound(c.Action.Value, currBs, ctxt);
							}
							else if ((c.Action.HasValue || ActionPropMatcher.Specified))
							{
								// This test does not depend on the loop items, so it fires on the
								// first pass, before anything has been yielded, and the whole
								// sequence ends up empty.
								yield break;
							}
							else
							{
								matchResults = MatchResult.SingleElementSequence(currBs);
							}
							foreach (IMatchResult matchResult1 in matchResults)
							{
								currBs = matchResult1;
								// Each full combination is yielded as soon as it is found. Later
								// combinations are computed only if the caller keeps enumerating.
								yield return currBs;
							}
						}
					}
				}
			}

			/// <summary>
			/// Writes the pattern as "(TdsTPumpDmlLabel _: ((@`_.Point` :P)&amp;(@`_.LabelName`
			/// :L)&amp;(@`_.Action` :A)))", where P, L and A are the texts each sub-matcher
			/// appends. The parentheses must stay balanced: two are opened before the properties
			/// and closed after them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsTPumpDmlLabel _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Point` :");
				PointPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.LabelName` :");
				LabelNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Action` :");
				ActionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches the insert-style label node, whose two properties, Missing and Update, are both
		/// optional atoms.
		/// </summary>
		public class TdsTPumpDmlLabelDoInsertMatcher : BaseTypeMatcher
		{
			private OptionMatcher MissingPropMatcher;
			private OptionMatcher UpdatePropMatcher;
			/// <summary>
			/// The constructor stores the two option matchers. Each carries a Specified flag and
			/// the inner Matcher used when the property is present.
			/// </summary>
			public TdsTPumpDmlLabelDoInsertMatcher(OptionMatcher MissingPropMatcher, OptionMatcher UpdatePropMatcher) 
			{		
				this.MissingPropMatcher = MissingPropMatcher;
				this.UpdatePropMatcher = UpdatePropMatcher;
			}

			/// <summary>
			/// Applies the optional-property rule to Missing and then to Update. The first failure
			/// is returned as is, and otherwise both successes are merged.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelDoInsert)
				{
					Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelDoInsert c = (Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelDoInsert)compound;
					IMatchResult unification = new MatchResult(true);
					IMatchResult imatchResult;
					if (c.Missing.HasValue && MissingPropMatcher.Specified)
					{
						imatchResult = MissingPropMatcher.Matcher.MatchAtom(c.Missing.Value);
					}
					else if (!c.Missing.HasValue && !MissingPropMatcher.Specified)
					{
						imatchResult = new MatchResult(true);
					}
					else
					{
						imatchResult = MatchResult.Fail;
					}
					IMatchResult unification1 = imatchResult;
					if (!unification1.Success)
					{
						result = unification1;
					}
					else
					{
						unification = unification.Combine(unification1);
						// Update is checked only after Missing has succeeded, so a Missing failure
						// is what the caller sees even if Update would also fail.
						if (c.Update.HasValue && UpdatePropMatcher.Specified)
						{
							imatchResult = UpdatePropMatcher.Matcher.MatchAtom(c.Update.Value);
						}
						else if (!c.Update.HasValue && !UpdatePropMatcher.Specified)
						{
							imatchResult = new MatchResult(true);
						}
						else
						{
							imatchResult = MatchResult.Fail;
						}
						unification1 = imatchResult;
						if (!unification1.Success)
						{
							result = unification1;
						}
						else
						{
							unification = unification.Combine(unification1);
							result = unification;
						}
					}
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// Produces every binding set reachable through Missing and then Update, passing each
			/// Missing result on as the starting bindings for Update.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IEnumerable<IMatchResult> imatchResults;
				// current begins as the caller's bindings and is overwritten by each result, so
				// each deeper call sees the latest bindings.
				IMatchResult current = currBs;
				if (compound is Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelDoInsert)
				{
					Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelDoInsert c = (Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelDoInsert)compound;
					if (c.Missing.HasValue && MissingPropMatcher.Specified)
					{
						imatchResults = MissingPropMatcher.Matcher.MultiMatchAtom(c.Missing.Value, current, ctxt);
					}
					else if ((c.Missing.HasValue || MissingPropMatcher.Specified))
					{
						yield break;
					}
					else
					{
						imatchResults = MatchResult.SingleElementSequence(current);
					}
					foreach (IMatchResult matchResult in imatchResults)
					{
						IEnumerable<IMatchResult> matchResults;
						current = matchResult;
						if (c.Update.HasValue && UpdatePropMatcher.Specified)
						{
							matchResults = UpdatePropMatcher.Matcher.MultiMatchAtom(c.Update.Value, current, ctxt);
						}
						else if ((c.Update.HasValue || UpdatePropMatcher.Specified))
						{
							// This test does not depend on the loop item, so it fires on the first
							// pass before any yield. Leaving the loop then ends the sequence with
							// no results, just like an early exit.
							break;
						}
						else
						{
							matchResults = MatchResult.SingleElementSequence(current);
						}
						foreach (IMatchResult matchResult1 in matchResults)
						{
							current = matchResult1;
							yield return current;
						}
					}
				}
			}

			/// <summary>
			/// Example output: "(TdsTPumpDmlLabelDoInsert _: ((@`_.Missing` :M)&amp;(@`_.Update`
			/// :U)))", with the property patterns joined by "&amp;".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsTPumpDmlLabelDoInsert _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Missing` :");
				MissingPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Update` :");
				UpdatePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches the duplicate-row label node, whose only property, InsertUpdate, is optional.
		/// </summary>
		public class TdsTPumpDmlLabelDuplicateMatcher : BaseTypeMatcher
		{
			private OptionMatcher InsertUpdatePropMatcher;
			public TdsTPumpDmlLabelDuplicateMatcher(OptionMatcher InsertUpdatePropMatcher) 
			{		
				this.InsertUpdatePropMatcher = InsertUpdatePropMatcher;
			}

			/// <summary>
			/// With one property, the result is either the failing InsertUpdate result, that result
			/// merged into the starting success, or Fail for a compound of another type.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelDuplicate)
				{
					Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelDuplicate c = (Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelDuplicate)compound;
					IMatchResult unification = new MatchResult(true);
					IMatchResult imatchResult;
					if (c.InsertUpdate.HasValue && InsertUpdatePropMatcher.Specified)
					{
						imatchResult = InsertUpdatePropMatcher.Matcher.MatchAtom(c.InsertUpdate.Value);
					}
					else if (!c.InsertUpdate.HasValue && !InsertUpdatePropMatcher.Specified)
					{
						imatchResult = new MatchResult(true);
					}
					else
					{
						imatchResult = MatchResult.Fail;
					}
					IMatchResult unification1 = imatchResult;
					if (!unification1.Success)
					{
						result = unification1;
					}
					else
					{
						unification = unification.Combine(unification1);
						result = unification;
					}
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IEnumerable<IMatchResult> imatchResults;
				IMatchResult current = currBs;
				if (compound is Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelDuplicate)
				{
					Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelDuplicate c = (Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelDuplicate)compound;
					// Same presence rule as in Match. When both sides are absent, the incoming
					// bindings are passed through unchanged.
					if (c.InsertUpdate.HasValue && InsertUpdatePropMatcher.Specified)
					{
						imatchResults = InsertUpdatePropMatcher.Matcher.MultiMatchAtom(c.InsertUpdate.Value, current, ctxt);
					}
					else if ((c.InsertUpdate.HasValue || InsertUpdatePropMatcher.Specified))
					{
						yield break;
					}
					else
					{
						imatchResults = MatchResult.SingleElementSequence(current);
					}
					foreach (IMatchResult matchResult in imatchResults)
					{
						current = matchResult;
						// Each binding set from the InsertUpdate matcher is yielded directly,
						// because no further property follows.
						yield return current;
					}
				}
			}

			/// <summary>
			/// Example output: "(TdsTPumpDmlLabelDuplicate _: ((@`_.InsertUpdate` :X)))", where X
			/// is the option matcher's own pattern text.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsTPumpDmlLabelDuplicate _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.InsertUpdate` :");
				InsertUpdatePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches the extra-row label node. It has the same shape as the missing-row matcher
		/// below, with one optional UpdateDelete atom.
		/// </summary>
		public class TdsTPumpDmlLabelExtraMatcher : BaseTypeMatcher
		{
			private OptionMatcher UpdateDeletePropMatcher;
			public TdsTPumpDmlLabelExtraMatcher(OptionMatcher UpdateDeletePropMatcher) 
			{		
				this.UpdateDeletePropMatcher = UpdateDeletePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelExtra)
				{
					Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelExtra c = (Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelExtra)compound;
					IMatchResult unification = new MatchResult(true);
					IMatchResult imatchResult;
					// A present UpdateDelete against an unspecified pattern, or the reverse, falls
					// through to Fail.
					if (c.UpdateDelete.HasValue && UpdateDeletePropMatcher.Specified)
					{
						imatchResult = UpdateDeletePropMatcher.Matcher.MatchAtom(c.UpdateDelete.Value);
					}
					else if (!c.UpdateDelete.HasValue && !UpdateDeletePropMatcher.Specified)
					{
						imatchResult = new MatchResult(true);
					}
					else
					{
						imatchResult = MatchResult.Fail;
					}
					IMatchResult unification1 = imatchResult;
					if (!unification1.Success)
					{
						result = unification1;
					}
					else
					{
						unification = unification.Combine(unification1);
						result = unification;
					}
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IEnumerable<IMatchResult> imatchResults;
				IMatchResult current = currBs;
				if (compound is Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelExtra)
				{
					Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelExtra c = (Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelExtra)compound;
					// The enumeration order and results match Match: no results when only one side
					// has the value, and a single pass-through when neither does.
					if (c.UpdateDelete.HasValue && UpdateDeletePropMatcher.Specified)
					{
						imatchResults = UpdateDeletePropMatcher.Matcher.MultiMatchAtom(c.UpdateDelete.Value, current, ctxt);
					}
					else if ((c.UpdateDelete.HasValue || UpdateDeletePropMatcher.Specified))
					{
						yield break;
					}
					else
					{
						imatchResults = MatchResult.SingleElementSequence(current);
					}
					foreach (IMatchResult matchResult in imatchResults)
					{
						current = matchResult;
						yield return current;
					}
				}
			}

			/// <summary>
			/// Example output: "(TdsTPumpDmlLabelExtra _: ((@`_.UpdateDelete` :X)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsTPumpDmlLabelExtra _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.UpdateDelete` :");
				UpdateDeletePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches the mark-or-ignore label node: a required keyword atom, followed by a two-way
		/// choice between alternative nested nodes.
		/// </summary>
		public class TdsTPumpDmlLabelMarkIgnoreMatcher : BaseTypeMatcher
		{
			private IMatcher MarkIgnoreKeywordPropMatcher;
			private ChoiceMatcher DuplicateMissingExtraPropMatcher;
			public TdsTPumpDmlLabelMarkIgnoreMatcher(IMatcher MarkIgnoreKeywordPropMatcher, ChoiceMatcher DuplicateMissingExtraPropMatcher) 
			{		
				this.MarkIgnoreKeywordPropMatcher = MarkIgnoreKeywordPropMatcher;
				this.DuplicateMissingExtraPropMatcher = DuplicateMissingExtraPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelMarkIgnore)
				{
					Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelMarkIgnore c = (Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelMarkIgnore)compound;
					IMatchResult unification = new MatchResult(true);
					// The keyword has no presence check. Its matcher is applied directly to the
					// node's value.
					IMatchResult imatchResult = MarkIgnoreKeywordPropMatcher.MatchAtom(c.MarkIgnoreKeyword);
					IMatchResult unification1 = imatchResult;
					if (!unification1.Success)
					{
						result = unification1;
					}
					else
					{
						unification = unification.Combine(unification1);
						// Choice rule: the node's Kind must equal the pattern's Kind, and that
						// Kind must be 1 or 2, which selects Value1 or Value2. For example, a node
						// of Kind 2 against a pattern of Kind 1 fails, and so does a Kind outside
						// 1 and 2.
						if (c.DuplicateMissingExtra.Kind == DuplicateMissingExtraPropMatcher.Kind && c.DuplicateMissingExtra.Kind == 1)
						{
							// Both alternatives are handed to the same inner Matcher. The Kind
							// comparison above ensures it was built for the alternative the node
							// holds.
							imatchResult = DuplicateMissingExtraPropMatcher.Matcher.MatchCompound(c.DuplicateMissingExtra.Value1);
						}
						else if (c.DuplicateMissingExtra.Kind == DuplicateMissingExtraPropMatcher.Kind && c.DuplicateMissingExtra.Kind == 2)
						{
							imatchResult = DuplicateMissingExtraPropMatcher.Matcher.MatchCompound(c.DuplicateMissingExtra.Value2);
						}
						else
						{
							imatchResult = MatchResult.Fail;
						}
						unification1 = imatchResult;
						if (!unification1.Success)
						{
							result = unification1;
						}
						else
						{
							unification = unification.Combine(unification1);
							result = unification;
						}
					}
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult current = currBs;
				if (compound is Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelMarkIgnore)
				{
					Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelMarkIgnore c = (Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelMarkIgnore)compound;
					// Each binding set from the keyword becomes the starting bindings for matching
					// the chosen alternative.
					foreach (IMatchResult matchResult in MarkIgnoreKeywordPropMatcher.MultiMatchAtom(c.MarkIgnoreKeyword, current, ctxt))
					{
						IEnumerable<IMatchResult> matchResults;
						current = matchResult;
						if (c.DuplicateMissingExtra.Kind == DuplicateMissingExtraPropMatcher.Kind && c.DuplicateMissingExtra.Kind == 1)
						{
							matchResults = DuplicateMissingExtraPropMatcher.Matcher.MultiMatchCompound(c.DuplicateMissingExtra.Value1, current, ctxt);
						}
						else if (c.DuplicateMissingExtra.Kind == DuplicateMissingExtraPropMatcher.Kind && c.DuplicateMissingExtra.Kind == 2)
						{
							matchResults = DuplicateMissingExtraPropMatcher.Matcher.MultiMatchCompound(c.DuplicateMissingExtra.Value2, current, ctxt);
						}
						else
						{
							// The Kind test does not depend on the keyword result, so a mismatch
							// is found on the first pass, before any yield. Leaving the loop here
							// gives an empty sequence.
							break;
						}
						foreach (IMatchResult matchResult1 in matchResults)
						{
							current = matchResult1;
							yield return current;
						}
					}
				}
			}

			/// <summary>
			/// Example output: "(TdsTPumpDmlLabelMarkIgnore _: ((@`_.MarkIgnoreKeyword`
			/// :K)&amp;(@`_.DuplicateMissingExtra` :C)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsTPumpDmlLabelMarkIgnore _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.MarkIgnoreKeyword` :");
				MarkIgnoreKeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DuplicateMissingExtra` :");
				DuplicateMissingExtraPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches the missing-row label node, whose only property, UpdateDelete, is an optional
		/// atom checked with the same presence rule.
		/// </summary>
		public class TdsTPumpDmlLabelMissingMatcher : BaseTypeMatcher
		{
			private OptionMatcher UpdateDeletePropMatcher;
			public TdsTPumpDmlLabelMissingMatcher(OptionMatcher UpdateDeletePropMatcher) 
			{		
				this.UpdateDeletePropMatcher = UpdateDeletePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelMissing)
				{
					Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelMissing c = (Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelMissing)compound;
					IMatchResult unification = new MatchResult(true);
					IMatchResult imatchResult;
					// The node value and the pattern must agree on presence. Only when both are
					// present does the inner matcher actually compare the value.
					if (c.UpdateDelete.HasValue && UpdateDeletePropMatcher.Specified)
					{
						imatchResult = UpdateDeletePropMatcher.Matcher.MatchAtom(c.UpdateDelete.Value);
					}
					else if (!c.UpdateDelete.HasValue && !UpdateDeletePropMatcher.Specified)
					{
						imatchResult = new MatchResult(true);
					}
					else
					{
						imatchResult = MatchResult.Fail;
					}
					IMatchResult unification1 = imatchResult;
					if (!unification1.Success)
					{
						result = unification1;
					}
					else
					{
						unification = unification.Combine(unification1);
						result = unification;
					}
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IEnumerable<IMatchResult> imatchResults;
				IMatchResult current = currBs;
				if (compound is Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelMissing)
				{
					Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelMissing c = (Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelMissing)compound;
					if (c.UpdateDelete.HasValue && UpdateDeletePropMatcher.Specified)
					{
						imatchResults = UpdateDeletePropMatcher.Matcher.MultiMatchAtom(c.UpdateDelete.Value, current, ctxt);
					}
					else if ((c.UpdateDelete.HasValue || UpdateDeletePropMatcher.Specified))
					{
						yield break;
					}
					else
					{
						imatchResults = MatchResult.SingleElementSequence(current);
					}
					// Each binding set from UpdateDelete is yielded unchanged, because it is the
					// last property.
					foreach (IMatchResult matchResult in imatchResults)
					{
						current = matchResult;
						yield return current;
					}
				}
			}

			/// <summary>
			/// Example output: "(TdsTPumpDmlLabelMissing _: ((@`_.UpdateDelete` :X)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsTPumpDmlLabelMissing _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.UpdateDelete` :");
				UpdateDeletePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches the partition label node. Its one required property, ParitionName, is itself a
		/// compound.
		/// </summary>
		public class TdsTPumpDmlLabelPartitionMatcher : BaseTypeMatcher
		{
			private IMatcher ParitionNamePropMatcher;
			public TdsTPumpDmlLabelPartitionMatcher(IMatcher ParitionNamePropMatcher) 
			{		
				this.ParitionNamePropMatcher = ParitionNamePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelPartition)
				{
					Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelPartition c = (Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelPartition)compound;
					IMatchResult unification = new MatchResult(true);
					// ParitionName is passed to MatchCompound, so its sub-matcher inspects the
					// nested node rather than an atom.
					IMatchResult imatchResult = ParitionNamePropMatcher.MatchCompound(c.ParitionName);
					IMatchResult unification1 = imatchResult;
					if (!unification1.Success)
					{
						result = unification1;
					}
					else
					{
						unification = unification.Combine(unification1);
						result = unification;
					}
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult current = currBs;
				if (compound is Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelPartition)
				{
					Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelPartition c = (Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelPartition)compound;
					// The partition node adds nothing of its own. Every binding set from the name
					// matcher is passed straight through.
					foreach (IMatchResult matchResult in ParitionNamePropMatcher.MultiMatchCompound(c.ParitionName, current, ctxt))
					{
						current = matchResult;
						yield return current;
					}
				}
			}

			/// <summary>
			/// Example output: "(TdsTPumpDmlLabelPartition _: ((@`_.ParitionName` :N)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsTPumpDmlLabelPartition _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ParitionName` :");
				ParitionNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches the serialize-on label node by running a sequence matcher over its
		/// SerizalizeOnField list of identifiers.
		/// </summary>
		public class TdsTPumpDmlLabelSerializeOnMatcher : BaseTypeMatcher
		{
			private ISeqMatcher<TdsIdent> SerizalizeOnFieldPropMatcher;
			public TdsTPumpDmlLabelSerializeOnMatcher(ISeqMatcher<TdsIdent> SerizalizeOnFieldPropMatcher) 
			{		
				this.SerizalizeOnFieldPropMatcher = SerizalizeOnFieldPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelSerializeOn)
				{
					Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelSerializeOn c = (Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelSerializeOn)compound;
					IMatchResult unification = new MatchResult(true);
					// The sequence matcher starts at position 0, so the pattern is applied from
					// the first identifier in the list.
					IMatchResult imatchResult = SerizalizeOnFieldPropMatcher.Match(0, c.SerizalizeOnField);
					IMatchResult unification1 = imatchResult;
					if (!unification1.Success)
					{
						result = unification1;
					}
					else
					{
						unification = unification.Combine(unification1);
						result = unification;
					}
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult current = currBs;
				if (compound is Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelSerializeOn)
				{
					Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelSerializeOn c = (Miberia.T12Data.Script.Ast.TdsTPumpDmlLabelSerializeOn)compound;
					// Each binding set the sequence matcher produces from position 0 is yielded as
					// is, in the order the sequence matcher gives.
					foreach (IMatchResult matchResult in SerizalizeOnFieldPropMatcher.MultiMatch(0, c.SerizalizeOnField, current, ctxt))
					{
						current = matchResult;
						yield return current;
					}
				}
			}

			/// <summary>
			/// Example output: "(TdsTPumpDmlLabelSerializeOn _: ((@`_.SerizalizeOnField` :S)))",
			/// where S is the sequence pattern text.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsTPumpDmlLabelSerializeOn _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.SerizalizeOnField` :");
				SerizalizeOnFieldPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		public partial class TdsTPumpDmlLabelUseMatcher : BaseTypeMatcher
		{
			private ISeqMatcher<TdsIdent> UseFieldPropMatcher;
			/// <summary>
			/// Stores the sequence matcher that the rest of this partial class applies to the
			/// node's UseField identifiers.
			/// </summary>
			public TdsTPumpDmlLabelUseMatcher(ISeqMatcher<TdsIdent> UseFieldPropMatcher) 
			{		
				this.UseFieldPropMatcher = UseFieldPropMatcher;
			}
		}
	}
}
