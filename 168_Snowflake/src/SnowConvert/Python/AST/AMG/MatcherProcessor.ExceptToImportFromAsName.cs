/*
 * Matches parsed Python syntax nodes against patterns built from one sub-matcher per node
 * property, for these node types: name aliases with backslashes, except clauses and their groups,
 * except-star blocks, expression-as-name pairs, dots or ellipses, and dotted names with optional
 * aliases. Each matcher checks the node's runtime type, then tests the properties in a fixed
 * order. Match stops at the first failing property, and otherwise combines every property's
 * success. MultiMatchCompound passes the binding state from one property to the next through
 * nested loops and yields every combination that succeeds. GenerateMatchinePattern writes the same
 * structure as pattern text.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Python.AST.AMG {
	public abstract partial class MatcherProcessor : BaseMatcherProcessor {
		public partial class PyAsNameMatcher : BaseTypeMatcher {
			/// <summary>
			/// Stores the three property sub-matchers. The two backslash properties are optional on
			/// the node, so they use OptionMatcher, which can require absence; the name uses a
			/// plain IMatcher because it is always matched.
			/// </summary>
			public PyAsNameMatcher(OptionMatcher BackSlash1PropMatcher, OptionMatcher BackSlash2PropMatcher, IMatcher NamePropMatcher) {
				this.BackSlash1PropMatcher = BackSlash1PropMatcher;
				this.BackSlash2PropMatcher = BackSlash2PropMatcher;
				this.NamePropMatcher = NamePropMatcher;
			}

			/// <summary>
			/// Starts from a plain success and combines each property result in order: BackSlash1,
			/// BackSlash2, Name. The first failing property ends the call, so later properties are
			/// never tested.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				IMatchResult matchBs;
				if (compound is PyAsName) {
 					PyAsName tNode = (PyAsName)compound;
 					matchBs = new MatchResult(true);
 					IMatchResult lresult;
 					// Optional properties follow a presence rule. If the node has the value and
 					// the pattern specifies a matcher, the matcher decides. If both are absent,
 					// the property succeeds. If one is present without the other, it fails, so a
 					// node with BackSlash1 set never matches a pattern that leaves BackSlash1
 					// unspecified.
 					if (tNode.BackSlash1.HasValue && BackSlash1PropMatcher.Specified) {
 						lresult = BackSlash1PropMatcher.Matcher.MatchAtom(tNode.BackSlash1.Value);
 					}
 					else if (!tNode.BackSlash1.HasValue && !BackSlash1PropMatcher.Specified) {
 						lresult = new MatchResult(true);
 					}
 					else
 					{
 						lresult = MatchResult.Fail;
 					}
 					// Returns the failing result itself rather than the partly combined matchBs,
 					// so bindings gathered from earlier properties are dropped.
 					if (!lresult.Success)
						return lresult;
					matchBs = matchBs.Combine(lresult);
 					if (tNode.BackSlash2.HasValue && BackSlash2PropMatcher.Specified) {
 						lresult = BackSlash2PropMatcher.Matcher.MatchAtom(tNode.BackSlash2.Value);
 					}
 					else if (!tNode.BackSlash2.HasValue && !BackSlash2PropMatcher.Specified) {
 						lresult = new MatchResult(true);
 					}
 					else
 					{
 						lresult = MatchResult.Fail;
 					}
 					if (!lresult.Success)
						return lresult;
					matchBs = matchBs.Combine(lresult);
 					// Name has no presence check; its matcher is applied to the atom value
 					// directly.
 					lresult = NamePropMatcher.MatchAtom(tNode.Name);
 					if (!lresult.Success)
						return lresult;
					matchBs = matchBs.Combine(lresult);
 				}
 				else
 					matchBs = MatchResult.Fail;
				return matchBs;
			}
			/// <summary>
			/// Returns every way the node can match, starting from the bindings in currBs. Each
			/// result from one property becomes the input state for the next property, so bindings
			/// build up from left to right. If no combination succeeds, the sequence is empty.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult mResult = currBs;
 				if (compound is PyAsName) {
 					PyAsName tNode = (PyAsName)compound;
 					IEnumerable<IMatchResult> seq;
 					if (tNode.BackSlash1.HasValue && BackSlash1PropMatcher.Specified) {
 						seq = BackSlash1PropMatcher.Matcher.MultiMatchAtom(tNode.BackSlash1.Value, mResult, ctxt);
 					}
 					else if (!tNode.BackSlash1.HasValue && !BackSlash1PropMatcher.Specified) {
 						// Wraps the unchanged state in a one-element sequence, so the loop below
 						// runs exactly once when the property is absent on both sides.
 						seq = MatchResult.SingleElementSequence(mResult);
 					}
 					else
 						yield break;
 					foreach (IMatchResult resultBind3 in seq) {
 						// mResult is reset from each outer alternative, so every branch continues
 						// from its own bindings and not from the last inner result of an earlier
 						// branch.
 						mResult = resultBind3;
 						IEnumerable<IMatchResult> seq1;
 						// On a presence mismatch, the break below leaves the outer loop. The check
 						// does not depend on the current binding, so it fails on the first pass
 						// and the sequence ends with no results.
 						if (tNode.BackSlash2.HasValue && BackSlash2PropMatcher.Specified) {
 							seq1 = BackSlash2PropMatcher.Matcher.MultiMatchAtom(tNode.BackSlash2.Value, mResult, ctxt);
 						}
 						else if (!tNode.BackSlash2.HasValue && !BackSlash2PropMatcher.Specified) {
 							seq1 = MatchResult.SingleElementSequence(mResult);
 						}
 						else
 							break;
 						foreach (IMatchResult resultBind2 in seq1) {
 							mResult = resultBind2;
 							foreach (IMatchResult resultBind1 in NamePropMatcher.MultiMatchAtom(tNode.Name, mResult, ctxt)) {
 								mResult = resultBind1;
 								// Yields only after all three properties have matched. For
 								// example, 2 BackSlash1 alternatives × 1 BackSlash2 × 3 Name
 								// alternatives give 6 yielded results.
 								yield return mResult;
 							}
 						}
 					}
 				}
			}
			/// <summary>
			/// Writes the node type, then one clause per property joined by "&amp;", for example
			/// "(PyAsName _: ((@`_.BackSlash1` :A)&amp;(@`_.BackSlash2` :B)&amp;(@`_.Name` :C)))",
			/// where A, B and C are the sub-matchers' own text.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("PyAsName _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.BackSlash1` :");
				BackSlash1PropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.BackSlash2` :");
				BackSlash2PropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public class PyExceptMatcher : BaseTypeMatcher {
			/// <summary>
			/// ExprAsName is optional on the except node, so its matcher carries the Specified flag
			/// used by the presence rule; Body is always present and always matched.
			/// </summary>
			private OptionMatcher ExprAsNamePropMatcher;
			private IMatcher BodyPropMatcher;

			public PyExceptMatcher(OptionMatcher ExprAsNamePropMatcher, IMatcher BodyPropMatcher) {
				this.ExprAsNamePropMatcher = ExprAsNamePropMatcher;
				this.BodyPropMatcher = BodyPropMatcher;
			}

			/// <summary>
			/// Matches ExprAsName as a compound under the presence rule first, then Body. Either
			/// failure is returned as is.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				IMatchResult matchBs;
				if (compound is PyExcept) {
 					PyExcept tNode = (PyExcept)compound;
 					matchBs = new MatchResult(true);
 					IMatchResult lresult;
 					if (tNode.ExprAsName.HasValue && ExprAsNamePropMatcher.Specified) {
 						lresult = ExprAsNamePropMatcher.Matcher.MatchCompound(tNode.ExprAsName.Value);
 					}
 					else if (!tNode.ExprAsName.HasValue && !ExprAsNamePropMatcher.Specified) {
 						lresult = new MatchResult(true);
 					}
 					else
 					{
 						lresult = MatchResult.Fail;
 					}
 					if (!lresult.Success)
						return lresult;
					matchBs = matchBs.Combine(lresult);
 					// Body is reached only if the optional clause part matched or was absent on
 					// both sides.
 					lresult = BodyPropMatcher.MatchCompound(tNode.Body);
 					if (!lresult.Success)
						return lresult;
					matchBs = matchBs.Combine(lresult);
 				}
 				else
 					matchBs = MatchResult.Fail;
				return matchBs;
			}
			/// <summary>
			/// For each way ExprAsName matches, every Body match is tried starting from that
			/// binding, so the count of results is the sum over ExprAsName alternatives of their
			/// Body matches.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult mResult = currBs;
 				if (compound is PyExcept) {
 					PyExcept tNode = (PyExcept)compound;
 					IEnumerable<IMatchResult> seq;
 					if (tNode.ExprAsName.HasValue && ExprAsNamePropMatcher.Specified) {
 						seq = ExprAsNamePropMatcher.Matcher.MultiMatchCompound(tNode.ExprAsName.Value, mResult, ctxt);
 					}
 					else if (!tNode.ExprAsName.HasValue && !ExprAsNamePropMatcher.Specified) {
 						seq = MatchResult.SingleElementSequence(mResult);
 					}
 					else
 						yield break;
 					foreach (IMatchResult resultBind1 in seq) {
 						mResult = resultBind1;
 						foreach (IMatchResult resultBind in BodyPropMatcher.MultiMatchCompound(tNode.Body, mResult, ctxt)) {
 							mResult = resultBind;
 							yield return mResult;
 						}
 					}
 				}
			}
			/// <summary>
			/// Produces "(PyExcept _: ((@`_.ExprAsName` :X)&amp;(@`_.Body` :Y)))" with the
			/// sub-matchers' text in place of X and Y.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("PyExcept _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ExprAsName` :");
				ExprAsNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Body` :");
				BodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public class PyExceptsMatcher : BaseTypeMatcher {
			/// <summary>
			/// A sequence matcher applied to the whole list of except clauses; it decides how list
			/// elements line up with the pattern.
			/// </summary>
			private ISeqMatcher<PyExcept> ExceptsPropMatcher;
			private OptionMatcher ElsePropMatcher;
			private OptionMatcher FinallyPropMatcher;

			public PyExceptsMatcher(ISeqMatcher<PyExcept> ExceptsPropMatcher, OptionMatcher ElsePropMatcher, OptionMatcher FinallyPropMatcher) {
				this.ExceptsPropMatcher = ExceptsPropMatcher;
				this.ElsePropMatcher = ElsePropMatcher;
				this.FinallyPropMatcher = FinallyPropMatcher;
			}

			/// <summary>
			/// Matches the Excepts list, then the optional Else, then the optional Finally,
			/// stopping at the first failure.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				IMatchResult matchBs;
				if (compound is PyExcepts) {
 					PyExcepts tNode = (PyExcepts)compound;
 					matchBs = new MatchResult(true);
 					IMatchResult lresult;
 					// Index 0 starts the sequence matcher at the first element of the Excepts
 					// list.
 					lresult = ExceptsPropMatcher.Match(0, tNode.Excepts);
 					if (!lresult.Success)
						return lresult;
					matchBs = matchBs.Combine(lresult);
 					// Else and Finally use the same presence rule: both present delegates, both
 					// absent succeeds, and a mismatch fails the whole node.
 					if (tNode.Else.HasValue && ElsePropMatcher.Specified) {
 						lresult = ElsePropMatcher.Matcher.MatchCompound(tNode.Else.Value);
 					}
 					else if (!tNode.Else.HasValue && !ElsePropMatcher.Specified) {
 						lresult = new MatchResult(true);
 					}
 					else
 					{
 						lresult = MatchResult.Fail;
 					}
 					if (!lresult.Success)
						return lresult;
					matchBs = matchBs.Combine(lresult);
 					if (tNode.Finally.HasValue && FinallyPropMatcher.Specified) {
 						lresult = FinallyPropMatcher.Matcher.MatchCompound(tNode.Finally.Value);
 					}
 					else if (!tNode.Finally.HasValue && !FinallyPropMatcher.Specified) {
 						lresult = new MatchResult(true);
 					}
 					else
 					{
 						lresult = MatchResult.Fail;
 					}
 					if (!lresult.Success)
						return lresult;
					matchBs = matchBs.Combine(lresult);
 				}
 				else
 					matchBs = MatchResult.Fail;
				return matchBs;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult mResult = currBs;
 				if (compound is PyExcepts) {
 					PyExcepts tNode = (PyExcepts)compound;
 					// The outer loop runs once for each way the sequence matcher can match the
 					// Excepts list, for example once for each different split when the pattern
 					// contains variable-length parts.
 					foreach (IMatchResult resultBind2 in ExceptsPropMatcher.MultiMatch(0, tNode.Excepts, mResult, ctxt)) {
 						mResult = resultBind2;
 						IEnumerable<IMatchResult> seq;
 						// On an Else presence mismatch the following break leaves the Excepts
 						// loop, so nothing is yielded.
 						if (tNode.Else.HasValue && ElsePropMatcher.Specified) {
 							seq = ElsePropMatcher.Matcher.MultiMatchCompound(tNode.Else.Value, mResult, ctxt);
 						}
 						else if (!tNode.Else.HasValue && !ElsePropMatcher.Specified) {
 							seq = MatchResult.SingleElementSequence(mResult);
 						}
 						else
 							break;
 						foreach (IMatchResult resultBind1 in seq) {
 							mResult = resultBind1;
 							IEnumerable<IMatchResult> seq1;
 							// On a Finally presence mismatch the yield break below ends the whole
 							// enumeration at once; no result can follow from later Excepts
 							// alternatives either, because presence does not change between them.
 							if (tNode.Finally.HasValue && FinallyPropMatcher.Specified) {
 								seq1 = FinallyPropMatcher.Matcher.MultiMatchCompound(tNode.Finally.Value, mResult, ctxt);
 							}
 							else if (!tNode.Finally.HasValue && !FinallyPropMatcher.Specified) {
 								seq1 = MatchResult.SingleElementSequence(mResult);
 							}
 							else
 								yield break;
 							foreach (IMatchResult resultBind in seq1) {
 								mResult = resultBind;
 								// Each yield carries the bindings from Excepts, Else and Finally
 								// combined in that order.
 								yield return mResult;
 							}
 						}
 					}
 				}
			}
			/// <summary>
			/// Writes three clauses joined by "&amp;", for Excepts, Else and Finally, in the same
			/// order the matching uses.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("PyExcepts _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Excepts` :");
				ExceptsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Else` :");
				ElsePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Finally` :");
				FinallyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public class PyExceptStarBlockMatcher : BaseTypeMatcher {
			/// <summary>
			/// Both properties use plain IMatcher, so an except-star block is matched with no
			/// presence checks.
			/// </summary>
			private IMatcher ExprAsNamePropMatcher;
			private IMatcher BodyPropMatcher;

			public PyExceptStarBlockMatcher(IMatcher ExprAsNamePropMatcher, IMatcher BodyPropMatcher) {
				this.ExprAsNamePropMatcher = ExprAsNamePropMatcher;
				this.BodyPropMatcher = BodyPropMatcher;
			}

			/// <summary>
			/// ExprAsName and Body are both matched as compounds; the first failure is returned
			/// directly.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				IMatchResult matchBs;
				if (compound is PyExceptStarBlock) {
 					PyExceptStarBlock tNode = (PyExceptStarBlock)compound;
 					matchBs = new MatchResult(true);
 					IMatchResult lresult;
 					lresult = ExprAsNamePropMatcher.MatchCompound(tNode.ExprAsName);
 					if (!lresult.Success)
						return lresult;
					matchBs = matchBs.Combine(lresult);
 					lresult = BodyPropMatcher.MatchCompound(tNode.Body);
 					if (!lresult.Success)
						return lresult;
					matchBs = matchBs.Combine(lresult);
 				}
 				else
 					matchBs = MatchResult.Fail;
				return matchBs;
			}
			/// <summary>
			/// Enumerates Body matches inside each ExprAsName match, passing the binding state
			/// forward.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult mResult = currBs;
 				if (compound is PyExceptStarBlock) {
 					PyExceptStarBlock tNode = (PyExceptStarBlock)compound;
 					foreach (IMatchResult resultBind1 in ExprAsNamePropMatcher.MultiMatchCompound(tNode.ExprAsName, mResult, ctxt)) {
 						mResult = resultBind1;
 						foreach (IMatchResult resultBind in BodyPropMatcher.MultiMatchCompound(tNode.Body, mResult, ctxt)) {
 							mResult = resultBind;
 							yield return mResult;
 						}
 					}
 				}
			}
			/// <summary>
			/// Writes "(PyExceptStarBlock _: ((@`_.ExprAsName` :X)&amp;(@`_.Body` :Y)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("PyExceptStarBlock _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ExprAsName` :");
				ExprAsNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Body` :");
				BodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public class PyExprAsNameMatcher : BaseTypeMatcher {
			/// <summary>
			/// Expr is required; AsName is optional and follows the presence rule.
			/// </summary>
			private IMatcher ExprPropMatcher;
			private OptionMatcher AsNamePropMatcher;

			public PyExprAsNameMatcher(IMatcher ExprPropMatcher, OptionMatcher AsNamePropMatcher) {
				this.ExprPropMatcher = ExprPropMatcher;
				this.AsNamePropMatcher = AsNamePropMatcher;
			}

			/// <summary>
			/// Matches Expr first, so a pattern whose expression does not fit fails before AsName
			/// is looked at.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				IMatchResult matchBs;
				if (compound is PyExprAsName) {
 					PyExprAsName tNode = (PyExprAsName)compound;
 					matchBs = new MatchResult(true);
 					IMatchResult lresult;
 					lresult = ExprPropMatcher.MatchCompound(tNode.Expr);
 					if (!lresult.Success)
						return lresult;
					matchBs = matchBs.Combine(lresult);
 					if (tNode.AsName.HasValue && AsNamePropMatcher.Specified) {
 						lresult = AsNamePropMatcher.Matcher.MatchCompound(tNode.AsName.Value);
 					}
 					else if (!tNode.AsName.HasValue && !AsNamePropMatcher.Specified) {
 						lresult = new MatchResult(true);
 					}
 					else
 					{
 						lresult = MatchResult.Fail;
 					}
 					if (!lresult.Success)
						return lresult;
					matchBs = matchBs.Combine(lresult);
 				}
 				else
 					matchBs = MatchResult.Fail;
				return matchBs;
			}
			/// <summary>
			/// For each Expr match, AsName is matched starting from that binding. A presence
			/// mismatch on AsName breaks out of the Expr loop, so the sequence is empty.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult mResult = currBs;
 				if (compound is PyExprAsName) {
 					PyExprAsName tNode = (PyExprAsName)compound;
 					foreach (IMatchResult resultBind1 in ExprPropMatcher.MultiMatchCompound(tNode.Expr, mResult, ctxt)) {
 						mResult = resultBind1;
 						IEnumerable<IMatchResult> seq;
 						if (tNode.AsName.HasValue && AsNamePropMatcher.Specified) {
 							seq = AsNamePropMatcher.Matcher.MultiMatchCompound(tNode.AsName.Value, mResult, ctxt);
 						}
 						else if (!tNode.AsName.HasValue && !AsNamePropMatcher.Specified) {
 							seq = MatchResult.SingleElementSequence(mResult);
 						}
 						else
 							break;
 						foreach (IMatchResult resultBind in seq) {
 							mResult = resultBind;
 							yield return mResult;
 						}
 					}
 				}
			}
			/// <summary>
			/// Writes the Expr clause and the AsName clause joined by "&amp;".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("PyExprAsName _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Expr` :");
				ExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.AsName` :");
				AsNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public class PyDotOrEllipsisMatcher : BaseTypeMatcher {
			/// <summary>
			/// The node's only property is its punctuator token, which is matched through the atom
			/// entry points.
			/// </summary>
			private IMatcher PunctuatorPropMatcher;

			public PyDotOrEllipsisMatcher(IMatcher PunctuatorPropMatcher) {
				this.PunctuatorPropMatcher = PunctuatorPropMatcher;
			}

			/// <summary>
			/// Succeeds only if the node is a PyDotOrEllipsis and its punctuator matches; the
			/// result is that single property's result combined with a plain success.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				IMatchResult matchBs;
				if (compound is PyDotOrEllipsis) {
 					PyDotOrEllipsis tNode = (PyDotOrEllipsis)compound;
 					matchBs = new MatchResult(true);
 					IMatchResult lresult;
 					lresult = PunctuatorPropMatcher.MatchAtom(tNode.Punctuator);
 					if (!lresult.Success)
						return lresult;
					matchBs = matchBs.Combine(lresult);
 				}
 				else
 					matchBs = MatchResult.Fail;
				return matchBs;
			}
			/// <summary>
			/// Passes each punctuator match through unchanged, one result for each alternative.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult mResult = currBs;
 				if (compound is PyDotOrEllipsis) {
 					PyDotOrEllipsis tNode = (PyDotOrEllipsis)compound;
 					foreach (IMatchResult resultBind in PunctuatorPropMatcher.MultiMatchAtom(tNode.Punctuator, mResult, ctxt)) {
 						mResult = resultBind;
 						yield return mResult;
 					}
 				}
			}
			/// <summary>
			/// Writes "(PyDotOrEllipsis _: ((@`_.Punctuator` :X)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("PyDotOrEllipsis _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Punctuator` :");
				PunctuatorPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public class PyDottedAsNameMatcher : BaseTypeMatcher {
			/// <summary>
			/// DottedName is always matched; Alias is optional and may be required to be absent.
			/// </summary>
			private IMatcher DottedNamePropMatcher;
			private OptionMatcher AliasPropMatcher;

			public PyDottedAsNameMatcher(IMatcher DottedNamePropMatcher, OptionMatcher AliasPropMatcher) {
				this.DottedNamePropMatcher = DottedNamePropMatcher;
				this.AliasPropMatcher = AliasPropMatcher;
			}

			/// <summary>
			/// Matches the dotted name first, then the alias under the presence rule: a pattern
			/// with an alias matcher fails on a node that has no alias.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				IMatchResult matchBs;
				if (compound is PyDottedAsName) {
 					PyDottedAsName tNode = (PyDottedAsName)compound;
 					matchBs = new MatchResult(true);
 					IMatchResult lresult;
 					lresult = DottedNamePropMatcher.MatchCompound(tNode.DottedName);
 					if (!lresult.Success)
						return lresult;
					matchBs = matchBs.Combine(lresult);
 					if (tNode.Alias.HasValue && AliasPropMatcher.Specified) {
 						lresult = AliasPropMatcher.Matcher.MatchCompound(tNode.Alias.Value);
 					}
 					else if (!tNode.Alias.HasValue && !AliasPropMatcher.Specified) {
 						lresult = new MatchResult(true);
 					}
 					else
 					{
 						lresult = MatchResult.Fail;
 					}
 					if (!lresult.Success)
						return lresult;
					matchBs = matchBs.Combine(lresult);
 				}
 				else
 					matchBs = MatchResult.Fail;
				return matchBs;
			}
			/// <summary>
			/// Yields, for each DottedName match, each Alias match built on it. An alias presence
			/// mismatch ends enumeration through the following break.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult mResult = currBs;
 				if (compound is PyDottedAsName) {
 					PyDottedAsName tNode = (PyDottedAsName)compound;
 					foreach (IMatchResult resultBind1 in DottedNamePropMatcher.MultiMatchCompound(tNode.DottedName, mResult, ctxt)) {
 						mResult = resultBind1;
 						IEnumerable<IMatchResult> seq;
 						if (tNode.Alias.HasValue && AliasPropMatcher.Specified) {
 							seq = AliasPropMatcher.Matcher.MultiMatchCompound(tNode.Alias.Value, mResult, ctxt);
 						}
 						else if (!tNode.Alias.HasValue && !AliasPropMatcher.Specified) {
 							seq = MatchResult.SingleElementSequence(mResult);
 						}
 						else
 							break;
 						foreach (IMatchResult resultBind in seq) {
 							mResult = resultBind;
 							yield return mResult;
 						}
 					}
 				}
			}
			/// <summary>
			/// Writes the DottedName clause and the Alias clause joined by "&amp;".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("PyDottedAsName _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.DottedName` :");
				DottedNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Alias` :");
				AliasPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public class PyDottedNameMatcher : BaseTypeMatcher {
			/// <summary>
			/// A sequence matcher over the name parts of a dotted name.
			/// </summary>
			private ISeqMatcher<PyName> NamesPropMatcher;

			public PyDottedNameMatcher(ISeqMatcher<PyName> NamesPropMatcher) {
				this.NamesPropMatcher = NamesPropMatcher;
			}

			public override IMatchResult Match(ICompound compound) {
				IMatchResult matchBs;
				if (compound is PyDottedName) {
 					PyDottedName tNode = (PyDottedName)compound;
 					matchBs = new MatchResult(true);
 					IMatchResult lresult;
 					// The whole Names list is given to the sequence matcher starting at index 0;
 					// its result is the node's result.
 					lresult = NamesPropMatcher.Match(0, tNode.Names);
 					if (!lresult.Success)
						return lresult;
					matchBs = matchBs.Combine(lresult);
 				}
 				else
 					matchBs = MatchResult.Fail;
				return matchBs;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult mResult = currBs;
 				if (compound is PyDottedName) {
 					PyDottedName tNode = (PyDottedName)compound;
 					// Yields each way the sequence matcher lines up the name list, starting from
 					// the incoming bindings.
 					foreach (IMatchResult resultBind in NamesPropMatcher.MultiMatch(0, tNode.Names, mResult, ctxt)) {
 						mResult = resultBind;
 						yield return mResult;
 					}
 				}
			}
			/// <summary>
			/// Writes "(PyDottedName _: ((@`_.Names` :X)))", where X is the sequence matcher's
			/// text.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("PyDottedName _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Names` :");
				NamesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class PyImportFromAsNameMatcher : BaseTypeMatcher {
			/// <summary>
			/// Sub-matchers for the optional backslash, the name and the optional alias. As with
			/// the matchers above, an OptionMatcher carries a Specified flag that can require the
			/// property to be absent.
			/// </summary>
			private OptionMatcher BackSlashPropMatcher;
			private IMatcher NamePropMatcher;
			private OptionMatcher AsNamePropMatcher;
		}
	}
}
