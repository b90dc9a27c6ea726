/*
 * Holds matchers for Python target-expression AST nodes. Each matcher first tests whether the
 * compound has the node type it handles, then hands each property of that node to a child matcher
 * supplied in its constructor. Match returns one combined result and stops at the first property
 * that fails. MultiMatchCompound lazily yields every combination of child results, passing each
 * result into the next property's matcher so bindings build up from left to right.
 * GenerateMatchinePattern writes the same structure as pattern text by nesting each child's own
 * pattern output. Both methods visit properties in the same fixed order.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Python.AST.AMG {
	[ExcludeFromCodeCoverage]
	public abstract partial class MatcherProcessor : BaseMatcherProcessor {
		
		public partial class PyStarTargetsSeqMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Stores a sequence matcher for the StarTarget collection and an option matcher for
			/// the Comma token. The option matcher's Specified flag decides whether the pattern
			/// expects a comma at all.
			/// </summary>
			public PyStarTargetsSeqMatcher(ISeqMatcher<PyStarTarget> StarTargetPropMatcher,
				OptionMatcher CommaPropMatcher)
			{
				this.StarTargetPropMatcher = StarTargetPropMatcher;
				this.CommaPropMatcher = CommaPropMatcher;
			}
		
			/// <summary>
			/// Returns one combined result. StarTarget is checked first and Comma second, and every
			/// step must succeed. Any compound that is not a PyStarTargetsSeq fails at once without
			/// calling the child matchers.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyStarTargetsSeq)
				{
					PyStarTargetsSeq PyStarTargetsSeqElem = (PyStarTargetsSeq)compound;
					// Starts as an empty success so that each property's result can be folded in
					// with Combine. If no property added bindings, this bare success would be the
					// result.
					IMatchResult successfulMatch = new MatchResult(true);
					IMatchResult matchResult;
					// The sequence matcher receives 0 as its first argument, as every
					// sequence-typed property in this file does.
					matchResult = StarTargetPropMatcher.Match(0, PyStarTargetsSeqElem.StarTarget);
					// The child's own failed result is returned as it is, not replaced by
					// MatchResult.Fail. Comma is never looked at when StarTarget fails.
					if (!matchResult.Success)
					{
						return matchResult;
					}
					successfulMatch = successfulMatch.Combine(matchResult);
					// There are four cases. If the node has a comma and the pattern specifies one,
					// the comma atom is matched. If both lack it, the step succeeds without
					// binding anything. If only one side has it, the step fails. For example, a
					// pattern with a comma against a node with no comma gives Fail.
					if (PyStarTargetsSeqElem.Comma.HasValue && CommaPropMatcher.Specified)
					{
						matchResult = CommaPropMatcher.Matcher.MatchAtom(PyStarTargetsSeqElem.Comma.Value);
					}
					else if (!PyStarTargetsSeqElem.Comma.HasValue && !CommaPropMatcher.Specified)
					{
						matchResult = new MatchResult(true);
					}
					else
					{
						matchResult = MatchResult.Fail;
					}
					if (!matchResult.Success)
					{
						return matchResult;
					}
					successfulMatch = successfulMatch.Combine(matchResult);
					return successfulMatch;
				}
				return MatchResult.Fail;
			}
		
			/// <summary>
			/// Lazy iterator that starts from the bindings already made in currBs. For each
			/// StarTarget alternative it yields every Comma alternative built on top of it, so
			/// results come out grouped by StarTarget alternative. A compound of the wrong type
			/// yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{			
				IMatchResult currentResult = currBs;
				if (compound is PyStarTargetsSeq)
				{
					PyStarTargetsSeq PyStarTargetsSeqElem = (PyStarTargetsSeq)compound;
					foreach (IMatchResult StarTargetMatchResult in StarTargetPropMatcher.MultiMatch(0, PyStarTargetsSeqElem.StarTarget, currentResult, ctxt))
					{
					// Reassigning currentResult makes the comma match extend this StarTarget
					// alternative's bindings rather than the original currBs.
					currentResult = StarTargetMatchResult;
					IEnumerable<IMatchResult> CommapropMatchResult;
					if (PyStarTargetsSeqElem.Comma.HasValue && CommaPropMatcher.Specified)
					{
						CommapropMatchResult = CommaPropMatcher.Matcher.MultiMatchAtom(PyStarTargetsSeqElem.Comma.Value, currentResult, ctxt);
					}
					else if (!PyStarTargetsSeqElem.Comma.HasValue && !CommaPropMatcher.Specified)
					{
						// Wraps the current result unchanged so that the shared loop below yields
						// it once when both sides have no comma.
						CommapropMatchResult = MatchResult.SingleElementSequence(currentResult);
					}
					else
					{
						// Ends the whole enumeration, not only this alternative. The comma
						// condition does not depend on which StarTarget alternative is current, so
						// every later alternative would reach this branch too.
						yield break;
					}
					foreach (IMatchResult CommaMatchResult in CommapropMatchResult)
					{
						currentResult = CommaMatchResult;
						yield return currentResult;
					} //end MultiMatch
					} //end MultiMatch
				} //end if
			} //end MultiMatch

			/// <summary>
			/// Writes "(PyStarTargetsSeq _: ((@`_.StarTarget` :X)&amp;(@`_.Comma` :Y)))", where X
			/// and Y are the child matchers' output. The trailing comments count the open paren
			/// depth so that each open paren here is paired with a close one.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("("); // (3
				builder.Append("PyStarTargetsSeq _"); // PyStarTargetsSeq _
				builder.Append(": ("); // : (2
				builder.Append("("); // (1
				builder.Append("@`_.StarTarget` :"); // @`_.StarTarget` :
				StarTargetPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")"); // )1
				builder.Append("&"); // &
				builder.Append("("); // (1
				builder.Append("@`_.Comma` :"); // @`_.Comma` :
				CommaPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")"); // )1
				builder.Append(")"); // )2
				builder.Append(")"); // )3
			}
		}

		public class PyStarTargetsSingleMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Child matcher for the single StarTarget compound. It is used through MatchCompound
			/// and MultiMatchCompound, not through a sequence matcher.
			/// </summary>
			private IMatcher StarTargetPropMatcher;
			
		
			public PyStarTargetsSingleMatcher(IMatcher StarTargetPropMatcher)
			{
				this.StarTargetPropMatcher = StarTargetPropMatcher;
			}
		
			/// <summary>
			/// Succeeds only for a PyStarTargetsSingle whose StarTarget matches the child. A child
			/// failure is passed back unchanged.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyStarTargetsSingle)
				{
					PyStarTargetsSingle PyStarTargetsSingleElem = (PyStarTargetsSingle)compound;
					IMatchResult successfulMatch = new MatchResult(true);
					IMatchResult matchResult;
					// MatchCompound is used because StarTarget here is one compound, not a
					// collection.
					matchResult = StarTargetPropMatcher.MatchCompound(PyStarTargetsSingleElem.StarTarget);
					if (!matchResult.Success)
					{
						return matchResult;
					}
					successfulMatch = successfulMatch.Combine(matchResult);
					return successfulMatch;
				}
				return MatchResult.Fail;
			}
		
			/// <summary>
			/// Yields each child result in the child's order, so this node adds no alternatives of
			/// its own. A non-matching type yields an empty sequence.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{			
				IMatchResult currentResult = currBs;
				if (compound is PyStarTargetsSingle)
				{
					PyStarTargetsSingle PyStarTargetsSingleElem = (PyStarTargetsSingle)compound;
					foreach (IMatchResult StarTargetMatchResult in StarTargetPropMatcher.MultiMatchCompound(PyStarTargetsSingleElem.StarTarget, currentResult, ctxt))
					{
					currentResult = StarTargetMatchResult;
					yield return currentResult;
				} //end MultiMatch
				} //end if
			} //end MultiMatch

			/// <summary>
			/// Writes "(PyStarTargetsSingle _: ((@`_.StarTarget` :X)))" around the child's pattern
			/// X.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("("); // (2
				builder.Append("PyStarTargetsSingle _"); // PyStarTargetsSingle _
				builder.Append(": ("); // : (1
				builder.Append("("); // (0
				builder.Append("@`_.StarTarget` :"); // @`_.StarTarget` :
				StarTargetPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")"); // )0
				builder.Append(")"); // )1
				builder.Append(")"); // )2
			}
		}

		public class PyStarTargetsTupleSequenceMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Sequence matcher for the StarTarget collection of a PyStarTargetsTupleSequence.
			/// </summary>
			private ISeqMatcher<PyStarTarget> StarTargetPropMatcher;
			/// <summary>
			/// Option matcher for the optional COMMA token. Its Specified flag must agree with
			/// whether the node has a comma.
			/// </summary>
			private OptionMatcher COMMAPropMatcher;
			
		
			public PyStarTargetsTupleSequenceMatcher(ISeqMatcher<PyStarTarget> StarTargetPropMatcher,
				OptionMatcher COMMAPropMatcher)
			{
				this.StarTargetPropMatcher = StarTargetPropMatcher;
				this.COMMAPropMatcher = COMMAPropMatcher;
			}
		
			/// <summary>
			/// Same two-step check as the star-target sequence matcher above, but against the COMMA
			/// property of PyStarTargetsTupleSequence. StarTarget must succeed before COMMA is
			/// considered.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyStarTargetsTupleSequence)
				{
					PyStarTargetsTupleSequence PyStarTargetsTupleSequenceElem = (PyStarTargetsTupleSequence)compound;
					IMatchResult successfulMatch = new MatchResult(true);
					IMatchResult matchResult;
					matchResult = StarTargetPropMatcher.Match(0, PyStarTargetsTupleSequenceElem.StarTarget);
					if (!matchResult.Success)
					{
						return matchResult;
					}
					successfulMatch = successfulMatch.Combine(matchResult);
					// The node's COMMA presence and the pattern's Specified flag must agree. A
					// comma on both sides is matched as an atom, none on either side passes, and a
					// mismatch fails.
					if (PyStarTargetsTupleSequenceElem.COMMA.HasValue && COMMAPropMatcher.Specified)
					{
						matchResult = COMMAPropMatcher.Matcher.MatchAtom(PyStarTargetsTupleSequenceElem.COMMA.Value);
					}
					else if (!PyStarTargetsTupleSequenceElem.COMMA.HasValue && !COMMAPropMatcher.Specified)
					{
						matchResult = new MatchResult(true);
					}
					else
					{
						matchResult = MatchResult.Fail;
					}
					if (!matchResult.Success)
					{
						return matchResult;
					}
					successfulMatch = successfulMatch.Combine(matchResult);
					return successfulMatch;
				}
				return MatchResult.Fail;
			}
		
			/// <summary>
			/// Lazily yields, for each StarTarget alternative built from currBs, every COMMA
			/// alternative built on that result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{			
				IMatchResult currentResult = currBs;
				if (compound is PyStarTargetsTupleSequence)
				{
					PyStarTargetsTupleSequence PyStarTargetsTupleSequenceElem = (PyStarTargetsTupleSequence)compound;
					foreach (IMatchResult StarTargetMatchResult in StarTargetPropMatcher.MultiMatch(0, PyStarTargetsTupleSequenceElem.StarTarget, currentResult, ctxt))
					{
					currentResult = StarTargetMatchResult;
					IEnumerable<IMatchResult> COMMApropMatchResult;
					if (PyStarTargetsTupleSequenceElem.COMMA.HasValue && COMMAPropMatcher.Specified)
					{
						COMMApropMatchResult = COMMAPropMatcher.Matcher.MultiMatchAtom(PyStarTargetsTupleSequenceElem.COMMA.Value, currentResult, ctxt);
					}
					else if (!PyStarTargetsTupleSequenceElem.COMMA.HasValue && !COMMAPropMatcher.Specified)
					{
						// Passes the StarTarget result through unchanged when neither the node nor
						// the pattern has a comma.
						COMMApropMatchResult = MatchResult.SingleElementSequence(currentResult);
					}
					else
					{
						// Stops every remaining StarTarget alternative as well, because the
						// presence mismatch is the same for all of them.
						yield break;
					}
					foreach (IMatchResult COMMAMatchResult in COMMApropMatchResult)
					{
						currentResult = COMMAMatchResult;
						yield return currentResult;
					} //end MultiMatch
					} //end MultiMatch
				} //end if
			} //end MultiMatch

			/// <summary>
			/// Writes "(PyStarTargetsTupleSequence _: ((@`_.StarTarget` :X)&amp;(@`_.COMMA` :Y)))",
			/// joining the two property patterns with "&amp;".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("("); // (3
				builder.Append("PyStarTargetsTupleSequence _"); // PyStarTargetsTupleSequence _
				builder.Append(": ("); // : (2
				builder.Append("("); // (1
				builder.Append("@`_.StarTarget` :"); // @`_.StarTarget` :
				StarTargetPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")"); // )1
				builder.Append("&"); // &
				builder.Append("("); // (1
				builder.Append("@`_.COMMA` :"); // @`_.COMMA` :
				COMMAPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")"); // )1
				builder.Append(")"); // )2
				builder.Append(")"); // )3
			}
		}

		public class PyStarTargetsTupleSingleMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Child matcher for the single StarTarget compound of a PyStarTargetsTupleSingle.
			/// </summary>
			private IMatcher StarTargetPropMatcher;
			
		
			public PyStarTargetsTupleSingleMatcher(IMatcher StarTargetPropMatcher)
			{
				this.StarTargetPropMatcher = StarTargetPropMatcher;
			}
		
			/// <summary>
			/// Succeeds only for a PyStarTargetsTupleSingle whose StarTarget satisfies the child
			/// matcher. A child failure is returned as it is.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyStarTargetsTupleSingle)
				{
					PyStarTargetsTupleSingle PyStarTargetsTupleSingleElem = (PyStarTargetsTupleSingle)compound;
					IMatchResult successfulMatch = new MatchResult(true);
					IMatchResult matchResult;
					matchResult = StarTargetPropMatcher.MatchCompound(PyStarTargetsTupleSingleElem.StarTarget);
					if (!matchResult.Success)
					{
						return matchResult;
					}
					successfulMatch = successfulMatch.Combine(matchResult);
					return successfulMatch;
				}
				return MatchResult.Fail;
			}
		
			/// <summary>
			/// Forwards each child alternative unchanged, starting from currBs. A non-matching type
			/// yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{			
				IMatchResult currentResult = currBs;
				if (compound is PyStarTargetsTupleSingle)
				{
					PyStarTargetsTupleSingle PyStarTargetsTupleSingleElem = (PyStarTargetsTupleSingle)compound;
					foreach (IMatchResult StarTargetMatchResult in StarTargetPropMatcher.MultiMatchCompound(PyStarTargetsTupleSingleElem.StarTarget, currentResult, ctxt))
					{
					currentResult = StarTargetMatchResult;
					yield return currentResult;
				} //end MultiMatch
				} //end if
			} //end MultiMatch

			/// <summary>
			/// Writes "(PyStarTargetsTupleSingle _: ((@`_.StarTarget` :X)))" around the child
			/// pattern X.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("("); // (2
				builder.Append("PyStarTargetsTupleSingle _"); // PyStarTargetsTupleSingle _
				builder.Append(": ("); // : (1
				builder.Append("("); // (0
				builder.Append("@`_.StarTarget` :"); // @`_.StarTarget` :
				StarTargetPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")"); // )0
				builder.Append(")"); // )1
				builder.Append(")"); // )2
			}
		}

		public class PyTWSABraceMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Child matcher for the TPrimaryBracedSlices compound held by a PyTWSABrace.
			/// </summary>
			private IMatcher TPrimaryBracedSlicesPropMatcher;
			
		
			public PyTWSABraceMatcher(IMatcher TPrimaryBracedSlicesPropMatcher)
			{
				this.TPrimaryBracedSlicesPropMatcher = TPrimaryBracedSlicesPropMatcher;
			}
		
			/// <summary>
			/// Checks the type, then delegates the one TPrimaryBracedSlices property to the child.
			/// A child failure is returned unchanged.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyTWSABrace)
				{
					PyTWSABrace PyTWSABraceElem = (PyTWSABrace)compound;
					IMatchResult successfulMatch = new MatchResult(true);
					IMatchResult matchResult;
					matchResult = TPrimaryBracedSlicesPropMatcher.MatchCompound(PyTWSABraceElem.TPrimaryBracedSlices);
					if (!matchResult.Success)
					{
						return matchResult;
					}
					successfulMatch = successfulMatch.Combine(matchResult);
					return successfulMatch;
				}
				return MatchResult.Fail;
			}
		
			/// <summary>
			/// Yields the child's alternatives one for one, each built on currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{			
				IMatchResult currentResult = currBs;
				if (compound is PyTWSABrace)
				{
					PyTWSABrace PyTWSABraceElem = (PyTWSABrace)compound;
					foreach (IMatchResult TPrimaryBracedSlicesMatchResult in TPrimaryBracedSlicesPropMatcher.MultiMatchCompound(PyTWSABraceElem.TPrimaryBracedSlices, currentResult, ctxt))
					{
					currentResult = TPrimaryBracedSlicesMatchResult;
					yield return currentResult;
				} //end MultiMatch
				} //end if
			} //end MultiMatch

			/// <summary>
			/// Writes "(PyTWSABrace _: ((@`_.TPrimaryBracedSlices` :X)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("("); // (2
				builder.Append("PyTWSABrace _"); // PyTWSABrace _
				builder.Append(": ("); // : (1
				builder.Append("("); // (0
				builder.Append("@`_.TPrimaryBracedSlices` :"); // @`_.TPrimaryBracedSlices` :
				TPrimaryBracedSlicesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")"); // )0
				builder.Append(")"); // )1
				builder.Append(")"); // )2
			}
		}

		public class PyTWSADotMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Child matcher for the TPrimaryDotName compound held by a PyTWSADot.
			/// </summary>
			private IMatcher TPrimaryDotNamePropMatcher;
			
		
			public PyTWSADotMatcher(IMatcher TPrimaryDotNamePropMatcher)
			{
				this.TPrimaryDotNamePropMatcher = TPrimaryDotNamePropMatcher;
			}
		
			/// <summary>
			/// Succeeds only for a PyTWSADot whose TPrimaryDotName satisfies the child matcher.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyTWSADot)
				{
					PyTWSADot PyTWSADotElem = (PyTWSADot)compound;
					IMatchResult successfulMatch = new MatchResult(true);
					IMatchResult matchResult;
					matchResult = TPrimaryDotNamePropMatcher.MatchCompound(PyTWSADotElem.TPrimaryDotName);
					if (!matchResult.Success)
					{
						return matchResult;
					}
					successfulMatch = successfulMatch.Combine(matchResult);
					return successfulMatch;
				}
				return MatchResult.Fail;
			}
		
			/// <summary>
			/// Forwards each TPrimaryDotName alternative, starting from currBs. A wrong type yields
			/// an empty sequence.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{			
				IMatchResult currentResult = currBs;
				if (compound is PyTWSADot)
				{
					PyTWSADot PyTWSADotElem = (PyTWSADot)compound;
					foreach (IMatchResult TPrimaryDotNameMatchResult in TPrimaryDotNamePropMatcher.MultiMatchCompound(PyTWSADotElem.TPrimaryDotName, currentResult, ctxt))
					{
					currentResult = TPrimaryDotNameMatchResult;
					yield return currentResult;
				} //end MultiMatch
				} //end if
			} //end MultiMatch

			/// <summary>
			/// Writes "(PyTWSADot _: ((@`_.TPrimaryDotName` :X)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("("); // (2
				builder.Append("PyTWSADot _"); // PyTWSADot _
				builder.Append(": ("); // : (1
				builder.Append("("); // (0
				builder.Append("@`_.TPrimaryDotName` :"); // @`_.TPrimaryDotName` :
				TPrimaryDotNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")"); // )0
				builder.Append(")"); // )1
				builder.Append(")"); // )2
			}
		}

		public class PyTWSAStarMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Child matcher for the StarAtom compound held by a PyTWSAStar.
			/// </summary>
			private IMatcher StarAtomPropMatcher;
			
		
			public PyTWSAStarMatcher(IMatcher StarAtomPropMatcher)
			{
				this.StarAtomPropMatcher = StarAtomPropMatcher;
			}
		
			/// <summary>
			/// Succeeds only for a PyTWSAStar whose StarAtom satisfies the child. A child failure
			/// is passed back as it is.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyTWSAStar)
				{
					PyTWSAStar PyTWSAStarElem = (PyTWSAStar)compound;
					IMatchResult successfulMatch = new MatchResult(true);
					IMatchResult matchResult;
					matchResult = StarAtomPropMatcher.MatchCompound(PyTWSAStarElem.StarAtom);
					if (!matchResult.Success)
					{
						return matchResult;
					}
					successfulMatch = successfulMatch.Combine(matchResult);
					return successfulMatch;
				}
				return MatchResult.Fail;
			}
		
			/// <summary>
			/// Yields each StarAtom alternative unchanged, built on currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{			
				IMatchResult currentResult = currBs;
				if (compound is PyTWSAStar)
				{
					PyTWSAStar PyTWSAStarElem = (PyTWSAStar)compound;
					foreach (IMatchResult StarAtomMatchResult in StarAtomPropMatcher.MultiMatchCompound(PyTWSAStarElem.StarAtom, currentResult, ctxt))
					{
					currentResult = StarAtomMatchResult;
					yield return currentResult;
				} //end MultiMatch
				} //end if
			} //end MultiMatch

			/// <summary>
			/// Writes "(PyTWSAStar _: ((@`_.StarAtom` :X)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("("); // (2
				builder.Append("PyTWSAStar _"); // PyTWSAStar _
				builder.Append(": ("); // : (1
				builder.Append("("); // (0
				builder.Append("@`_.StarAtom` :"); // @`_.StarAtom` :
				StarAtomPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")"); // )0
				builder.Append(")"); // )1
				builder.Append(")"); // )2
			}
		}

		public class PyTPrimaryMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Matches the single AtomElem compound. It is always consulted before the suffix
			/// sequence.
			/// </summary>
			private IMatcher AtomElemPropMatcher;
			/// <summary>
			/// Sequence matcher for the TPrimarySuffix collection that follows AtomElem.
			/// </summary>
			private ISeqMatcher<PyTPrimarySuffix> TPrimarySuffixPropMatcher;
			
		
			public PyTPrimaryMatcher(IMatcher AtomElemPropMatcher,
				ISeqMatcher<PyTPrimarySuffix> TPrimarySuffixPropMatcher)
			{
				this.AtomElemPropMatcher = AtomElemPropMatcher;
				this.TPrimarySuffixPropMatcher = TPrimarySuffixPropMatcher;
			}
		
			/// <summary>
			/// Matches AtomElem first and TPrimarySuffix second, and both must succeed. If AtomElem
			/// fails, its failure is returned and the suffix sequence is never matched.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyTPrimary)
				{
					PyTPrimary PyTPrimaryElem = (PyTPrimary)compound;
					IMatchResult successfulMatch = new MatchResult(true);
					IMatchResult matchResult;
					matchResult = AtomElemPropMatcher.MatchCompound(PyTPrimaryElem.AtomElem);
					if (!matchResult.Success)
					{
						return matchResult;
					}
					successfulMatch = successfulMatch.Combine(matchResult);
					matchResult = TPrimarySuffixPropMatcher.Match(0, PyTPrimaryElem.TPrimarySuffix);
					if (!matchResult.Success)
					{
						return matchResult;
					}
					successfulMatch = successfulMatch.Combine(matchResult);
					return successfulMatch;
				}
				return MatchResult.Fail;
			}
		
			/// <summary>
			/// Yields the cross product of the alternatives. Every suffix alternative is tried on
			/// top of each AtomElem alternative. For example, 2 AtomElem alternatives with 3 suffix
			/// alternatives each give 6 results, ordered by AtomElem first.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{			
				IMatchResult currentResult = currBs;
				if (compound is PyTPrimary)
				{
					PyTPrimary PyTPrimaryElem = (PyTPrimary)compound;
					foreach (IMatchResult AtomElemMatchResult in AtomElemPropMatcher.MultiMatchCompound(PyTPrimaryElem.AtomElem, currentResult, ctxt))
					{
					currentResult = AtomElemMatchResult;
					// The suffix sequence starts from this AtomElem alternative's bindings, so the
					// suffix child matcher sees what AtomElem bound.
					foreach (IMatchResult TPrimarySuffixMatchResult in TPrimarySuffixPropMatcher.MultiMatch(0, PyTPrimaryElem.TPrimarySuffix, currentResult, ctxt))
					{
					currentResult = TPrimarySuffixMatchResult;
					yield return currentResult;
					} //end MultiMatch
				} //end MultiMatch
				} //end if
			} //end MultiMatch

			/// <summary>
			/// Writes "(PyTPrimary _: ((@`_.AtomElem` :X)&amp;(@`_.TPrimarySuffix` :Y)))". The
			/// "&amp;" means both property patterns are required.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("("); // (3
				builder.Append("PyTPrimary _"); // PyTPrimary _
				builder.Append(": ("); // : (2
				builder.Append("("); // (1
				builder.Append("@`_.AtomElem` :"); // @`_.AtomElem` :
				AtomElemPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")"); // )1
				builder.Append("&"); // &
				builder.Append("("); // (1
				builder.Append("@`_.TPrimarySuffix` :"); // @`_.TPrimarySuffix` :
				TPrimarySuffixPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")"); // )1
				builder.Append(")"); // )2
				builder.Append(")"); // )3
			}
		}

		public class PyTPSBracedSlicesMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Child matcher for the BracedSlices compound held by a PyTPSBracedSlices suffix.
			/// </summary>
			private IMatcher BracedSlicesPropMatcher;
			
		
			public PyTPSBracedSlicesMatcher(IMatcher BracedSlicesPropMatcher)
			{
				this.BracedSlicesPropMatcher = BracedSlicesPropMatcher;
			}
		
			/// <summary>
			/// Succeeds only for a PyTPSBracedSlices whose BracedSlices satisfies the child. A
			/// child failure is returned unchanged.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyTPSBracedSlices)
				{
					PyTPSBracedSlices PyTPSBracedSlicesElem = (PyTPSBracedSlices)compound;
					IMatchResult successfulMatch = new MatchResult(true);
					IMatchResult matchResult;
					matchResult = BracedSlicesPropMatcher.MatchCompound(PyTPSBracedSlicesElem.BracedSlices);
					if (!matchResult.Success)
					{
						return matchResult;
					}
					successfulMatch = successfulMatch.Combine(matchResult);
					return successfulMatch;
				}
				return MatchResult.Fail;
			}
		
			/// <summary>
			/// Forwards each BracedSlices alternative built from currBs. A wrong type yields
			/// nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{			
				IMatchResult currentResult = currBs;
				if (compound is PyTPSBracedSlices)
				{
					PyTPSBracedSlices PyTPSBracedSlicesElem = (PyTPSBracedSlices)compound;
					foreach (IMatchResult BracedSlicesMatchResult in BracedSlicesPropMatcher.MultiMatchCompound(PyTPSBracedSlicesElem.BracedSlices, currentResult, ctxt))
					{
					currentResult = BracedSlicesMatchResult;
					yield return currentResult;
				} //end MultiMatch
				} //end if
			} //end MultiMatch

			/// <summary>
			/// Writes "(PyTPSBracedSlices _: ((@`_.BracedSlices` :X)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("("); // (2
				builder.Append("PyTPSBracedSlices _"); // PyTPSBracedSlices _
				builder.Append(": ("); // : (1
				builder.Append("("); // (0
				builder.Append("@`_.BracedSlices` :"); // @`_.BracedSlices` :
				BracedSlicesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")"); // )0
				builder.Append(")"); // )1
				builder.Append(")"); // )2
			}
		}

		public class PyTPSDotNameMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Child matcher for the DotName compound held by a PyTPSDotName suffix.
			/// </summary>
			private IMatcher DotNamePropMatcher;
			
		
			public PyTPSDotNameMatcher(IMatcher DotNamePropMatcher)
			{
				this.DotNamePropMatcher = DotNamePropMatcher;
			}
		
			/// <summary>
			/// Succeeds only for a PyTPSDotName whose DotName satisfies the child matcher.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyTPSDotName)
				{
					PyTPSDotName PyTPSDotNameElem = (PyTPSDotName)compound;
					IMatchResult successfulMatch = new MatchResult(true);
					IMatchResult matchResult;
					matchResult = DotNamePropMatcher.MatchCompound(PyTPSDotNameElem.DotName);
					if (!matchResult.Success)
					{
						return matchResult;
					}
					successfulMatch = successfulMatch.Combine(matchResult);
					return successfulMatch;
				}
				return MatchResult.Fail;
			}
		
			/// <summary>
			/// Forwards each DotName alternative built from currBs, adding no alternatives of its
			/// own.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{			
				IMatchResult currentResult = currBs;
				if (compound is PyTPSDotName)
				{
					PyTPSDotName PyTPSDotNameElem = (PyTPSDotName)compound;
					foreach (IMatchResult DotNameMatchResult in DotNamePropMatcher.MultiMatchCompound(PyTPSDotNameElem.DotName, currentResult, ctxt))
					{
					currentResult = DotNameMatchResult;
					yield return currentResult;
				} //end MultiMatch
				} //end if
			} //end MultiMatch

			/// <summary>
			/// Writes "(PyTPSDotName _: ((@`_.DotName` :X)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("("); // (2
				builder.Append("PyTPSDotName _"); // PyTPSDotName _
				builder.Append(": ("); // : (1
				builder.Append("("); // (0
				builder.Append("@`_.DotName` :"); // @`_.DotName` :
				DotNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")"); // )0
				builder.Append(")"); // )1
				builder.Append(")"); // )2
			}
		}

		public partial class PyTPSGenExpMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Child matcher for the GenExp compound held by a PyTPSGenExp suffix.
			/// </summary>
			private IMatcher GenExpPropMatcher;
			
		
			public PyTPSGenExpMatcher(IMatcher GenExpPropMatcher)
			{
				this.GenExpPropMatcher = GenExpPropMatcher;
			}
		
			/// <summary>
			/// Succeeds only for a PyTPSGenExp whose GenExp satisfies the child matcher. A child
			/// failure is returned as it is, and any other compound type gives MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyTPSGenExp)
				{
					PyTPSGenExp PyTPSGenExpElem = (PyTPSGenExp)compound;
					IMatchResult successfulMatch = new MatchResult(true);
					IMatchResult matchResult;
					matchResult = GenExpPropMatcher.MatchCompound(PyTPSGenExpElem.GenExp);
					if (!matchResult.Success)
					{
						return matchResult;
					}
					successfulMatch = successfulMatch.Combine(matchResult);
					return successfulMatch;
				}
				return MatchResult.Fail;
			}
		} //end of class
	} //end of class
} //end of namespace
