/*
 * Nested matchers test whether a syntax-tree node is one particular Tds node type and whether its
 * optional properties fit per-property sub-matchers. Each property has an OptionMatcher whose
 * Specified flag says whether the pattern expects that property. A present value then goes to its
 * sub-matcher, and two absent sides count as a match. Match gives one combined result and stops at
 * the first failing property. MultiMatchCompound threads the running result through the properties
 * in order and yields every combination the sub-matchers allow. GenerateMatchinePattern writes the
 * same property list as text into one shared StringBuilder.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Miberia.AnsiSql.AST;


namespace Miberia.T12Data.Script.Ast.AMG {
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor {

		public partial class TdsFormatMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
			/// <summary>
			/// Checks Point, Set and OnOrOff in that fixed order and folds each successful
			/// sub-result into result. For example, if Point is present and PointPropMatcher is
			/// specified, MatchAtom decides the first step. If Set is absent and SetPropMatcher is
			/// unspecified, Set passes. If OnOrOff is present but OnOrOffPropMatcher is
			/// unspecified, the Fail object is returned at once and the earlier combined results
			/// are dropped.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
				if (!(compound is TdsFormat)) {
					// A node of any other type fails outright here, whereas MultiMatchCompound
					// answers the same case with an empty sequence.
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
				TdsFormat casted = ((TdsFormat)(compound));
				// The combined result starts as a success; each property's sub-result is merged
				// into it only after that sub-result has succeeded.
				Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
				Zenletia.Common.Tools.Matching.IMatchResult subResult;
				// Only a present value with a specified matcher is handed to MatchAtom; Point is
				// matched as an atom rather than as a sub-node.
				if (((casted.Point.HasValue) 
							&& PointPropMatcher.Specified)) {
					subResult = PointPropMatcher.Matcher.MatchAtom(casted.Point.Value);
				}
				else {
					// Presence must agree on both sides. An absent value with an unspecified
					// matcher passes, while a mismatch in either direction fails: a present value
					// with no expectation, or an expected value that is missing.
					if ((!(casted.Point.HasValue) 
								&& !PointPropMatcher.Specified)) {
						subResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
					}
					else {
						subResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
				}
				// Returning the failing sub-result here skips the later properties, so their
				// matchers are never called once an earlier property fails.
				if (!subResult.Success) {
					return subResult;
				}
				// Merging happens only after the success check, so result never absorbs a failed
				// sub-result.
				result = result.Combine(subResult);
				if (((casted.Set.HasValue) 
							&& SetPropMatcher.Specified)) {
					subResult = SetPropMatcher.Matcher.MatchAtom(casted.Set.Value);
				}
				else {
					if ((!(casted.Set.HasValue) 
								&& !SetPropMatcher.Specified)) {
						subResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
					}
					else {
						subResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
				}
				if (!subResult.Success) {
					return subResult;
				}
				result = result.Combine(subResult);
				if (((casted.OnOrOff.HasValue) 
							&& OnOrOffPropMatcher.Specified)) {
					subResult = OnOrOffPropMatcher.Matcher.MatchAtom(casted.OnOrOff.Value);
				}
				else {
					if ((!(casted.OnOrOff.HasValue) 
								&& !OnOrOffPropMatcher.Specified)) {
						subResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
					}
					else {
						subResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
				}
				if (!subResult.Success) {
					return subResult;
				}
				result = result.Combine(subResult);
				return result;
			}
			
			/// <summary>
			/// Produces a lazy sequence of all ways the node can match. currBs is the result
			/// accumulated before this node, and each property's matcher receives the result left
			/// by the previous property together with the unchanged ctxt. The nesting multiplies
			/// branches: if the Point matcher yields two results and the Set and OnOrOff matchers
			/// each yield one per input, two results come out.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
				Zenletia.Common.Tools.Matching.IMatchResult currM = currBs;
				// A node of another type falls through with nothing yielded, so callers see an
				// empty sequence rather than a failure value.
				if (compound is TdsFormat) {
					var insance = ((TdsFormat)(compound));
					System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> subM;
					if (((insance.Point.HasValue) 
								&& PointPropMatcher.Specified)) {
						subM = PointPropMatcher.Matcher.MultiMatchAtom(insance.Point.Value, currM, ctxt);
					}
					else {
						// Reached when the value and the expectation are not both present; if
						// either one exists without the other, the node cannot match.
						if (((insance.Point.HasValue) 
									|| PointPropMatcher.Specified)) {
							// Ends the iterator before any result is produced.
							yield break;
						}
						// When both sides are absent, the current result is passed on as the only
						// continuation, so skipping a property keeps the branch alive.
						subM = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currM);
					}
					foreach (Zenletia.Common.Tools.Matching.IMatchResult subMr in subM) {
						System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> subM1;
						// currM is reassigned at every level so the next property's matcher builds
						// on the result of this branch rather than on currBs.
						currM = subMr;
						if (((insance.Set.HasValue) 
									&& SetPropMatcher.Specified)) {
							subM1 = SetPropMatcher.Matcher.MultiMatchAtom(insance.Set.Value, currM, ctxt);
						}
						else {
							if ((!(insance.Set.HasValue) 
										&& !SetPropMatcher.Specified)) {
								subM1 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currM);
							}
							else {
								// Leaving the outer loop also ends the method. The Set check does
								// not depend on subMr, so a mismatch is found on the first pass
								// before anything is yielded, and the sequence comes out empty.
								break;
							}
						}
						foreach (Zenletia.Common.Tools.Matching.IMatchResult subMr1 in subM1) {
							System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> subM2;
							currM = subMr1;
							if (((insance.OnOrOff.HasValue) 
										&& OnOrOffPropMatcher.Specified)) {
								subM2 = OnOrOffPropMatcher.Matcher.MultiMatchAtom(insance.OnOrOff.Value, currM, ctxt);
							}
							else {
								if ((!(insance.OnOrOff.HasValue) 
											&& !OnOrOffPropMatcher.Specified)) {
									subM2 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currM);
								}
								else {
									// Same effect as the break above: the OnOrOff mismatch is
									// found on the first inner pass, before any yield, so nothing
									// is produced.
									yield break;
								}
							}
							foreach (Zenletia.Common.Tools.Matching.IMatchResult subMr2 in subM2) {
								currM = subMr2;
								// Each yielded value is one complete path through all three
								// properties; enumeration stays lazy, so later branches are
								// computed only when the caller asks for them.
								yield return currM;
							}
						}
					}
				}
			}
			
			/// <summary>
			/// Writes a pattern of the form "(TdsFormat _: ((@`_.Point` :P)&amp;(@`_.Set`
			/// :S)&amp;(@`_.OnOrOff` :O)))", where P, S and O are the text each sub-matcher
			/// appends. The property order matches the order used in Match.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdsFormat _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Point` :");
				// Each sub-matcher appends into the same builder, so parentheses opened here must
				// be closed after it returns; the literal pieces and the calls must stay in this
				// exact sequence.
				PointPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Set` :");
				SetPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.OnOrOff` :");
				OnOrOffPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches TdsFormchar nodes on Point, Set and Value. The first two are atoms; Value is
		/// handed to compound matching, so a nested node is matched there with its own matcher.
		/// </summary>
		public class TdsFormcharMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
			private Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher;
			private Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher;
			private Zenletia.Common.Tools.Matching.OptionMatcher ValuePropMatcher;
			/// <summary>
			/// Stores the three option matchers exactly as given. They are read on every Match,
			/// MultiMatchCompound and pattern call, and they are never reassigned afterwards.
			/// </summary>
			public TdsFormcharMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ValuePropMatcher) {
				this.PointPropMatcher = PointPropMatcher;
				this.SetPropMatcher = SetPropMatcher;
				this.ValuePropMatcher = ValuePropMatcher;
			}
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
				if (!(compound is TdsFormchar)) {
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
				TdsFormchar casted = ((TdsFormchar)(compound));
				Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
				Zenletia.Common.Tools.Matching.IMatchResult subResult;
				// Uses the same presence rule as the other matchers: present plus specified goes
				// to the sub-matcher, absent plus unspecified passes, and any other combination
				// fails.
				if (((casted.Point.HasValue) 
							&& PointPropMatcher.Specified)) {
					subResult = PointPropMatcher.Matcher.MatchAtom(casted.Point.Value);
				}
				else {
					if ((!(casted.Point.HasValue) 
								&& !PointPropMatcher.Specified)) {
						subResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
					}
					else {
						subResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
				}
				if (!subResult.Success) {
					return subResult;
				}
				result = result.Combine(subResult);
				if (((casted.Set.HasValue) 
							&& SetPropMatcher.Specified)) {
					subResult = SetPropMatcher.Matcher.MatchAtom(casted.Set.Value);
				}
				else {
					if ((!(casted.Set.HasValue) 
								&& !SetPropMatcher.Specified)) {
						subResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
					}
					else {
						subResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
				}
				if (!subResult.Success) {
					return subResult;
				}
				result = result.Combine(subResult);
				// Value is the one property here checked with MatchCompound instead of MatchAtom,
				// so its sub-matcher receives a syntax-tree node.
				if (((casted.Value.HasValue) 
							&& ValuePropMatcher.Specified)) {
					subResult = ValuePropMatcher.Matcher.MatchCompound(casted.Value.Value);
				}
				else {
					if ((!(casted.Value.HasValue) 
								&& !ValuePropMatcher.Specified)) {
						subResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
					}
					else {
						subResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
				}
				if (!subResult.Success) {
					return subResult;
				}
				result = result.Combine(subResult);
				return result;
			}
			
			/// <summary>
			/// Follows the same nested, lazy enumeration as TdsFormatMatcher, threading currM from
			/// Point through Set to Value.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
				Zenletia.Common.Tools.Matching.IMatchResult currM = currBs;
				if (compound is TdsFormchar) {
					var insance = ((TdsFormchar)(compound));
					System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> subM;
					if (((insance.Point.HasValue) 
								&& PointPropMatcher.Specified)) {
						subM = PointPropMatcher.Matcher.MultiMatchAtom(insance.Point.Value, currM, ctxt);
					}
					else {
						// A one-sided Point presence ends the sequence before any yield.
						if (((insance.Point.HasValue) 
									|| PointPropMatcher.Specified)) {
							yield break;
						}
						subM = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currM);
					}
					foreach (Zenletia.Common.Tools.Matching.IMatchResult subMr in subM) {
						System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> subM1;
						currM = subMr;
						if (((insance.Set.HasValue) 
									&& SetPropMatcher.Specified)) {
							subM1 = SetPropMatcher.Matcher.MultiMatchAtom(insance.Set.Value, currM, ctxt);
						}
						else {
							if ((!(insance.Set.HasValue) 
										&& !SetPropMatcher.Specified)) {
								subM1 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currM);
							}
							else {
								// Exiting the outer loop here ends the method; a Set mismatch is
								// found on the first pass, before any result is yielded.
								break;
							}
						}
						foreach (Zenletia.Common.Tools.Matching.IMatchResult subMr1 in subM1) {
							System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> subM2;
							currM = subMr1;
							if (((insance.Value.HasValue) 
										&& ValuePropMatcher.Specified)) {
								// The nested Value node is matched through MultiMatchCompound, so
								// every way that sub-node can match becomes a separate branch,
								// each of which is yielded below.
								subM2 = ValuePropMatcher.Matcher.MultiMatchCompound(insance.Value.Value, currM, ctxt);
							}
							else {
								if ((!(insance.Value.HasValue) 
											&& !ValuePropMatcher.Specified)) {
									subM2 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currM);
								}
								else {
									// Ends enumeration once Value presence and expectation
									// disagree; this happens before the first inner yield.
									yield break;
								}
							}
							foreach (Zenletia.Common.Tools.Matching.IMatchResult subMr2 in subM2) {
								currM = subMr2;
								yield return currM;
							}
						}
					}
				}
			}
			
			/// <summary>
			/// Produces "(TdsFormchar _: ((@`_.Point` :P)&amp;(@`_.Set` :S)&amp;(@`_.Value` :V)))",
			/// where each of P, S and V is written by the matching sub-matcher.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdsFormchar _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Point` :");
				PointPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Set` :");
				SetPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Value` :");
				ValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches TdsFullyear nodes on Point, Set and OnOrOff, all as atoms, in the same fixed
		/// order and with the same presence rule as TdsFormatMatcher.
		/// </summary>
		public class TdsFullyearMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
			private Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher;
			private Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher;
			private Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher;
			/// <summary>
			/// Keeps the three option matchers for later calls; the order of the arguments sets
			/// which property each one checks.
			/// </summary>
			public  TdsFullyearMatcher(Zenletia.Common.Tools.Matching.OptionMatcher  PointPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher  SetPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher  OnOrOffPropMatcher) {
				this.PointPropMatcher = PointPropMatcher;
				this.SetPropMatcher = SetPropMatcher;
				this.OnOrOffPropMatcher = OnOrOffPropMatcher;
			}
			/// <summary>
			/// A single match returns the combined result of the three properties, or the first
			/// failing sub-result.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
				if (!(compound is TdsFullyear)) {
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
				TdsFullyear casted = ((TdsFullyear)(compound));
				Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
				Zenletia.Common.Tools.Matching.IMatchResult subResult;
				if (((casted.Point.HasValue) 
							&& PointPropMatcher.Specified)) {
					subResult = PointPropMatcher.Matcher.MatchAtom(casted.Point.Value);
				}
				else {
					// Absent-with-unspecified is the only way a missing Point can pass.
					if ((!(casted.Point.HasValue) 
								&& !PointPropMatcher.Specified)) {
						subResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
					}
					else {
						subResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
				}
				if (!subResult.Success) {
					return subResult;
				}
				result = result.Combine(subResult);
				if (((casted.Set.HasValue) 
							&& SetPropMatcher.Specified)) {
					subResult = SetPropMatcher.Matcher.MatchAtom(casted.Set.Value);
				}
				else {
					if ((!(casted.Set.HasValue) 
								&& !SetPropMatcher.Specified)) {
						subResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
					}
					else {
						subResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
				}
				if (!subResult.Success) {
					return subResult;
				}
				result = result.Combine(subResult);
				// OnOrOff is checked last, so it is reached only after Point and Set have both
				// succeeded.
				if (((casted.OnOrOff.HasValue) 
							&& OnOrOffPropMatcher.Specified)) {
					subResult = OnOrOffPropMatcher.Matcher.MatchAtom(casted.OnOrOff.Value);
				}
				else {
					if ((!(casted.OnOrOff.HasValue) 
								&& !OnOrOffPropMatcher.Specified)) {
						subResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
					}
					else {
						subResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
				}
				if (!subResult.Success) {
					return subResult;
				}
				result = result.Combine(subResult);
				return result;
			}
			
			/// <summary>
			/// Yields every combination of Point, Set and OnOrOff sub-results, each branch building
			/// on the result left by the previous property.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
				Zenletia.Common.Tools.Matching.IMatchResult currM = currBs;
				if (compound is TdsFullyear) {
					var insance = ((TdsFullyear)(compound));
					System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> subM;
					if (((insance.Point.HasValue) 
								&& PointPropMatcher.Specified)) {
						subM = PointPropMatcher.Matcher.MultiMatchAtom(insance.Point.Value, currM, ctxt);
					}
					else {
						if (((insance.Point.HasValue) 
									|| PointPropMatcher.Specified)) {
							yield break;
						}
						subM = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currM);
					}
					foreach (Zenletia.Common.Tools.Matching.IMatchResult subMr in subM) {
						System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> subM1;
						currM = subMr;
						if (((insance.Set.HasValue) 
									&& SetPropMatcher.Specified)) {
							subM1 = SetPropMatcher.Matcher.MultiMatchAtom(insance.Set.Value, currM, ctxt);
						}
						else {
							if ((!(insance.Set.HasValue) 
										&& !SetPropMatcher.Specified)) {
								subM1 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currM);
							}
							else {
								// The mismatch check sits before the inner loop and does not
								// depend on the branch, so it ends the whole sequence before any
								// yield.
								break;
							}
						}
						foreach (Zenletia.Common.Tools.Matching.IMatchResult subMr1 in subM1) {
							System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> subM2;
							currM = subMr1;
							if (((insance.OnOrOff.HasValue) 
										&& OnOrOffPropMatcher.Specified)) {
								subM2 = OnOrOffPropMatcher.Matcher.MultiMatchAtom(insance.OnOrOff.Value, currM, ctxt);
							}
							else {
								if ((!(insance.OnOrOff.HasValue) 
											&& !OnOrOffPropMatcher.Specified)) {
									subM2 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currM);
								}
								else {
									// Ends enumeration on a one-sided OnOrOff before anything is
									// yielded.
									yield break;
								}
							}
							foreach (Zenletia.Common.Tools.Matching.IMatchResult subMr2 in subM2) {
								currM = subMr2;
								yield return currM;
							}
						}
					}
				}
			}
			
			/// <summary>
			/// Produces "(TdsFullyear _: ((@`_.Point` :P)&amp;(@`_.Set` :S)&amp;(@`_.OnOrOff`
			/// :O)))".
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdsFullyear _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Point` :");
				PointPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Set` :");
				SetPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.OnOrOff` :");
				OnOrOffPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches TdsGoto nodes. LabelName is compared as an atom, while Label is matched as a
		/// nested node through compound matching, so the two can be constrained independently.
		/// </summary>
		public class TdsGotoMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
			private Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher;
			private Zenletia.Common.Tools.Matching.OptionMatcher LabelNamePropMatcher;
			private Zenletia.Common.Tools.Matching.OptionMatcher LabelPropMatcher;
			/// <summary>
			/// Stores the matchers for Point, LabelName and Label in that order; the order of the
			/// arguments decides which property each one checks.
			/// </summary>
			public TdsGotoMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher LabelNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher LabelPropMatcher) {
				this.PointPropMatcher = PointPropMatcher;
				this.LabelNamePropMatcher = LabelNamePropMatcher;
				this.LabelPropMatcher = LabelPropMatcher;
			}
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
				if (!(compound is TdsGoto)) {
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
				TdsGoto casted = ((TdsGoto)(compound));
				Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
				Zenletia.Common.Tools.Matching.IMatchResult subResult;
				if (((casted.Point.HasValue) 
							&& PointPropMatcher.Specified)) {
					subResult = PointPropMatcher.Matcher.MatchAtom(casted.Point.Value);
				}
				else {
					if ((!(casted.Point.HasValue) 
								&& !PointPropMatcher.Specified)) {
						subResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
					}
					else {
						subResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
				}
				if (!subResult.Success) {
					return subResult;
				}
				result = result.Combine(subResult);
				// LabelName is checked second, with MatchAtom, so it is reached only after Point
				// has passed.
				if (((casted.LabelName.HasValue) 
							&& LabelNamePropMatcher.Specified)) {
					subResult = LabelNamePropMatcher.Matcher.MatchAtom(casted.LabelName.Value);
				}
				else {
					if ((!(casted.LabelName.HasValue) 
								&& !LabelNamePropMatcher.Specified)) {
						subResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
					}
					else {
						subResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
				}
				if (!subResult.Success) {
					return subResult;
				}
				result = result.Combine(subResult);
				if (((casted.Label.HasValue) 
							&& LabelPropMatcher.Specified)) {
					// Label goes through MatchCompound, so its sub-matcher inspects the referenced
					// node itself.
					subResult = LabelPropMatcher.Matcher.MatchCompound(casted.Label.Value);
				}
				else {
					if ((!(casted.Label.HasValue) 
								&& !LabelPropMatcher.Specified)) {
						subResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
					}
					else {
						subResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
				}
				if (!subResult.Success) {
					return subResult;
				}
				result = result.Combine(subResult);
				return result;
			}
			
			/// <summary>
			/// Enumerates Point, then LabelName, then Label. The Label step can fan out into
			/// several results, because the nested node may match in more than one way.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
				Zenletia.Common.Tools.Matching.IMatchResult currM = currBs;
				if (compound is TdsGoto) {
					var insance = ((TdsGoto)(compound));
					System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> subM;
					if (((insance.Point.HasValue) 
								&& PointPropMatcher.Specified)) {
						subM = PointPropMatcher.Matcher.MultiMatchAtom(insance.Point.Value, currM, ctxt);
					}
					else {
						if (((insance.Point.HasValue) 
									|| PointPropMatcher.Specified)) {
							yield break;
						}
						subM = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currM);
					}
					foreach (Zenletia.Common.Tools.Matching.IMatchResult subMr in subM) {
						System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> subM1;
						currM = subMr;
						if (((insance.LabelName.HasValue) 
									&& LabelNamePropMatcher.Specified)) {
							subM1 = LabelNamePropMatcher.Matcher.MultiMatchAtom(insance.LabelName.Value, currM, ctxt);
						}
						else {
							if ((!(insance.LabelName.HasValue) 
										&& !LabelNamePropMatcher.Specified)) {
								subM1 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currM);
							}
							else {
								// A one-sided LabelName ends the outer loop and, with it, the
								// method, before any result is yielded.
								break;
							}
						}
						foreach (Zenletia.Common.Tools.Matching.IMatchResult subMr1 in subM1) {
							System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> subM2;
							currM = subMr1;
							if (((insance.Label.HasValue) 
										&& LabelPropMatcher.Specified)) {
								// Each result the Label sub-node yields continues from the currM
								// produced by LabelName.
								subM2 = LabelPropMatcher.Matcher.MultiMatchCompound(insance.Label.Value, currM, ctxt);
							}
							else {
								if ((!(insance.Label.HasValue) 
											&& !LabelPropMatcher.Specified)) {
									subM2 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currM);
								}
								else {
									// Ends the sequence when Label presence and expectation
									// disagree.
									yield break;
								}
							}
							foreach (Zenletia.Common.Tools.Matching.IMatchResult subMr2 in subM2) {
								currM = subMr2;
								yield return currM;
							}
						}
					}
				}
			}
			
			/// <summary>
			/// Produces "(TdsGoto _: ((@`_.Point` :P)&amp;(@`_.LabelName` :L)&amp;(@`_.Label`
			/// :B)))".
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdsGoto _");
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
				builder.Append("@`_.Label` :");
				LabelPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches TdsHang nodes on just two atom properties, Point and N, so every method here has
		/// one fewer nesting level than the three-property matchers.
		/// </summary>
		public class TdsHangMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
			private Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher;
			private Zenletia.Common.Tools.Matching.OptionMatcher NPropMatcher;
			public TdsHangMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher NPropMatcher) {
				this.PointPropMatcher = PointPropMatcher;
				this.NPropMatcher = NPropMatcher;
			}
			/// <summary>
			/// Returns the first failing sub-result, or the success combined from Point and N.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
				if (!(compound is TdsHang)) {
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
				TdsHang casted = ((TdsHang)(compound));
				Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
				Zenletia.Common.Tools.Matching.IMatchResult subResult;
				if (((casted.Point.HasValue) 
							&& PointPropMatcher.Specified)) {
					subResult = PointPropMatcher.Matcher.MatchAtom(casted.Point.Value);
				}
				else {
					if ((!(casted.Point.HasValue) 
								&& !PointPropMatcher.Specified)) {
						subResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
					}
					else {
						subResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
				}
				if (!subResult.Success) {
					return subResult;
				}
				result = result.Combine(subResult);
				// N is handled like Point: it passes when present with a specified matcher that
				// accepts it, or when absent with an unspecified matcher.
				if (((casted.N.HasValue) 
							&& NPropMatcher.Specified)) {
					subResult = NPropMatcher.Matcher.MatchAtom(casted.N.Value);
				}
				else {
					if ((!(casted.N.HasValue) 
								&& !NPropMatcher.Specified)) {
						subResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
					}
					else {
						subResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
				}
				if (!subResult.Success) {
					return subResult;
				}
				result = result.Combine(subResult);
				return result;
			}
			
			/// <summary>
			/// Two levels of enumeration: each Point result is fed to the N matcher, and every N
			/// result is yielded directly.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
				Zenletia.Common.Tools.Matching.IMatchResult currM = currBs;
				if (compound is TdsHang) {
					var insance = ((TdsHang)(compound));
					System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> subM;
					if (((insance.Point.HasValue) 
								&& PointPropMatcher.Specified)) {
						subM = PointPropMatcher.Matcher.MultiMatchAtom(insance.Point.Value, currM, ctxt);
					}
					else {
						if (((insance.Point.HasValue) 
									|| PointPropMatcher.Specified)) {
							yield break;
						}
						subM = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currM);
					}
					foreach (Zenletia.Common.Tools.Matching.IMatchResult subMr in subM) {
						System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> subM1;
						currM = subMr;
						if (((insance.N.HasValue) 
									&& NPropMatcher.Specified)) {
							subM1 = NPropMatcher.Matcher.MultiMatchAtom(insance.N.Value, currM, ctxt);
						}
						else {
							if ((!(insance.N.HasValue) 
										&& !NPropMatcher.Specified)) {
								subM1 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currM);
							}
							else {
								// With no third property, this break is the only exit on an N
								// mismatch; it ends the sequence before any yield.
								break;
							}
						}
						foreach (Zenletia.Common.Tools.Matching.IMatchResult subMr1 in subM1) {
							currM = subMr1;
							// Each yielded value carries the results of both Point and N for one
							// branch.
							yield return currM;
						}
					}
				}
			}
			
			/// <summary>
			/// Produces "(TdsHang _: ((@`_.Point` :P)&amp;(@`_.N` :N)))", a single "&amp;" joining
			/// the two property groups.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdsHang _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Point` :");
				PointPropMatcher.GenerateMatchinePattern(builder);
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

		public partial class TdsHeadingMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
			private Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher;
			private Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher;
			/// <summary>
			/// Unlike the other property matchers, this one is typed as a plain IMatcher rather
			/// than an OptionMatcher, so no Specified flag comes with it.
			/// </summary>
			private Zenletia.Common.Tools.Matching.IMatcher HeadingOrHeadPropMatcher;
			private Zenletia.Common.Tools.Matching.OptionMatcher ArgumentPropMatcher;
			/// <summary>
			/// Stores the four matchers as given, in the order Point, Set, HeadingOrHead, Argument;
			/// nothing here checks them.
			/// </summary>
			public TdsHeadingMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, Zenletia.Common.Tools.Matching.IMatcher HeadingOrHeadPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ArgumentPropMatcher) {
				this.PointPropMatcher = PointPropMatcher;
				this.SetPropMatcher = SetPropMatcher;
				this.HeadingOrHeadPropMatcher = HeadingOrHeadPropMatcher;
				this.ArgumentPropMatcher = ArgumentPropMatcher;
			}
		}
    }
}
