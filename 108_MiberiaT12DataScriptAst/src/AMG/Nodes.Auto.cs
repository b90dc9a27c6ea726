/*
 * Type-directed matchers for the T12Data script AST, nested in MatcherProcessor: each one first
 * tests whether a compound node has its node type and then checks that node's properties against
 * sub-matchers held in fields. Match gives one result; it checks properties in a fixed order,
 * returns the first failing sub-result as is, and otherwise folds each success into a running
 * result with Combine. MultiMatchCompound does the same checks lazily but threads a binding state
 * (currBs) through nested loops, so each later property is matched under the bindings produced by
 * the earlier ones, and it yields every combination that succeeds. GenerateMatchinePattern writes
 * a textual pattern of the type bound to `_`, with one section per property, joined by `&`.
 * Optional properties use OptionMatcher, which only accepts a value when presence on the node
 * agrees with Specified on the matcher.
 */
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;

namespace Miberia.T12Data.Script.Ast.AMG {
	public abstract partial class MatcherProcessor: Zenletia.Common.Tools.Matching.BaseMatcherProcessor {
		public partial class TdsContinueIfOrIndicatorsMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher {
			/// <summary>
			/// Matches a node whose ContinueOrIndicators property holds one of two alternatives.
			/// Kind 1 carries an atom in Value1 and Kind 2 carries a compound in Value2. The
			/// property matcher is only consulted when its own Kind equals the node's Kind. For
			/// example, a node of Kind 2 tested against a matcher of Kind 1 fails at once, without
			/// calling the inner matcher.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
				if(compound is TdsContinueIfOrIndicators) {
					var casted = (TdsContinueIfOrIndicators)compound;
					Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
					Zenletia.Common.Tools.Matching.IMatchResult temp;
					// Comparing Kinds first makes sure that an atom-matching sub-matcher is never
					// handed a compound, or the other way round.
					if(casted.ContinueOrIndicators.Kind == ContinueOrIndicatorsPropMatcher.Kind) {
						if(casted.ContinueOrIndicators.Kind == 1) {
							temp = ContinueOrIndicatorsPropMatcher.Matcher.MatchAtom(casted.ContinueOrIndicators.Value1);
						} else if(casted.ContinueOrIndicators.Kind == 2) {
							temp = ContinueOrIndicatorsPropMatcher.Matcher.MatchCompound(casted.ContinueOrIndicators.Value2);
						} else {
							// The Kinds agree but are neither 1 nor 2, so there is no value slot
							// to test and the match fails.
							temp = Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
					} else {
						temp = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
					// A failing sub-result is passed back unchanged rather than replaced by
					// MatchResult.Fail, so the caller sees whatever the sub-matcher reported.
					if(!temp.Success) {
						return temp;
					}
					result = result.Combine(temp);
					return result;
				} else {
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
			}

			/// <summary>
			/// Yields nothing when the node has a different type or a different Kind. Otherwise it
			/// yields, in order, every binding state that the chosen sub-matcher produces when
			/// started from currBs.
			/// </summary>
			public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
				Zenletia.Common.Tools.Matching.IMatchResult innerBs = currBs;
				if(compound is TdsContinueIfOrIndicators) {
					var casted = (TdsContinueIfOrIndicators)compound;
					if(casted.ContinueOrIndicators.Kind == ContinueOrIndicatorsPropMatcher.Kind) {
						IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> iterator;
						if(casted.ContinueOrIndicators.Kind == 1) {
							iterator = ContinueOrIndicatorsPropMatcher.Matcher.MultiMatchAtom(casted.ContinueOrIndicators.Value1, innerBs, ctxt);
						} else if(casted.ContinueOrIndicators.Kind == 2) {
							iterator = ContinueOrIndicatorsPropMatcher.Matcher.MultiMatchCompound(casted.ContinueOrIndicators.Value2, innerBs, ctxt);
						} else {
							// An agreed Kind other than 1 or 2 ends the sequence empty, which is
							// the lazy counterpart of Fail in Match.
							yield break;
						}
						// This is the last property, so each result from the sub-matcher is
						// yielded directly as a complete binding state.
						foreach(var _ in iterator) {
							innerBs = _;
							yield return innerBs;
						}
					}
				}
			}

			/// <summary>
			/// Writes "(TdsContinueIfOrIndicators _: ((@`_.ContinueOrIndicators` :" followed by the
			/// sub-pattern and ")))". The three closing parentheses balance the "(", ": (" and "("
			/// opened before the sub-pattern.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdsContinueIfOrIndicators _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ContinueOrIndicators` :");
				ContinueOrIndicatorsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matcher for a node with a single optional InsertUpdate atom.
		/// </summary>
		public class TdsDmlDuplicateMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher {
			/// <summary>
			/// Its Specified flag says whether the pattern expects InsertUpdate to be present;
			/// Matcher tests the value when it is present.
			/// </summary>
			private Zenletia.Common.Tools.Matching.OptionMatcher InsertUpdatePropMatcher;

			public TdsDmlDuplicateMatcher(Zenletia.Common.Tools.Matching.OptionMatcher InsertUpdatePropMatcher) {
				this.InsertUpdatePropMatcher = InsertUpdatePropMatcher;
			}

			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
				if(compound is TdsDmlDuplicate) {
					var casted = (TdsDmlDuplicate)compound;
					Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
					Zenletia.Common.Tools.Matching.IMatchResult temp;
					// There are four cases. Present and specified runs the inner matcher. Absent
					// and unspecified succeeds without binding anything. Present but unspecified,
					// or absent but specified, fails. For example, a node with no InsertUpdate
					// value checked against a specified option fails even if the inner matcher
					// would accept anything.
					if(casted.InsertUpdate.HasValue && InsertUpdatePropMatcher.Specified) {
						temp = InsertUpdatePropMatcher.Matcher.MatchAtom(casted.InsertUpdate.Value);
					} else if(!casted.InsertUpdate.HasValue && !InsertUpdatePropMatcher.Specified) {
						temp = new Zenletia.Common.Tools.Matching.MatchResult(true);
					} else {
						temp = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
					if(!temp.Success) {
						return temp;
					}
					result = result.Combine(temp);
					return result;
				} else {
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
			}

			public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
				Zenletia.Common.Tools.Matching.IMatchResult innerBs = currBs;
				if(compound is TdsDmlDuplicate) {
					var casted = (TdsDmlDuplicate)compound;
					IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> iterator;
					if(casted.InsertUpdate.HasValue && InsertUpdatePropMatcher.Specified) {
						iterator = InsertUpdatePropMatcher.Matcher.MultiMatchAtom(casted.InsertUpdate.Value, innerBs, ctxt);
					} else if(!casted.InsertUpdate.HasValue && !InsertUpdatePropMatcher.Specified) {
						// SingleElementSequence passes the incoming bindings through unchanged, so
						// the loop below yields exactly once for the absent-and-unspecified case.
						iterator = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(innerBs);
					} else {
						// A presence mismatch yields an empty sequence.
						yield break;
					}
					foreach(var _ in iterator) {
						innerBs = _;
						yield return innerBs;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdsDmlDuplicate _");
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
		/// Matcher for a node with two required atom properties and three optional atom properties.
		/// The constructor takes the five sub-matchers in the same order as the checks.
		/// </summary>
		public class TdsFieldDropMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher {
			private Zenletia.Common.Tools.Matching.IMatcher LeadingOrTrailingPropMatcher;
			private Zenletia.Common.Tools.Matching.IMatcher NullsOrBlanksPropMatcher;
			/// <summary>
			/// This field and the two below it are OptionMatchers, because And,
			/// LeadingOrTrailingOptional and NullsOrBlanksOptional can be absent on the node.
			/// </summary>
			private Zenletia.Common.Tools.Matching.OptionMatcher AndPropMatcher;
			private Zenletia.Common.Tools.Matching.OptionMatcher LeadingOrTrailingOptionalPropMatcher;
			private Zenletia.Common.Tools.Matching.OptionMatcher NullsOrBlanksOptionalPropMatcher;

			public TdsFieldDropMatcher(Zenletia.Common.Tools.Matching.IMatcher LeadingOrTrailingPropMatcher, Zenletia.Common.Tools.Matching.IMatcher NullsOrBlanksPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher AndPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher LeadingOrTrailingOptionalPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher NullsOrBlanksOptionalPropMatcher) {
				this.LeadingOrTrailingPropMatcher = LeadingOrTrailingPropMatcher;
				this.NullsOrBlanksPropMatcher = NullsOrBlanksPropMatcher;
				this.AndPropMatcher = AndPropMatcher;
				this.LeadingOrTrailingOptionalPropMatcher = LeadingOrTrailingOptionalPropMatcher;
				this.NullsOrBlanksOptionalPropMatcher = NullsOrBlanksOptionalPropMatcher;
			}

			/// <summary>
			/// Checks LeadingOrTrailing, NullsOrBlanks, And, LeadingOrTrailingOptional and
			/// NullsOrBlanksOptional in that order. At the first failure it returns, so later
			/// sub-matchers do not run.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
				if(compound is TdsFieldDrop) {
					var casted = (TdsFieldDrop)compound;
					Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
					Zenletia.Common.Tools.Matching.IMatchResult temp;
					temp = LeadingOrTrailingPropMatcher.MatchAtom(casted.LeadingOrTrailing);
					if(!temp.Success) {
						return temp;
					}
					result = result.Combine(temp);
					temp = NullsOrBlanksPropMatcher.MatchAtom(casted.NullsOrBlanks);
					if(!temp.Success) {
						return temp;
					}
					result = result.Combine(temp);
					// Each optional property follows the same presence rule: present and specified
					// tests the value, absent and unspecified succeeds, and any other mix fails.
					if(casted.And.HasValue && AndPropMatcher.Specified) {
						temp = AndPropMatcher.Matcher.MatchAtom(casted.And.Value);
					} else if(!casted.And.HasValue && !AndPropMatcher.Specified) {
						temp = new Zenletia.Common.Tools.Matching.MatchResult(true);
					} else {
						temp = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
					if(!temp.Success) {
						return temp;
					}
					result = result.Combine(temp);
					if(casted.LeadingOrTrailingOptional.HasValue && LeadingOrTrailingOptionalPropMatcher.Specified) {
						temp = LeadingOrTrailingOptionalPropMatcher.Matcher.MatchAtom(casted.LeadingOrTrailingOptional.Value);
					} else if(!casted.LeadingOrTrailingOptional.HasValue && !LeadingOrTrailingOptionalPropMatcher.Specified) {
						temp = new Zenletia.Common.Tools.Matching.MatchResult(true);
					} else {
						temp = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
					if(!temp.Success) {
						return temp;
					}
					result = result.Combine(temp);
					if(casted.NullsOrBlanksOptional.HasValue && NullsOrBlanksOptionalPropMatcher.Specified) {
						temp = NullsOrBlanksOptionalPropMatcher.Matcher.MatchAtom(casted.NullsOrBlanksOptional.Value);
					} else if(!casted.NullsOrBlanksOptional.HasValue && !NullsOrBlanksOptionalPropMatcher.Specified) {
						temp = new Zenletia.Common.Tools.Matching.MatchResult(true);
					} else {
						temp = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
					if(!temp.Success) {
						return temp;
					}
					result = result.Combine(temp);
					return result;
				} else {
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
			}

			/// <summary>
			/// Nests one loop per property, five levels deep. Every level starts from the binding
			/// state yielded by the level above. The number of results is the product of the counts
			/// along each path. For example, if LeadingOrTrailing yields 2 states and every other
			/// step yields 1, the method yields 2 states.
			/// </summary>
			public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
				Zenletia.Common.Tools.Matching.IMatchResult innerBs = currBs;
				if(compound is TdsFieldDrop) {
					var casted = (TdsFieldDrop)compound;
					// innerBs is overwritten on each iteration. Each inner matcher therefore
					// receives the bindings from the current outer alternative, not the ones from
					// an earlier sibling.
					foreach(var _1 in LeadingOrTrailingPropMatcher.MultiMatchAtom(casted.LeadingOrTrailing, innerBs, ctxt)) {
						innerBs = _1;
						foreach(var _2 in NullsOrBlanksPropMatcher.MultiMatchAtom(casted.NullsOrBlanks, innerBs, ctxt)) {
							innerBs = _2;
							IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> iterator;
							if(casted.And.HasValue && AndPropMatcher.Specified) {
								iterator = AndPropMatcher.Matcher.MultiMatchAtom(casted.And.Value, innerBs, ctxt);
							} else if(!casted.And.HasValue && !AndPropMatcher.Specified) {
								iterator = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(innerBs);
							} else {
								// yield break here ends the whole enumeration, not just this
								// branch. The presence check depends only on the node and the
								// matcher, not on innerBs, so every branch would reach the same
								// mismatch.
								yield break;
							}
							foreach(var _3 in iterator) {
								innerBs = _3;
								IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> iterator2;
								if(casted.LeadingOrTrailingOptional.HasValue && LeadingOrTrailingOptionalPropMatcher.Specified) {
									iterator2 = LeadingOrTrailingOptionalPropMatcher.Matcher.MultiMatchAtom(casted.LeadingOrTrailingOptional.Value, innerBs, ctxt);
								} else if(!casted.LeadingOrTrailingOptional.HasValue && !LeadingOrTrailingOptionalPropMatcher.Specified) {
									iterator2 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(innerBs);
								} else {
									// Same presence rule for LeadingOrTrailingOptional. A mismatch
									// ends the entire sequence.
									yield break;
								}
								foreach(var _4 in iterator2) {
									innerBs = _4;
									IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> iterator3;
									if(casted.NullsOrBlanksOptional.HasValue && NullsOrBlanksOptionalPropMatcher.Specified) {
										iterator3 = NullsOrBlanksOptionalPropMatcher.Matcher.MultiMatchAtom(casted.NullsOrBlanksOptional.Value, innerBs, ctxt);
									} else if(!casted.NullsOrBlanksOptional.HasValue && !NullsOrBlanksOptionalPropMatcher.Specified) {
										iterator3 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(innerBs);
									} else {
										// Same presence rule for NullsOrBlanksOptional, the last
										// property checked.
										yield break;
									}
									// Only states that have passed all five properties reach this
									// yield.
									foreach(var _5 in iterator3) {
										innerBs = _5;
										yield return innerBs;
									}
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Writes one "(@`_.Name` :&lt;sub-pattern&gt;)" section per property in the same order
			/// as matching, separated by "&amp;". The OptionMatchers write their own sub-patterns,
			/// so any marking for an absent value comes from them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdsFieldDrop _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.LeadingOrTrailing` :");
				LeadingOrTrailingPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.NullsOrBlanks` :");
				NullsOrBlanksPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.And` :");
				AndPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.LeadingOrTrailingOptional` :");
				LeadingOrTrailingOptionalPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.NullsOrBlanksOptional` :");
				NullsOrBlanksOptionalPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matcher for a node type with no properties to check. Success depends only on the node's
		/// type.
		/// </summary>
		public class TdsUsingPipeParameterMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher {
			public TdsUsingPipeParameterMatcher() {
			}

			/// <summary>
			/// Returns a bare success for a node of the right type. Nothing is combined, because
			/// there are no sub-matchers.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
				if(compound is TdsUsingPipeParameter) {
					var casted = (TdsUsingPipeParameter)compound;
					Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
					return result;
				} else {
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
			}

			/// <summary>
			/// Yields currBs once, unchanged, for the right type, and yields nothing otherwise, so
			/// this node never adds bindings.
			/// </summary>
			public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
				Zenletia.Common.Tools.Matching.IMatchResult innerBs = currBs;
				if(compound is TdsUsingPipeParameter) {
					var casted = (TdsUsingPipeParameter)compound;
					yield return innerBs;
				} else {
					yield break;
				}
			}

			/// <summary>
			/// With no properties, the pattern is just the type bound to `_`, with no ": (...)"
			/// section.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdsUsingPipeParameter _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Type-only matcher. Like the other property-free matchers here, it accepts a
		/// TdsActivityCountStatusCode node and rejects everything else.
		/// </summary>
		public class TdsActivityCountStatusCodeMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher {
			public TdsActivityCountStatusCodeMatcher() {
			}

			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
				if(compound is TdsActivityCountStatusCode) {
					var casted = (TdsActivityCountStatusCode)compound;
					Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
					return result;
				} else {
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
			}

			public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
				Zenletia.Common.Tools.Matching.IMatchResult innerBs = currBs;
				if(compound is TdsActivityCountStatusCode) {
					var casted = (TdsActivityCountStatusCode)compound;
					// Passes the incoming bindings through exactly once.
					yield return innerBs;
				} else {
					yield break;
				}
			}

			/// <summary>
			/// The pattern has only the type name and the `_` binding.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdsActivityCountStatusCode _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Type-only matcher for TdsErrorCodeStatusCode nodes. It has no fields and no
		/// sub-matchers.
		/// </summary>
		public class TdsErrorCodeStatusCodeMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher {
			public TdsErrorCodeStatusCodeMatcher() {
			}

			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
				if(compound is TdsErrorCodeStatusCode) {
					var casted = (TdsErrorCodeStatusCode)compound;
					Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
					return result;
				} else {
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
			}

			public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
				Zenletia.Common.Tools.Matching.IMatchResult innerBs = currBs;
				if(compound is TdsErrorCodeStatusCode) {
					var casted = (TdsErrorCodeStatusCode)compound;
					// A single pass-through of currBs stands for success in the lazy form.
					yield return innerBs;
				} else {
					yield break;
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdsErrorCodeStatusCode _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Type-only matcher for TdsErrorLevelStatusCode nodes, with the same shape as the other
		/// status-code matchers.
		/// </summary>
		public class TdsErrorLevelStatusCodeMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher {
			public TdsErrorLevelStatusCodeMatcher() {
			}

			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
				if(compound is TdsErrorLevelStatusCode) {
					var casted = (TdsErrorLevelStatusCode)compound;
					Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
					return result;
				} else {
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
			}

			public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
				Zenletia.Common.Tools.Matching.IMatchResult innerBs = currBs;
				if(compound is TdsErrorLevelStatusCode) {
					var casted = (TdsErrorLevelStatusCode)compound;
					// Yields the unchanged bindings once.
					yield return innerBs;
				} else {
					yield break;
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdsErrorLevelStatusCode _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Type-only matcher for TdsSystemReturnStatusCode nodes.
		/// </summary>
		public class TdsSystemReturnStatusCodeMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher {
			public TdsSystemReturnStatusCodeMatcher() {
			}

			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
				if(compound is TdsSystemReturnStatusCode) {
					var casted = (TdsSystemReturnStatusCode)compound;
					Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
					return result;
				} else {
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
			}

			public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
				Zenletia.Common.Tools.Matching.IMatchResult innerBs = currBs;
				if(compound is TdsSystemReturnStatusCode) {
					var casted = (TdsSystemReturnStatusCode)compound;
					// Yields the unchanged bindings once.
					yield return innerBs;
				} else {
					yield break;
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdsSystemReturnStatusCode _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Type-only matcher for TdsWarningStatusCode nodes.
		/// </summary>
		public class TdsWarningStatusCodeMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher {
			public TdsWarningStatusCodeMatcher() {
			}

			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
				if(compound is TdsWarningStatusCode) {
					var casted = (TdsWarningStatusCode)compound;
					Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
					return result;
				} else {
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
			}

			public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
				Zenletia.Common.Tools.Matching.IMatchResult innerBs = currBs;
				if(compound is TdsWarningStatusCode) {
					var casted = (TdsWarningStatusCode)compound;
					// Yields the unchanged bindings once.
					yield return innerBs;
				} else {
					yield break;
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdsWarningStatusCode _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matcher for a binary operation. Left and Right are matched as compounds and Operator as
		/// an atom.
		/// </summary>
		public class TdsBinaryOperationMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher {
			private Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher;
			private Zenletia.Common.Tools.Matching.IMatcher OperatorPropMatcher;
			private Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher;

			public TdsBinaryOperationMatcher(Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher, Zenletia.Common.Tools.Matching.IMatcher OperatorPropMatcher, Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher) {
				this.LeftPropMatcher = LeftPropMatcher;
				this.OperatorPropMatcher = OperatorPropMatcher;
				this.RightPropMatcher = RightPropMatcher;
			}

			/// <summary>
			/// Tests Left, then Operator, then Right. If Left fails, Operator and Right are not
			/// examined.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
				if(compound is TdsBinaryOperation) {
					var casted = (TdsBinaryOperation)compound;
					Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
					Zenletia.Common.Tools.Matching.IMatchResult temp;
					temp = LeftPropMatcher.MatchCompound(casted.Left);
					if(!temp.Success) {
						return temp;
					}
					result = result.Combine(temp);
					temp = OperatorPropMatcher.MatchAtom(casted.Operator);
					if(!temp.Success) {
						return temp;
					}
					result = result.Combine(temp);
					temp = RightPropMatcher.MatchCompound(casted.Right);
					if(!temp.Success) {
						return temp;
					}
					result = result.Combine(temp);
					return result;
				} else {
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
			}

			public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
				Zenletia.Common.Tools.Matching.IMatchResult innerBs = currBs;
				if(compound is TdsBinaryOperation) {
					var casted = (TdsBinaryOperation)compound;
					// Operator is matched under the bindings from each Left alternative, and Right
					// under the bindings from each Left and Operator pair. A binding made while
					// matching Left can therefore constrain what Operator or Right may match.
					foreach(var _1 in LeftPropMatcher.MultiMatchCompound(casted.Left, innerBs, ctxt)) {
						innerBs = _1;
						foreach(var _2 in OperatorPropMatcher.MultiMatchAtom(casted.Operator, innerBs, ctxt)) {
							innerBs = _2;
							// Only this innermost loop yields, so a state is produced only when
							// all three operands have matched in sequence.
							foreach(var _3 in RightPropMatcher.MultiMatchCompound(casted.Right, innerBs, ctxt)) {
								innerBs = _3;
								yield return innerBs;
							}
						}
					}
				}
			}

			/// <summary>
			/// Produces "(TdsBinaryOperation _: ((@`_.Left` :…)&amp;(@`_.Operator`
			/// :…)&amp;(@`_.Right` :…)))", with each "…" written by the corresponding sub-matcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdsBinaryOperation _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Left` :");
				LeftPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Operator` :");
				OperatorPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Right` :");
				RightPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matcher for a node whose Values property is a sequence of TdsExpr. The whole list is
		/// handed to a sequence matcher instead of being checked element by element here.
		/// </summary>
		public class TdsExpressionValuesMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher {
			/// <summary>
			/// This is a sequence matcher, so its own entry points Match and MultiMatch are called
			/// instead of MatchAtom or MatchCompound.
			/// </summary>
			private Zenletia.Common.Tools.Matching.ISeqMatcher<TdsExpr> ValuesPropMatcher;

			public TdsExpressionValuesMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<TdsExpr> ValuesPropMatcher) {
				this.ValuesPropMatcher = ValuesPropMatcher;
			}

			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
				if(compound is TdsExpressionValues) {
					var casted = (TdsExpressionValues)compound;
					Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
					Zenletia.Common.Tools.Matching.IMatchResult temp;
					// The Values list goes to the sequence matcher together with the argument 0.
					// MultiMatchCompound passes the same 0, so both entry points start the
					// sequence matcher the same way.
					temp = ValuesPropMatcher.Match(0, casted.Values);
					if(!temp.Success) {
						return temp;
					}
					result = result.Combine(temp);
					return result;
				} else {
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
			}

			public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
				Zenletia.Common.Tools.Matching.IMatchResult innerBs = currBs;
				if(compound is TdsExpressionValues) {
					var casted = (TdsExpressionValues)compound;
					// Each state the sequence matcher yields is complete, because Values is the
					// only property.
					foreach(var _1 in ValuesPropMatcher.MultiMatch(0, casted.Values, innerBs, ctxt)) {
						innerBs = _1;
						yield return innerBs;
					}
				}
			}

			/// <summary>
			/// Writes the type binding and a single "@`_.Values`" section, whose contents come from
			/// the sequence matcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdsExpressionValues _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Values` :");
				ValuesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
